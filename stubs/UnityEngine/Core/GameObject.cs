// Stand-in for UnityEngine.GameObject and SendMessageOptions (Unity engine).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true, m_dying;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name, components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            m_transform = rect ? new RectTransform() : new Transform();
            Attach(m_transform);
            EngineHost.Register(this);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any value is stored here, while Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws UnityException for a
        /// tag not defined in the Tag Manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_transform; t is not null; t = t.m_parent) if (!t.m_go.m_activeSelf) return false;
                // A destroyed object reads as inactive here, whereas Unity throws
                // MissingReferenceException when a destroyed GameObject is used.
                return !m_destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) EngineHost.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.m_go = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb) EngineHost.Track(mb);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_transform is RectTransform)) m_transform.BecomeRect();
                return m_transform;
            }
            // Only the first type of each RequireComponent is added here; Unity also adds the
            // second and third types it names.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && !rc.m_Type0.IsAbstract && GetComponent(rc.m_Type0) is null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Cloner.FillDefaults(c);
            if (c is MonoBehaviour mb) mb.Refresh();
            return c;
        }

        // Component lookup; T may be an interface or Object, as in Unity.
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (Alive(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_components) if (Alive(c) && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }
        public T[] GetComponents<T>() => Collect<T>(false, false, true);
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { var a = Collect<T>(includeInactive, true, false); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>() => Collect<T>(false, true, true);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(includeInactive, true, true);
        public T GetComponentInParent<T>()
        {
            for (var t = m_transform; t is not null; t = t.m_parent)
                if (t.m_go.activeInHierarchy && t.m_go.GetComponent(typeof(T)) is Component c) return (T)(object)c;
            return default;
        }

        T[] Collect<T>(bool inactive, bool children, bool all)
        {
            var list = new List<T>();
            Collect(this, inactive, children, all, list, all);
            return list.ToArray();
        }
        // The plural forms (all) always search the object they are called on; children only when active unless inactive is asked.
        static void Collect<T>(GameObject g, bool inactive, bool children, bool all, List<T> into, bool self = false)
        {
            if (!self && !inactive && children && !g.activeInHierarchy) return;
            foreach (var c in g.m_components)
                if (Alive(c) && c is T t) { into.Add(t); if (!all) return; }
            if (!children) return;
            foreach (var ch in g.m_transform.m_children.ToArray())
            {
                Collect(ch.m_go, inactive, true, all, into);
                if (!all && into.Count > 0) return;
            }
        }

        // Calls the named method on every MonoBehaviour of this (active) object.
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in m_components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || !Alive(mb)) continue;
                    MethodInfo m = EngineHost.FindMethod(mb.GetType(), methodName, value);
                    if (m == null) continue;
                    received = true;
                    EngineHost.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Active objects only: a plain name anywhere, or a path "a/b" from a root ("/a" = root only).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string[] parts = name.TrimStart('/').Split('/');
            foreach (var g in EngineHost.LiveObjects())
            {
                if (!g.activeInHierarchy || g.m_name != parts[0]) continue;
                if (parts.Length == 1 && (name[0] != '/' || g.m_transform.m_parent is null)) return g;
                if (g.m_transform.m_parent is not null) continue;
                var t = g.m_transform.Find(name.TrimStart('/').Substring(parts[0].Length + 1));
                if (t is not null && t.m_go.activeInHierarchy) return t.m_go;
            }
            return null;
        }
    }
}
