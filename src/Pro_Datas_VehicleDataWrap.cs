/*
 * Exposes Pro.Datas.VehicleData to Lua through ToLua. Register builds a Lua class table that maps
 * Lua names to the static callbacks below. Each callback reads its arguments off the Lua stack at
 * L, calls the matching member of the C# object, pushes any result back and returns how many
 * values it pushed. Instance calls and field accessors expect the VehicleData userdata at stack
 * index 1, as Lua's colon syntax and field indexing supply it. Every callback catches C#
 * exceptions and turns them into Lua errors through toluaL_exception, so failures reach the
 * calling script as Lua errors. No state is kept here; all data lives on the wrapped object.
 */
using System;
using LuaInterface;

public class Pro_Datas_VehicleDataWrap
{
	/// <summary>
	/// Has to run on an open LuaState before any Lua code refers to the class. BeginClass and
	/// EndClass bracket the registrations, so every RegFunction and RegVar call must sit between
	/// them.
	/// </summary>
	public static void Register(LuaState L)
	{
		// typeof(object) as the base type means the Lua class inherits members from no other
		// wrapped C# type.
		L.BeginClass(typeof(Pro.Datas.VehicleData), typeof(object), null);
		L.RegFunction("CalcVehicleData", CalcVehicleData);
		L.RegFunction("initVehicleData", initVehicleData);
		L.RegFunction("OnUpdate", OnUpdate);
		L.RegFunction("addProperty", addProperty);
		L.RegFunction("getPerformance", getPerformance);
		L.RegFunction("chargeBattery", chargeBattery);
		L.RegFunction("cutShellDuarability", cutShellDuarability);
		L.RegFunction("getAvgPerformance", getAvgPerformance);
		L.RegFunction("getDesertResistance", getDesertResistance);
		// Lua scripts create instances with VehicleData.New(), which maps to
		// _CreatePro_Datas_VehicleData rather than to a member of the wrapped class.
		L.RegFunction("New", _CreatePro_Datas_VehicleData);
		// __tostring is the Lua metamethod that tostring() and print use; it is handled by ToLua's
		// shared helper.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a Lua field name with a getter and a setter. Reading obj.m_SpeedBase
		// in Lua calls get_m_SpeedBase, and assigning to it calls set_m_SpeedBase, so every field
		// read or write crosses into C#.
		L.RegVar("m_SpeedBase", get_m_SpeedBase, set_m_SpeedBase);
		L.RegVar("m_AccelBase", get_m_AccelBase, set_m_AccelBase);
		L.RegVar("m_Straight", get_m_Straight, set_m_Straight);
		L.RegVar("m_Curve", get_m_Curve, set_m_Curve);
		L.RegVar("m_Ramp", get_m_Ramp, set_m_Ramp);
		L.RegVar("m_BatteryPowerFull", get_m_BatteryPowerFull, set_m_BatteryPowerFull);
		L.RegVar("m_Weight", get_m_Weight, set_m_Weight);
		L.RegVar("m_StaightPerformance", get_m_StaightPerformance, set_m_StaightPerformance);
		L.RegVar("m_CurvePerformance", get_m_CurvePerformance, set_m_CurvePerformance);
		L.RegVar("m_RampPerformance", get_m_RampPerformance, set_m_RampPerformance);
		L.RegVar("m_SpeedPerformance", get_m_SpeedPerformance, set_m_SpeedPerformance);
		L.RegVar("m_CurvePower", get_m_CurvePower, set_m_CurvePower);
		L.RegVar("m_AccelForce", get_m_AccelForce, set_m_AccelForce);
		L.RegVar("m_BatteryPerformance", get_m_BatteryPerformance, set_m_BatteryPerformance);
		L.RegVar("m_BatteryPower", get_m_BatteryPower, set_m_BatteryPower);
		L.RegVar("m_BatteryCost", get_m_BatteryCost, set_m_BatteryCost);
		L.RegVar("m_ShellDuarabilityFull", get_m_ShellDuarabilityFull, set_m_ShellDuarabilityFull);
		L.RegVar("m_ShellDuarability", get_m_ShellDuarability, set_m_ShellDuarability);
		L.RegVar("m_ShellDuarabilityCost", get_m_ShellDuarabilityCost, set_m_ShellDuarabilityCost);
		// OnBatteryLow holds an Action delegate. Its setter accepts either a Lua function or an
		// existing Action object.
		L.RegVar("OnBatteryLow", get_OnBatteryLow, set_OnBatteryLow);
		// The three SpeedMax entries pass null as the setter, so Lua can read them but has no
		// write path through this class.
		L.RegVar("SpeedMax_Straight", get_SpeedMax_Straight, null);
		L.RegVar("SpeedMax_Curve", get_SpeedMax_Curve, null);
		L.RegVar("SpeedMax_Ramp", get_SpeedMax_Ramp, null);
		L.EndClass();
	}

