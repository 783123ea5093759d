/*
 * Exposes TaskMaster to Lua through ToLua. Register builds the class table, and each registered
 * entry is a static callback that reads its arguments off the Lua stack, calls the matching
 * TaskMaster member and pushes any result. Instance methods and field accessors expect the
 * TaskMaster object in stack slot 1; setters take the new value from slot 2. Each callback returns
 * how many values it pushed, and a C# exception is converted into a Lua error through
 * toluaL_exception instead of escaping into native code. All registrations must sit between
 * BeginClass and EndClass, which open and close the class table.
 */
using System;
using LuaInterface;

public class TaskMasterWrap
{
	public static void Register(LuaState L)
	{
		// Passing the base type lets Lua lookups fall through to members registered for
		// CYBEVIK_BehaviourBase.
		L.BeginClass(typeof(TaskMaster), typeof(CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase));
        // Each string is the name Lua code uses; the delegate is the callback below that handles
        // the call.
        L.RegFunction("CheckLevelResultFinish", new LuaCSFunction(CheckLevelResultFinish));
        L.RegFunction("SetTask", new LuaCSFunction(SetTask));
        L.RegFunction("RandomTask", new LuaCSFunction(RandomTask));
        L.RegFunction("CheckDailyTaskFinish", new LuaCSFunction(CheckDailyTaskFinish));
        L.RegFunction("CheckTaskExist", new LuaCSFunction(CheckTaskExist));
        L.RegFunction("GetOneTask", new LuaCSFunction(GetOneTask));
        L.RegFunction("CheckDureTaskFinish", new LuaCSFunction(CheckDureTaskFinish));
        L.RegFunction("ResetDailyTask", new LuaCSFunction(ResetDailyTask));
        // Lua calls __eq when comparing two userdata with ==, so this routes that comparison
        // through Unity's object equality in op_Equality.
        L.RegFunction("__eq", new LuaCSFunction(op_Equality));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter with a setter, so reading or assigning the field from Lua goes
		// through these callbacks.
		L.RegVar("m_dailyTask", new LuaCSFunction(get_m_dailyTask), new LuaCSFunction(set_m_dailyTask));
        L.RegVar("m_randomTaskId", new LuaCSFunction(get_m_randomTaskId), new LuaCSFunction(set_m_randomTaskId));
        L.RegVar("m_dureTask", new LuaCSFunction(get_m_dureTask), new LuaCSFunction(set_m_dureTask));
        L.RegVar("m_newbieTaskIndex", new LuaCSFunction(get_m_newbieTaskIndex), new LuaCSFunction(set_m_newbieTaskIndex));
        L.RegVar("M_Inst", new LuaCSFunction(get_M_Inst), new LuaCSFunction(set_M_Inst));
        // Inst has no setter, so only reads are wired up for it, while M_Inst can also be assigned
        // from Lua.
        L.RegVar("Inst", new LuaCSFunction(get_Inst), null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native callback, which AOT platforms need in order to
	/// call it from the Lua runtime.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckLevelResultFinish(IntPtr L)
	{
		try
		{
			// Requires exactly two values, the receiver and one LevelResult; any other count
			// raises a Lua error before the call.
			ToLua.CheckArgsCount(L, 2);
			TaskMaster obj = (TaskMaster)ToLua.CheckObject(L, 1, typeof(TaskMaster));
			Pro.Level.LevelResult arg0 = (Pro.Level.LevelResult)ToLua.CheckObject(L, 2, typeof(Pro.Level.LevelResult));
			obj.CheckLevelResultFinish(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TaskMaster obj = (TaskMaster)ToLua.CheckObject(L, 1, typeof(TaskMaster));
			// luaL_checknumber returns a double, and the int cast truncates toward zero, so 3.7
			// becomes 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetTask(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RandomTask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TaskMaster obj = (TaskMaster)ToLua.CheckObject(L, 1, typeof(TaskMaster));
			obj.RandomTask();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckDailyTaskFinish(IntPtr L)
	{
		try
		{
			// count covers every value on the stack, including the receiver in slot 1.
			int count = LuaDLL.lua_gettop(L);

			// First overload: receiver, TaskType, int, then count - 3 floats starting at slot 4.
			// For a call with five values, the floats are slots 4 and 5, giving an array of length
			// 2.
			if (TypeChecker.CheckTypes(L, 1, typeof(TaskMaster), typeof(TaskType), typeof(int)) && TypeChecker.CheckParamsType(L, typeof(float), 4, count - 3))
			{
				TaskMaster obj = (TaskMaster)ToLua.ToObject(L, 1);
				TaskType arg0 = (TaskType)ToLua.ToObject(L, 2);
				// lua_tonumber needs no check here because CheckTypes has already verified slot 3.
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				float[] arg2 = ToLua.ToParamsNumber<float>(L, 4, count - 3);
				obj.CheckDailyTaskFinish(arg0, arg1, arg2);
				return 0;
			}
			else if (TypeChecker.CheckTypes(L, 1, typeof(TaskMaster), typeof(string)) && TypeChecker.CheckParamsType(L, typeof(float), 3, count - 2))
			{
				TaskMaster obj = (TaskMaster)ToLua.ToObject(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				float[] arg1 = ToLua.ToParamsNumber<float>(L, 3, count - 2);
				obj.CheckDailyTaskFinish(arg0, arg1);
				return 0;
			}
			else
			{
				// Reached when neither argument shape matches; it raises a Lua error naming the
				// method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TaskMaster.CheckDailyTaskFinish");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckTaskExist(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TaskMaster obj = (TaskMaster)ToLua.CheckObject(L, 1, typeof(TaskMaster));
			TaskType arg0 = (TaskType)ToLua.CheckObject(L, 2, typeof(TaskType));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			// The int result is pushed as a Lua integer, which is the single value returned.
			int o = obj.CheckTaskExist(arg0,arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetOneTask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TaskMaster obj = (TaskMaster)ToLua.CheckObject(L, 1, typeof(TaskMaster));
			TaskType arg0 = (TaskType)ToLua.CheckObject(L, 2, typeof(TaskType));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			DailyTask o = obj.GetOneTask(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckDureTaskFinish(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Overloads are chosen by the same rules as in CheckDailyTaskFinish: a TaskType, int
			// and floats, or a string and floats.
			if (TypeChecker.CheckTypes(L, 1, typeof(TaskMaster), typeof(TaskType), typeof(int)) && TypeChecker.CheckParamsType(L, typeof(float), 4, count - 3))
			{
				TaskMaster obj = (TaskMaster)ToLua.ToObject(L, 1);
				TaskType arg0 = (TaskType)ToLua.ToObject(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				float[] arg2 = ToLua.ToParamsNumber<float>(L, 4, count - 3);
				obj.CheckDureTaskFinish(arg0, arg1, arg2);
				return 0;
			}
			else if (TypeChecker.CheckTypes(L, 1, typeof(TaskMaster), typeof(string)) && TypeChecker.CheckParamsType(L, typeof(float), 3, count - 2))
			{
				TaskMaster obj = (TaskMaster)ToLua.ToObject(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				float[] arg1 = ToLua.ToParamsNumber<float>(L, 3, count - 2);
				obj.CheckDureTaskFinish(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TaskMaster.CheckDureTaskFinish");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetDailyTask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TaskMaster obj = (TaskMaster)ToLua.CheckObject(L, 1, typeof(TaskMaster));
			obj.ResetDailyTask();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// The == here is UnityEngine.Object's operator, so a destroyed object compares equal
			// to null. A value that is not a UnityEngine.Object makes the cast throw, which
			// becomes a Lua error.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_dailyTask(IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver from other failures.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TaskMaster obj = (TaskMaster)o;
			DailyTask[] ret = obj.m_dailyTask;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// If slot 1 held nil, the error reads as a nil index; otherwise the original exception
			// message is passed on.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_dailyTask on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_randomTaskId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TaskMaster obj = (TaskMaster)o;
			int[] ret = obj.m_randomTaskId;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_randomTaskId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_dureTask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TaskMaster obj = (TaskMaster)o;
			DailyTask[] ret = obj.m_dureTask;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_dureTask on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_newbieTaskIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TaskMaster obj = (TaskMaster)o;
			int ret = obj.m_newbieTaskIndex;
			// m_newbieTaskIndex is pushed as a Lua integer, not as an object.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_newbieTaskIndex on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_M_Inst(IntPtr L)
	{
		try
		{
			// Static member: nothing is read from the stack, so it works with or without a
			// receiver.
			ToLua.Push(L, TaskMaster.M_Inst);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Inst(IntPtr L)
	{
		try
		{
			ToLua.Push(L, TaskMaster.Inst);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_dailyTask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TaskMaster obj = (TaskMaster)o;
			// CheckObjectArray converts the Lua value in slot 2 into a DailyTask array, raising an
			// error if it cannot.
			DailyTask[] arg0 = ToLua.CheckObjectArray<DailyTask>(L, 2);
			obj.m_dailyTask = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_dailyTask on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_randomTaskId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TaskMaster obj = (TaskMaster)o;
			// CheckNumberArray converts slot 2 into an int array.
			int[] arg0 = ToLua.CheckNumberArray<int>(L, 2);
			obj.m_randomTaskId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_randomTaskId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_dureTask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TaskMaster obj = (TaskMaster)o;
			DailyTask[] arg0 = ToLua.CheckObjectArray<DailyTask>(L, 2);
			obj.m_dureTask = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_dureTask on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_newbieTaskIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TaskMaster obj = (TaskMaster)o;
			// Truncates the Lua number toward zero, as SetTask does.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_newbieTaskIndex = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_newbieTaskIndex on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_M_Inst(IntPtr L)
	{
		try
		{
			// Only slot 2 is read because M_Inst is static; CheckUnityObject rejects a value that
			// is not a TaskMaster.
			TaskMaster arg0 = (TaskMaster)ToLua.CheckUnityObject(L, 2, typeof(TaskMaster));
			TaskMaster.M_Inst = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
