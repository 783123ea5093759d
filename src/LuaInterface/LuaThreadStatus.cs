/*
 * Status codes for a Lua thread; the numbers follow Lua's native status codes.
 */
namespace LuaInterface
{
    public enum LuaThreadStatus
    {
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5
    }
}
