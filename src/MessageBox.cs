/*
 * Shows one shared modal panel as an OK tip, a yes/no dialog, a yes/no dialog with cancel, or a
 * star-rating view, through static helpers that all reach one instance. Each Show call rewrites
 * the message, chooses which buttons are visible and stores their callbacks. A later click comes
 * in through OnButtonClick, which runs only the callback stored for the clicked button. A click
 * does not close the panel here; CloseMessageBox destroys it, and the next helper call finds or
 * creates a new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    [SerializeField]
    private Button okButton;
    [SerializeField]
    private Text okButtonText;
    private System.Action okAction;
    [SerializeField]
    private Button yesButton;
    [SerializeField]
    private Text yesButtonText;
    private System.Action yesAction;
    [SerializeField]
    private Button noButton;
    [SerializeField]
    private Text noButtonText;
    private System.Action noAction;
    [SerializeField]
    private Button cancelButton;
    private System.Action cancelAction;
    [SerializeField]
    private Text messageText;
    [SerializeField]
    private Text rateText;
    [SerializeField]
    private GameObject messageBoxRoot;
    [SerializeField]
    private GameObject starRoot;


    /// <summary>
    /// After CloseMessageBox destroys the object, Unity's overloaded null comparison reports this
    /// reference as null, so Instance searches again.
    /// </summary>
    private static MessageBox _instance = null;

    public static MessageBox Instance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<MessageBox>();
        }

        if (_instance == null)
        {
            // typeof(MessageBox).ToString() is "MessageBox", so this needs a prefab with that name
            // under a Resources folder.
            _instance = Instantiate<MessageBox>(Resources.Load<MessageBox>(typeof(MessageBox).ToString()));
        }

        return _instance;
    }

    public static void ShowTip(string message, string ok = "OK", System.Action okCallBackAction = null)
    {
        MessageBox.Instance().Show(message, ok, okCallBackAction, string.Empty, null, null);
    }

    public static void ShowYesNoDialog(string message, string yes, System.Action yesCallBackAction, string no, System.Action noCallBackAction)
    {
        Instance().Show(message, yes, yesCallBackAction, no, noCallBackAction, null);
    }

    public static void ShowOptions(string message, string option1, System.Action option1CallBackAction, string option2, System.Action option2CallBackAction, System.Action cancelCallBackAction)
    {
        Instance().Show(message, option1, option1CallBackAction, option2, option2CallBackAction, cancelCallBackAction);
    }

    public static void ShowRatepanel(string ratestring)
    {
        // Hides the message layout and shows the star layout; the message layout's buttons and
        // callbacks keep whatever the last Show call stored.
        Instance().rateText.text = "Show your love by giving " + ratestring + " 5 stars! Or tell us what do you think.";
        Instance().messageBoxRoot.SetActive(false);
        Instance().starRoot.SetActive(true);
    }

    private void Show(string message, string yes, System.Action yesCallBackAction, string no, System.Action noCallBackAction, System.Action closeCallBackAction)
    {
        messageText.text = message;
        // The rate panel may have been shown on this instance before: bring the message layout back.
        messageBoxRoot.SetActive(true);
        starRoot.SetActive(false);
        // Cancel is shown only when a close callback is given; ShowTip and ShowYesNoDialog always
        // pass null here.
        if (closeCallBackAction == null)
        {
            cancelButton.gameObject.SetActive(false);
            cancelAction = null;
        }
        else
        {
            cancelButton.gameObject.SetActive(true);
            cancelAction = closeCallBackAction;
        }

        // A null or empty no label selects the OK-only layout, so ShowTip's string.Empty lands
        // here. The yes label and callback move to the OK button, and the yes and no callbacks are
        // cleared.
        if (string.IsNullOrEmpty(no))
        {
            noButton.gameObject.SetActive(false); noAction = null;
            yesButton.gameObject.SetActive(false); yesAction = null;
            okButton.gameObject.SetActive(true);
            okButtonText.text = yes;
            okAction = yesCallBackAction;
        }
        else
        {
            noButton.gameObject.SetActive(true);
            noButtonText.text = no;
            noAction = noCallBackAction;
            yesButton.gameObject.SetActive(true);
            yesButtonText.text = yes;
            yesAction = yesCallBackAction;
            okButton.gameObject.SetActive(false); okAction = null;
        }

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Compares the clicked Button by reference with all four buttons; only the matching one runs
    /// its stored action, and a null action is skipped.
    /// </summary>
    public void OnButtonClick(Button evt)
    {
        InvokeAction(evt, okButton, okAction);
        InvokeAction(evt, yesButton, yesAction);
        InvokeAction(evt, noButton, noAction);
        InvokeAction(evt, cancelButton, cancelAction);
    }

    private bool InvokeAction(Button evt, Button targetButton, System.Action targetAction)
    {
        if (evt == targetButton)
        {
            if (targetAction != null)
            {
                targetAction.Invoke();
            }
            return true;
        }
        return true;
    }

    public void CloseMessageBox()
    {
        GameObject.Destroy(this.gameObject);
    }
}
