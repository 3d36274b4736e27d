// Part of the UnityEngine stand-in (not Unity): Instantiate's deep copy. Copies a GameObject tree
// with its components' serialized fields (public or [SerializeField], of a type Unity serializes),
// and points references inside the copied tree at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Action<Transform> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = Copy(source, map);
            root.name = source.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, worldSpace);
            place?.Invoke(root.transform);
            Enter(root);
            if (root.activeInHierarchy) Host.Activate(root);
            return original is GameObject ? (Object)root : map[original];
        }

        // The copied tree, not yet in the scene (also a view nested in another view).
        internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject root = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> p in map) CopyFields(p.Key, p.Value, map);
            return root;
        }

        // An asset (material, mesh ...) is copied field by field, its collections too.
        static Object CloneAsset(Object original)
        {
            // Unity copies an asset through its serializer, but here every instance field is
            // copied, serialized or not. Collections and arrays are copied shallowly, so their
            // elements stay shared with the original.
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            for (Type t = original.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(original);
                    if (v is ICollection && !(v is Array)) v = Activator.CreateInstance(v.GetType(), v);
                    else if (v is Array a) v = a.Clone();
                    f.SetValue(copy, v);
                }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.activeState = src.activeState;
            dst.tag = src.tag;
            dst.layer = src.layer;
            map[src] = dst;
            foreach (Component c in src.components)
            {
                if (c.destroyed) continue;
                Component copy;
                if (c is Transform)
                {
                    if (c is RectTransform) dst.AttachTransform(new RectTransform());
                    copy = dst.transform;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = dst;
                    dst.components.Add(copy);
                }
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.destroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        // Puts a built tree into the scene; Awake and OnEnable follow when it is active.
        internal static void Enter(GameObject go)
        {
            Host.Register(go);
            foreach (Component c in go.components)
                if (c is MonoBehaviour mb) Host.Track(mb);
            foreach (Transform child in go.transform.children) Enter(child.gameObject);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    // Up to depth 2 this accepts an array of arrays or a list of lists, which
                    // Unity's serializer does not serialize.
                    if (IsSerializable(f.FieldType, 0)) yield return f;
                }
        }

        // As Unity's serializer does for a new component: no serialized string, array, list or
        // [Serializable] object (a UnityEvent ...) is left null.
        internal static void FillDefaults(object o)
        {
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    f.SetValue(o, Activator.CreateInstance(t, true));
            }
        }

        internal static bool IsSerializable(Type t, int depth)
        {
            if (depth > 2) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), depth + 1);
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0], depth + 1);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 0));
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            // A null class or string field stays null in the copy, where Unity's serializer gives
            // a new instance or an empty string. A struct is copied whole, including fields Unity
            // would not serialize.
            if (v == null || type.IsValueType || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Type et = type.GetElementType() ?? a.GetType().GetElementType();
                Array copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
                return copy;
            }
            if (v is IList list)
            {
                Type et = v.GetType().GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(CopyValue(e, et, map, depth + 1));
                return copy;
            }
            if (depth > 8) return null;
            object obj = Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in SerializedFields(v.GetType())) f.SetValue(obj, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
            return obj;
        }
    }
}
