/*
 * Exposes the SignAwardType enum to Lua as a read-only set of named values plus an IntToEnum
 * converter. Each name has a getter that pushes its constant. No setter is registered, so Lua
 * cannot reassign them.
 */
using System;
using LuaInterface;

public class Pro_Datas_SignAwardTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(Pro.Datas.SignAwardType));
		L.RegVar("gold", get_gold, null);
		L.RegVar("diamond", get_diamond, null);
		L.RegVar("frontWheel", get_frontWheel, null);
		L.RegVar("rearWheel", get_rearWheel, null);
		L.RegVar("energy", get_energy, null);
		L.RegVar("drive", get_drive, null);
		L.RegVar("wholeCar", get_wholeCar, null);
		L.RegVar("discount", get_discount, null);
		L.RegVar("skillpoint", get_skillpoint, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gold(IntPtr L)
	{
		// Returning 1 hands the pushed enum value back as the result of reading the name.
		ToLua.Push(L, Pro.Datas.SignAwardType.gold);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_diamond(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.SignAwardType.diamond);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_frontWheel(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.SignAwardType.frontWheel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rearWheel(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.SignAwardType.rearWheel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_energy(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.SignAwardType.energy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_drive(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.SignAwardType.drive);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_wholeCar(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.SignAwardType.wholeCar);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_discount(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.SignAwardType.discount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_skillpoint(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.SignAwardType.skillpoint);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a value that is not a number, and the cast to int truncates,
		// so IntToEnum(2.9) works with 2.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The cast does not check the int against the named members. A number with no matching
		// name still produces a SignAwardType value, which Lua receives.
		Pro.Datas.SignAwardType o = (Pro.Datas.SignAwardType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
