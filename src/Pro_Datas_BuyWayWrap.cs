/*
 * Gives Lua scripts the BuyWay enum, with its diamond and rmb members and an IntToEnum converter,
 * all read-only.
 */
using System;
using LuaInterface;

public class Pro_Datas_BuyWayWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(Pro.Datas.BuyWay));
		// Because there is no setter, Lua can read these members but cannot assign them.
		L.RegVar("diamond", get_diamond, null);
		L.RegVar("rmb", get_rmb, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_diamond(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.BuyWay.diamond);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rmb(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.BuyWay.rmb);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// A non-number argument converts to 0. Any integer is cast to BuyWay without checking that
		// a member with that value exists.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		Pro.Datas.BuyWay o = (Pro.Datas.BuyWay)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
