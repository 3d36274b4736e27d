using UnityEngine;
using UnityEngine.UI;

// A player's tap on a view's own button: the click the EventSystem sends.
static class View
{
    public static void Tap(Component view, string path)
    {
        view.transform.Find(path).GetComponent<Button>().OnPointerClick(null);
    }
}
