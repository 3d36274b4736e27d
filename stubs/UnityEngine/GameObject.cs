// Stand-in for UnityEngine.GameObject (Unity's engine module); not that library. Holds its
// components, activation state, tag and layer; the lifecycle messages are sent through Host.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Components sit in a list whose first entry is the transform, and AttachTransform swaps that
    /// slot when AddComponent turns the Transform into a RectTransform. Objects made with the
    /// public constructors register with Host, so activation changes and added behaviours go
    /// through Host's lifecycle. With inScene false, SetActive and AddComponent send no lifecycle
    /// messages. Lookups skip destroyed components, and activeInHierarchy walks the parent chain,
    /// so an inactive ancestor hides a whole subtree from Find, SendMessage and the default child
    /// searches.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeState = true;
        internal bool inScene;
        internal bool dontDestroyOnLoad;
        Transform cachedTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AttachTransform(new Transform());
            if (inScene) Host.Register(this);
        }

        internal void AttachTransform(Transform t)
        {
            t.gameObject = this;
            if (components.Count == 0) components.Add(t);
            else components[0] = t;
            cachedTransform = t;
        }

        public Transform transform { get { return cachedTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeState; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = cachedTransform; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeState) return false;
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeState == value || destroyed) return;
            bool was = activeInHierarchy;
            activeState = value;
            if (!inScene) return;
            bool now = activeInHierarchy;
            if (was && !now) Host.Deactivate(this);
            else if (!was && now) Host.Activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            if (type == typeof(RectTransform) && !(cachedTransform is RectTransform))
            {
                RectTransform rt = new RectTransform();
                cachedTransform.MoveTo(rt);
                AttachTransform(rt);
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Cloner.FillDefaults(c);
            c.gameObject = this;
            components.Add(c);
            if (inScene) Host.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !c.Equals(null)) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !c.destroyed) received |= Host.Call(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// options is ignored: every object up the chain is sent DontRequireReceiver, so nothing is
        /// logged when no method answers, unlike Unity, which logs an error under RequireReceiver.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
                t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    int i = path.IndexOf('/');
                    if (go.transform.parentTransform == null && go.name == path.Substring(0, i))
                    {
                        Transform t = go.transform.Find(path.Substring(i + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
