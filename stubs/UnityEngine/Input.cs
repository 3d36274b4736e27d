// Stand-in for UnityEngine.Input (Unity's engine module); not that library. It reads what a
// player gives through Host (PressKey, ReleaseKey, SetAxis, MousePosition, Acceleration).
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Host.keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        public static Vector3 acceleration { get { return Host.Acceleration; } }
        public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        // A button is held while the Host gives its axis a non-zero value.
        public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0f; }
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }
}
