/*
 * Binds CYBEVIK_Data, a plain C# object rather than a Unity component, into Lua with a
 * zero-argument constructor, instance methods, one static lookup and three read-write fields. Each
 * method callback first validates the argument count and types, then converts the Lua arguments
 * into C# values, calls the matching member and pushes any result back. getData is the only
 * overloaded entry, and it chooses between its numeric and string forms by inspecting the stack.
 * The field accessors share one error pattern that reports a nil receiver in Lua terms.
 */
using System;
using CYBEVIK.Data;
using LuaInterface;

/// <summary>
/// Lua binding for CYBEVIK.Data.CYBEVIK_Data. Each callback returns how many values it left on the
/// Lua stack. toluaL_exception turns any C# exception into a Lua error, so no exception leaves the
/// callback.
/// </summary>
public class CYBEVIK_Data_CYBEVIK_DataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CYBEVIK.Data.CYBEVIK_Data), typeof(object), null);
		L.RegFunction("SetupData", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.SetupData));
		L.RegFunction("InitData", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.InitData));
		L.RegFunction("getDataPath", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.getDataPath));
		L.RegFunction("showData", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.showData));
		L.RegFunction("getData", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.getData));
		L.RegFunction("getChildCount", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.getChildCount));
		L.RegFunction("getDataChildID", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.getDataChildID));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap._CreateCYBEVIK_Data_CYBEVIK_Data));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each field gets both a getter and a setter, so m_name, m_parent and m_id can be read and
		// assigned from Lua like plain properties.
		L.RegVar("m_name", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.get_m_name), new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.set_m_name));
		L.RegVar("m_parent", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.get_m_parent), new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.set_m_parent));
		L.RegVar("m_id", new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.get_m_id), new LuaInterface.LuaCSFunction(CYBEVIK_Data_CYBEVIK_DataWrap.set_m_id));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateCYBEVIK_Data_CYBEVIK_Data(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop gives the number of arguments. Only a call with none, such as
			// CYBEVIK_Data.New(), builds an object. A call like New(1) goes to luaL_throw with the
			// fixed message.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				CYBEVIK.Data.CYBEVIK_Data o = new CYBEVIK.Data.CYBEVIK_Data();
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CYBEVIK.Data.CYBEVIK_Data.New");
			}
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetupData(IntPtr L)
	{
		int result;
		try
		{
			// Exactly three arguments are required: the receiver, a name string and a table of
			// holders. A different count or a non-string name is rejected here.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.Data.CYBEVIK_Data));
			string m_name = LuaInterface.ToLua.CheckString(L, 2);
			// Argument 3 is converted into a CYBEVIK_DataHolder array before SetupData runs, so a
			// conversion failure leaves the object untouched.
			CYBEVIK.Data.CYBEVIK_DataHolder[] array = LuaInterface.ToLua.CheckObjectArray<CYBEVIK.Data.CYBEVIK_DataHolder>(L, 3);
			cybeVik_Data.SetupData(m_name, array);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int InitData(IntPtr L)
	{
		int result;
		try
		{
			// Only the receiver is accepted, and the call leaves no values on the stack.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.Data.CYBEVIK_Data));
			cybeVik_Data.InitData();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getDataPath(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.Data.CYBEVIK_Data));
			string s = cybeVik_Data.getDataPath();
			// The returned path is pushed as a Lua string, giving one result.
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int showData(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.Data.CYBEVIK_Data));
			// The second argument must be a string. It is handed to showData unchanged, and no
			// result is pushed.
			string pdstr = LuaInterface.ToLua.CheckString(L, 2);
			cybeVik_Data.showData(pdstr);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getData(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// The id overload applies only when there are exactly two arguments: a CYBEVIK_Data
			// receiver and a number.
			if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CYBEVIK.Data.CYBEVIK_Data), typeof(int)))
			{
				CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)LuaInterface.ToLua.ToObject(L, 1);
				// lua_tonumber gives a double, which the cast truncates toward zero, so
				// getData(3.9) looks up id 3.
				int pid = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				CYBEVIK.Data.CYBEVIK_Data data = cybeVik_Data.getData(pid);
				// Whatever getData returns is pushed through PushObject as the single result.
				LuaInterface.ToLua.PushObject(L, data);
				result = 1;
			}
			else if (LuaInterface.TypeChecker.CheckParamsType(L, typeof(string), 2, num - 1))
			{
				CYBEVIK.Data.CYBEVIK_Data cybeVik_Data2 = (CYBEVIK.Data.CYBEVIK_Data)LuaInterface.ToLua.ToObject(L, 1);
				string[] names = LuaInterface.ToLua.ToParamsString(L, 2, num - 1);
				CYBEVIK.Data.CYBEVIK_Data data2 = cybeVik_Data2.getData(names);
				LuaInterface.ToLua.PushObject(L, data2);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CYBEVIK.Data.CYBEVIK_Data.getData");
			}
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getChildCount(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.Data.CYBEVIK_Data));
			int i = cybeVik_Data.getChildCount();
			// The count comes back to Lua as an integer result.
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// This is a static member, so there is no receiver. Slot 1 holds a Lua table converted to a
	/// CYBEVIK_Data array, and slot 2 holds the name to search for. The integer returned by
	/// getDataChildID is pushed as the only result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getDataChildID(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CYBEVIK.Data.CYBEVIK_Data[] array = LuaInterface.ToLua.CheckObjectArray<CYBEVIK.Data.CYBEVIK_Data>(L, 1);
			string pName = LuaInterface.ToLua.CheckString(L, 2);
			int dataChildID = CYBEVIK.Data.CYBEVIK_Data.getDataChildID(array, pName);
			LuaInterface.LuaDLL.lua_pushinteger(L, dataChildID);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// obj is set before the cast so the catch can tell a nil receiver from other failures. When
	/// ToObject yields null, the cast still succeeds and reading m_name throws, so the message
	/// becomes "attempt to index m_name on a nil value". Otherwise the exception's own message is
	/// used.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_name(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)obj;
			string m_name = cybeVik_Data.m_name;
			LuaInterface.LuaDLL.lua_pushstring(L, m_name);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_name on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_parent(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// The same nil-aware pattern applies. The parent is pushed through PushObject like any
			// other CYBEVIK_Data value.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)obj;
			CYBEVIK.Data.CYBEVIK_Data m_parent = cybeVik_Data.m_parent;
			LuaInterface.ToLua.PushObject(L, m_parent);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_parent on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)obj;
			int m_id = cybeVik_Data.m_id;
			// m_id is pushed with lua_pushinteger, matching the int it is stored as.
			LuaInterface.LuaDLL.lua_pushinteger(L, m_id);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_id on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Setters take the receiver in slot 1 and the new value in slot 2, and they return 0 because
	/// an assignment yields nothing. A non-string value is rejected by CheckString and reported
	/// through the same nil-aware handler.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_name(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)obj;
			string m_name = LuaInterface.ToLua.CheckString(L, 2);
			cybeVik_Data.m_name = m_name;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_name on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_parent(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)obj;
			// The new parent is type-checked as CYBEVIK_Data before the field is written, so a
			// wrong type leaves the old parent in place.
			CYBEVIK.Data.CYBEVIK_Data m_parent = (CYBEVIK.Data.CYBEVIK_Data)LuaInterface.ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_Data));
			cybeVik_Data.m_parent = m_parent;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_parent on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Data.CYBEVIK_Data cybeVik_Data = (CYBEVIK.Data.CYBEVIK_Data)obj;
			// A fractional number is truncated toward zero before it is stored, so assigning 7.8
			// stores 7.
			int m_id = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			cybeVik_Data.m_id = m_id;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_id on a nil value" : e.Message);
		}
		return result;
	}
}
