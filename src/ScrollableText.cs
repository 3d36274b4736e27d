/*
 * A text console for the test screens: Append keeps each message and shows all of them, one a
 * line, in the Text (which sits in a scroll view).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollableText : MonoBehaviour
{
    public Text text;
    public List<string> messages = new List<string>();

    public void Append(string message)
    {
        messages.Add(message);
        if (text != null)
        {
            text.text = string.Join("\n", messages.ToArray());
        }
    }
}
