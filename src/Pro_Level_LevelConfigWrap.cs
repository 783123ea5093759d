/*
 * Makes LevelConfig usable from Lua scripts through ToLua bindings. Register builds the Lua class
 * table and attaches a constructor, one method wrapper, a tostring metamethod and a getter/setter
 * pair for each exposed field. The Lua runtime invokes these callbacks; C# code does not call them
 * directly. Each callback reads the receiver and its arguments from the Lua stack by index,
 * converts them to C# types, reads or writes the LevelConfig instance, pushes any result and
 * returns how many values it pushed. Each callback catches exceptions and hands them to
 * toluaL_exception, so they reach the script as Lua errors.
 */
using System;
using Pro;
using Pro.Level;
using LuaInterface;

/// <summary>
/// The class is stateless. Every member is static, and each callback receives only the native Lua
/// state pointer, taking its inputs from that stack and leaving its outputs there.
/// </summary>
public class Pro_Level_LevelConfigWrap
{
	/// <summary>
	/// Builds the binding for one LuaState and must run before scripts touch LevelConfig. The
	/// string names given here are what Lua code sees, so editing a string changes the
	/// script-facing API while the C# member keeps its name.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Opens the class table for LevelConfig with System.Object as its base. Each RegFunction
		// and RegVar below attaches to this open table, so they must stay between this call and
		// EndClass.
		L.BeginClass(typeof(LevelConfig), typeof(System.Object));
		// Scripts call this as cfg:getAIDesiredInput(a, b, c). The colon passes cfg as the first
		// stack slot, which the wrapper expects.
		L.RegFunction("getAIDesiredInput", getAIDesiredInput);
		// Scripts construct instances with LevelConfig.New(). The wrapper accepts only the form
		// with no arguments.
		L.RegFunction("New", _CreatePro_Level_LevelConfig);
		// The __tostring metamethod routes tostring(cfg) in Lua through the shared ToLua helper
		// rather than a LevelConfig-specific one.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter. Reading cfg.m_propMode calls the getter with
		// the instance at stack slot 1; assigning calls the setter with the instance at slot 1 and
		// the value at slot 2. Exposing another field needs both wrapper methods plus a line here.
		L.RegVar("m_propMode", get_m_propMode, set_m_propMode);
		L.RegVar("m_loopCount", get_m_loopCount, set_m_loopCount);
		L.RegVar("m_bgMusicID", get_m_bgMusicID, set_m_bgMusicID);
		L.RegVar("m_mapName", get_m_mapName, set_m_mapName);
		L.RegVar("m_configID", get_m_configID, set_m_configID);
		L.RegVar("m_StraightNeed", get_m_StraightNeed, set_m_StraightNeed);
		L.RegVar("m_CurveNeed", get_m_CurveNeed, set_m_CurveNeed);
		L.RegVar("m_RampNeed", get_m_RampNeed, set_m_RampNeed);
		L.RegVar("m_SpeedNeed", get_m_SpeedNeed, set_m_SpeedNeed);
		L.RegVar("m_EvnDecVelPct", get_m_EvnDecVelPct, set_m_EvnDecVelPct);
		L.RegVar("m_EvnDecVelForce", get_m_EvnDecVelForce, set_m_EvnDecVelForce);
		L.RegVar("m_EvnDecVelFar", get_m_EvnDecVelFar, set_m_EvnDecVelFar);
		L.RegVar("m_envEffectType", get_m_envEffectType, set_m_envEffectType);
		L.RegVar("m_BallasticFar", get_m_BallasticFar, set_m_BallasticFar);
		L.RegVar("m_groundH", get_m_groundH, set_m_groundH);
		L.RegVar("m_levelName", get_m_levelName, set_m_levelName);
		L.RegVar("m_introduction", get_m_introduction, set_m_introduction);
		L.RegVar("m_gold_rank", get_m_gold_rank, set_m_gold_rank);
		L.RegVar("m_gold_drive", get_m_gold_drive, set_m_gold_drive);
		L.RegVar("m_gold_drive_cut", get_m_gold_drive_cut, set_m_gold_drive_cut);
		L.RegVar("m_gold_prop_max", get_m_gold_prop_max, set_m_gold_prop_max);
		L.RegVar("m_gold_prop_add", get_m_gold_prop_add, set_m_gold_prop_add);
		L.RegVar("m_gold_perform", get_m_gold_perform, set_m_gold_perform);
		L.RegVar("m_gold_big_coin", get_m_gold_big_coin, set_m_gold_big_coin);
		L.RegVar("m_BatteryCost", get_m_BatteryCost, set_m_BatteryCost);
		L.RegVar("m_AIAdjustment", get_m_AIAdjustment, set_m_AIAdjustment);
		// Closes the table opened by BeginClass. A registration placed after this line would no
		// longer attach to LevelConfig.
		L.EndClass();
	}

	/// <summary>
	/// Marks the static method as callable from native code, which ahead-of-time compiled Mono
	/// builds need for delegates handed to the Lua runtime. Every callback returns the count of
	/// values it left on the Lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePro_Level_LevelConfig(IntPtr L)
	{
		try
		{
			// lua_gettop gives the argument count. LevelConfig.New() yields 0 and succeeds.
			// LevelConfig:New() passes the class table as a hidden first argument, yields 1 and
			// falls into the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LevelConfig obj = new LevelConfig();
				// Pushes the new instance to Lua. Returning 1 tells Lua that one result sits on
				// the stack.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any nonzero count raises a Lua error with this message rather than silently
				// ignoring the extra arguments.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Level.LevelConfig.New");
			}
		}
		catch(Exception e)
		{
			// Turns any C# exception raised while constructing into a Lua error, so the script
			// sees a normal error instead of the exception escaping into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getAIDesiredInput(IntPtr L)
	{
		try
		{
			// Requires exactly four stack slots: the instance plus three arguments. Called with
			// dot syntax, as cfg.getAIDesiredInput(1, 2, 3), only three slots exist and the call
			// fails here.
			ToLua.CheckArgsCount(L, 4);
			// CheckObject verifies that slot 1 holds a LevelConfig and raises an error otherwise,
			// so obj is known to be typed before the method call.
			LevelConfig obj = (LevelConfig)ToLua.CheckObject(L, 1, typeof(LevelConfig));
			// luaL_checknumber yields a double, and the int cast truncates toward zero: 2.9
			// becomes 2 and -2.9 becomes -2. A non-number argument is rejected with an error.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// Narrowing to float keeps only about seven significant digits. The next argument goes
			// through the same conversion.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			float o = obj.getAIDesiredInput(arg0, arg1, arg2);
			// The float widens to a Lua number without loss. Returning 1 marks the single result.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_propMode(IntPtr L)
	{
		// o is declared outside the try so the catch can tell whether the receiver was ever
		// fetched. Every field getter and setter below repeats this pattern.
		object o = null;

		try
		{
			// Slot 1 holds the object being indexed. ToObject does not verify the type, unlike the
			// CheckObject call in the method wrapper.
			o = ToLua.ToObject(L, 1);
			// If o is null the cast yields null and the field read throws, so the catch reports
			// the nil-index message. If o has the wrong type, InvalidCastException is thrown while
			// o is non-null, so the exception's own message is kept.
			LevelConfig obj = (LevelConfig)o;
			LevelConfig.PropMode ret = obj.m_propMode;
			// The enum value goes through the ToLua.Push overload chosen by its static type, not
			// through a numeric push.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// A nil receiver gets a Lua-style message naming the field; any other failure keeps
			// its original message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_propMode on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_loopCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int ret = obj.m_loopCount;
			// Int fields go out through lua_pushinteger, so scripts receive integer values rather
			// than floats.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_loopCount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_bgMusicID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int ret = obj.m_bgMusicID;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bgMusicID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_mapName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			string ret = obj.m_mapName;
			// String fields use lua_pushstring. m_levelName and m_introduction below take the same
			// path.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_mapName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_configID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int ret = obj.m_configID;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_configID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_StraightNeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_StraightNeed;
			// Float fields widen to a Lua number through lua_pushnumber. The other float getters,
			// down to m_BatteryCost, behave the same way.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_StraightNeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_CurveNeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_CurveNeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_CurveNeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_RampNeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_RampNeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RampNeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_SpeedNeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_SpeedNeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpeedNeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_EvnDecVelPct(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_EvnDecVelPct;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EvnDecVelPct on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_EvnDecVelForce(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_EvnDecVelForce;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EvnDecVelForce on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_EvnDecVelFar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_EvnDecVelFar;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EvnDecVelFar on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_envEffectType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			EnvEffectType ret = obj.m_envEffectType;
			// Uses the same enum push path as m_propMode, with the overload picked by the
			// EnvEffectType static type.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_envEffectType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_BallasticFar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_BallasticFar;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BallasticFar on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_groundH(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_groundH;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_groundH on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_levelName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			string ret = obj.m_levelName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_levelName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_introduction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			string ret = obj.m_introduction;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_introduction on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_gold_rank(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int[] ret = obj.m_gold_rank;
			// The int array goes through the ToLua.Push overload for arrays. That helper decides
			// which Lua value represents it.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_rank on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_gold_drive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int ret = obj.m_gold_drive;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_drive on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_gold_drive_cut(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int ret = obj.m_gold_drive_cut;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_drive_cut on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_gold_prop_max(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int ret = obj.m_gold_prop_max;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_prop_max on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_gold_prop_add(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int ret = obj.m_gold_prop_add;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_prop_add on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_gold_perform(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int ret = obj.m_gold_perform;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_perform on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_gold_big_coin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int ret = obj.m_gold_big_coin;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_big_coin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_BatteryCost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float ret = obj.m_BatteryCost;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryCost on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_AIAdjustment(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			AIAdjustmentData ret = obj.m_AIAdjustment;
			// AIAdjustmentData is pushed with PushObject, the same call the constructor uses to
			// hand new LevelConfig instances to Lua.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AIAdjustment on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_propMode(IntPtr L)
	{
		object o = null;

		try
		{
			// Setters take the instance from slot 1 and the new value from slot 2. They push
			// nothing and therefore return 0.
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			// CheckObject rejects a slot-2 value that is not a PropMode with an error. The
			// assignment is then never reached, so the field keeps its old value.
			LevelConfig.PropMode arg0 = (LevelConfig.PropMode)ToLua.CheckObject(L, 2, typeof(LevelConfig.PropMode));
			obj.m_propMode = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_propMode on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_loopCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			// The int cast truncates: assigning 3.9 from Lua stores 3, and -0.5 stores 0. Every
			// int setter below converts the same way.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_loopCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_loopCount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_bgMusicID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_bgMusicID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bgMusicID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_mapName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			// CheckString requires a string-convertible value at slot 2. The same check guards
			// m_levelName and m_introduction.
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_mapName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_mapName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_configID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_configID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_configID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_StraightNeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			// Float setters narrow the Lua double with a cast. Assigning 0.1 and reading it back
			// through the getter returns the nearest float, about 0.1000000015, not exactly 0.1.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_StraightNeed = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_StraightNeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_CurveNeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_CurveNeed = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_CurveNeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_RampNeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_RampNeed = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RampNeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_SpeedNeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_SpeedNeed = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpeedNeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_EvnDecVelPct(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_EvnDecVelPct = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EvnDecVelPct on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_EvnDecVelForce(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_EvnDecVelForce = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EvnDecVelForce on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_EvnDecVelFar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_EvnDecVelFar = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_EvnDecVelFar on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_envEffectType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			// Applies the same typed check as the m_propMode setter, this time against
			// EnvEffectType.
			EnvEffectType arg0 = (EnvEffectType)ToLua.CheckObject(L, 2, typeof(EnvEffectType));
			obj.m_envEffectType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_envEffectType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_BallasticFar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_BallasticFar = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BallasticFar on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_groundH(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_groundH = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_groundH on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_levelName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_levelName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_levelName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_introduction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_introduction = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_introduction on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_gold_rank(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			// CheckNumberArray<int> reads an int array from slot 2, and the assignment replaces
			// the reference the field held before rather than altering the old array's elements.
			int[] arg0 = ToLua.CheckNumberArray<int>(L, 2);
			obj.m_gold_rank = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_rank on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_gold_drive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_drive = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_drive on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_gold_drive_cut(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_drive_cut = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_drive_cut on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_gold_prop_max(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_prop_max = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_prop_max on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_gold_prop_add(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_prop_add = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_prop_add on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_gold_perform(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_perform = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_perform on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_gold_big_coin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			// Truncation applies here as in the other int setters: 10.99 from Lua stores 10.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_big_coin = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_big_coin on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_BatteryCost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			// Only float rounding applies here, not truncation: 2.5 stays 2.5, while a value with
			// more than about seven significant digits is rounded.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_BatteryCost = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryCost on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_AIAdjustment(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LevelConfig obj = (LevelConfig)o;
			// Requires an AIAdjustmentData at slot 2. A value of another type raises an error
			// before the field is touched.
			AIAdjustmentData arg0 = (AIAdjustmentData)ToLua.CheckObject(L, 2, typeof(AIAdjustmentData));
			obj.m_AIAdjustment = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_AIAdjustment on a nil value" : e.Message);
		}
	}
}
