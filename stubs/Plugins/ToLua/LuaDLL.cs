// Stand-in for LuaInterface.LuaDLL, LuaTypes, Lua_Debug, LuaException, MonoPInvokeCallbackAttribute (tolua), on KeraLua.
using System;
using System.Runtime.InteropServices;
using System.Text;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8
    }

    /// <summary>Named only by the LuaHook delegate (src/LuaInterface/ToLuaMethod.cs); no hook is installed.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Lua_Debug
    {
        public int eventcode;
        public IntPtr name;
        public IntPtr source;
        public int currentline;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    /// <summary>A Lua error seen from C# (PCall/DoString), or a bad argument found by a Check* call.</summary>
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    /// <summary>
    /// The raw calls the wraps make. Nothing here raises a Lua error with longjmp (that cannot cross
    /// managed frames): Check* failures throw LuaException, which the wrap's catch (or the trampoline in
    /// LuaState) turns into toluaL_exception; that pushes an error mark and the message, and the Lua
    /// closure wrapped around every registered function raises the error on the Lua side.
    /// </summary>
    public static class LuaDLL
    {
        public const int LUA_REGISTRYINDEX = -1001000;
        internal static readonly IntPtr ErrorMark = new IntPtr(0x7E440B);

        internal static KLua S(IntPtr L) { return KLua.FromIntPtr(L); }

        public static int lua_gettop(IntPtr L) { return S(L).GetTop(); }
        public static LuaTypes lua_type(IntPtr L, int idx) { return (LuaTypes)(int)S(L).Type(idx); }
        public static int lua_isuserdata(IntPtr L, int idx) { return S(L).IsUserData(idx) ? 1 : 0; }
        public static double lua_tonumber(IntPtr L, int idx) { return S(L).ToNumber(idx); }
        public static void lua_pushnumber(IntPtr L, double n) { S(L).PushNumber(n); }
        public static void lua_pushinteger(IntPtr L, long n) { S(L).PushInteger(n); }
        public static void lua_pushboolean(IntPtr L, bool b) { S(L).PushBoolean(b); }
        public static void lua_pushnil(IntPtr L) { S(L).PushNil(); }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) S(L).PushNil();
            else S(L).PushBuffer(Encoding.UTF8.GetBytes(s));
        }

        /// <summary>The string (or number, converted in place) at idx, UTF-8; null for other values.</summary>
        public static string lua_tostring(IntPtr L, int idx)
        {
            KLua s = S(L);
            if (!s.IsStringOrNumber(idx)) return null;
            byte[] b = s.ToBuffer(idx, false);
            return b == null ? null : Encoding.UTF8.GetString(b);
        }

        public static double luaL_checknumber(IntPtr L, int idx)
        {
            if (!S(L).IsNumber(idx)) throw ArgError(L, idx, "number");
            return S(L).ToNumber(idx);
        }

        public static bool luaL_checkboolean(IntPtr L, int idx)
        {
            if (lua_type(L, idx) != LuaTypes.LUA_TBOOLEAN) throw ArgError(L, idx, "boolean");
            return S(L).ToBoolean(idx);
        }

        /// <summary>Reports e (or msg) as a Lua error of the calling function; returns the count to hand back.</summary>
        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            return luaL_throw(L, msg ?? e.Message);
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            KLua s = S(L);
            s.PushLightUserData(ErrorMark);
            lua_pushstring(L, message ?? "error");
            return 2;
        }

        internal static LuaException ArgError(IntPtr L, int idx, string expected)
        {
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", idx, expected, TypeName(L, idx)));
        }

        internal static string TypeName(IntPtr L, int idx)
        {
            LuaTypes t = lua_type(L, idx);
            if (t == LuaTypes.LUA_TNONE) return "no value";
            if (t == LuaTypes.LUA_TUSERDATA)
            {
                object o = ToLua.ToObject(L, idx);
                if (o != null) return o.GetType().FullName;
            }
            return S(L).TypeName((KeraLua.LuaType)(int)t);
        }
    }
}
