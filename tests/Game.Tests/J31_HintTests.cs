/*
 * Builds the hint, message box, dialog, console, tip, screen-sleep and screen-size scripts in code
 * and drives them through Host frames, key presses and taps. The hint test plays the tween named
 * "test" and shows its hints in turn, each fading after its time. MessageBoxDemo and
 * InfoWindowsCtrl send each button to its own callback or to a method named on a target object,
 * and one MessageBox is reused across calls. The remaining tests check that Return toggles the
 * console and runs its command, that a tip pauses time until a late tap, and that focus keeps the
 * screen awake. The last one checks that a large screen is brought down to the design size.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VelreNex;
using Xunit;

public class J31_HintTests
{
    /// <summary>
    /// Returns the Text of the first HintInfo showing exactly this string, or null when none does.
    /// </summary>
    static Text ShownHint(string text)
    {
        return Object.FindObjectsOfType<HintInfo>().Select(h => h.showinfo).FirstOrDefault(t => t.text == text);
    }

    [Fact]
    public void J31_HintTestShowsItsHintsInTurnAndEachFadesAway()
    {
        Host.Reset();
        GameObject test = new GameObject("Test");
        test.AddComponent<RectTransform>();
        UITween tween = test.AddComponent<UITween>();
        tween.tweenName = "test";
        // hintTest starts its tween on the first frame and shows its hints after that.
        new GameObject("hintTest").AddComponent<hintTest>();
        Host.Frame();
        Assert.True(tween.isTweening, "hintTest plays the tween named test");
        Host.Run(1.1f);
        Text first = ShownHint("第一句话特别特别特别特别特别特别特别特别特别长");
        Assert.NotNull(first);
        Host.Run(2f);
        // The second hint is shown in red.
        Assert.Equal(Color.red, ShownHint("第2句话").color);
        Host.Run(4f);
        // By 7.1 s the first hint, which was up by 1.1 s, has outlived its 5 s, while the second
        // is still shown.
        Assert.False(first.gameObject.activeSelf, "the first hint is gone after its 5 s");
        Assert.True(ShownHint("第2句话").gameObject.activeSelf);
    }

    [Fact]
    public void J31_MessageBoxButtonsRunTheirOwnCallbacks()
    {
        Host.Reset();
        MessageBoxDemo demo = new GameObject("Demo").AddComponent<MessageBoxDemo>();
        demo.ShowOkTip();
        MessageBox box = Object.FindObjectOfType<MessageBox>();
        Text message = box.transform.Find("MessageBoxRoot/Message").GetComponent<Text>();
        Assert.Equal("this is a tip!", message.text);
        Assert.False(box.transform.Find("MessageBoxRoot/Yes").gameObject.activeSelf);
        View.Tap(box, "MessageBoxRoot/OK");
        Assert.Equal("You click Ok", message.text);

        demo.ShowYesNo();
        View.Tap(box, "MessageBoxRoot/No");
        Assert.Equal("You click No", message.text);
        demo.ShowYesNo();
        View.Tap(box, "MessageBoxRoot/Yes");
        Assert.Equal("You click Yes", message.text);
        demo.ShowOption();
        View.Tap(box, "MessageBoxRoot/Cancel");
        Assert.Equal("You just give up!", message.text);
        // All the calls above reused one MessageBox instead of opening a new one each time.
        Assert.Single(Object.FindObjectsOfType<MessageBox>());
    }

    [Fact]
    public void J31_DialogNoAndYesSendTheirMessagesToTheTargetAndClose()
    {
        Host.Reset();
        // AddInfo is expected to place its dialog under the object named FWindow.
        Transform fWindow = new GameObject("FWindow").AddComponent<RectTransform>();
        GameObject target = new GameObject("Demo");
        target.AddComponent<MessageBoxDemo>();
        // The No button here calls ShowYesNo on the target, whose message is checked below.
        InfoWindowsCtrl.AddInfo(target, "Show a question?", "ShowOkTip", false, "ShowYesNo");
        InfoWindowsCtrl dialog = Object.FindObjectOfType<InfoWindowsCtrl>();
        Assert.Same(fWindow, dialog.transform.parent);
        Host.Frame();
        View.Tap(dialog, "Body/No");
        Host.Frame();
        // A destroyed Unity object compares as false, so this checks that the dialog closed
        // itself.
        Assert.False(dialog);
        Text message = Object.FindObjectOfType<MessageBox>().transform.Find("MessageBoxRoot/Message").GetComponent<Text>();
        Assert.Equal("Do you want to have a test!", message.text);

        // No method is given for No here; tapping Yes calls ShowOkTip.
        InfoWindowsCtrl.AddInfo(target, "Show a tip?", "ShowOkTip");
        dialog = Object.FindObjectOfType<InfoWindowsCtrl>();
        Assert.Equal("Show a tip?", dialog.info.text);
        View.Tap(dialog, "Body/Yes");
        Host.Frame();
        Assert.False(dialog);
        Assert.Equal("this is a tip!", message.text);
    }

    [Fact]
    public void J31_ReturnTogglesTheConsoleAndRunsTheTypedCommand()
    {
        Host.Reset();
        new GameObject("ConsoleStart").AddComponent<ConsoleStart>();
        Host.Frame();
        Host.PressKey(KeyCode.Return);
        Host.Frame();
        Assert.True(ConsoleCenter.Instance.gameObject.activeSelf);
        bool ran = false;
        // The command is registered after the console opens and is typed into its input field
        // before Return closes the console.
        ConsoleCenter.RegisterCallFunction("J31Test", () => ran = true);
        ConsoleCenter.inputField.text = "J31Test";
        Host.Frame();
        Host.PressKey(KeyCode.Return);
        Host.Frame();
        Assert.False(ConsoleCenter.Instance.gameObject.activeSelf);
        Assert.True(ran);
    }

    [Fact]
    public void J31_TipPausesTheGameAndATapAfterASecondClosesIt()
    {
        Host.Reset();
        Tip tip = new GameObject("Tip").AddComponent<Tip>();
        Host.Frame();
        Assert.Equal(0f, TimeManager.scale);
        Host.PressKey(KeyCode.Mouse0);
        Host.Frame();
        Host.Run(1f);
        // The first tap came before a second had passed, so the tip stays; the later tap closes it
        // and restores time.
        Assert.True(tip, "a tap within the first second is ignored");
        Host.PressKey(KeyCode.Mouse0);
        Host.Frame();
        Assert.False(tip);
        Assert.Equal(1f, TimeManager.scale);
    }

    [Fact]
    public void J31_TheScreenNeverSleepsWhileTheGameHasFocus()
    {
        Host.Reset();
        new GameObject("ScreenSleepManager").AddComponent<ScreenSleepManager>();
        Host.Frame();
        Host.SendToAll("OnApplicationFocus", true);
        // Focus keeps the screen awake, and a pause hands sleep back to the system setting.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Host.SendToAll("OnApplicationPause", true);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
    }

    [Fact]
    public void J31_SetScreenScalesALargeScreenDownToTheDesign()
    {
        Host.Reset();
        int width = Screen.width, height = Screen.height;
        // The screen size is restored in finally so later tests see the original size.
        try
        {
            Screen.width = 2048;
            Screen.height = 1536;
            new GameObject("SetScreen").AddComponent<SetScreen>();
            // The 1536 rows come down to 960, and the width is expected to be 1281.
            Assert.Equal(1281, Screen.width);
            Assert.Equal(960, Screen.height);
        }
        finally
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
