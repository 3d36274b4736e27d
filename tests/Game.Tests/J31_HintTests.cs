using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VelreNex;
using Xunit;

public class J31_HintTests
{
    static Text ShownHint(string text)
    {
        return Object.FindObjectsOfType<HintInfo>().Select(h => h.showinfo).FirstOrDefault(t => t.text == text);
    }

    [Fact]
    public void J31_HintTestShowsItsHintsInTurnAndEachFadesAway()
    {
        Host.Reset();
        UITween tween = new GameObject("Test").AddComponent<UITween>();
        tween.tweenName = "test";
        new GameObject("hintTest").AddComponent<hintTest>();
        Host.Frame();
        Assert.True(tween.isShow, "hintTest plays the tween named test");
        Host.Run(1.1f);
        Text first = ShownHint("第一句话特别特别特别特别特别特别特别特别特别长");
        Assert.NotNull(first);
        Host.Run(2f);
        Assert.Equal(Color.red, ShownHint("第2句话").color);
        Host.Run(4f);
        Assert.False(first.gameObject.activeSelf, "the first hint is gone after its 5 s");
        Assert.True(ShownHint("第2句话").gameObject.activeSelf);
    }

    [Fact]
    public void J31_MessageBoxTipCallsBackOnItsOkButton()
    {
        Host.Reset();
        MessageBoxDemo demo = new GameObject("Demo").AddComponent<MessageBoxDemo>();
        demo.ShowOkTip();
        MessageBox box = Object.FindObjectOfType<MessageBox>();
        Text message = box.transform.Find("MessageBoxRoot/Message").GetComponent<Text>();
        Button ok = box.transform.Find("MessageBoxRoot/OK").GetComponent<Button>();
        Assert.Equal("this is a tip!", message.text);
        Assert.False(box.transform.Find("MessageBoxRoot/Yes").gameObject.activeSelf);
        box.OnButtonClick(box.transform.Find("MessageBoxRoot/Cancel").GetComponent<Button>());
        Assert.Equal("this is a tip!", message.text);
        box.OnButtonClick(ok);
        Assert.Equal("You click Ok", message.text);
        Assert.Single(Object.FindObjectsOfType<MessageBox>());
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
        ConsoleCenter.RegisterCallFunction("J31Test", () => ran = true);
        ConsoleCenter.inputField.text = "J31Test";
        Host.ReleaseKey(KeyCode.Return);
        Host.Frame();
        Host.PressKey(KeyCode.Return);
        Host.Frame();
        Assert.False(ConsoleCenter.Instance.gameObject.activeSelf);
        Assert.True(ran);
    }
}
