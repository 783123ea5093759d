/*
 * Binds Pro.Datas.BatteryUpgrade for Lua scripts via ToLua. It provides a zero-argument New
 * constructor, tostring support, and read/write access to the m_BatteryUpgrade field, which holds
 * a CYBEVIK_UpgradeOpt. Each callback takes the instance from Lua stack slot 1 and turns any
 * exception into a Lua error.
 */
using System;
using LuaInterface;

public class Pro_Datas_BatteryUpgradeWrap
{
	public static void Register(LuaState L)
	{
		// Members missing here resolve through the CYBEVIK_Data registration.
		L.BeginClass(typeof(Pro.Datas.BatteryUpgrade), typeof(CYBEVIK.Data.CYBEVIK_Data));
		L.RegFunction("New", _CreatePro_Datas_BatteryUpgrade);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_BatteryUpgrade", get_m_BatteryUpgrade, set_m_BatteryUpgrade);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_BatteryUpgrade(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New accepts no arguments; passing any makes it raise the invalid-arguments error.
			if (count == 0)
			{
				Pro.Datas.BatteryUpgrade obj = new Pro.Datas.BatteryUpgrade();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.BatteryUpgrade.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_BatteryUpgrade(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// When slot 1 yields no object, o is null and the cast yields null. The field read
			// then throws, and the catch substitutes the nil-value message.
			Pro.Datas.BatteryUpgrade obj = (Pro.Datas.BatteryUpgrade)o;
			CYBEVIK.Data.CYBEVIK_UpgradeOpt ret = obj.m_BatteryUpgrade;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryUpgrade on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_BatteryUpgrade(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.BatteryUpgrade obj = (Pro.Datas.BatteryUpgrade)o;
			// Argument 2 must be a CYBEVIK_UpgradeOpt or a Lua error is raised; it replaces
			// m_BatteryUpgrade outright.
			CYBEVIK.Data.CYBEVIK_UpgradeOpt arg0 = (CYBEVIK.Data.CYBEVIK_UpgradeOpt)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_UpgradeOpt));
			obj.m_BatteryUpgrade = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryUpgrade on a nil value" : e.Message);
		}
	}
}
