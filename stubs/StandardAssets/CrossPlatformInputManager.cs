// Stand-in for CrossPlatformInputManager (Unity's Standard Assets, CrossPlatformInput); not that
// library. Reads the engine's Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }

        public static bool GetButton(string name)
        {
            return Input.GetButton(name);
        }
    }
}
