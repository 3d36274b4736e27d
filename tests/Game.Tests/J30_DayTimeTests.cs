/*
 * Builds a day-time system in code with two weather presets and checks how it drives the clock,
 * the sun's colour, a building's lightmap value, rain objects and the time saved in PlayerPrefs.
 * TimeInitType chooses where the starting time comes from: the clock singleton, a field value or
 * the last saved time. Each test picks one of these. The level's weather setting selects the
 * preset, and a NoRainTrigger hides the rain while a collider is inside it. The last test checks
 * that music switched off in the settings panel stays off once a level sound script runs.
 */
using DarkTonic.MasterAudio;
using milaTor.Widget;
using UnityEngine;
using Xunit;

public class J30_DayTimeTests
{
    // What the level scene holds: the sun, a day-time system with one preset per weather (the
    // light colour keyed at 8 and 12 o'clock, rain only in the second) and a building whose
    // lightmap material switches on outside 9..18.
    static LanvozaDayTimeSystem BuildScene(LanvozaDayTimeSystem.TimeInitType initType, out Light sun, out GameObject rain, bool editorMode = false)
    {
        sun = new GameObject("Sun").AddComponent<Light>();
        rain = new GameObject("Rain");
        DayTimeData sunny = new DayTimeData { name = "Sunny" };
        sunny.lightColorCurve.AddColor(new Color(0.2f, 0.2f, 0.4f), 8);
        sunny.lightColorCurve.AddColor(Color.white, 12);
        DayTimeData rainy = new DayTimeData { name = "Rainy" };
        rainy.specialWeatherObject.Add(rain);
        GameObject go = new GameObject("LanvozaDayTimeSystem");
        // Inactive while the presets and the sun are assigned, so the system starts with them in
        // place.
        go.SetActive(false);
        LanvozaDayTimeSystem system = go.AddComponent<LanvozaDayTimeSystem>();
        system.sun = sun;
        system.timeInitType = initType;
        system.isEditorMode = editorMode;
        system.datas.Add(sunny);
        system.datas.Add(rainy);
        go.SetActive(true);
        return system;
    }

    [Fact]
    public void J30_AnHourMovesTheClockTheLightColourAndTheBuildingLights()
    {
        Host.Reset();
        DayTimeSystemClock clock = DayTimeSystemClock.GetSington();
        // The shared clock is set to 8 before the system starts, and the LocalTime run is expected
        // to begin from there.
        clock.nowTime = 8;
        Material building = new Material((Shader)null);
        BuildLightmapDayTimeHandle handle = new GameObject("Building").AddComponent<BuildLightmapDayTimeHandle>();
        handle.buildMaterials = new[] { building };
        LanvozaDayTimeSystem system = BuildScene(LanvozaDayTimeSystem.TimeInitType.LocalTime, out Light sun, out GameObject rain);
        Assert.False(rain.activeSelf);

        Host.Run(0.6f, 0.02f);
        float morning = system.nowTime;
        Assert.InRange(morning, 8.1f, 9f);
        // Just past 8 the building is outside 9..18, so its lightmap value is 1; an hour later it
        // is 0.
        Assert.Equal(1f, building.GetFloat("_LightValue"));
        float morningRed = sun.color.r;
        // Just past the 8 o'clock key, the red channel stays near its keyed 0.2.
        Assert.InRange(morningRed, 0.2f, 0.3f);

        // 0.2 hours every 10 frames of 0.02 s: an hour a second.
        Host.Run(1f, 0.02f);
        Assert.Equal(morning + 1f, system.nowTime, 3);
        Assert.Equal(system.nowTime, clock.nowTime);
        Assert.Equal(system.datas[0].GetLightColor(system.nowTime), sun.color);
        Assert.True(sun.color.r > morningRed && sun.color.r < 1f);
        Assert.Equal(0f, building.GetFloat("_LightValue"));
    }

    [Fact]
    public void J30_RainFollowsTheLevelsWeatherAndStopsWhereTheBusParks()
    {
        Host.Reset();
        // Weather 2 on the current level is expected to select the preset at index 1, the rainy
        // one.
        Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).weather = 2;
        LanvozaDayTimeSystem system = BuildScene(LanvozaDayTimeSystem.TimeInitType.FieldValue, out Light sun, out GameObject rain);
        SceneChanger changer = new GameObject("SceneChanger").AddComponent<SceneChanger>();
        NoRainTrigger shelter = new GameObject("Shelter").AddComponent<NoRainTrigger>();
        shelter.sceneChanger = changer;
        Host.Run(0.4f);
        Assert.Equal(1, system.index);
        Assert.True(rain.activeSelf);

        Collider bus = new GameObject("ParkCube").AddComponent<BoxCollider>();
        // Trigger callbacks are sent by name, as the physics step would send them.
        shelter.SendMessage("OnTriggerEnter", bus);
        Assert.False(rain.activeSelf);
        shelter.SendMessage("OnTriggerExit", bus);
        Assert.True(rain.activeSelf);
    }

    [Fact]
    public void J30_TheDayWrapsAt24AndTheTimeIsSavedForTheNextScene()
    {
        Host.Reset();
        PlayerPrefs.SetFloat("LanvozaDayTimeSystem_NowTime", 23.9f);
        LanvozaDayTimeSystem system = BuildScene(LanvozaDayTimeSystem.TimeInitType.LastTime, out Light sun, out GameObject rain);
        Host.Run(0.6f, 0.02f);
        float time = system.nowTime;
        // From 23.9, another 0.6 hours at an hour a second reaches about 24.5, which wraps to
        // about 0.5.
        Assert.InRange(time, 0f, 1f);
        Object.Destroy(system.gameObject);
        // Destroy takes effect at the end of the frame, so a frame runs before the saved value is
        // read.
        Host.Frame(0.02f);
        Assert.Equal(time, PlayerPrefs.GetFloat("LanvozaDayTimeSystem_NowTime"));
    }

    [Fact]
    public void J30_ABuildSavedInEditorModeStillRunsTheDay()
    {
        Host.Reset();
        LanvozaDayTimeSystem system = BuildScene(LanvozaDayTimeSystem.TimeInitType.FieldValue, out Light sun, out GameObject rain, true);
        Host.Run(1.5f, 0.02f);
        // The editor flag is cleared at run time, and the time still moves 1.5 hours in 1.5
        // seconds.
        Assert.False(system.isEditorMode);
        Assert.InRange(system.nowTime, 1f, 2f);
    }

    [Fact]
    public void J30_MusicTurnedOffInTheSettingsStaysOffInTheLevel()
    {
        Host.Reset();
        WidgetManager.Instance.Push(WidgetName.SettingPanel, true);
        Host.Frame();
        Object.FindObjectOfType<SoundSetting>().music.OnPointerClick(null);
        // Clicking the music toggle drops the playlist volume to zero, and a second later, with a
        // sound script in the scene, it is still zero.
        Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);
        new GameObject("Sounds").AddComponent<SoundsStmosphere>().humanSounds = new GameObject("Human").AddComponent<AudioSource>();
        Host.Run(1f);
        Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);
    }
}
