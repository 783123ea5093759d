/*
 * Publishes the BuyType enum to Lua as a read-only table holding buy and detail, plus an IntToEnum
 * converter.
 */
using System;
using LuaInterface;

public class Pro_Datas_BuyTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(Pro.Datas.BuyType));
		// Passing null as the setter keeps these constants read-only from Lua.
		L.RegVar("buy", get_buy, null);
		L.RegVar("detail", get_detail, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_buy(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.BuyType.buy);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_detail(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.BuyType.detail);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-number. The cast does not check the value, so an
		// undefined integer still becomes a BuyType.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		Pro.Datas.BuyType o = (Pro.Datas.BuyType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
