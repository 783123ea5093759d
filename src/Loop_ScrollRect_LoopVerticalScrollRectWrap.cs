/// <summary>
/// Registers LoopVerticalScrollRect with Lua as a LoopScrollRect subclass, adding equality and
/// tostring metamethods; op_Equality compares its two stack arguments.
/// </summary>
public class Loop_ScrollRect_LoopVerticalScrollRectWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Loop.ScrollRect.LoopVerticalScrollRect), typeof(Loop.ScrollRect.LoopScrollRect));
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object o1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object o2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == makes a destroyed object equal nil.
			bool o = o1 == o2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			// Reports exceptions as a Lua error rather than letting them escape.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
