// Stand-in for LuaInterface.ToLua and TypeChecker (tolua): moving values between the Lua stack and C#.
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    /// <summary>
    /// Conversions. Numbers, strings and booleans are Lua values; Vector2/3/4, Quaternion (x y z w) and
    /// Color (r g b a) are Lua tables with those fields; LuaFunction/LuaTable are their Lua values;
    /// every other C# value (arrays, enums, delegates, objects) is a userdata, a destroyed Unity object
    /// is nil. Arrays index from 0 (arr[0], arr.Length, #arr, arr:ToTable()).
    /// </summary>
    public static class ToLua
    {
        static KLua S(IntPtr L) { return LuaDLL.S(L); }

        // ---------- push ----------

        public static void Push(IntPtr L, object o) { PushVar(L, o); }
        public static void Push(IntPtr L, string s) { LuaDLL.lua_pushstring(L, s); }
        public static void Push(IntPtr L, bool b) { LuaDLL.lua_pushboolean(L, b); }
        public static void Push(IntPtr L, int n) { LuaDLL.lua_pushinteger(L, n); }
        public static void Push(IntPtr L, double n) { LuaDLL.lua_pushnumber(L, n); }
        /// <summary>
        /// Builds a bare table holding only these number fields, with no metatable; tolua instead
        /// pushes its own Lua-side value types, such as Vector3 and Quaternion, which carry their
        /// methods through a metatable.
        /// </summary>
        public static void Push(IntPtr L, Vector2 v) { PushFields(L, "x", v.x, "y", v.y); }
        public static void Push(IntPtr L, Vector3 v) { PushFields(L, "x", v.x, "y", v.y, "z", v.z); }
        public static void Push(IntPtr L, Vector4 v) { PushFields(L, "x", v.x, "y", v.y, "z", v.z, "w", v.w); }
        public static void Push(IntPtr L, Quaternion q) { PushFields(L, "x", q.x, "y", q.y, "z", q.z, "w", q.w); }
        public static void Push(IntPtr L, Color c) { PushFields(L, "r", c.r, "g", c.g, "b", c.b, "a", c.a); }
        public static void Push(IntPtr L, UnityEngine.Object o) { PushVar(L, o); }
        public static void Push(IntPtr L, Array a) { PushVar(L, a); }
        public static void Push(IntPtr L, Enum e) { PushVar(L, e); }
        public static void Push(IntPtr L, Delegate d) { PushVar(L, d); }
        public static void Push(IntPtr L, LuaBaseRef r) { PushVar(L, r); }

        /// <summary>Pushes o as a userdata (nil for null or a destroyed Unity object).</summary>
        public static void PushObject(IntPtr L, object o)
        {
            if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null)) LuaDLL.lua_pushnil(L);
            else LuaState.Get(L).PushUserdata(L, o);
        }

        static void PushVar(IntPtr L, object o)
        {
            if (o == null) { LuaDLL.lua_pushnil(L); return; }
            TypeCode tc = Type.GetTypeCode(o.GetType());
            if (o is Enum) { PushObject(L, o); return; }
            switch (tc)
            {
                case TypeCode.String: LuaDLL.lua_pushstring(L, (string)o); return;
                case TypeCode.Boolean: LuaDLL.lua_pushboolean(L, (bool)o); return;
                case TypeCode.Char: case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64:
                    LuaDLL.lua_pushinteger(L, Convert.ToInt64(o)); return;
                case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    LuaDLL.lua_pushnumber(L, Convert.ToDouble(o)); return;
            }
            if (o is Vector3) Push(L, (Vector3)o);
            else if (o is Vector2) Push(L, (Vector2)o);
            else if (o is Vector4) Push(L, (Vector4)o);
            else if (o is Quaternion) Push(L, (Quaternion)o);
            else if (o is Color) Push(L, (Color)o);
            else if (o is LuaBaseRef) ((LuaBaseRef)o).PushRef(L);
            else PushObject(L, o);
        }

        static void PushFields(IntPtr L, params object[] kv)
        {
            KLua s = S(L);
            s.CreateTable(0, kv.Length / 2);
            for (int i = 0; i < kv.Length; i += 2)
            {
                LuaDLL.lua_pushnumber(L, (float)kv[i + 1]);
                s.SetField(-2, (string)kv[i]);
            }
        }

        // ---------- read ----------

        /// <summary>The index into the object table if the value at pos is one of our userdata, else 0.</summary>
        internal static int UserdataIndex(IntPtr L, int pos)
        {
            KLua s = S(L);
            if (s.Type(pos) != KeraLua.LuaType.UserData || s.RawLen(pos) != 8) return 0;
            IntPtr p = s.ToUserData(pos);
            return Marshal.ReadInt32(p) == LuaState.UdMark ? Marshal.ReadInt32(p, 4) : 0;
        }

        /// <summary>The C# object of a userdata; null for anything else.</summary>
        public static object ToObject(IntPtr L, int pos)
        {
            int idx = UserdataIndex(L, pos);
            return idx > 0 ? LuaState.Get(L).translator.Get(idx) : null;
        }

        /// <summary>Any Lua value as C#: double, string, bool, LuaTable, LuaFunction, the userdata's object, or null.</summary>
        public static object ToVarObject(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, pos);
                case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, pos);
                case LuaTypes.LUA_TBOOLEAN: return S(L).ToBoolean(pos);
                // Every table comes back as a LuaTable, even one shaped like a vector or a color;
                // tolua instead recognises its Lua-side value types and returns Vector3,
                // Quaternion and the like.
                case LuaTypes.LUA_TTABLE: return NewRef(L, pos, false);
                case LuaTypes.LUA_TFUNCTION: return NewRef(L, pos, true);
                case LuaTypes.LUA_TUSERDATA: return ToObject(L, pos);
                case LuaTypes.LUA_TLIGHTUSERDATA: return S(L).ToUserData(pos);
                default: return null;
            }
        }

        static LuaBaseRef NewRef(IntPtr L, int pos, bool function)
        {
            LuaState st = LuaState.Get(L);
            IntPtr ptr = S(L).ToPointer(pos);
            int r = st.Ref(L, pos);
            return function ? (LuaBaseRef)new LuaFunction(r, st, ptr) : new LuaTable(r, st, ptr);
        }

        public static string ToString(IntPtr L, int pos) { return LuaDLL.lua_tostring(L, pos); }

        public static string CheckString(IntPtr L, int pos) { return (string)CheckValue(L, pos, typeof(string)); }

        public static LuaFunction ToLuaFunction(IntPtr L, int pos)
        {
            return LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TFUNCTION ? (LuaFunction)NewRef(L, pos, true) : null;
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos) { return (LuaFunction)CheckValue(L, pos, typeof(LuaFunction)); }
        public static LuaTable CheckLuaTable(IntPtr L, int pos) { return (LuaTable)CheckValue(L, pos, typeof(LuaTable)); }

        public static Vector3 ToVector3(IntPtr L, int pos) { return (Vector3)CheckValue(L, pos, typeof(Vector3)); }
        public static Quaternion ToQuaternion(IntPtr L, int pos) { return (Quaternion)CheckValue(L, pos, typeof(Quaternion)); }
        public static Color ToColor(IntPtr L, int pos) { return (Color)CheckValue(L, pos, typeof(Color)); }

        public static object CheckObject(IntPtr L, int pos, Type t) { return CheckValue(L, pos, t); }
        public static object CheckUnityObject(IntPtr L, int pos, Type t) { return CheckValue(L, pos, t); }

        public static T[] CheckObjectArray<T>(IntPtr L, int pos) { return (T[])CheckValue(L, pos, typeof(T[])); }
        public static object[] CheckObjectArray(IntPtr L, int pos) { return (object[])CheckValue(L, pos, typeof(object[])); }
        public static T[] CheckNumberArray<T>(IntPtr L, int pos) { return (T[])CheckValue(L, pos, typeof(T[])); }
        public static string[] CheckStringArray(IntPtr L, int pos) { return (string[])CheckValue(L, pos, typeof(string[])); }

        public static T[] ToParamsNumber<T>(IntPtr L, int start, int count) { return Params<T>(L, start, count); }
        public static T[] CheckParamsNumber<T>(IntPtr L, int start, int count) { return Params<T>(L, start, count); }
        public static string[] ToParamsString(IntPtr L, int start, int count) { return Params<string>(L, start, count); }

        static T[] Params<T>(IntPtr L, int start, int count)
        {
            T[] a = new T[Math.Max(count, 0)];
            for (int i = 0; i < a.Length; i++) a[i] = (T)CheckValue(L, start + i, typeof(T));
            return a;
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count) throw new LuaException(string.Format("no overload for method takes '{0}' arguments (expects {1})", n, count));
        }

        /// <summary>__tostring for C# objects.</summary>
        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, o != null ? o.ToString() : "null");
            return 1;
        }

        static bool IsTableStruct(Type t)
        {
            return t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color);
        }

        static float Field(IntPtr L, int pos, string name, float def)
        {
            KLua s = S(L);
            LuaDLL.lua_pushstring(L, name);
            s.RawGet(pos);
            float f = s.IsNumber(-1) ? (float)s.ToNumber(-1) : def;
            s.Pop(1);
            return f;
        }

        /// <summary>The value at pos as type t; throws LuaException (a "bad argument" message) when it is not one.</summary>
        internal static object CheckValue(IntPtr L, int pos, Type t)
        {
            KLua s = S(L);
            pos = s.AbsIndex(pos);
            LuaTypes lt = LuaDLL.lua_type(L, pos);
            if (t == typeof(object)) return ToVarObject(L, pos);
            switch (lt)
            {
                case LuaTypes.LUA_TNONE:
                case LuaTypes.LUA_TNIL:
                    if (!t.IsValueType || Nullable.GetUnderlyingType(t) != null) return null;
                    break;
                case LuaTypes.LUA_TNUMBER:
                    double d = s.ToNumber(pos);
                    if (t.IsEnum) return Enum.ToObject(t, (long)d);
                    if (t == typeof(string)) return LuaDLL.lua_tostring(L, pos);
                    if (t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr))
                        return t == typeof(float) || t == typeof(double) ? Convert.ChangeType(d, t) : Convert.ChangeType((long)d, t);
                    break;
                case LuaTypes.LUA_TSTRING:
                    if (t == typeof(string)) return LuaDLL.lua_tostring(L, pos);
                    break;
                case LuaTypes.LUA_TBOOLEAN:
                    if (t == typeof(bool)) return s.ToBoolean(pos);
                    break;
                case LuaTypes.LUA_TTABLE:
                    if (t == typeof(LuaTable)) return NewRef(L, pos, false);
                    if (t == typeof(Vector3)) return new Vector3(Field(L, pos, "x", 0), Field(L, pos, "y", 0), Field(L, pos, "z", 0));
                    if (t == typeof(Vector2)) return new Vector2(Field(L, pos, "x", 0), Field(L, pos, "y", 0));
                    if (t == typeof(Vector4)) return new Vector4(Field(L, pos, "x", 0), Field(L, pos, "y", 0), Field(L, pos, "z", 0), Field(L, pos, "w", 0));
                    if (t == typeof(Quaternion)) return new Quaternion(Field(L, pos, "x", 0), Field(L, pos, "y", 0), Field(L, pos, "z", 0), Field(L, pos, "w", 1));
                    if (t == typeof(Color)) return new Color(Field(L, pos, "r", 0), Field(L, pos, "g", 0), Field(L, pos, "b", 0), Field(L, pos, "a", 1));
                    if (t.IsArray || t == typeof(Array))
                    {
                        Type et = t.IsArray ? t.GetElementType() : typeof(object);
                        Array a = Array.CreateInstance(et, (int)s.RawLen(pos));
                        for (int i = 0; i < a.Length; i++)
                        {
                            s.RawGetInteger(pos, i + 1);
                            a.SetValue(CheckValue(L, -1, et), i);
                            s.Pop(1);
                        }
                        return a;
                    }
                    break;
                case LuaTypes.LUA_TFUNCTION:
                    if (t == typeof(LuaFunction)) return NewRef(L, pos, true);
                    if (typeof(Delegate).IsAssignableFrom(t)) return DelegateFactory.CreateDelegate(t, (LuaFunction)NewRef(L, pos, true));
                    break;
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToObject(L, pos);
                    if (o != null && t.IsInstanceOfType(o)) return o;
                    break;
            }
            throw LuaDLL.ArgError(L, pos, t.FullName);
        }

        /// <summary>Whether the value at pos can be read as t (used to pick overloads).</summary>
        internal static bool Is(IntPtr L, int pos, Type t)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNONE: return false;
                case LuaTypes.LUA_TNIL: return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
                case LuaTypes.LUA_TNUMBER: return t == typeof(object) || (t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr));
                case LuaTypes.LUA_TSTRING: return t == typeof(string) || t == typeof(object);
                case LuaTypes.LUA_TBOOLEAN: return t == typeof(bool) || t == typeof(object);
                case LuaTypes.LUA_TTABLE: return t == typeof(LuaTable) || t.IsArray || IsTableStruct(t) || t == typeof(object);
                case LuaTypes.LUA_TFUNCTION: return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t) || t == typeof(object);
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToObject(L, pos);
                    return t == typeof(object) || (o != null && t.IsInstanceOfType(o));
                default: return t == typeof(object);
            }
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            for (int i = 0; i < types.Length; i++)
                if (!CheckType(L, types[i], begin + i)) return false;
            return true;
        }

        public static bool CheckType(IntPtr L, Type t, int pos) { return ToLua.Is(L, pos, t); }

        public static bool CheckParamsType(IntPtr L, Type t, int begin, int count)
        {
            for (int i = 0; i < count; i++)
                if (!CheckType(L, t, begin + i)) return false;
            return true;
        }
    }
}
