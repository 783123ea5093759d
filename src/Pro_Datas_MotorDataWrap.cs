/*
 * Binds Pro.Datas.MotorData to Lua with a zero-argument constructor, the upgradeValue and
 * contribute methods, and read-write access to an upgrade-property field and six stat fields.
 * Register builds the class table once. After that, each Lua access lands in one static callback,
 * which reads self from stack slot 1 and any arguments from slot 2 onward, forwards the call to
 * the MotorData instance and returns how many values it pushed. Every callback catches C#
 * exceptions and turns them into Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class Pro_Datas_MotorDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// VehiclePartData is given as the base type in the binding, and only the members declared
		// on MotorData are listed between BeginClass and EndClass.
		L.BeginClass(typeof(Pro.Datas.MotorData), typeof(Pro.Datas.VehiclePartData));
		L.RegFunction("upgradeValue", upgradeValue);
		L.RegFunction("contribute", contribute);
		L.RegFunction("New", _CreatePro_Datas_MotorData);
		// __tostring routes Lua's tostring on an instance through ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each of the seven fields gets both a getter and a setter, so Lua can read and assign all
		// of them.
		L.RegVar("m_upgrade_property", get_m_upgrade_property, set_m_upgrade_property);
		L.RegVar("m_Speed", get_m_Speed, set_m_Speed);
		L.RegVar("m_Accel", get_m_Accel, set_m_Accel);
		L.RegVar("m_Straight", get_m_Straight, set_m_Straight);
		L.RegVar("m_Curve", get_m_Curve, set_m_Curve);
		L.RegVar("m_Ramp", get_m_Ramp, set_m_Ramp);
		L.RegVar("m_Weight", get_m_Weight, set_m_Weight);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreatePro_Datas_MotorData(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the Lua stack. Only MotorData.New() with
			// none builds an object, while MotorData.New(x) raises the error below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.MotorData obj = new Pro.Datas.MotorData();
				// PushObject hands the new instance to Lua, and the 1 returned tells Lua that one
				// result was pushed.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.MotorData.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int upgradeValue(System.IntPtr L)
	{
		try
		{
			// Two slots are required because the method is called with self: obj:upgradeValue(3)
			// puts obj in slot 1 and 3 in slot 2. Any other count raises an error before the
			// instance is touched.
			ToLua.CheckArgsCount(L, 2);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.MotorData));
			// luaL_checknumber raises a Lua error on a non-number, and the double is then
			// truncated, so 4.7 reaches upgradeValue as 4.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.upgradeValue(arg0);
			// Returning 0 means Lua receives no results from this call.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int contribute(System.IntPtr L)
	{
		try
		{
			// Three slots are needed: self, an integer and a VehicleData. For example,
			// obj:contribute(2, vehicle) passes 2 and vehicle on to MotorData.contribute.
			ToLua.CheckArgsCount(L, 3);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.MotorData));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// Slot 3 is validated by CheckObject against VehicleData before contribute runs.
			Pro.Datas.VehicleData arg1 = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 3, typeof(Pro.Datas.VehicleData));
			obj.contribute(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_upgrade_property(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil self from other failures. With
		// nil in slot 1, o stays null, reading the field throws, and Lua sees "attempt to index
		// m_upgrade_property on a nil value". With a self of the wrong type, the cast throws and
		// its own message is used. Every accessor in this class follows the same pattern.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			Pro.Datas.ShellMotorUpgradeProperty ret = obj.m_upgrade_property;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Speed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			// Every stat getter below repeats this pattern, pushing the CYBEVIK_DataValue field
			// itself rather than a number.
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Speed;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Speed on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Accel(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Accel;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Accel on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Straight(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Straight;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Straight on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Curve(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Curve;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Curve on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Ramp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Ramp;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Ramp on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Weight(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject takes no type argument, so a wrong-typed self only surfaces at the cast on
			// the next line, as an InvalidCastException.
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Weight;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_upgrade_property(System.IntPtr L)
	{
		object o = null;

		try
		{
			// For a setter, slot 1 holds the instance and slot 2 the value being assigned, as in
			// motor.m_upgrade_property = prop.
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			// The assignment only happens after CheckObject accepts slot 2 as a
			// ShellMotorUpgradeProperty, so a failed check raises an error before the field is
			// written.
			Pro.Datas.ShellMotorUpgradeProperty arg0 = (Pro.Datas.ShellMotorUpgradeProperty)ToLua.CheckObject(L, 2, typeof(Pro.Datas.ShellMotorUpgradeProperty));
			obj.m_upgrade_property = arg0;
			// Setters push nothing and return 0; the assignment is their only effect.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Speed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			// The stat setters below all require a CYBEVIK_DataValue; a plain Lua number is
			// rejected, not converted.
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Speed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Speed on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Accel(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Accel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Accel on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Straight(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Straight = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Straight on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Curve(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Curve = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Curve on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Ramp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Ramp = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Ramp on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Weight(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.MotorData obj = (Pro.Datas.MotorData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Weight = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}
}
