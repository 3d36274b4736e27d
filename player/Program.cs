// The start: does the host's part for the first build scene, Cover. It sets the scene list, loads
// Cover (whose objects are built here as the scene holds them: a canvas, the template logo Image
// and the SplashScreen), runs frames and prints what the game logs until the game has switched
// to the next scene. An optional argument is SplashScreen's firstStartUpScene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static int Main(string[] args)
    {
        Host.Scenes.AddRange(SRScenes.All.Select(s => s.name));
        Host.SceneLoaded = name => { if (name == SRScenes.Cover.name) BuildCover(args.Length > 0 ? args[0] : string.Empty); };
        Application.LoadLevel(SRScenes.Cover.index);
        Host.Frame();
        float shown = 0f;
        while (Application.loadedLevelName == SRScenes.Cover.name && Time.unscaledTime < 30f)
        {
            Host.Frame(0.1f);
            if (Time.unscaledTime >= shown + 0.5f - 1e-4f)
            {
                shown = Time.unscaledTime;
                var logos = UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.name.EndsWith("(Clone)"));
                Console.WriteLine("t=" + shown.ToString("F1") + "s logos alpha: " + string.Join(" ", logos.Select(i => i.color.a.ToString("F2"))));
            }
        }
        Console.WriteLine("Scene now: " + Application.loadedLevelName);
        return Application.loadedLevelName == SRScenes.Cover.name ? 1 : 0;
    }

    // What the Cover scene holds.
    public static void BuildCover(string firstStartUpScene)
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        GameObject logo = new GameObject("Logo", typeof(RectTransform), typeof(Image));
        logo.transform.SetParent(canvas.transform, false);
        logo.SetActive(false);
        SplashScreen splash = new GameObject("SplashScreen").AddComponent<SplashScreen>();
        splash.splashImage = logo.GetComponent<Image>();
        splash.firstStartUpScene = firstStartUpScene;
        splash.splashAnims = new[] { "CompanyLogo", "GameLogo" }
            .Select(n => new SplashScreen.SplashImage { splashSprite = Resources.Load<Sprite>(n), useScale = true }).ToArray();
    }
}
