// Stand-in for Unity's Instantiate cloning and serializer field rules (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Script classes (outside this assembly) copy only the fields Unity serializes: public or [SerializeField],
    // not [NonSerialized]/readonly, of serializable types. Engine classes copy all their fields but delegates.
    static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        static bool IsBase(Type t) => t == null || t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) ||
            t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) ||
            t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
        static bool IsScript(FieldInfo f) => f.DeclaringType.Assembly != s_engine;

        static FieldInfo[] Fields(Type type)
        {
            lock (s_fields)
            {
                if (s_fields.TryGetValue(type, out var cached)) return cached;
                var list = new List<FieldInfo>();
                for (var t = type; !IsBase(t); t = t.BaseType)
                    foreach (var f in t.GetFields(Declared))
                    {
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        if (t.Assembly == s_engine || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) &&
                            (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, true)))
                            list.Add(f);
                    }
                return s_fields[type] = list.ToArray();
            }
        }

        static bool Serializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (allowCollection && t.IsArray && t.GetArrayRank() == 1) return Serializable(t.GetElementType(), false);
            if (allowCollection && IsList(t)) return Serializable(t.GetGenericArguments()[0], false);
            if (t.IsValueType && t.Assembly == s_engine) return true;
            return IsPlainSerializable(t);
        }
        static bool IsPlainSerializable(Type t) => Marked(t) && !t.IsAbstract && !t.IsGenericType &&
            !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        // Values that need more than a plain (boxed) copy.
        static bool Deep(Type t) => !(t.IsPrimitive || t.IsEnum || t == typeof(string) ||
            (t.IsValueType && (t.Assembly == s_engine || t.Assembly == typeof(object).Assembly)));
        static bool Marked(Type t) => t.IsDefined(typeof(SerializableAttribute), false);
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // What Unity's serializer leaves in a null serialized field: empty arrays/lists, new plain objects.
        static object Empty(Type t, int depth)
        {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t)) return Activator.CreateInstance(t);
            if (!t.IsValueType && IsPlainSerializable(t) && depth < 10) { var o = Create(t); FillDefaults(o, depth + 1); return o; }
            return null;
        }

        internal static void FillDefaults(object o, int depth = 0)
        {
            foreach (var f in Fields(o.GetType()))
                if (IsScript(f) && !f.FieldType.IsValueType && f.GetValue(o) == null)
                {
                    var v = Empty(f.FieldType, depth);
                    if (v != null) f.SetValue(o, v);
                }
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (var f in Fields(from.GetType()))
            {
                object v = f.GetValue(from);
                if (v == null && IsScript(f) && !f.FieldType.IsValueType) f.SetValue(to, Empty(f.FieldType, depth));
                else f.SetValue(to, Copy(v, map, depth));
            }
        }

        // Object references inside the cloned set are remapped; others are shared. Plain data is copied.
        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            if (v is Delegate) return null;
            if (v == null || v is string) return v;
            Type t = v.GetType();
            if (!Deep(t)) return v;
            if (v is Object) return map.TryGetValue(v, out var r) ? r : v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                if (Deep(t.GetElementType())) for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth), i);
                return na;
            }
            if (t.IsGenericType && (IsList(t) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                var nl = Activator.CreateInstance(t);
                map[v] = nl;
                if (v is IDictionary d) foreach (DictionaryEntry e in d) ((IDictionary)nl)[Copy(e.Key, map, depth)] = Copy(e.Value, map, depth);
                else foreach (var e in (IList)v) if (!(e is Delegate)) ((IList)nl).Add(Copy(e, map, depth));
                return nl;
            }
            if (t.IsValueType || IsPlainSerializable(t) || t.Assembly == s_engine)
            {
                if (depth >= 10) return null;
                var n = t.IsValueType ? RuntimeHelpers.GetUninitializedObject(t) : Create(t);
                if (!t.IsValueType) map[v] = n;
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                var copy = (Object)Create(original.GetType());
                copy.m_id = Object.NewId();
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var pairs = new List<(Component from, Component to)>();
            GameObject clone = CloneTree(src, map, pairs);
            foreach (var (from, to) in pairs)
            {
                CopyFields(from, to, map, 0);
                if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
            }
            clone.name = src.name + "(Clone)";
            Transform ct = clone.transform, st = src.transform;
            if (pos.HasValue) { ct.SetParentCore(parent, false); ct.position = pos.Value; ct.rotation = rot; }
            else if (parent is not null && !worldStays) ct.SetParentCore(parent, false);
            else { ct.localPosition = st.position; ct.localRotation = st.rotation; if (parent is not null) ct.SetParentCore(parent, true); }
            EngineHost.Refresh(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name, s.transform is RectTransform) { layer = s.layer, tag = s.tag };
            g.m_activeSelf = s.m_activeSelf;
            g.transform.CopyFrom(s.transform);
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (var c in s.m_components)
            {
                if (c is Transform || !Object.Alive(c)) continue;
                var n = (Component)Create(c.GetType());
                g.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in s.transform.m_children)
            {
                if (!Object.Alive(child)) continue;
                var cg = CloneTree(child.gameObject, map, pairs);
                cg.transform.m_parent = g.transform;
                g.transform.m_children.Add(cg.transform);
            }
            return g;
        }
    }
}
