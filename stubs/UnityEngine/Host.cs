// The host's part of the UnityEngine stand-in (Unity has no such class; this is not Unity). It
// keeps the live objects, sends the lifecycle messages by reflection, runs frames (Start,
// FixedUpdate, Update, Invokes, coroutines, LateUpdate, end of frame, scene loads, destroys) and
// holds what a player or the build gives: the scene list, the Resources folder and the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

// The tests do the host's part too (Resetting, a clicked push notification).
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTimeAccum;
        static bool inEndOfFrame;

        /// <summary>The build's scene list, by build index (e.g. from SRScenes.All).</summary>
        public static readonly List<string> Scenes = new List<string>();

        /// <summary>Called with a scene's name once it is loaded, to build the objects the scene holds.</summary>
        public static Action<string> SceneLoaded;

        /// <summary>Folder that Resources.Load reads.</summary>
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Everything logged through Debug, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Every address Application.OpenURL was asked to open, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>Raised by Reset so that the stand-ins clear their own state.</summary>
        internal static event Action Resetting;

        // ---- registry and lifecycle ----

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (GameObject go in objects)
            {
                if (go.transform == t) return i;
                if (go.transform.parentTransform == null) i++;
            }
            return -1;
        }

        internal static void Track(MonoBehaviour mb) { behaviours.Add(mb); }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.m_Enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable", null);
                if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Wake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeState) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.onEnabled) Disable(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeState) Deactivate(child.gameObject);
        }

        static void Disable(MonoBehaviour mb)
        {
            mb.onEnabled = false;
            // Deactivating the object stops the behaviour's coroutines, but EnabledChanged below
            // does not, so turning only enabled off leaves them running, as in Unity.
            StopCoroutines(mb, c => true);
            Call(mb, "OnDisable", null);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
            if (b.m_Enabled) Wake(mb);
            else if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, "OnDisable", null);
            }
        }

        // ---- messages by reflection ----

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the method named <paramref name="name"/> on the behaviour, as SendMessage does.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            if (FindMethod(mb.GetType(), name) == null) return false;
            object r = CallReturning(mb, name, arg);
            // Only a Start or OnLevelWasLoaded that returns an IEnumerator is run as a coroutine;
            // the enumerator any other message returns is dropped.
            if (r is IEnumerator e && (name == "Start" || name == "OnLevelWasLoaded")) StartCoroutine(mb, e);
            return true;
        }

        internal static object CallReturning(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            // A Component argument whose type the parameter does not take is replaced by the first
            // component of the parameter's type on that argument's own object, or null, so a
            // persistent call's objectArgument reaches its method.
            if (arg is Component c && ps.Length == 1 && !ps[0].ParameterType.IsInstanceOfType(arg)) arg = c.GetComponent(ps[0].ParameterType);
            try
            {
                return m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
                return null;
            }
        }

        // ---- Invoke ----

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public float at, rate;
            public int frame;
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = mb, name = name, at = Time.time + time, rate = rate, frame = Time.frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            invokes.RemoveAll(i => i.owner == (object)mb && (name == null || i.name == name));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                // An entry never fires in the frame that added it, even with a delay of 0. A
                // repeating entry moves on by its rate (at least 0.0001 s) and fires at most once
                // per frame, so a rate shorter than a frame falls behind.
                if (Time.time < i.at || Time.frameCount <= i.frame) continue;
                if (i.rate < 0f) invokes.Remove(i);
                else i.at += Mathf.Max(i.rate, 0.0001f);
                Call(i.owner, i.name, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = mb, routine = routine };
            co.stack.Push(routine);
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)mb && match(c)) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Finish(co);
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.frame = Time.frameCount;
                co.setAtEnd = inEndOfFrame;
                if (y is WaitForSeconds ws) co.until = Time.time + ws.seconds;
                else if (y is WaitForSecondsRealtime wr) co.until = Time.realtimeSinceStartup + wr.waitTime;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame, bool afterFixed)
        {
            object y = co.wait;
            if (y is WaitForEndOfFrame) return endOfFrame && !(co.frame == Time.frameCount && co.setAtEnd);
            if (endOfFrame) return false;
            if (y is WaitForFixedUpdate) return afterFixed;
            if (afterFixed) return false;
            // Other waits never resume in the frame they were yielded in, so a yield null resumes
            // in the next frame's Update pass.
            if (Time.frameCount <= co.frame) return false;
            if (y is WaitForSeconds) return Time.time >= co.until;
            if (y is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.until;
            if (y is AsyncOperation op) return op.isDone;
            if (y is Coroutine other) return other.done;
            return true;
        }

        static void RunCoroutines(bool endOfFrame, bool afterFixed)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, endOfFrame, afterFixed)) Step(co);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object o, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go) DestroyGameObject(go);
            else if (o is Transform tr) DestroyGameObject(tr.gameObject);
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnabled) Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy", null);
                    behaviours.Remove(mb);
                    CancelInvoke(mb, null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.inScene && go.activeInHierarchy) Deactivate(go);
            SendDestroy(go);
            Transform parent = go.transform.parentTransform;
            if (parent != null) parent.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", null);
            foreach (Transform child in go.transform.children.ToArray()) SendDestroy(child.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) { behaviours.Remove(mb); CancelInvoke(mb, null); pendingStart.Remove(mb); }
            }
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
                if (Time.time >= p.Value)
                {
                    pendingDestroy.Remove(p);
                    DestroyNow(p.Key);
                }
        }

        // ---- scenes ----

        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static AsyncOperation pendingLoad;

        internal static int SceneIndex(string name) { return Scenes.IndexOf(name); }

        internal static AsyncOperation QueueLoad(int index, bool additive, bool async)
        {
            if (index < 0 || index >= Scenes.Count)
            {
                Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            AsyncOperation op = new AsyncOperation { sceneIndex = index, additive = additive };
            if (async) loads.Add(op);
            else pendingLoad = op;
            return op;
        }

        static void LoadScene(AsyncOperation op)
        {
            string name = Scenes[op.sceneIndex];
            if (!op.additive)
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.transform.parentTransform == null && !go.dontDestroyOnLoad) DestroyNow(go);
                Application.loadedLevel = op.sceneIndex;
                Application.loadedLevelName = name;
            }
            Debug.Log("Loaded scene " + name + (op.additive ? " (additive)" : ""));
            SceneLoaded?.Invoke(name);
            op.progress = 1f;
            op.isDone = true;
            if (!op.additive)
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnLevelWasLoaded", op.sceneIndex);
        }

        static void RunLoads()
        {
            if (pendingLoad != null)
            {
                AsyncOperation op = pendingLoad;
                pendingLoad = null;
                LoadScene(op);
            }
            if (loads.Count == 0) return;
            AsyncOperation head = loads[0];
            // Async loads go one at a time from the head of the list. Progress is faked at 0.3 a
            // pass up to 0.9, unlike Unity, where it follows the real load, so the load happens on
            // the fourth pass (0.3, 0.6, 0.9, load) and waits at 0.9 while allowSceneActivation is
            // false.
            if (head.progress < 0.9f) head.progress = Mathf.Min(0.9f, head.progress + 0.3f);
            else if (head.allowSceneActivation)
            {
                loads.RemoveAt(0);
                LoadScene(head);
            }
        }

        // ---- input a player gives ----

        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>();

        /// <summary>The mouse (or first touch) position in screen pixels.</summary>
        public static Vector3 MousePosition;

        /// <summary>The device's tilt, as its accelerometer reads it (x: left -1 to right 1).</summary>
        public static Vector3 Acceleration;

        /// <summary>Presses a key (or mouse button: KeyCode.Mouse0...) down in the next frame.</summary>
        public static void PressKey(KeyCode key) { nextDown.Add(key); }

        static void UpdateInput()
        {
            keysDown.Clear();
            keysDown.UnionWith(nextDown);
            nextDown.Clear();
        }

        // ---- frames ----

        /// <summary>Runs one frame of <paramref name="deltaTime"/> unscaled seconds.</summary>
        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            UpdateInput();

            foreach (MonoBehaviour mb in pendingStart.ToArray())
            {
                pendingStart.Remove(mb);
                // A behaviour that is disabled or inactive by now is dropped from the list; Wake
                // adds it back when it is next enabled, since started is still false.
                if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Call(mb, "Start", null);
            }

            fixedTimeAccum += Time.deltaTime;
            // Fixed steps use up the accumulated frame time in fixedDeltaTime slices and carry the
            // remainder to the next frame; a fixedDeltaTime of zero or less runs none.
            while (Time.fixedDeltaTime > 0f && fixedTimeAccum >= Time.fixedDeltaTime)
            {
                fixedTimeAccum -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                RunCoroutines(false, true);
            }

            Each("Update");
            RunInvokes();
            RunCoroutines(false, false);
            Each("LateUpdate");

            inEndOfFrame = true;
            RunCoroutines(true, false);
            inEndOfFrame = false;
            RunLoads();
            RunDestroys();
        }

        /// <summary>Runs frames until <paramref name="seconds"/> of unscaled time have passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            // The small tolerance keeps float drift from adding a frame: Run(1f) at 1/30 s runs 30
            // frames, not 31.
            for (float t = 0f; t < seconds - 1e-5f; t += deltaTime) Frame(deltaTime);
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, message, null);
        }

        /// <summary>Sends OnApplicationPause / OnApplicationFocus / OnApplicationQuit to every live behaviour.</summary>
        public static void SendToAll(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message, arg);
        }

        /// <summary>Destroys everything and clears PlayerPrefs, Time, input, scenes and the log.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            loads.Clear();
            pendingLoad = null;
            fixedTimeAccum = 0f;
            keysDown.Clear(); nextDown.Clear();
            MousePosition = Vector3.zero;
            Acceleration = Vector3.zero;
            Scenes.Clear();
            SceneLoaded = null;
            Log.Clear();
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
            OpenedURLs.Clear();
            PlayerPrefs.DeleteAll();
            Time.ResetAll();
            Resources.ClearCache();
            Resetting?.Invoke();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal bool setAtEnd, done;
        internal float until;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        internal bool additive;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
