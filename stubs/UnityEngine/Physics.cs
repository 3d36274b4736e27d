// Stand-in for UnityEngine.Physics and RaycastHit (Unity's physics module); not that library.
// There is no physics world here, so every cast finds nothing.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct RaycastHit
    {
        // Filled by a hit; no cast hits anything here.
        public Vector3 point { get; private set; }
        public Vector3 normal { get; private set; }
        public Collider collider { get; private set; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return false; }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return new RaycastHit[0]; }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
