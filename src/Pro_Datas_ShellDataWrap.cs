/*
 * Lets Lua scripts create Pro.Datas.ShellData objects, call four of its methods and read or assign
 * twelve of its fields. Register builds a class entry with VehiclePartData as its base and maps
 * each Lua name to a static callback. Each callback gets only the raw state pointer. It reads the
 * receiver from stack slot 1 and any arguments from slot 2 onward, calls the C# member, pushes any
 * result and returns how many values it pushed. Every callback catches exceptions and turns them
 * into Lua errors, so no managed exception unwinds through the native caller.
 */
using System;
using LuaInterface;

public class Pro_Datas_ShellDataWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass opens the class table and names VehiclePartData as the base, so everything
		// registered until EndClass is attached to ShellData. Members not listed here are left to
		// the base class binding.
		L.BeginClass(typeof(Pro.Datas.ShellData), typeof(Pro.Datas.VehiclePartData));
		L.RegFunction("GetBasicSkillCost", GetBasicSkillCost);
		L.RegFunction("GetBestSkillCost", GetBestSkillCost);
		L.RegFunction("upgradeValue", upgradeValue);
		L.RegFunction("contribute", contribute);
		// Lua calls "New" to construct an instance. The __tostring entry makes tostring and print
		// on an instance go through ToLua.op_ToString.
		L.RegFunction("New", _CreatePro_Datas_ShellData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so reading or assigning this field from Lua
		// runs the matching get_ or set_ callback below rather than reaching the C# field
		// directly.
		L.RegVar("m_basic_skill_cost", get_m_basic_skill_cost, set_m_basic_skill_cost);
		L.RegVar("m_best_skill_cost", get_m_best_skill_cost, set_m_best_skill_cost);
		L.RegVar("m_upgrade_property", get_m_upgrade_property, set_m_upgrade_property);
		L.RegVar("m_skill_basic", get_m_skill_basic, set_m_skill_basic);
		L.RegVar("m_skill_best", get_m_skill_best, set_m_skill_best);
		L.RegVar("m_Speed", get_m_Speed, set_m_Speed);
		L.RegVar("m_Accel", get_m_Accel, set_m_Accel);
		L.RegVar("m_Straight", get_m_Straight, set_m_Straight);
		L.RegVar("m_Curve", get_m_Curve, set_m_Curve);
		L.RegVar("m_Ramp", get_m_Ramp, set_m_Ramp);
		L.RegVar("m_Weight", get_m_Weight, set_m_Weight);
		L.RegVar("m_Duarability", get_m_Duarability, set_m_Duarability);
		// EndClass closes the table opened by BeginClass, so every registration for ShellData has
		// to sit between those two calls.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a LuaCSFunction callback, so native Lua code can
	/// call back into it on platforms that need such marking.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_ShellData(IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of values on the stack, which here is the argument
			// count. New() therefore yields a fresh instance, while New(5) or any other call with
			// arguments ends in the "invalid arguments" error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.ShellData obj = new Pro.Datas.ShellData();
				// PushObject leaves the new instance on the Lua stack, and returning 1 tells Lua
				// that one result is waiting there.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.ShellData.New");
			}
		}
		catch (Exception e)
		{
			// A constructor exception is reported to Lua as an error here instead of escaping the
			// callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBasicSkillCost(IntPtr L)
	{
		try
		{
			// The count includes the receiver, so 2 means the instance plus one number. The colon
			// call shell:GetBasicSkillCost(3) passes exactly those two values, while a dot call
			// without the receiver fails this check.
			ToLua.CheckArgsCount(L, 2);
			// CheckObject raises a Lua error when slot 1 is not a ShellData. The field getters
			// below do not make this check; they cast instead.
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.ShellData));
			// luaL_checknumber raises an error for a non-number. The cast to int drops the
			// fraction toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			float o = obj.GetBasicSkillCost(arg0);
			// The float result is pushed as a Lua number, and the 1 returned reports that single
			// value.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBestSkillCost(IntPtr L)
	{
		try
		{
			// GetBestSkillCost follows the same pattern as GetBasicSkillCost: it takes the
			// receiver plus one truncated integer and returns one float result.
			ToLua.CheckArgsCount(L, 2);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.ShellData));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			float o = obj.GetBestSkillCost(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int upgradeValue(IntPtr L)
	{
		try
		{
			// upgradeValue takes the receiver and one integer, which is truncated the same way as
			// in the cost lookups.
			ToLua.CheckArgsCount(L, 2);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.ShellData));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.upgradeValue(arg0);
			// The method pushes nothing, so the callback returns 0 and Lua receives no results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int contribute(IntPtr L)
	{
		try
		{
			// contribute needs three stack values: the receiver, an integer and a VehicleData. In
			// Lua this is shell:contribute(n, vehicle).
			ToLua.CheckArgsCount(L, 3);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)ToLua.CheckObject(L, 1, typeof(Pro.Datas.ShellData));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// If slot 3 holds anything other than a VehicleData, CheckObject raises a Lua error
			// before contribute runs.
			Pro.Datas.VehicleData arg1 = (Pro.Datas.VehicleData)ToLua.CheckObject(L, 3, typeof(Pro.Datas.VehicleData));
			obj.contribute(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_basic_skill_cost(IntPtr L)
	{
		// o is declared outside the try so that the catch can tell whether the receiver was
		// missing.
		object o = null;

		try
		{
			// ToObject performs no type check. A nil receiver leaves o null, and the field access
			// then throws. A receiver of the wrong type fails at the cast with that exception's
			// own message.
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_UpgradeSubFunction ret = obj.m_basic_skill_cost;
			// The field value goes back to Lua through PushObject, as a userdata of its C# type.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// When o is null, the exception text is replaced with a Lua-style "attempt to index
			// ... on a nil value" message naming the field. Otherwise the original message is
			// passed through unchanged.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_basic_skill_cost on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_best_skill_cost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_UpgradeSubFunction ret = obj.m_best_skill_cost;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_best_skill_cost on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_upgrade_property(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			// m_upgrade_property is returned with the same PushObject path as the two cost fields
			// above.
			Pro.Datas.ShellMotorUpgradeProperty ret = obj.m_upgrade_property;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_skill_basic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			string ret = obj.m_skill_basic;
			// String fields are pushed with lua_pushstring rather than PushObject, so Lua receives
			// a plain string value.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skill_basic on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_skill_best(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			string ret = obj.m_skill_best;
			// m_skill_best follows the same string path as m_skill_basic.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skill_best on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Speed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			// The six stat fields, m_Speed through m_Duarability, all have type CYBEVIK_DataValue
			// and share this getter shape. Only the field name and its error text differ.
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Speed;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Accel;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Straight;
			ToLua.PushObject(L, ret);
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Curve;
			ToLua.PushObject(L, ret);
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Ramp;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Weight;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_Duarability(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			// The nil-receiver message for this getter names m_Duarability exactly as the field is
			// spelled.
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Duarability;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Duarability on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_basic_skill_cost(IntPtr L)
	{
		object o = null;

		try
		{
			// Each setter reads the receiver from slot 1 with the same unchecked ToObject and cast
			// as the getters. The value to assign comes from slot 2.
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			// CheckObject raises a Lua error for a value of the wrong type before the assignment,
			// so a failed assignment leaves the field holding its previous value.
			CYBEVIK.Data.CYBEVIK_UpgradeSubFunction v = (CYBEVIK.Data.CYBEVIK_UpgradeSubFunction)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_UpgradeSubFunction));
			obj.m_basic_skill_cost = v;
			// A setter pushes nothing, so it returns 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_basic_skill_cost on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_best_skill_cost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_UpgradeSubFunction v = (CYBEVIK.Data.CYBEVIK_UpgradeSubFunction)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_UpgradeSubFunction));
			obj.m_best_skill_cost = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_best_skill_cost on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_upgrade_property(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			// The value must be a ShellMotorUpgradeProperty. The assignment happens only after
			// that check succeeds.
			Pro.Datas.ShellMotorUpgradeProperty v = (Pro.Datas.ShellMotorUpgradeProperty)ToLua.CheckObject(L, 2, typeof(Pro.Datas.ShellMotorUpgradeProperty));
			obj.m_upgrade_property = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_skill_basic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			// CheckString validates slot 2 before the string is stored in the field.
			string v = ToLua.CheckString(L, 2);
			obj.m_skill_basic = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skill_basic on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_skill_best(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			// m_skill_best is assigned through the same CheckString path as m_skill_basic.
			string v = ToLua.CheckString(L, 2);
			obj.m_skill_best = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skill_best on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Speed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			// The stat setters from m_Speed to m_Duarability each check that slot 2 holds a
			// CYBEVIK_DataValue before replacing the field.
			CYBEVIK.Data.CYBEVIK_DataValue v = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Speed = v;
			return 0;
		}
		catch (Exception e)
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue v = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			// The assignment runs only after both the cast and the value check succeed, so an
			// error in either step leaves m_Accel unchanged.
			obj.m_Accel = v;
			return 0;
		}
		catch (Exception e)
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue v = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Straight = v;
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue v = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Curve = v;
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue v = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Ramp = v;
			return 0;
		}
		catch (Exception e)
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
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue v = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			// m_Weight is replaced by the checked value, using the same pattern as the other stat
			// setters.
			obj.m_Weight = v;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_Duarability(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShellData obj = (Pro.Datas.ShellData)o;
			CYBEVIK.Data.CYBEVIK_DataValue v = (CYBEVIK.Data.CYBEVIK_DataValue)ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Duarability = v;
			return 0;
		}
		catch (Exception e)
		{
			// This uses the same nil-receiver rule as the getters. A missing receiver produces the
			// field-named message, and any other failure keeps its own exception text.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Duarability on a nil value" : e.Message);
		}
	}
}
