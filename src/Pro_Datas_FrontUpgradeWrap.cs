using System;
using Pro.Datas;
using LuaInterface;

/// <summary>
/// Binds FrontUpgrade with only a constructor and tostring; its data members come from the CYBEVIK_Data
/// base registration.
/// </summary>
public class Pro_Datas_FrontUpgradeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.FrontUpgrade), typeof(CYBEVIK.Data.CYBEVIK_Data));
		L.RegFunction("New", _CreatePro_Datas_FrontUpgrade);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_FrontUpgrade(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any arguments passed to New raise an error instead of being ignored.
			if (count == 0)
			{
				FrontUpgrade obj = new FrontUpgrade();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.FrontUpgrade.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
