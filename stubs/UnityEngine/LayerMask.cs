// Stand-in for UnityEngine.LayerMask (Unity's engine module); not that library. The layer names
// are this project's layer settings (Unity's built-in layers and the project's own, as listed in
// the game's SRLayers), copied here as data.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        [SerializeField] int m_Mask;

        static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Vehicle";
            names[9] = "Wheel";
            names[10] = "Ground";
            names[11] = "Shodow";
            names[12] = "Item";
            names[13] = "TrafficPoint";
            names[14] = "SmallItem";
            names[15] = "Build";
            names[16] = "Goods";
            names[17] = "CarCreatTrigger";
            names[18] = "NpcCar";
            names[19] = "ParkArea";
        }

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        // -1 for a name that is no layer.
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }

        // "" for a layer without a name.
        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        }
    }
}
