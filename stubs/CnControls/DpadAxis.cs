// Stand-in for DpadAxis (the CN Controls on-screen input plugin); not that library. One
// direction of an on-screen pad: while pressed, its registered virtual axis AxisName reads
// AxisMultiplier, the value when it was pressed (the game flips it for the D or R gear).
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class DpadAxis : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string AxisName = "Horizontal";
        public float AxisMultiplier = 1f;
        VirtualAxis axis;

        void OnEnable()
        {
            if (axis == null) axis = new VirtualAxis(AxisName);
            CnInputManager.RegisterVirtualAxis(axis);
        }

        void OnDisable()
        {
            axis.Value = 0f;
            CnInputManager.UnregisterVirtualAxis(axis);
        }

        public void OnPointerDown(PointerEventData eventData) { axis.Value = AxisMultiplier; }

        public void OnPointerUp(PointerEventData eventData) { axis.Value = 0f; }
    }
}
