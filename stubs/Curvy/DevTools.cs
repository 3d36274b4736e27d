// Stand-in for the DevTools helpers shipped with Curvy (FluffyUnderware.DevTools); not that library.
using UnityEngine;

namespace FluffyUnderware.DevTools
{
    public static class DTUtility
    {
        // There is no scene view here to measure handles in, so a handle is one unit, as in a player.
        public static float GetHandleSize(Vector3 position) { return 1f; }
    }

    // Inspector drawing hint for a Vector3 field; changes nothing here.
    public class VectorExAttribute : PropertyAttribute { }
}
