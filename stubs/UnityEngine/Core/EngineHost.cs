// Stand-in for the Unity player loop (Unity engine): the host and tests drive frames through this API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>Simulated length of one frame; Time advances by it on each Step.</summary>
        public static float FrameDeltaTime = 1f / 60f;
        public static string DataPath, PersistentDataPath, StreamingAssetsPath, ResourcesPath, TemporaryCachePath;

        static partial void OnBeforeFrame();
        static partial void OnReset();

        internal enum Phase { Fixed, Update, EndOfFrame }

        sealed class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public bool dead; }

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double due)> s_destroys = new List<(Object, double)>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, PropertyInfo> s_waitProps = new Dictionary<Type, PropertyInfo>();

        /// <summary>Runs one frame: FixedUpdate steps, Start, Update, Invokes, coroutines, LateUpdate,
        /// end-of-frame coroutines, then pending destroys.</summary>
        public static void Step()
        {
            OnBeforeFrame();
            Time.BeginFrame(FrameDeltaTime);
            RunStarts();
            while (Time.NextFixedStep())
            {
                Time.s_inFixed = true;
                try { Broadcast("FixedUpdate"); Resume(Phase.Fixed); }
                finally { Time.s_inFixed = false; }
            }
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            Resume(Phase.Update);
            Broadcast("LateUpdate");
            Resume(Phase.EndOfFrame);
            RunDestroys();
            s_objects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_coroutines.RemoveAll(c => c.m_done);
            s_invokes.RemoveAll(i => i.dead);
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }

        /// <summary>Steps until cond() holds (checked before each frame); false if maxFrames ran out first.</summary>
        public static bool RunUntil(Func<bool> cond, int maxFrames)
        {
            for (int i = 0; ; i++)
            {
                if (cond()) return true;
                if (i >= maxFrames) return false;
                Step();
            }
        }

        /// <summary>Destroys every object (with OnDisable/OnDestroy), drops pending work, resets Time and FrameDeltaTime.</summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 3 && s_objects.Count > 0; pass++)
            {
                foreach (var g in s_objects.ToArray())
                    if (Object.Alive(g) && g.m_transform.m_parent is null) DestroyNow(g);
                s_objects.RemoveAll(g => g.m_destroyed);
            }
            foreach (var g in s_objects) { g.m_destroyed = true; foreach (var c in g.m_components) c.m_destroyed = true; }
            foreach (var c in s_coroutines) c.m_done = true;
            s_objects.Clear(); s_behaviours.Clear(); s_startQueue.Clear(); s_coroutines.Clear(); s_destroys.Clear(); s_invokes.Clear();
            Time.Reset();
            FrameDeltaTime = 1f / 60f;
            OnReset();
        }

        internal static void Register(GameObject g) => s_objects.Add(g);
        internal static void Track(MonoBehaviour b) => s_behaviours.Add(b);
        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < s_objects.Count; i++) if (Object.Alive(s_objects[i])) yield return s_objects[i];
        }

        // Lifecycle of every MonoBehaviour in the tree after an activity change.
        internal static void Refresh(GameObject g)
        {
            foreach (var c in g.m_components.ToArray()) if (c is MonoBehaviour mb) mb.Refresh();
            foreach (var t in g.m_transform.m_children.ToArray()) Refresh(t.m_go);
        }

        internal static void QueueStart(MonoBehaviour b)
        {
            if (b.m_started || b.m_startQueued) return;
            b.m_startQueued = true;
            s_startQueue.Add(b);
        }

        static void RunStarts()
        {
            while (s_startQueue.Count > 0)
            {
                var queue = s_startQueue;
                s_startQueue = new List<MonoBehaviour>();
                foreach (var b in queue)
                {
                    b.m_startQueued = false;
                    if (b.m_started || !b.m_onEnabled || b.m_destroyed) continue;
                    b.m_started = true;
                    if (Send(b, "Start") is IEnumerator routine && b.m_go.activeInHierarchy) b.StartCoroutine(routine);
                }
            }
        }

        static void Broadcast(string message)
        {
            int n = s_behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                var b = s_behaviours[i];
                if (!b.m_started || !b.m_onEnabled || b.m_destroyed) continue;
                MethodInfo m = FindMethod(b.GetType(), message, null);
                if (m != null) Call(b, m, null);
            }
        }

        // Message methods by name, private or inherited; with a value, a one-parameter form is preferred.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            int arity = value == null ? 0 : 1;
            lock (s_methods)
            {
                if (s_methods.TryGetValue((type, name, arity), out var m)) return m;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    if (arity == 1)
                        foreach (var c in t.GetMethods(flags))
                            if (c.Name == name && c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsInstanceOfType(value)) { m = c; break; }
                    m ??= t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                }
                return s_methods[(type, name, arity)] = m;
            }
        }

        internal static object Send(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message, null);
            return m == null ? null : Call(b, m, null);
        }

        // Exceptions from game code are logged, as Unity does, and the loop goes on.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { LogException(e); return null; }
        }

        /// <summary>
        /// Exceptions reach the log as LogError text here, whereas Unity logs them as
        /// LogType.Exception entries through Debug.LogException.
        /// </summary>
        internal static void LogException(Exception e) => Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!Object.Alive(owner) || !owner.m_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            owner.m_coroutines.Add(c);
            s_coroutines.Add(c);
            c.Resume();
            return c;
        }

        static void Resume(Phase phase)
        {
            var due = new List<Coroutine>();
            int n = s_coroutines.Count;
            for (int i = 0; i < n; i++) if (s_coroutines[i].IsDue(phase)) due.Add(s_coroutines[i]);
            foreach (var c in due) if (c.IsDue(phase)) c.Resume();
        }

        // A yielded object with a bool isDone (WWW, AsyncOperation) or keepWaiting is waited on; anything else is one frame.
        internal static bool IsFinished(object wait)
        {
            if (wait == null) return true;
            if (wait is AsyncOperation op) return op.isDone;
            Type t = wait.GetType();
            PropertyInfo p;
            lock (s_waitProps)
                if (!s_waitProps.TryGetValue(t, out p))
                {
                    // Any yielded object with a bool isDone or keepWaiting property is polled
                    // until it finishes in this stub, where Unity waits just one frame for an
                    // object type it does not know.
                    p = t.GetProperty("isDone") ?? t.GetProperty("keepWaiting");
                    s_waitProps[t] = p = p?.PropertyType == typeof(bool) ? p : null;
                }
            if (p == null) return true;
            bool v = (bool)p.GetValue(wait);
            return p.Name == "isDone" ? v : !v;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            s_invokes.Add(new Invocation { owner = owner, method = method, due = Time.s_time + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (var i in s_invokes) if (i.owner == owner && (method == null || i.method == method)) i.dead = true;
        }

        static void RunInvokes()
        {
            int n = s_invokes.Count;
            for (int i = 0; i < n; i++)
            {
                var inv = s_invokes[i];
                if (inv.dead || Time.s_time < inv.due) continue;
                if (!Object.Alive(inv.owner)) { inv.dead = true; continue; }
                if (inv.rate > 0) inv.due += inv.rate; else inv.dead = true;
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, null);
                if (m != null) Call(inv.owner, m, null);
                else Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) => s_destroys.Add((obj, Time.s_time + t));

        static void RunDestroys()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = s_destroys.FindAll(d => d.due <= Time.s_time);
                if (due.Count == 0) return;
                s_destroys.RemoveAll(d => d.due <= Time.s_time);
                foreach (var d in due) DestroyNow(d.obj);
            }
        }

        // OnDisable for enabled behaviours, then OnDestroy for awoken ones, then the objects become fake null.
        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (obj is Component comp)
            {
                if (comp.m_dying) return;
                comp.m_dying = true;
                if (comp is MonoBehaviour mb) Retire(mb);
                comp.m_go.m_components.Remove(comp);
                comp.m_destroyed = true;
                return;
            }
            if (!(obj is GameObject go)) { obj.m_destroyed = true; return; }
            if (go.m_dying) return;
            var tree = new List<GameObject>();
            CollectTree(go, tree);
            foreach (var g in tree) g.m_dying = true;
            foreach (var g in tree)
                foreach (var c in g.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable"); }
            foreach (var g in tree)
                foreach (var c in g.m_components.ToArray()) { c.m_dying = true; if (c is MonoBehaviour mb) Retire(mb); }
            go.m_transform.m_parent?.m_children.Remove(go.m_transform);
            go.m_transform.m_parent = null;
            foreach (var g in tree) { g.m_destroyed = true; foreach (var c in g.m_components) c.m_destroyed = true; }
        }

        static void Retire(MonoBehaviour mb)
        {
            if (mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable"); }
            mb.StopAllCoroutines();
            CancelInvoke(mb, null);
            if (mb.m_awoken) Send(mb, "OnDestroy");
        }

        static void CollectTree(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (var t in g.m_transform.m_children.ToArray()) CollectTree(t.m_go, into);
        }
    }
}
