// Stand-in for CnInputManager (the CN Controls on-screen input plugin); not that library. An axis
// name with registered virtual axes reads them (the first non-zero value, else 0); a name with
// none reads UnityEngine.Input. Host.Reset clears the registrations.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, List<VirtualAxis>> axes = new Dictionary<string, List<VirtualAxis>>();

        static CnInputManager()
        {
            Host.Resetting += axes.Clear;
        }

        public static float GetAxis(string axisName)
        {
            if (!axes.TryGetValue(axisName, out List<VirtualAxis> list) || list.Count == 0)
                return Input.GetAxis(axisName);
            foreach (VirtualAxis axis in list)
                if (axis.Value != 0f) return axis.Value;
            return 0f;
        }

        public static void RegisterVirtualAxis(VirtualAxis virtualAxis)
        {
            if (!axes.TryGetValue(virtualAxis.Name, out List<VirtualAxis> list))
                axes[virtualAxis.Name] = list = new List<VirtualAxis>();
            list.Add(virtualAxis);
        }

        public static void UnregisterVirtualAxis(VirtualAxis virtualAxis)
        {
            if (axes.TryGetValue(virtualAxis.Name, out List<VirtualAxis> list)) list.Remove(virtualAxis);
        }
    }
}
