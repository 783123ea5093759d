/*
 * Exposes Pro.Datas.BatteryData to Lua through ToLua. Register builds a class table that makes
 * BatteryData a subclass of VehiclePartData, then binds a constructor, two instance methods and
 * eight field accessors to static callbacks. Each callback reads its arguments from the Lua stack
 * passed as the IntPtr, with the BatteryData instance at index 1, and returns how many results it
 * pushed. Exceptions are caught inside the callbacks and passed to toluaL_exception, so they reach
 * scripts as Lua errors. Register has to run on a LuaState before any script can reach these
 * members.
 */
using System;
using LuaInterface;

public class Pro_Datas_BatteryDataWrap
{
	/// <summary>
	/// Registration happens between BeginClass and EndClass; each name given to RegFunction or
	/// RegVar becomes a Lua-visible member mapped to the callback beside it.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Giving VehiclePartData as the base lets Lua fall back to that type's registered members
		// for anything not listed here.
		L.BeginClass(typeof(Pro.Datas.BatteryData), typeof(Pro.Datas.VehiclePartData));
		L.RegFunction("upgradeValue", upgradeValue);
		L.RegFunction("contribute", contribute);
		L.RegFunction("New", _CreatePro_Datas_BatteryData);
		// __tostring uses the shared ToLua handler, so tostring(obj) in Lua gives the object's C#
		// ToString text.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each field gets both a getter and a setter, so Lua can read and assign all eight, but
		// the setters take whole objects rather than plain numbers.
		L.RegVar("m_upgrade_property", get_m_upgrade_property, set_m_upgrade_property);
		L.RegVar("m_Battery", get_m_Battery, set_m_Battery);
		L.RegVar("m_Speed", get_m_Speed, set_m_Speed);
		L.RegVar("m_Accel", get_m_Accel, set_m_Accel);
		L.RegVar("m_Straight", get_m_Straight, set_m_Straight);
		L.RegVar("m_Curve", get_m_Curve, set_m_Curve);
		L.RegVar("m_Ramp", get_m_Ramp, set_m_Ramp);
		L.RegVar("m_Weight", get_m_Weight, set_m_Weight);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as callable from native Lua code, which AOT builds
	/// such as IL2CPP need for reverse P/Invoke.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_BatteryData(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed. Only BatteryData.New() with no
			// arguments is accepted; even one argument takes the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.BatteryData obj = new Pro.Datas.BatteryData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.BatteryData.New");
			}
		}
		catch(Exception e)
		{
			// An exception from the constructor becomes a Lua error instead of unwinding into
			// native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int upgradeValue(IntPtr L)
	{
		try
		{
			// Two stack slots are required: the instance, as in obj:upgradeValue(n), and the
			// number. Any other count raises a Lua error before anything runs.
			ToLua.CheckArgsCount(L, 2);
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.BatteryData));
			// luaL_checknumber raises a Lua error on a non-number. The double is then truncated
			// toward zero, so 3.7 becomes 3 and -1.5 becomes -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.upgradeValue(arg0);
			// Returning 0 tells Lua the call produced no results.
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
			// Three slots are required, in this order: the instance, an integer and a VehicleData.
			// CheckObject raises a Lua error if slot 1 or slot 3 holds another type.
			ToLua.CheckArgsCount(L, 3);
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.BatteryData));
			// This argument is truncated toward zero in the same way as upgradeValue's argument.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			Pro.Datas.VehicleData arg1 = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 3, typeof(Pro.Datas.VehicleData));
			obj.contribute(arg0,arg1);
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
		// o is declared outside the try so the catch can tell a missing receiver from any other
		// failure.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// When ToObject finds no object in slot 1, o is null and this cast yields null. The
			// field read on the next line then throws, and the catch reports the nil-value
			// message. A non-null object of another type fails the cast instead and keeps its own
			// exception message.
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			Pro.Datas.BatteryUpgradeProperty ret = obj.m_upgrade_property;
			ToLua.PushObject(L, ret);
			// One result is returned: the current value of m_upgrade_property.
			return 1;
		}
		catch(Exception e)
		{
			// If slot 1 gave no object, the error reads "attempt to index m_upgrade_property on a
			// nil value"; otherwise the original exception's Message is passed through unchanged.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Battery(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			// m_Battery and the stat fields below are all pushed as CYBEVIK_DataValue objects. Lua
			// gets the value PushObject produces, which may or may not be a copy.
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Battery;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Battery on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Speed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			// This follows the m_Battery pattern exactly; only the field read differs.
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Speed;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Speed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Accel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Accel;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Accel on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Straight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A receiver of the wrong type fails this cast before the field is read, so nothing is
			// pushed.
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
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
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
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
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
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
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			// This is the last stat getter, with the same receiver handling and a single pushed
			// result.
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
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			// CheckObject raises a Lua error unless argument 2 is a BatteryUpgradeProperty. That
			// error happens before the assignment, so a wrong type leaves the field as it was.
			Pro.Datas.BatteryUpgradeProperty arg0 = (Pro.Datas.BatteryUpgradeProperty)ToLua.CheckObject(L, 2, typeof(Pro.Datas.BatteryUpgradeProperty));
			obj.m_upgrade_property = arg0;
			// No results are returned. The new reference is what later reads of m_upgrade_property
			// on this instance will see.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Battery(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			// The stat setters all require a CYBEVIK_DataValue at index 2 and replace the whole
			// field; they never merge into the existing value.
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Battery = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Battery on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Speed(IntPtr L)
	{
		object o = null;

		try
		{
			// Receiver handling matches the getters: a missing object reaches the catch and is
			// reported with the nil-value message.
			o = ToLua.ToObject(L, 1);
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Speed = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Speed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Accel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Accel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Accel on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Straight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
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
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			// The assignment happens only after both the receiver cast and the argument check have
			// passed.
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
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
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
			Pro.Datas.BatteryData obj = (Pro.Datas.BatteryData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			// As in the other stat setters, argument 2 is checked before the field is touched, so
			// a type error leaves m_Weight as it was.
			obj.m_Weight = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}
}
