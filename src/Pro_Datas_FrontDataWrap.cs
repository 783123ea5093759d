/*
 * Exposes Pro.Datas.FrontData to Lua scripts through the ToLua binding, with VehiclePartData as
 * its Lua base class. Lua calls land in the static callbacks below. Each one reads its arguments
 * from the Lua stack, starting with the instance at index 1, forwards them to the C# object,
 * pushes any result and returns how many values it pushed. Every callback catches exceptions and
 * turns them into Lua errors, so they never propagate out of the native callback. Register must
 * run before scripts use FrontData, and its registrations only count between BeginClass and
 * EndClass.
 */
using System;
using Pro.Datas;
using LuaInterface;

public class Pro_Datas_FrontDataWrap
{
	public static void Register(LuaState L)
	{
		// Passing VehiclePartData as the base lets Lua resolve inherited members on FrontData
		// instances without registering them again here.
		L.BeginClass(typeof(Pro.Datas.FrontData), typeof(Pro.Datas.VehiclePartData));
		L.RegFunction("upgradeValue", upgradeValue);
		L.RegFunction("contribute", contribute);
		L.RegFunction("New", _CreatePro_Datas_FrontData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter: reading obj.m_Straight in Lua calls
		// get_m_Straight, and assigning to it calls set_m_Straight.
		L.RegVar("m_upgrade_property", get_m_upgrade_property, set_m_upgrade_property);
		L.RegVar("m_Straight", get_m_Straight, set_m_Straight);
		L.RegVar("m_Curve", get_m_Curve, set_m_Curve);
		L.RegVar("m_Ramp", get_m_Ramp, set_m_Ramp);
		L.RegVar("m_Weight", get_m_Weight, set_m_Weight);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_FrontData(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed to New. Only a call with none is
			// accepted, so FrontData.New(x) raises the error below rather than ignoring x.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				FrontData obj = new FrontData();
				ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that one value, the new object, was pushed as the result.
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.FrontData.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int upgradeValue(IntPtr L)
	{
		try
		{
			// Index 1 is the instance, the self of a colon call, and index 2 is the number
			// argument. Any other argument count raises a Lua error before anything is read.
			ToLua.CheckArgsCount(L, 2);
			FrontData obj = (FrontData)ToLua.CheckObject(L, 1, typeof(FrontData));
			// luaL_checknumber raises a Lua error for a non-number. The cast to int then drops the
			// fraction toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.upgradeValue(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int contribute(IntPtr L)
	{
		try
		{
			// contribute takes the instance, an integer and a VehicleData, in that stack order.
			// CheckObject rejects a third argument of any other type with a Lua error.
			ToLua.CheckArgsCount(L, 3);
			FrontData obj = (FrontData)ToLua.CheckObject(L, 1, typeof(FrontData));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			VehicleData arg1 = (VehicleData)ToLua.CheckObject(L, 3, typeof(VehicleData));
			obj.contribute(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_upgrade_property(IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver apart from other
		// failures.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			FrontRearUpgradeProperty ret = obj.m_upgrade_property;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// When self is nil, the cast yields null and reading the field throws. This line
			// replaces that exception's message with a Lua-style indexing error, while any other
			// failure keeps its own message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Straight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Straight;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Straight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Curve(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Curve;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Curve on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Ramp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Ramp;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Ramp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Weight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Weight;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_upgrade_property(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			// The new value must be a FrontRearUpgradeProperty at stack index 2; otherwise
			// CheckObject raises a Lua error and the field keeps its old value.
			FrontRearUpgradeProperty arg0 = (FrontRearUpgradeProperty)ToLua.CheckObject(L, 2, typeof(FrontRearUpgradeProperty));
			obj.m_upgrade_property = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Straight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Straight = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Straight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Curve(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Curve = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Curve on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Ramp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Ramp = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Ramp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Weight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FrontData obj = (FrontData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Weight = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}
}
