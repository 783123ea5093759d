/// <summary>
/// Exposes Pro.Level.LevelResult to Lua through the LuaInterface binding layer. Register builds a
/// Lua class table whose names map to the static callbacks below. Each callback reads its arguments
/// off the Lua stack, forwards them to the C# instance or static member, and pushes any result
/// back. Methods check the exact argument count, with the receiver in slot 1 for instance calls.
/// Field accessors take the receiver from slot 1 and, for setters, the new value from slot 2. Every
/// callback returns the number of values it pushed and turns any C# exception into a Lua error
/// through toluaL_exception, so Register must run on a LuaState before any script uses these names.
/// </summary>
public class Pro_Level_LevelResultWrap {
	/// <summary>
	/// Empty. Register exposes no constructor to Lua, so scripts reach a LevelResult through the
	/// read-only Inst rather than creating one.
	/// </summary>
	public Pro_Level_LevelResultWrap() {}
	/// <summary>
	/// BeginClass opens the class table for LevelResult with System.Object as its base, each
	/// RegFunction and RegVar adds one name to that open table, and EndClass closes it, so every
	/// registration has to sit between those two calls. The Lua-side names are the literal strings
	/// given here, and a script must spell them exactly, for example m_ShellDuarability.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Pro.Level.LevelResult), typeof(System.Object));
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("cutPrize_Drive", new LuaInterface.LuaCSFunction(cutPrize_Drive));
		L.RegFunction("useWeapon", new LuaInterface.LuaCSFunction(useWeapon));
		L.RegFunction("useWeaponSuccess", new LuaInterface.LuaCSFunction(useWeaponSuccess));
		L.RegFunction("addGold_Pick", new LuaInterface.LuaCSFunction(addGold_Pick));
		L.RegFunction("addDiamond_Pick", new LuaInterface.LuaCSFunction(addDiamond_Pick));
		L.RegFunction("generateRaceResult", new LuaInterface.LuaCSFunction(generateRaceResult));
		L.RegFunction("printResult", new LuaInterface.LuaCSFunction(printResult));
		// __tostring makes Lua's tostring(result) run ToLua.op_ToString rather than a callback
		// defined in this class.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter: reading result.m_gold_rank in Lua runs
		// get_m_gold_rank, and assigning to it runs set_m_gold_rank.
		L.RegVar("m_gold_rank", new LuaInterface.LuaCSFunction(get_m_gold_rank), new LuaInterface.LuaCSFunction(set_m_gold_rank));
		L.RegVar("m_gold_drive", new LuaInterface.LuaCSFunction(get_m_gold_drive), new LuaInterface.LuaCSFunction(set_m_gold_drive));
		L.RegVar("m_gold_prop", new LuaInterface.LuaCSFunction(get_m_gold_prop), new LuaInterface.LuaCSFunction(set_m_gold_prop));
		L.RegVar("m_gold_perform", new LuaInterface.LuaCSFunction(get_m_gold_perform), new LuaInterface.LuaCSFunction(set_m_gold_perform));
		L.RegVar("m_gold_pick", new LuaInterface.LuaCSFunction(get_m_gold_pick), new LuaInterface.LuaCSFunction(set_m_gold_pick));
		L.RegVar("m_diamond_pick", new LuaInterface.LuaCSFunction(get_m_diamond_pick), new LuaInterface.LuaCSFunction(set_m_diamond_pick));
		L.RegVar("m_gold_sum", new LuaInterface.LuaCSFunction(get_m_gold_sum), new LuaInterface.LuaCSFunction(set_m_gold_sum));
		L.RegVar("m_gold_rate", new LuaInterface.LuaCSFunction(get_m_gold_rate), new LuaInterface.LuaCSFunction(set_m_gold_rate));
		L.RegVar("m_diamond_sum", new LuaInterface.LuaCSFunction(get_m_diamond_sum), new LuaInterface.LuaCSFunction(set_m_diamond_sum));
		L.RegVar("m_BatteryID", new LuaInterface.LuaCSFunction(get_m_BatteryID), new LuaInterface.LuaCSFunction(set_m_BatteryID));
		L.RegVar("m_BatteryPower", new LuaInterface.LuaCSFunction(get_m_BatteryPower), new LuaInterface.LuaCSFunction(set_m_BatteryPower));
		L.RegVar("m_ShellID", new LuaInterface.LuaCSFunction(get_m_ShellID), new LuaInterface.LuaCSFunction(set_m_ShellID));
		L.RegVar("m_ShellDuarability", new LuaInterface.LuaCSFunction(get_m_ShellDuarability), new LuaInterface.LuaCSFunction(set_m_ShellDuarability));
		L.RegVar("m_useWeaponLogs", new LuaInterface.LuaCSFunction(get_m_useWeaponLogs), new LuaInterface.LuaCSFunction(set_m_useWeaponLogs));
		L.RegVar("m_WinOrFail", new LuaInterface.LuaCSFunction(get_m_WinOrFail), new LuaInterface.LuaCSFunction(set_m_WinOrFail));
		L.RegVar("m_RankID", new LuaInterface.LuaCSFunction(get_m_RankID), new LuaInterface.LuaCSFunction(set_m_RankID));
		L.RegVar("m_timeRecord", new LuaInterface.LuaCSFunction(get_m_timeRecord), new LuaInterface.LuaCSFunction(set_m_timeRecord));
		L.RegVar("m_timeDrift", new LuaInterface.LuaCSFunction(get_m_timeDrift), new LuaInterface.LuaCSFunction(set_m_timeDrift));
		L.RegVar("m_timeBurst", new LuaInterface.LuaCSFunction(get_m_timeBurst), new LuaInterface.LuaCSFunction(set_m_timeBurst));
		L.RegVar("m_lvConfig", new LuaInterface.LuaCSFunction(get_m_lvConfig), new LuaInterface.LuaCSFunction(set_m_lvConfig));
		// Inst is registered with a null setter, so Lua can read it, but assigning to Inst from a
		// script has no setter to run.
		L.RegVar("Inst", new LuaInterface.LuaCSFunction(get_Inst), null);
		L.EndClass();
	}
	
	/// <summary>
	/// MonoPInvokeCallback marks the static method as one that native Lua code calls back into,
	/// which ahead-of-time compiled runtimes need before a managed method can act as a C callback.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L) {
		try {
			// An argument count of zero means Lua calls this as LevelResult.Init() with a dot. A
			// colon call passes an extra first argument, and the count check then raises an error
			// before Init runs.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Pro.Level.LevelResult.Init();
			return 0;
		}
		catch(System.Exception e) {
			// toluaL_exception raises the C# exception as a Lua error, so the Lua caller sees a
			// failure instead of a return value. The 0 returned on success means nothing is pushed
			// back.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int cutPrize_Drive(System.IntPtr L) {
		try {
			// The only argument is the receiver, so the Lua call is result:cutPrize_Drive(). Any
			// extra argument fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that slot 1 holds a LevelResult before the cast, so nil or
			// another type raises a Lua error here and the method is never reached.
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Level.LevelResult));
			obj.cutPrize_Drive();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int useWeapon(System.IntPtr L) {
		try {
			// There are two slots: the receiver in 1 and the weapon type in 2, matching a colon
			// call such as result:useWeapon(t).
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Level.LevelResult));
			// The weapon type must arrive as a value that CheckObject accepts for Pro.WeaponType.
			// The cast then unboxes it to the enum.
			Pro.WeaponType weapontype = (Pro.WeaponType)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pro.WeaponType));
			obj.useWeapon(weapontype);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int useWeaponSuccess(System.IntPtr L) {
		try {
			// This uses the same argument layout as useWeapon. The two callbacks differ only in
			// which C# method receives the weapon type, so Lua has to call each one explicitly.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Level.LevelResult));
			Pro.WeaponType weaponType = (Pro.WeaponType)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pro.WeaponType));
			obj.useWeaponSuccess(weaponType);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int addGold_Pick(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Level.LevelResult));
			// luaL_checknumber raises a Lua error unless slot 2 is a number. The cast to int
			// truncates toward zero, so 12.9 arrives as 12 and -3.5 as -3.
			int val = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.addGold_Pick(val);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int addDiamond_Pick(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Level.LevelResult));
			// The count is converted as in addGold_Pick, so a fractional amount such as 4.6
			// reaches addDiamond_Pick as 4.
			int val = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.addDiamond_Pick(val);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int generateRaceResult(System.IntPtr L) {
		try {
			// generateRaceResult takes nothing beyond the receiver and pushes nothing back, so Lua
			// gets no return value from this call.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Level.LevelResult));
			obj.generateRaceResult();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int printResult(System.IntPtr L) {
		try {
			// Any exception thrown inside printResult reaches the catch below and surfaces in Lua
			// as an error raised from this call.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Level.LevelResult));
			obj.printResult();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_gold_rank(System.IntPtr L) {
		// o is declared outside the try so the catch can tell a missing receiver from other
		// failures. When ToObject yields null for slot 1, the cast or the field read throws, and
		// the message becomes "attempt to index m_gold_rank on a nil value". Otherwise the
		// exception's own message is kept.
		object o = null;
		try {
			// ToObject reads slot 1 without a type check, unlike CheckObject in the methods above.
			// A value of another type therefore fails at the cast, and that cast exception's
			// message is reported.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			int ret = obj.m_gold_rank;
			// A getter returns 1 because exactly one value, the field, is left on the stack for
			// Lua.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_rank on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_gold_drive(System.IntPtr L) {
		object o = null;
		try {
			// No argument count is checked here; the getter reads only slot 1 and ignores anything
			// after it.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			int ret = obj.m_gold_drive;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_drive on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_gold_prop(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// int fields are pushed with lua_pushinteger, and float fields such as m_gold_rate use
			// lua_pushnumber.
			int ret = obj.m_gold_prop;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_prop on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_gold_perform(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			int ret = obj.m_gold_perform;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_perform on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_gold_pick(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// This reads m_gold_pick as it stands, so it reflects whatever addGold_Pick or the
			// setter last left in the field.
			int ret = obj.m_gold_pick;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_pick on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_diamond_pick(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			int ret = obj.m_diamond_pick;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_diamond_pick on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_gold_sum(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			int ret = obj.m_gold_sum;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_sum on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_gold_rate(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_gold_rate is a float, widened to double by lua_pushnumber. The widening is exact,
			// so a stored 0.1f reads in Lua as about 0.100000001 rather than 0.1.
			float ret = obj.m_gold_rate;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_rate on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_diamond_sum(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			int ret = obj.m_diamond_sum;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_diamond_sum on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_BatteryID(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_BatteryID is an int, so Lua always reads a whole number from it.
			int ret = obj.m_BatteryID;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryID on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_BatteryPower(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_BatteryPower is pushed as a number, like m_gold_rate, so its float precision
			// carries over to Lua unchanged.
			float ret = obj.m_BatteryPower;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryPower on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_ShellID(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			int ret = obj.m_ShellID;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellID on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_ShellDuarability(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// Lua reads this through the registered name m_ShellDuarability, with that spelling,
			// and receives the float widened to double.
			float ret = obj.m_ShellDuarability;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellDuarability on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_useWeaponLogs(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// ToLua.Push picks the Lua representation for the UseWeaponLog[] value, unlike the
			// scalar getters, which call LuaDLL push functions directly.
			Pro.Level.UseWeaponLog[] ret = obj.m_useWeaponLogs;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_useWeaponLogs on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_WinOrFail(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_WinOrFail is pushed as a Lua boolean, so scripts test it directly rather than
			// comparing it with 0 or 1.
			bool ret = obj.m_WinOrFail;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_WinOrFail on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_RankID(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_RankID goes out as an int through lua_pushinteger, like the gold counters.
			int ret = obj.m_RankID;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RankID on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_timeRecord(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_timeRecord is a float, while m_timeDrift and m_timeBurst below are ints, so it is
			// the only one of these three time fields that keeps fractional values.
			float ret = obj.m_timeRecord;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_timeRecord on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_timeDrift(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// Because m_timeDrift is an int, Lua only ever reads whole values here, whatever
			// number a script assigned.
			int ret = obj.m_timeDrift;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_timeDrift on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_timeBurst(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			int ret = obj.m_timeBurst;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_timeBurst on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_lvConfig(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_lvConfig goes out through PushObject as an object value, not as a number or
			// boolean, so Lua can index the LevelConfig in turn.
			Pro.Level.LevelConfig ret = obj.m_lvConfig;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_lvConfig on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Inst(System.IntPtr L) {
		try {
			LuaInterface.ToLua.PushObject(L, Pro.Level.LevelResult.Inst);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_gold_rank(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// Slot 2 must be a number. The cast to int truncates toward zero, so assigning 7.8
			// stores 7.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_rank = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_rank on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_gold_drive(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// A non-number in slot 2 makes luaL_checknumber fail before the assignment runs, so
			// m_gold_drive keeps its old value.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_drive = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_drive on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_gold_prop(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// Nothing here checks the range, so negative values pass straight into m_gold_prop.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_prop = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_prop on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_gold_perform(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// The value is truncated to int like the other gold fields, so 3.99 is stored as 3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_perform = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_perform on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_gold_pick(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// This writes the field directly. addGold_Pick is a separate entry point, and this
			// setter does not call it.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_pick = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_pick on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_diamond_pick(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// The value is stored as given. Like m_gold_pick, this is a direct write and does not
			// go through addDiamond_Pick.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_diamond_pick = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_diamond_pick on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_gold_sum(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_gold_sum takes the assigned value as is. This setter does not recompute it from
			// the other gold fields.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_sum = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_sum on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_gold_rate(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// The Lua number is narrowed from double to float, so a value such as 1.23456789 is
			// stored as about 1.2345679.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_gold_rate = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_rate on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_diamond_sum(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// Truncated to int, so 10.5 diamonds is stored as 10.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_diamond_sum = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_diamond_sum on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_BatteryID(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// An id given as 5.0 is stored as 5, and a fractional id loses its fraction.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_BatteryID = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryID on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_BatteryPower(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// Narrowed to float like m_gold_rate, so digits beyond float precision are dropped.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_BatteryPower = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_BatteryPower on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_ShellID(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_ShellID is truncated to int, like m_BatteryID.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_ShellID = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellID on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_ShellDuarability(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// Narrowed to float like m_BatteryPower. The Lua name keeps the field's spelling
			// m_ShellDuarability.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_ShellDuarability = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_ShellDuarability on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_useWeaponLogs(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// CheckObjectArray converts the Lua value in slot 2 to a UseWeaponLog[] and raises an
			// error if it cannot. That happens before the field is replaced, so a failed
			// conversion leaves the old array in place.
			Pro.Level.UseWeaponLog[] arg0 = LuaInterface.ToLua.CheckObjectArray<Pro.Level.UseWeaponLog>(L, 2);
			obj.m_useWeaponLogs = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_useWeaponLogs on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_WinOrFail(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// Slot 2 is read as a boolean through luaL_checkboolean, instead of the numeric
			// conversion the other setters use.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_WinOrFail = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_WinOrFail on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_RankID(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// Truncated to int, so a rank given as 2.9 is stored as 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_RankID = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RankID on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_timeRecord(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_timeRecord keeps fractions up to float precision, so 61.25 is stored exactly.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_timeRecord = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_timeRecord on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_timeDrift(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_timeDrift is an int, so a fractional time such as 2.75 is stored as 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_timeDrift = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_timeDrift on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_timeBurst(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// m_timeBurst is truncated the same way as m_timeDrift, for example -0.5 becomes 0.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_timeBurst = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_timeBurst on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_lvConfig(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Level.LevelResult obj = (Pro.Level.LevelResult)o;
			// CheckObject requires slot 2 to hold a LevelConfig before the cast. If it does not, a
			// Lua error is raised and m_lvConfig is left unchanged.
			Pro.Level.LevelConfig arg0 = (Pro.Level.LevelConfig)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pro.Level.LevelConfig));
			obj.m_lvConfig = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_lvConfig on a nil value" : e.Message);
		}
	}
}