	/// <summary>
	/// Creates a VehicleData with its parameterless constructor and pushes it as userdata. Only a
	/// call with an empty stack is accepted. VehicleData.New() has count 0 and succeeds, while
	/// VehicleData:New() passes the class table as self, gives count 1 and is rejected with a Lua
	/// error naming the constructor. Returning 1 tells Lua that one value, the new object, is on
	/// the stack.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_VehicleData(IntPtr L)
	{
		try
		{
			// A C function sees only its own arguments on the stack, so lua_gettop is the number
			// of arguments passed.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.VehicleData obj = new Pro.Datas.VehicleData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.VehicleData.New");
			}
		}
		catch (Exception e)
		{
			// Any exception thrown while constructing is turned into a Lua error in the calling
			// script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Called from Lua as obj:CalcVehicleData(tbl). Exactly two stack values are required: the
	/// object itself at index 1 and the argument at index 2. A call with a missing or extra
	/// argument fails the count check before the object is read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CalcVehicleData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehicleData));
			// CheckObjectArray reads the value at index 2 as an object[]. A value it cannot
			// convert raises an error that the catch below passes on to Lua.
			object[] arg0 = ToLua.CheckObjectArray(L, 2);
			obj.CalcVehicleData(arg0);
			// Returning 0 pushes nothing back, so the Lua call evaluates to no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to initVehicleData with no arguments beyond the object. The required count of 1 is
	/// the self argument that colon syntax supplies, so obj.initVehicleData() written with a dot
	/// has count 0 and fails the check.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int initVehicleData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehicleData));
			obj.initVehicleData();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to OnUpdate with the same single-argument shape. Each call from Lua is a separate
	/// transition into C#.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehicleData));
			obj.OnUpdate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// addProperty takes three stack slots in total: the object, a Pro.Property and a number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int addProperty(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehicleData));
			Pro.Property arg0 = (Pro.Property)ToLua.CheckObject(L, 2, typeof(Pro.Property));
			// luaL_checknumber returns a double and raises a Lua error for a non-number. The cast
			// narrows it to float, so a Lua value such as 0.1 arrives as the nearest float, about
			// 0.100000001.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.addProperty(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns one float to Lua. The value at index 2 must be one that ToLua recognises as a
	/// PathTrend, and the result is pushed as a Lua number, hence the return count of 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getPerformance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehicleData));
			// CheckObject verifies the type before the cast, so a value of the wrong type raises a
			// Lua error here instead of failing inside getPerformance.
			CYBEVIK.Util.PathTrend arg0 = (CYBEVIK.Util.PathTrend)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Util.PathTrend));
			float ret = obj.getPerformance(arg0);
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to chargeBattery with no arguments beyond the object and pushes nothing back.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int chargeBattery(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehicleData));
			obj.chargeBattery();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as chargeBattery: one stack value, no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int cutShellDuarability(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehicleData));
			obj.cutShellDuarability();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the float from getAvgPerformance as a Lua number. lua_pushnumber takes a double, and
	/// a float widens to double exactly, so no precision is lost on the way out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getAvgPerformance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehicleData));
			float ret = obj.getAvgPerformance();
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same one-argument, one-result pattern as getAvgPerformance.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getDesertResistance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehicleData));
			float ret = obj.getDesertResistance();
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter for m_SpeedBase, called when Lua reads obj.m_SpeedBase. ToObject does no type check
	/// on index 1, so the cast on the next lines does it. Userdata of another type throws
	/// InvalidCastException. A null result passes the cast and then throws NullReferenceException
	/// on the field read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_SpeedBase(IntPtr L)
	{
		// o is declared outside the try so that the catch can tell a missing object apart from any
		// other failure when it picks the message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_SpeedBase;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// If o is still null, the message reads like Lua's own nil-index error and names the
			// field. Otherwise the exception's own message is kept.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpeedBase on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_AccelBase(IntPtr L)
	{
		object o = null;

		try
		{
			// Same pattern as get_m_SpeedBase. All the float getters below differ only in the
			// field they read and the name in the error message.
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_AccelBase;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AccelBase on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Straight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_Straight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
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
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_Curve;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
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
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_Ramp;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Ramp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_BatteryPowerFull(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_BatteryPowerFull;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryPowerFull on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// The value is read at the moment of the call, so Lua sees whatever m_Weight holds right then,
	/// not a value cached at registration.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Weight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_Weight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_StaightPerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_StaightPerformance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_StaightPerformance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_CurvePerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_CurvePerformance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_CurvePerformance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_RampPerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_RampPerformance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RampPerformance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_SpeedPerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_SpeedPerformance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpeedPerformance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_CurvePower(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_CurvePower;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_CurvePower on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_AccelForce(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_AccelForce;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AccelForce on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_BatteryPerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_BatteryPerformance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryPerformance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_BatteryPower(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_BatteryPower;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryPower on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_BatteryCost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_BatteryCost;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryCost on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_ShellDuarabilityFull(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_ShellDuarabilityFull;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellDuarabilityFull on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_ShellDuarability(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_ShellDuarability;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellDuarability on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_ShellDuarabilityCost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.m_ShellDuarabilityCost;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellDuarabilityCost on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes the stored Action through ToLua.Push instead of lua_pushnumber, because a delegate is
	/// an object, not a number. Lua receives the handler currently stored on the object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_OnBatteryLow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			Action ret = obj.OnBatteryLow;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OnBatteryLow on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// The SpeedMax getters are the only accessors here with no setter counterpart. Like the
	/// others, they read the current value on each access.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SpeedMax_Straight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.SpeedMax_Straight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SpeedMax_Straight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SpeedMax_Curve(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.SpeedMax_Curve;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SpeedMax_Curve on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SpeedMax_Ramp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float ret = obj.SpeedMax_Ramp;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SpeedMax_Ramp on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Setter for m_SpeedBase, called on obj.m_SpeedBase = v in Lua. Index 1 is the object and
	/// index 2 the new value. A non-number at index 2 raises a Lua error from luaL_checknumber
	/// before the assignment, so a failed write leaves the old value in place.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_SpeedBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			// Narrowing to float: assigning 16777217 from Lua stores 16777216, because a float
			// holds integers exactly only up to 2^24.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_SpeedBase = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Same nil check as the getters; the message names the field being assigned.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpeedBase on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// All the float setters below share this shape: fetch the object, check and narrow the number,
	/// then assign. They differ only in the target field.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_AccelBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_AccelBase = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AccelBase on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Straight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_Straight = arg0;
			return 0;
		}
		catch (Exception e)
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
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_Curve = arg0;
			return 0;
		}
		catch (Exception e)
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
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_Ramp = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Ramp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_BatteryPowerFull(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_BatteryPowerFull = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryPowerFull on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Weight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_Weight = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_StaightPerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_StaightPerformance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_StaightPerformance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_CurvePerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_CurvePerformance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_CurvePerformance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_RampPerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_RampPerformance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RampPerformance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_SpeedPerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_SpeedPerformance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpeedPerformance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_CurvePower(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_CurvePower = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_CurvePower on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_AccelForce(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_AccelForce = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AccelForce on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_BatteryPerformance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_BatteryPerformance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryPerformance on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// This wrapper makes no range check. The number is stored as given, so writing -5 from Lua
	/// leaves m_BatteryPower at -5 unless other code changes it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_BatteryPower(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_BatteryPower = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryPower on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_BatteryCost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_BatteryCost = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryCost on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_ShellDuarabilityFull(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_ShellDuarabilityFull = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellDuarabilityFull on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_ShellDuarability(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_ShellDuarability = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellDuarability on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// The last float setter; it follows the same check-then-assign order as the rest.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_ShellDuarabilityCost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_ShellDuarabilityCost = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellDuarabilityCost on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Setter for the OnBatteryLow delegate. Index 2 may be a Lua function, which is wrapped in a
	/// new Action, or an Action object already known to ToLua. Either way the assignment replaces
	/// the stored delegate instead of combining with it, so any earlier handler is dropped.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_OnBatteryLow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.VehicleData obj = (Pro.Datas.VehicleData)o;
			// Starts as null and is filled by exactly one of the two branches below before it is
			// assigned.
			Action arg0 = null;
			// lua_type reads the type tag at index 2 without converting the value; the tag alone
			// chooses the branch.
			LuaTypes funcType = LuaDLL.lua_type(L, 2);

			if (funcType != LuaTypes.LUA_TFUNCTION)
			{
				// Values that are not Lua functions go through CheckObject, which raises an error
				// unless the value can be used as an Action.
				arg0 = (Action)ToLua.CheckObject(L, 2, typeof(Action));
			}
			else
			{
				// ToLuaFunction gives a C#-side reference to the Lua function at index 2.
				// DelegateFactory then builds an Action around that reference, so the Lua function
				// can be called later from C#.
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(Action), func) as Action;
			}

			// Reached only after a delegate was built or checked, so a rejected value leaves the
			// previous handler in place.
			obj.OnBatteryLow = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OnBatteryLow on a nil value" : e.Message);
		}
	}
}
