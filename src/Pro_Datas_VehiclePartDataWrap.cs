/// <summary>
/// Exposes VehiclePartData to Lua scripts through the ToLua binding. Register declares the class,
/// four methods and five fields on the Lua state, and each static callback then serves one Lua call
/// or one field read or write. Method callbacks check the argument count and types, unwrap the
/// instance from stack slot 1, call through and push any result. Field callbacks read slot 1
/// without a count check. Every callback turns a thrown exception into a Lua error with
/// toluaL_exception, and its int return is the number of values it pushed for Lua.
/// </summary>
public class Pro_Datas_VehiclePartDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registering CYBEVIK_UpgradeData as the base lets Lua code reach the inherited members on a
		// VehiclePartData without a separate lookup; the base wrap must be registered for that
		// chain to resolve.
		L.BeginClass(typeof(Pro.Datas.VehiclePartData), typeof(Pro.Datas.CYBEVIK_UpgradeData));
		L.RegFunction("InitData", InitData);
		L.RegFunction("GetName", GetName);
		L.RegFunction("GetCostNum", GetCostNum);
		L.RegFunction("contribute", contribute);
		// Lua tostring on a part goes through ToLua's shared op_ToString handler instead of a
		// wrapper in this class.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so both reading part.m_gold_cost in Lua and
		// assigning to it are routed through the callbacks below.
		L.RegVar("m_gold_cost", get_m_gold_cost, set_m_gold_cost);
		L.RegVar("m_upgrade_type", get_m_upgrade_type, set_m_upgrade_type);
		L.RegVar("m_partName", get_m_partName, set_m_partName);
		L.RegVar("m_partID", get_m_partID, set_m_partID);
		L.RegVar("m_prefabName", get_m_prefabName, set_m_prefabName);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int InitData(System.IntPtr L)
	{
		try
		{
			// Slot 1 is the instance itself, so Lua must use colon syntax: part:InitData() passes
			// one value, while part.InitData() passes zero and raises an argument-count error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehiclePartData));
			obj.InitData();
			// Zero results, because nothing was pushed onto the stack.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehiclePartData));
			string o = obj.GetName();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetCostNum(System.IntPtr L)
	{
		try
		{
			// Two slots: the instance and one numeric argument, as in part:GetCostNum(2).
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehiclePartData));
			// The Lua number is cast to int, which truncates toward zero: 3.7 becomes 3 and -2.5
			// becomes -2, so a fractional argument is silently rounded rather than rejected.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The float result is pushed as a Lua number, which is a double, so Lua sees the
			// widened float value.
			float o = obj.GetCostNum(arg0);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int contribute(System.IntPtr L)
	{
		try
		{
			// Three slots: the instance, an int, and a VehicleData, as in part:contribute(n,
			// vehicle).
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.VehiclePartData));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Pro.Datas.VehicleData arg1 = (Pro.Datas.VehicleData)LuaInterface.ToLua.CheckObject(L, 3, typeof(Pro.Datas.VehicleData));
			obj.contribute(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_gold_cost(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check. A wrong type fails at the cast with
			// InvalidCastException and is reported with that exception's message. A nil instance
			// casts to null and fails on the field read.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			CYBEVIK.Data.CYBEVIK_UpgradeSubFunction ret = obj.m_gold_cost;
			// The cost is an object rather than a primitive, so it is pushed as ToLua userdata
			// instead of a number or string.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			// A null o means slot 1 held nil, so the fixed "index on a nil value" text replaces
			// the generic exception message. Any other failure keeps e.Message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_cost on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_upgrade_type(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			int ret = obj.m_upgrade_type;
			// The int field is pushed with lua_pushinteger, so Lua receives it without the double
			// conversion used for GetCostNum.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_partName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			string ret = obj.m_partName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_partName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_partID(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			int ret = obj.m_partID;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_partID on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_prefabName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			string ret = obj.m_prefabName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_prefabName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_gold_cost(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			// Only an CYBEVIK_UpgradeSubFunction is accepted as the new cost; other types raise a Lua
			// error and leave the field unchanged.
			CYBEVIK.Data.CYBEVIK_UpgradeSubFunction arg0 = (CYBEVIK.Data.CYBEVIK_UpgradeSubFunction)LuaInterface.ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_UpgradeSubFunction));
			// The instance is fetched before the new value is checked. If slot 1 is nil and the
			// value is also invalid, the value check throws first, yet the catch still reports the
			// nil-instance message because o is null.
			obj.m_gold_cost = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_gold_cost on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_upgrade_type(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			// As in GetCostNum, a fractional Lua number is truncated before it is stored, so
			// assigning 1.9 stores 1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_upgrade_type = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_partName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			// The value must pass ToLua's string check before the field is touched, so a failed
			// check leaves m_partName unchanged.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.m_partName = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_partName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_partID(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			// Truncation applies here too: part.m_partID = 7.5 stores 7.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_partID = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_partID on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_prefabName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.VehiclePartData obj = (Pro.Datas.VehiclePartData)o;
			// Same string check as m_partName, and a failure leaves the stored prefab name as it
			// was.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.m_prefabName = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_prefabName on a nil value" : e.Message);
		}
	}
}
