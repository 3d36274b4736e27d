using System;
using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    /// <summary>
    /// Helpers and extension methods shared by the editor commands and the game scripts.
    /// </summary>
    public static class ExtensityMethod
    {
        /// <summary>
        /// Removes null entries and destroyed Unity objects from the list.
        /// </summary>
        public static void ClearNullItem<T>(ref List<T> list)
        {
            list.RemoveAll(item => item == null || (item is UnityEngine.Object && (item as UnityEngine.Object) == null));
        }

        /// <summary>
        /// Destroy while playing, DestroyImmediate in the editor.
        /// </summary>
        public static void DestroyObject(this UnityEngine.Object obj)
        {
            if (Application.isPlaying)
            {
                UnityEngine.Object.Destroy(obj);
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(obj);
            }
        }

        /// <summary>
        /// Whether the object's layer is one of the mask's layers (a LayerMask converts to its int value).
        /// </summary>
        public static bool IsInLayerMask(this GameObject go, int layerMask)
        {
            return (layerMask & (1 << go.layer)) != 0;
        }

        public static void SetGameObjectLayer(this GameObject go, int layer, bool includeChildren)
        {
            go.layer = layer;
            if (includeChildren)
            {
                foreach (Transform child in go.transform)
                {
                    child.gameObject.SetGameObjectLayer(layer, true);
                }
            }
        }

        /// <summary>
        /// The first component in the object or its children whose type (or a base type) has the given name.
        /// </summary>
        public static Component GetComponentInChildren(this GameObject go, string typeName, bool includeInactive)
        {
            List<Component> list = go.GetComponentsInChildren(typeName, includeInactive);
            return list.Count > 0 ? list[0] : null;
        }

        public static List<Component> GetComponentsInChildren(this GameObject go, string typeName, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in go.GetComponentsInChildren<Component>(includeInactive))
            {
                if (IsTypeNamed(c.GetType(), typeName))
                {
                    list.Add(c);
                }
            }
            return list;
        }

        static bool IsTypeNamed(Type type, string typeName)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.Name == typeName || t.FullName == typeName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
