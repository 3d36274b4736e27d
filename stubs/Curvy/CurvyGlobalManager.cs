// Stand-in for Curvy's global settings holder (FluffyUnderware.Curvy.CurvyGlobalManager); not that
// library. Only the gizmo size the game's gizmos read.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvyGlobalManager : MonoBehaviour
    {
        public static float GizmoControlPointSize = 0.15f;
    }
}
