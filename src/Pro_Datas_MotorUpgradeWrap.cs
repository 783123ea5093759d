/*
 * Lets Lua construct a MotorUpgrade and read or replace its two CYBEVIK_UpgradeOpt fields. Each
 * accessor reads the instance from stack slot 1 and, for setters, the new value from slot 2, then
 * returns the count of values it pushed. Any C# exception, including a nil or wrong-typed self, is
 * reported to Lua through toluaL_exception.
 */
using System;
using LuaInterface;

/// <summary>
/// Binds MotorUpgrade to Lua as a subclass of CYBEVIK_Data with its speed and accel upgrade
/// options.
/// </summary>
public class Pro_Datas_MotorUpgradeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.MotorUpgrade), typeof(CYBEVIK.Data.CYBEVIK_Data));
		L.RegFunction("New", _CreatePro_Datas_MotorUpgrade);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_SpeedUpgrade", get_m_SpeedUpgrade, set_m_SpeedUpgrade);
		L.RegVar("m_AccelUpgrade", get_m_AccelUpgrade, set_m_AccelUpgrade);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreatePro_Datas_MotorUpgrade(System.IntPtr L)
	{
		try
		{
			// Every argument to MotorUpgrade.New counts toward lua_gettop, even an explicit nil,
			// so MotorUpgrade.New(nil) goes to the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.MotorUpgrade obj = new Pro.Datas.MotorUpgrade();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.MotorUpgrade.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_SpeedUpgrade(System.IntPtr L)
	{
		// o is kept outside the try so a nil self yields "attempt to index m_SpeedUpgrade on a nil
		// value", while a wrong-typed self reports the cast failure's own message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorUpgrade obj = (Pro.Datas.MotorUpgrade)o;
			CYBEVIK.Data.CYBEVIK_UpgradeOpt ret = obj.m_SpeedUpgrade;
			// Returning 1 hands exactly the pushed CYBEVIK_UpgradeOpt back to Lua.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpeedUpgrade on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_AccelUpgrade(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorUpgrade obj = (Pro.Datas.MotorUpgrade)o;
			CYBEVIK.Data.CYBEVIK_UpgradeOpt ret = obj.m_AccelUpgrade;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AccelUpgrade on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_SpeedUpgrade(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorUpgrade obj = (Pro.Datas.MotorUpgrade)o;
			// Only a CYBEVIK_UpgradeOpt is accepted; on a type mismatch the field keeps its
			// previous value.
			CYBEVIK.Data.CYBEVIK_UpgradeOpt arg0 = (CYBEVIK.Data.CYBEVIK_UpgradeOpt)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_UpgradeOpt));
			obj.m_SpeedUpgrade = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpeedUpgrade on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_AccelUpgrade(System.IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 is the instance and slot 2 the value in upgrade.m_AccelUpgrade = opt. The
			// getter and setter for the same field share one nil-self error text.
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorUpgrade obj = (Pro.Datas.MotorUpgrade)o;
			CYBEVIK.Data.CYBEVIK_UpgradeOpt arg0 = (CYBEVIK.Data.CYBEVIK_UpgradeOpt)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_UpgradeOpt));
			obj.m_AccelUpgrade = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AccelUpgrade on a nil value" : e.Message);
		}
	}
}
