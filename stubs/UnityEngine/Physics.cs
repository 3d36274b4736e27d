// Stand-in for UnityEngine.Physics and RaycastHit (Unity's physics module); not that library.
// There is no simulation: a cast is tested against the active, enabled colliders in the layer
// mask (a box, a sphere, a mesh collider by its mesh's bounds), triggers too, nearest first. A ray
// that starts inside a collider does not hit it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// The hit distance is an internal field in this stub, so code outside the assembly cannot
        /// read it, unlike Unity, where RaycastHit.distance is a public property.
        /// </summary>
        internal float distance;
    }

    public static class Physics
    {
        // Every layer but Ignore Raycast.
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask).Count > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        /// <summary>
        /// The hits come back nearest first here, because Cast sorts them, unlike Unity, whose
        /// RaycastAll returns them in no set order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask).ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
        }

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Object o in Host.FindAll(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit hit;
                if (Hit(c, origin, dir, out hit) && hit.distance <= maxDistance) hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static bool Hit(Collider c, Vector3 origin, Vector3 dir, out RaycastHit hit)
        {
            hit = new RaycastHit { collider = c };
            Transform t = c.transform;
            if (c is SphereCollider sphere)
            {
                Vector3 s = t.lossyScale;
                float r = sphere.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                Vector3 toCenter = t.position - origin;
                float along = Vector3.Dot(toCenter, dir);
                float d2 = toCenter.sqrMagnitude - along * along;
                if (toCenter.sqrMagnitude <= r * r || along < 0 || d2 > r * r) return false;
                hit.distance = along - (float)Math.Sqrt(r * r - d2);
                hit.point = origin + dir * hit.distance;
                hit.normal = (hit.point - t.position).normalized;
                return true;
            }
            Bounds box;
            // Only sphere, box and mesh colliders can be hit in this stub, and any other shape,
            // such as a capsule, falls through to a miss, unlike Unity, which tests every collider
            // shape.
            if (c is BoxCollider b) box = new Bounds(b.center, b.size);
            else if (c is MeshCollider m && m.sharedMesh != null) box = m.sharedMesh.bounds;
            else return false;

            // The box's slabs in its own space, where the ray's parameter is still the world distance.
            Vector3 lo = t.InverseTransformPoint(origin), ld = t.InverseTransformVector(dir);
            float[] o = { lo.x, lo.y, lo.z }, d = { ld.x, ld.y, ld.z };
            float[] min = { box.center.x - box.size.x / 2, box.center.y - box.size.y / 2, box.center.z - box.size.z / 2 };
            float[] max = { box.center.x + box.size.x / 2, box.center.y + box.size.y / 2, box.center.z + box.size.z / 2 };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                if (t1 > enter) { enter = t1; axis = i; }
                exit = Mathf.Min(exit, t2);
            }
            if (axis < 0 || enter < 0 || enter > exit) return false;
            float[] n = new float[3];
            n[axis] = d[axis] > 0 ? -1 : 1;
            hit.distance = enter;
            hit.point = origin + dir * enter;
            hit.normal = t.TransformDirection(new Vector3(n[0], n[1], n[2])).normalized;
            return true;
        }
    }
}
