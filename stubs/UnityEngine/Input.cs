// Stand-in for UnityEngine.Input (Unity's engine module); not that library. It reads what a
// player gives through Host (PressKey, MousePosition, Acceleration); no joystick or keys give an
// axis here.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        public static Vector3 acceleration { get { return Host.Acceleration; } }
        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetButton(string buttonName) { return false; }
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }
}
