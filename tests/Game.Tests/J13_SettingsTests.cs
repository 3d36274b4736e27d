/*
 * Drives the sound settings panel, the pause menu's sound switch and the menu's setting button
 * through their UI calls, and checks what each writes to PersistentAudioSettings, MasterAudio and
 * PlayerPrefs. OpenSettings pushes the panel and waits one frame before the lookup, so the panel's
 * start-up code has run. The first test destroys its panel and opens a new one, so the saved
 * values are read back rather than kept in the old object.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J13_SettingsTests
{
    static SoundSetting OpenSettings()
    {
        WidgetManager.Instance.Push(WidgetName.SettingPanel, true);
        Host.Frame();
        return Object.FindObjectOfType<SoundSetting>();
    }

    [Fact]
    public void J13_MutedMusicIsSavedAtZeroAndTheNextPanelReadsItBackWithTheControlScheme()
    {
        Host.Reset();
        // The top bar's settings button, turned while the panel is open.
        UITween button = new GameObject("SettingButton").AddComponent<UITween>();
        button.tweenName = "SettingButton";
        button.tweenType = UITween.UITweenType.uiScale;
        button.showTargetScale = Vector3.one;
        SoundSetting settings = OpenSettings();
        // One click on the music toggle is expected to zero both the saved music volume and
        // MasterAudio's playlist volume, while the mixer volume stays unset.
        settings.music.OnPointerClick(null);
        // The steering wheel choice is expected to store 1 under CtrlType.
        settings.transform.Find("Controls/SteeringWheel").GetComponent<Button>().OnPointerClick(null);
        Host.Frame();
        Assert.Equal(0f, PersistentAudioSettings.MusicVolume);
        Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);
        Assert.Null(PersistentAudioSettings.MixerVolume);
        Assert.True(settings.transform.Find("Music/Off").GetComponent<Image>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("CtrlType"));

        WidgetManager.Instance.Pop(true);
        // The 1.2 seconds let the close run before the top bar's settings button is expected at
        // zero scale.
        Host.Run(1.2f);
        Assert.Equal(Vector3.zero, button.transform.localScale);

        // The panel goes with its scene; the next one reads what was saved.
        Object.Destroy(WidgetManager.Instance.GetWidget(WidgetName.SettingPanel).gameObject);
        Host.Frame();
        settings = OpenSettings();
        Assert.False(settings.music.isOn);
        Assert.True(settings.sound.isOn);
        // Only the second of CtrlChoose's three entries is active, which is the same choice as the
        // one stored.
        Assert.Equal(new[] { false, true, false }, settings.GetComponentInChildren<CtrlChoose>().yess.Select(y => y.activeSelf));
    }

    static GameObject Child(string name, Component parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    [Fact]
    public void J13_SoundOffSilencesTheNextScenesSoundsUntilTurnedOnAgain()
    {
        Host.Reset();
        // Turning sound off from the panel is expected to store a mixer volume of 0.
        OpenSettings().sound.OnPointerClick(null);
        Assert.Equal(0f, PersistentAudioSettings.MixerVolume);

        // The level's scene: a looping sound with its check, a car whose sounds are switched
        // together and the pause menu's sound switch.
        AudioSource engine = new GameObject("Engine").AddComponent<AudioSource>();
        engine.gameObject.AddComponent<SoundVolumeCheck>();
        engine.loop = true;
        engine.Play();
        SoundOpenClose car = new GameObject("Car").AddComponent<SoundOpenClose>();
        AudioSource horn = Child("Horn", car).AddComponent<AudioSource>();
        EasySetting pause = new GameObject("Pause").AddComponent<EasySetting>();
        pause.sound = new EasySetting.AudioControl { On = new[] { Child("On", pause) }, Off = new[] { Child("Off", pause) } };
        pause.music = new EasySetting.AudioControl { On = new GameObject[0], Off = new GameObject[0] };
        // One frame lets the new objects start: the looping engine is then muted and stopped, and
        // the pause switch shows Off.
        Host.Frame();
        Assert.True(engine.mute);
        Assert.False(engine.isPlaying);
        Assert.True(pause.sound.Off[0].activeSelf);
        Assert.False(pause.sound.On[0].activeSelf);
        Host.Run(1.1f);
        Assert.False(horn.enabled);

        pause.OnSound();
        Assert.Equal(1f, PersistentAudioSettings.MixerVolume);
        Assert.True(pause.sound.On[0].activeSelf);
    }

    [Fact]
    public void J13_TheMenusSettingButtonLightsWhileTheSettingWindowIsOpen()
    {
        Host.Reset();
        GameObject go = new GameObject("Setting");
        // The object stays inactive while the sprites are set, so ClickChangeSprite's enable-time
        // code runs with both sprites already in place.
        go.SetActive(false);
        ClickChangeSprite button = go.AddComponent<ClickChangeSprite>();
        Image image = go.AddComponent<Image>();
        go.AddComponent<Button>();
        button.ActivateSprite = Resources.Load<Sprite>("UI/SettingOn");
        button.NoActivateSprite = Resources.Load<Sprite>("UI/SettingOff");
        go.SetActive(true);
        TestWindow menu = new GameObject("Menu").AddComponent<TestWindow>();
        menu.settingobj = button;
        menu.SettingHideOBJ = new[] { new GameObject("Help") };

        // OpenHelp toggles: the first call lights the button and hides the listed objects, and the
        // second closes the Setting window and undoes both.
        menu.OpenHelp();
        Assert.Same(button.ActivateSprite, image.sprite);
        Assert.False(menu.SettingHideOBJ[0].activeSelf);
        menu.OpenHelp();
        Assert.False(GameWindowInterface.GetWindow(GameWindow.Setting).isActivate);
        Assert.Same(button.NoActivateSprite, image.sprite);
        Assert.True(menu.SettingHideOBJ[0].activeSelf);
    }
}
