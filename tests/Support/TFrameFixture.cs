using System;
using System.Reflection;
using CYBEVIK.CrossPlatformInput;
using UnityEngine;

namespace Tests.Support
{
    /// <summary>Prefab-like objects for the framework, data and input tests (t-frame).</summary>
    public static class TFrame
    {
        /// <summary>A GameObject holding T, its fields set before Awake/OnEnable as a prefab's would be.</summary>
        public static T Make<T>(string name, Transform parent = null, Action<T> setup = null, bool active = true) where T : Component
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            T c = go.AddComponent<T>();
            setup?.Invoke(c);
            go.SetActive(active);
            return c;
        }

        /// <summary>Sets a (possibly private, inherited) serialized field.</summary>
        public static void Set(object target, string field, object value) => Fields.Set(target, field, value);

        public static Sprite NewSprite() => (Sprite)Activator.CreateInstance(typeof(Sprite), true);

        /// <summary>The input loops are process-wide statics whose coroutines died with the last engine reset.</summary>
        public static void ForgetInputLoops()
        {
            typeof(CrossPlatformInputManager).GetField("M_keyboardListener", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            CYBEVIK_InputEventsManager.M_Inst = null;
        }
    }
}
