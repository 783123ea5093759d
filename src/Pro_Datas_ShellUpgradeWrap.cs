using System;
using LuaInterface;

/// <summary>
/// Exposes ShellUpgrade only for construction and printing; its fields come from the registered
/// CYBEVIK_Data base binding.
/// </summary>
public class Pro_Datas_ShellUpgradeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.ShellUpgrade), typeof(CYBEVIK.Data.CYBEVIK_Data));
		L.RegFunction("New", _CreatePro_Datas_ShellUpgrade);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_ShellUpgrade(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the argument-free form creates an upgrade; any argument count above zero raises
			// a Lua error.
			if (count == 0)
			{
				Pro.Datas.ShellUpgrade obj = new Pro.Datas.ShellUpgrade();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.ShellUpgrade.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
