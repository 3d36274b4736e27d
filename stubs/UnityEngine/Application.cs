// Stand-in for UnityEngine.Application, Screen and SystemInfo (Unity's engine module); not that
// library. Scene loads go through Host: a load completes at the end of a frame.
namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// isPlaying is fixed at true and isEditor at false, as in a built player; Unity reports
        /// the editor's real state.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static string productName = "Bus Driver";
        public static string bundleIdentifier = "com.game.busdriver";

        public static void LoadLevel(int index) { Host.QueueLoad(index, false, false); }
        public static void LoadLevel(string name) { Host.QueueLoad(Host.SceneIndex(name), false, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return Host.QueueLoad(index, false, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.QueueLoad(Host.SceneIndex(name), false, true); }
        public static void LoadLevelAdditive(string name) { Host.QueueLoad(Host.SceneIndex(name), true, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.QueueLoad(Host.SceneIndex(name), true, true); }

        /// <summary>
        /// Nothing is opened, unlike Unity: the URL is only recorded in Host.OpenedURLs and logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.OpenedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }

        /// <summary>
        /// The fullscreen flag is ignored, unlike Unity.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "stand-in-device";
        public static int graphicsShaderLevel = 30;
    }
}
