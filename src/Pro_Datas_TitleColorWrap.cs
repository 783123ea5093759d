/*
 * Publishes the TitleColor enum to Lua as four read-only constants and an IntToEnum converter.
 * Each pushes one enum value onto the Lua stack as its single result.
 */
using System;
using CYBEVIK;
using LuaInterface;
using UnityEngine;

public class Pro_Datas_TitleColorWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(Pro.Datas.TitleColor));
		// Passing null as the setter registers no write path, so Lua can read these names but not
		// assign them.
		L.RegVar("purple", new LuaCSFunction(get_purple), null);
		L.RegVar("blue", new LuaCSFunction(get_blue), null);
		L.RegVar("green", new LuaCSFunction(get_green), null);
		L.RegVar("grey", new LuaCSFunction(get_grey), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(IntToEnum));
		L.EndEnum();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_purple(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.TitleColor.purple);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_blue(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.TitleColor.blue);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_green(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.TitleColor.green);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_grey(IntPtr L)
	{
		ToLua.Push(L, Pro.Datas.TitleColor.grey);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double, and the cast truncates toward zero, so 2.9 becomes 2. No
		// range check follows, so an integer that matches no named member still becomes a
		// TitleColor.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		Pro.Datas.TitleColor o = (Pro.Datas.TitleColor)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
