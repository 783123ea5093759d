/// <summary>
/// Registers a Lua static library "LuaHelper" whose function GetNetManager takes no arguments and
/// pushes LuaHelper's NetworkManager onto the Lua stack.
/// </summary>
public class LuaHelperWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("LuaHelper");
		L.RegFunction("GetNetManager", new LuaInterface.LuaCSFunction(GetNetManager));
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetNetManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			NetworkManager o = LuaHelper.GetNetManager();
			LuaInterface.ToLua.Push(L, o);
			// Returning 1 tells Lua that one value was pushed.
			return 1;
		}
		catch (System.Exception e)
		{
			// Exceptions are passed to tolua instead of being thrown back across the native
			// callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
