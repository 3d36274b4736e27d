// Stand-in for DpadAxis (the CN Controls on-screen input plugin); not that library. One
// direction of an on-screen pad; the game reads and flips its AxisMultiplier (D or R gear).
using UnityEngine;

namespace CnControls
{
    public class DpadAxis : MonoBehaviour
    {
        public float AxisMultiplier;
    }
}
