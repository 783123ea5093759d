// Stand-in for UnityEngine.JsonUtility (Unity engine): Unity's serializer rules over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Neither ToJson nor FromJson here calls these methods on an object that implements this
    /// interface, whereas Unity's JsonUtility calls them around serializing and deserializing.
    /// </summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            if (typeof(Object).IsAssignableFrom(typeof(T)))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + typeof(T).Name + ".'");
            try
            {
                using (var doc = JsonDocument.Parse(json ?? ""))
                    return (T)Read(doc.RootElement, typeof(T), null);
            }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        // Serialized fields: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type; base class fields first.
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new Stack<Type>();
            for (var b = t; b != null && b != typeof(object) && b != typeof(ValueType) && !(b.IsClass && b.Assembly == typeof(Object).Assembly); b = b.BaseType)
                chain.Push(b);
            foreach (var b in chain)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType, true))
                        yield return f;
        }

        static Type Element(Type t) =>
            t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType()
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static bool Serializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            var e = Element(t);
            if (e != null) return allowCollection && Serializable(e, false);
            if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType || t.Assembly == typeof(object).Assembly) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Assembly == typeof(Object).Assembly);
        }

        static object Create(Type t) => t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);

        static void Write(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
            else if (t.IsPrimitive || t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
            else if (Element(t) is Type e)
            {
                w.WriteStartArray();
                if (v != null) foreach (var item in (IEnumerable)v) Write(w, item, e, depth + 1);
                w.WriteEndArray();
            }
            else WriteObject(w, v ?? Create(t), t, depth);
        }

        static void WriteObject(Utf8JsonWriter w, object v, Type t, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (var f in Fields(t))
                {
                    w.WritePropertyName(f.Name);
                    Write(w, f.GetValue(v), f.FieldType, depth + 1);
                }
            w.WriteEndObject();
        }

        // Fields missing from the JSON, or of a mismatched kind, keep the value they already had.
        static object Read(JsonElement e, Type t, object current)
        {
            var k = e.ValueKind;
            if (k == JsonValueKind.Null || k == JsonValueKind.Undefined) return current;
            if (t == typeof(string)) return k == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return k == JsonValueKind.True || k == JsonValueKind.False ? e.GetBoolean() : k == JsonValueKind.Number ? e.GetDouble() != 0 : current;
            if (t.IsPrimitive || t.IsEnum)
            {
                object n = k == JsonValueKind.String ? (object)e.GetString() : k != JsonValueKind.Number ? null : e.TryGetInt64(out var l) ? l : (object)e.GetDouble();
                if (n == null) return current;
                if (t.IsEnum) return n is string s ? Enum.Parse(t, s, true) : Enum.ToObject(t, Convert.ToInt64(n, CultureInfo.InvariantCulture));
                return Convert.ChangeType(n, t, CultureInfo.InvariantCulture);
            }
            if (Element(t) is Type et)
            {
                if (k != JsonValueKind.Array) return current;
                IList list = t.IsArray ? new ArrayList() : (IList)Activator.CreateInstance(t);
                foreach (var item in e.EnumerateArray()) list.Add(Read(item, et, DefaultOf(et)));
                if (!t.IsArray) return list;
                var array = Array.CreateInstance(et, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (k != JsonValueKind.Object) return current;
            object obj = current ?? Create(t);
            foreach (var f in Fields(t))
                if (e.TryGetProperty(f.Name, out var p)) f.SetValue(obj, Read(p, f.FieldType, f.GetValue(obj)));
            return obj;
        }

        static object DefaultOf(Type t) => t == typeof(string) ? "" : t.IsValueType ? Activator.CreateInstance(t) : null;
    }
}
