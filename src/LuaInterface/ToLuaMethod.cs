/*
 * Callback signatures for native Lua; each receives the raw Lua state as a pointer.
 */
namespace LuaInterface
{
    public delegate int LuaCSFunction(System.IntPtr luaState);
    public delegate void LuaHook(System.IntPtr L, ref Lua_Debug ar);
}
