/*
 * Demo buttons that open each MessageBox layout. Every callback opens a new OK tip through the
 * same shared instance, which replaces the dialog's text and callbacks, and that tip has no
 * callback of its own.
 */
using UnityEngine;
using UnityEngine.UI;


public class MessageBoxDemo : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowOkTip()
    {
        MessageBox.ShowTip("this is a tip!", "Get it", () => ShowMessage("You click Ok"));
    }

    public void ShowYesNo()
    {
        MessageBox.ShowYesNoDialog("Do you want to have a test!", "Yes", () => ShowMessage("You click Yes"), "No", () => ShowMessage("You click No"));
    }

    public void ShowOption()
    {
        MessageBox.ShowOptions("Which one would you choose?", "Die", () => ShowMessage("You choose Die"), "Live", () => ShowMessage("You choose Live"), () => ShowMessage("You just give up!"));
    }

    public void ShowMessage(string text)
    {
        MessageBox.ShowTip(text, "Get it");
    }
}
