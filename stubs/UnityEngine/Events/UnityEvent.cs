// Stand-in for UnityEngine.Events (UnityAction, UnityEvent; Unity's engine module); not that
// library. Runtime listeners are not copied by Instantiate; persistent calls (saved with a view)
// are, and run first.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> listeners = new List<Delegate>();
        [SerializeField] internal PersistentCall[] m_PersistentCalls = new PersistentCall[0];

        public void RemoveAllListeners() { listeners.Clear(); }

        internal void Add(Delegate call) { if (call != null) listeners.Add(call); }

        internal void Remove(Delegate call) { listeners.Remove(call); }

        // A copy of the list, so a listener may add or remove listeners while it runs.
        internal Delegate[] Calls() { return listeners.ToArray(); }

        internal void InvokePersistent(object arg)
        {
            foreach (PersistentCall c in m_PersistentCalls)
            {
                if (!c.target) continue;
                object a = c.objectArgument ? c.objectArgument : this is UnityEvent ? c.intArgument : arg;
                bool called = false;
                foreach (MonoBehaviour mb in c.target.GetComponents<MonoBehaviour>())
                    if (called = Host.Call(mb, c.methodName, a)) break;
                if (!called && c.methodName == "SetActive") c.target.SetActive(c.boolArgument);
            }
        }
    }

    // A listener saved with a view: the method of that name on the first component of the target
    // that has one, active or not, given objectArgument when set (a component of the type the
    // method takes), else the event's argument (intArgument for an event without); or the target's
    // own SetActive(boolArgument).
    [Serializable]
    public class PersistentCall
    {
        public GameObject target;
        public string methodName;
        public int intArgument;
        public Object objectArgument;
        public bool boolArgument;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }

        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (Delegate d in Calls()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
