/// <summary>
/// Exposes Pro.Datas.PackData to Lua scripts through ToLua. Register installs a class table whose
/// entries map Lua names to the static callbacks below: four instance methods, a constructor, a
/// __tostring hook and fourteen fields each with a getter and setter. Every callback takes the Lua
/// stack pointer, reads its arguments from fixed stack slots (self in slot 1), and calls the
/// matching PackData member. It then pushes any result and returns how many values it left for Lua.
/// Errors raised inside a callback are caught and turned into Lua errors through toluaL_exception
/// rather than escaping into the native Lua runtime.
/// </summary>
public class Pro_Datas_PackDataWrap
{
	/// <summary>
	/// Must run against the Lua state before any script touches PackData. Each RegFunction binds a
	/// Lua-visible name to a static callback, and each RegVar pairs a getter with a setter so Lua
	/// field reads and writes on a PackData userdata are redirected into these methods.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// PackData is registered with CYBEVIK.Data.CYBEVIK_Data as its base, so Lua lookups that miss on
		// this class fall through to the base class's members. Registration must sit between
		// BeginClass and EndClass, or the functions and vars would land on the wrong table.
		L.BeginClass(typeof(Pro.Datas.PackData), typeof(CYBEVIK.Data.CYBEVIK_Data));
		// The four methods are called from Lua with colon syntax (pack:method(...)), so the
		// instance itself always arrives as stack slot 1 and the explicit arguments follow it.
		L.RegFunction("useVehiclePart", new LuaInterface.LuaCSFunction(useVehiclePart));
		L.RegFunction("readFromServer", new LuaInterface.LuaCSFunction(readFromServer));
		L.RegFunction("initAllConfig", new LuaInterface.LuaCSFunction(initAllConfig));
		L.RegFunction("getUsingVehicleID", new LuaInterface.LuaCSFunction(getUsingVehicleID));
		// Lua constructs instances with PackData.New(); the bound callback accepts only the
		// zero-argument form.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreatePro_Datas_PackData));
		// Routes tostring() on a PackData userdata to ToLua.op_ToString instead of Lua's default
		// userdata text.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Reading pack.m_SkillPoint in Lua calls the first function, assigning pack.m_SkillPoint =
		// v calls the second; the same pairing holds for every RegVar below.
		L.RegVar("m_SkillPoint", new LuaInterface.LuaCSFunction(get_m_SkillPoint), new LuaInterface.LuaCSFunction(set_m_SkillPoint));
		L.RegVar("m_Diamond", new LuaInterface.LuaCSFunction(get_m_Diamond), new LuaInterface.LuaCSFunction(set_m_Diamond));
		L.RegVar("m_Gold", new LuaInterface.LuaCSFunction(get_m_Gold), new LuaInterface.LuaCSFunction(set_m_Gold));
		L.RegVar("m_PortraitID", new LuaInterface.LuaCSFunction(get_m_PortraitID), new LuaInterface.LuaCSFunction(set_m_PortraitID));
		L.RegVar("m_NickName", new LuaInterface.LuaCSFunction(get_m_NickName), new LuaInterface.LuaCSFunction(set_m_NickName));
		// Array-typed fields are handed over through ToLua.Push on read and rebuilt from a Lua
		// value by a Check*Array helper on write. Assigning to one of these replaces the whole
		// field, while changing one element goes through whatever Push returned.
		L.RegVar("m_vehiclePartLevels", new LuaInterface.LuaCSFunction(get_m_vehiclePartLevels), new LuaInterface.LuaCSFunction(set_m_vehiclePartLevels));
		L.RegVar("m_usingVehiclePartsConfig", new LuaInterface.LuaCSFunction(get_m_usingVehiclePartsConfig), new LuaInterface.LuaCSFunction(set_m_usingVehiclePartsConfig));
		L.RegVar("m_usingConfigID", new LuaInterface.LuaCSFunction(get_m_usingConfigID), new LuaInterface.LuaCSFunction(set_m_usingConfigID));
		L.RegVar("m_usingVehicleParts", new LuaInterface.LuaCSFunction(get_m_usingVehicleParts), new LuaInterface.LuaCSFunction(set_m_usingVehicleParts));
		L.RegVar("m_usingAbilities", new LuaInterface.LuaCSFunction(get_m_usingAbilities), new LuaInterface.LuaCSFunction(set_m_usingAbilities));
		L.RegVar("m_shellDurability", new LuaInterface.LuaCSFunction(get_m_shellDurability), new LuaInterface.LuaCSFunction(set_m_shellDurability));
		L.RegVar("m_batteryPower", new LuaInterface.LuaCSFunction(get_m_batteryPower), new LuaInterface.LuaCSFunction(set_m_batteryPower));
		// The registered key strings are the exact names Lua must use, spelling included; Lua code
		// writing a differently spelled key will not reach these accessors.
		L.RegVar("m_toogle_BgMusic", new LuaInterface.LuaCSFunction(get_m_toogle_BgMusic), new LuaInterface.LuaCSFunction(set_m_toogle_BgMusic));
		L.RegVar("m_toogle_AudioEffect", new LuaInterface.LuaCSFunction(get_m_toogle_AudioEffect), new LuaInterface.LuaCSFunction(set_m_toogle_AudioEffect));
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets ahead-of-time compiled builds hand this static method
	/// to native Lua as a C function pointer; every callback in the class carries it for the same
	/// reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreatePro_Datas_PackData(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values Lua passed. PackData.New() yields 0 and builds
			// an object, while PackData.New(5) yields 1 and falls into the error branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.PackData obj = new Pro.Datas.PackData();
				LuaInterface.ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that exactly one result, the new userdata, sits on top of
				// the stack.
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.PackData.New");
			}
		}
		catch(System.Exception e)
		{
			// Converts the C# exception into a Lua error so it unwinds through Lua's own error
			// handling instead of crossing the native boundary.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int useVehiclePart(System.IntPtr L)
	{
		try
		{
			// Three slots are required, self plus two arguments, so pack:useVehiclePart(kind, 2)
			// passes and a call with one argument raises a Lua error before any cast runs.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.PackData));
			// The part type is read as a checked object of type Pro.VehiclePartType, so Lua must
			// pass the enum value exposed by ToLua, not a plain number.
			Pro.VehiclePartType arg0 = (Pro.VehiclePartType)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pro.VehiclePartType));
			// luaL_checknumber returns a double; the int cast drops the fraction toward zero, so
			// 2.7 becomes 2 and -1.5 becomes -1.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int o = obj.useVehiclePart(arg0,arg1);
			// The int returned by PackData.useVehiclePart is pushed as a Lua integer and counted
			// as one result.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int readFromServer(System.IntPtr L)
	{
		try
		{
			// Only self is accepted; extra arguments from Lua make CheckArgsCount fail. Nothing is
			// pushed, hence the return of 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.PackData));
			obj.readFromServer();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int initAllConfig(System.IntPtr L)
	{
		try
		{
			// Self plus two numbers; both numbers are truncated to int in the same way as in
			// useVehiclePart before initAllConfig is called.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.PackData));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.initAllConfig(arg0,arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getUsingVehicleID(System.IntPtr L)
	{
		try
		{
			// Takes only self and hands the int from getUsingVehicleID back to Lua as a single
			// integer result.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.PackData));
			int o = obj.getUsingVehicleID();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_SkillPoint(System.IntPtr L)
	{
		// Declared before the try so the catch block can see whether the instance was ever
		// obtained and choose the error text from that.
		object o = null;

		try
		{
			// ToObject does no type check; a non-PackData userdata fails at the cast with an
			// InvalidCastException, whose message is then passed on to Lua.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int ret = obj.m_SkillPoint;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			// When slot 1 was nil, o stays null, the cast still succeeds and the field access
			// throws. The catch then reports a Lua-style "attempt to index ... on a nil value"
			// instead of the raw .NET message; every accessor below follows this pattern.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SkillPoint on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Diamond(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int ret = obj.m_Diamond;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Diamond on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Gold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int ret = obj.m_Gold;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Gold on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_PortraitID(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int ret = obj.m_PortraitID;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_PortraitID on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_NickName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			string ret = obj.m_NickName;
			// The string field is pushed as a Lua string value.
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_NickName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_vehiclePartLevels(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int[][] ret = obj.m_vehiclePartLevels;
			// The field is a jagged array (an array of int[] rows), handed to ToLua.Push as a
			// single value.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_vehiclePartLevels on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_usingVehiclePartsConfig(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int[][] ret = obj.m_usingVehiclePartsConfig;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_usingVehiclePartsConfig on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_usingConfigID(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int ret = obj.m_usingConfigID;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_usingConfigID on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_usingVehicleParts(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// A flat int array, pushed through the same ToLua.Push path as the jagged fields.
			int[] ret = obj.m_usingVehicleParts;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_usingVehicleParts on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_usingAbilities(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// A string array, pushed through ToLua.Push.
			string[] ret = obj.m_usingAbilities;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_usingAbilities on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_shellDurability(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// Float arrays take the same Push path as the int arrays above.
			float[] ret = obj.m_shellDurability;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_shellDurability on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_batteryPower(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			float[] ret = obj.m_batteryPower;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_batteryPower on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_toogle_BgMusic(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			bool ret = obj.m_toogle_BgMusic;
			// Booleans go to Lua as true/false, not as numbers.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_toogle_BgMusic on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_toogle_AudioEffect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			bool ret = obj.m_toogle_AudioEffect;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_toogle_AudioEffect on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_SkillPoint(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// Setters receive (self, value), so the new value is always slot 2. A non-number
			// raises a Lua error, and a number like 9.9 is truncated to 9 by the int cast.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_SkillPoint = arg0;
			// Assignment yields no values back to Lua, hence 0.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SkillPoint on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Diamond(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_Diamond = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Diamond on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Gold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_Gold = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Gold on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_PortraitID(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_PortraitID = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_PortraitID on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_NickName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// The new name is read from slot 2 through CheckString before the field is replaced.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.m_NickName = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_NickName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_vehiclePartLevels(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// Slot 2 is converted into an int[][] by CheckObjectArray<int[]>, then the resulting
			// array replaces the field reference as a whole.
			int[][] arg0 = LuaInterface.ToLua.CheckObjectArray<int[]>(L, 2);
			obj.m_vehiclePartLevels = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_vehiclePartLevels on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_usingVehiclePartsConfig(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// Same conversion as m_vehiclePartLevels: the Lua value must convert to int[][] or the
			// catch reports the failure.
			int[][] arg0 = LuaInterface.ToLua.CheckObjectArray<int[]>(L, 2);
			obj.m_usingVehiclePartsConfig = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_usingVehiclePartsConfig on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_usingConfigID(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_usingConfigID = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_usingConfigID on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_usingVehicleParts(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// CheckNumberArray<int> builds an int[] from the Lua value in slot 2 before it
			// replaces the field.
			int[] arg0 = LuaInterface.ToLua.CheckNumberArray<int>(L, 2);
			obj.m_usingVehicleParts = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_usingVehicleParts on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_usingAbilities(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// CheckStringArray builds the string[] that replaces m_usingAbilities.
			string[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 2);
			obj.m_usingAbilities = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_usingAbilities on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_shellDurability(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// CheckNumberArray<float> builds a float[] from slot 2; the same helper serves
			// m_batteryPower below.
			float[] arg0 = LuaInterface.ToLua.CheckNumberArray<float>(L, 2);
			obj.m_shellDurability = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_shellDurability on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_batteryPower(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			float[] arg0 = LuaInterface.ToLua.CheckNumberArray<float>(L, 2);
			obj.m_batteryPower = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_batteryPower on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_toogle_BgMusic(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// luaL_checkboolean reads slot 2 as the new flag value for m_toogle_BgMusic.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_toogle_BgMusic = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_toogle_BgMusic on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_toogle_AudioEffect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.PackData obj = (Pro.Datas.PackData)o;
			// Same boolean read as m_toogle_BgMusic, stored into m_toogle_AudioEffect.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_toogle_AudioEffect = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_toogle_AudioEffect on a nil value" : e.Message);
		}
	}
}
