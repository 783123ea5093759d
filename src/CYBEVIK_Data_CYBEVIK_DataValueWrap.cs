/*
 * Binds the CYBEVIK.Data.CYBEVIK_DataValue class to Lua through ToLua. Register declares the
 * class, its methods, a constructor named New and a read/write Value property. Each static
 * callback reads its arguments from the Lua stack, calls the matching C# member and pushes any
 * result. Every callback returns how many values it left on the stack, and turns a thrown
 * exception into a Lua error instead of letting it pass into native code.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes CYBEVIK_DataValue to Lua with upgrade, update, ToString, New and the Value property.
/// </summary>
public class CYBEVIK_Data_CYBEVIK_DataValueWrap
{
	public static void Register(LuaState L)
	{
		// Registration must happen between BeginClass and EndClass. System.Object is given as the
		// base type.
		L.BeginClass(typeof(CYBEVIK.Data.CYBEVIK_DataValue), typeof(System.Object));
		L.RegFunction("upgrade", upgrade);
		L.RegFunction("update", update);
		L.RegFunction("ToString", ToString);
		L.RegFunction("New", _CreateCYBEVIK_Data_CYBEVIK_DataValue);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Value", get_Value, set_Value);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCYBEVIK_Data_CYBEVIK_DataValue(IntPtr L)
	{
		try
		{
			// The argument count picks the overload: no arguments calls the parameterless
			// constructor, one number calls the float constructor, and anything else raises a Lua
			// error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CYBEVIK.Data.CYBEVIK_DataValue obj = new CYBEVIK.Data.CYBEVIK_DataValue();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(System.Single)))
			{
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
				CYBEVIK.Data.CYBEVIK_DataValue obj = new CYBEVIK.Data.CYBEVIK_DataValue(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CYBEVIK.Data.CYBEVIK_DataValue.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int upgrade(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CYBEVIK.Data.CYBEVIK_DataValue obj = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 1, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			// Slot 1 holds the instance itself, so three stack values are required. The cast
			// truncates the number, so 2.7 becomes 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			CYBEVIK.Data.CYBEVIK_UpgradeOptBase arg1 = (CYBEVIK.Data.CYBEVIK_UpgradeOptBase)ToLua.CheckObject(L, 3, typeof(CYBEVIK.Data.CYBEVIK_UpgradeOptBase));
			obj.upgrade(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CYBEVIK.Data.CYBEVIK_DataValue obj = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 1, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CYBEVIK.Data.CYBEVIK_DataValue obj = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 1, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			string o = obj.ToString();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Value(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check, so a nil self gives null and reading Value then throws.
			// The catch reports that case as indexing a nil value.
			o = ToLua.ToObject(L, 1);
			CYBEVIK.Data.CYBEVIK_DataValue obj = (CYBEVIK.Data.CYBEVIK_DataValue)o;
			float ret = obj.Value;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Value on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Value(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CYBEVIK.Data.CYBEVIK_DataValue obj = (CYBEVIK.Data.CYBEVIK_DataValue)o;
			// The Lua number is a double and is narrowed to float here.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.Value = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Value on a nil value" : e.Message);
		}
	}
}
