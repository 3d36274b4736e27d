// Stand-in for the base of Curvy's generator modules (FluffyUnderware.Curvy.Generator.CGModule);
// not that library. Holds the dirty flag and the editor layout properties, and does no generating.
using System;
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    public class CGModule : MonoBehaviour
    {
        public CGModuleProperties Properties = new CGModuleProperties();

        // Set when the module's input changed and its output must be rebuilt.
        public bool Dirty { get; set; }

        protected virtual void OnEnable() { }
    }

    [Serializable]
    public class CGModuleProperties
    {
        public float MinWidth;
        public float LabelWidth;
    }
}
