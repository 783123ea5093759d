/*
 * Exposes the TaskType enum to Lua as a read-only table with ten named members. Each member's
 * getter pushes the matching enum value, and IntToEnum converts a Lua number into a TaskType. Lua
 * code passes these values to TaskMaster methods that take a TaskType argument, such as
 * CheckTaskExist and GetOneTask.
 */
using System;
using LuaInterface;

public class TaskTypeWrap
{
	public static void Register(LuaState L)
	{
		// BeginEnum and EndEnum bracket the enum table; each RegVar passes a null setter, so the
		// members cannot be assigned from Lua.
		L.BeginEnum(typeof(TaskType));
		L.RegVar("FinishAllTask", new LuaCSFunction(get_FinishAllTask), null);
		L.RegVar("DailySign", new LuaCSFunction(get_DailySign), null);
		L.RegVar("Race", new LuaCSFunction(get_Race), null);
		L.RegVar("Rank", new LuaCSFunction(get_Rank), null);
		L.RegVar("Upgrade", new LuaCSFunction(get_Upgrade), null);
		L.RegVar("Prop", new LuaCSFunction(get_Prop), null);
		L.RegVar("Charge", new LuaCSFunction(get_Charge), null);
		L.RegVar("Newbie", new LuaCSFunction(get_Newbie), null);
		L.RegVar("Drift", new LuaCSFunction(get_Drift), null);
		L.RegVar("Funny", new LuaCSFunction(get_Funny), null);
		// IntToEnum is registered beside the named members so Lua can turn a stored number back
		// into a TaskType.
		L.RegFunction("IntToEnum", new LuaCSFunction(IntToEnum));
		L.EndEnum();
	}

	/// <summary>
	/// Each getter pushes a boxed enum value, not a raw number, so it type-checks as TaskType when
	/// passed back to C#.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FinishAllTask(IntPtr L)
	{
		ToLua.Push(L, TaskType.FinishAllTask);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DailySign(IntPtr L)
	{
		ToLua.Push(L, TaskType.DailySign);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Race(IntPtr L)
	{
		ToLua.Push(L, TaskType.Race);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Rank(IntPtr L)
	{
		ToLua.Push(L, TaskType.Rank);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Upgrade(IntPtr L)
	{
		ToLua.Push(L, TaskType.Upgrade);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Prop(IntPtr L)
	{
		ToLua.Push(L, TaskType.Prop);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Charge(IntPtr L)
	{
		ToLua.Push(L, TaskType.Charge);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Newbie(IntPtr L)
	{
		ToLua.Push(L, TaskType.Newbie);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Drift(IntPtr L)
	{
		ToLua.Push(L, TaskType.Drift);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Funny(IntPtr L)
	{
		ToLua.Push(L, TaskType.Funny);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber does not validate its input; the result is truncated to int, and any int
		// casts to TaskType even without a named member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		TaskType o = (TaskType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
