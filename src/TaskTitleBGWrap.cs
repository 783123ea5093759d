/*
 * Exposes the TaskTitleBG enum to Lua as a read-only table. The table has Red, Blue and Yellow
 * fields, whose getters push the enum value, plus IntToEnum for converting a number.
 */
using System;
using LuaInterface;

public class TaskTitleBGWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(TaskTitleBG));
		L.RegVar("Red", new LuaCSFunction(get_Red), null);
		L.RegVar("Blue", new LuaCSFunction(get_Blue), null);
		L.RegVar("Yellow", new LuaCSFunction(get_Yellow), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(IntToEnum));
		L.EndEnum();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Red(IntPtr L)
	{
		ToLua.Push(L, TaskTitleBG.Red);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Blue(IntPtr L)
	{
		ToLua.Push(L, TaskTitleBG.Blue);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Yellow(IntPtr L)
	{
		ToLua.Push(L, TaskTitleBG.Yellow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// C# enum casts accept any int, so a number with no named member still yields a
		// TaskTitleBG value.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		TaskTitleBG o = (TaskTitleBG)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
