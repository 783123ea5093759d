/*
 * Exposes the Pro.Datas.GoodLabel enum to Lua as a read-only table of its six members, plus an
 * IntToEnum converter. Register must run against a LuaState before Lua code can read
 * GoodLabel.none or any other member, and each member getter pushes one enum value and reports one
 * result.
 */
using System;
using LuaInterface;

public class Pro_Datas_GoodLabelWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(Pro.Datas.GoodLabel));
		// Each member gets a getter and a null setter, so Lua can read these values but has no
		// assignment handler.
		L.RegVar("none", get_none, null);
		L.RegVar("discount", get_discount, null);
		L.RegVar("hot", get_hot, null);
		L.RegVar("limt", get_limt, null);
		L.RegVar("recommend", get_recommend, null);
		L.RegVar("free", get_free, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_none(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Pro.Datas.GoodLabel.none);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_discount(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Pro.Datas.GoodLabel.discount);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_hot(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Pro.Datas.GoodLabel.hot);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_limt(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Pro.Datas.GoodLabel.limt);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_recommend(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Pro.Datas.GoodLabel.recommend);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_free(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Pro.Datas.GoodLabel.free);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The Lua number is truncated toward zero, so 2.9 becomes 2. C#'s enum cast does no range
		// check, so an integer that matches none of the six members still comes back as a
		// GoodLabel.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		Pro.Datas.GoodLabel o = (Pro.Datas.GoodLabel)arg0;
		LuaInterface.ToLua.Push(L, o);
		return 1;
	}
}
