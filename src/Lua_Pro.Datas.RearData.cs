/// <summary>
/// Binds Pro.Datas.RearData to a Lua state. Register builds the class table. Each static callback
/// below runs when Lua calls New, upgradeValue or contribute, or reads or assigns one of the five
/// registered fields. Member callbacks read the object from stack index 1 and their arguments from
/// the following indexes, forward the call to the C# object, and return how many values they pushed
/// back. Each callback catches C# exceptions and reports them to Lua as errors through
/// toluaL_exception.
/// </summary>
public class Pro_Datas_RearDataWrap {
	public static void Register(LuaInterface.LuaState L) {
		// Naming VehiclePartData as the base lets Lua reach members that are not registered here
		// through that type's own registration.
		L.BeginClass(typeof(Pro.Datas.RearData), typeof(Pro.Datas.VehiclePartData));
		L.RegFunction("upgradeValue", upgradeValue);
		L.RegFunction("contribute", contribute);
		L.RegFunction("New", _CreatePro_Datas_RearData);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter. Reading obj.m_Curve in Lua calls get_m_Curve,
		// and assigning obj.m_Curve = v calls set_m_Curve.
		L.RegVar("m_upgrade_property", get_m_upgrade_property, set_m_upgrade_property);
		L.RegVar("m_Straight", get_m_Straight, set_m_Straight);
		L.RegVar("m_Curve", get_m_Curve, set_m_Curve);
		L.RegVar("m_Ramp", get_m_Ramp, set_m_Ramp);
		L.RegVar("m_Weight", get_m_Weight, set_m_Weight);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native Lua callback, which ahead-of-time compiled
	/// platforms need in order to call a static C# method from native code.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreatePro_Datas_RearData(System.IntPtr L) {
		try {
			// lua_gettop gives the argument count, and only zero arguments are accepted.
			// RearData.New() works, but RearData:New() passes the class table, so the count is 1
			// and the call reaches the throw.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0) {
				Pro.Datas.RearData obj = new Pro.Datas.RearData();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else {
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.RearData.New");
			}
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int upgradeValue(System.IntPtr L) {
		try {
			// The count includes the object, so Lua must call obj:upgradeValue(n). Writing
			// obj.upgradeValue(n) gives a count of 1 and fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.RearData));
			// luaL_checknumber raises a Lua error for a non-number and returns a double, which the
			// cast truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.upgradeValue(arg0);
			// Nothing is pushed, so the call yields no values in Lua.
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int contribute(System.IntPtr L) {
		try {
			// The expected order is self, an integer, then a VehicleData, as in part:contribute(n,
			// vehicle). CheckObject at index 3 raises an error for any other type.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pro.Datas.RearData));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Pro.Datas.VehicleData arg1 = (Pro.Datas.VehicleData)LuaInterface.ToLua.CheckObject(L, 3, typeof(Pro.Datas.VehicleData));
			obj.contribute(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_upgrade_property(System.IntPtr L) {
		// o is declared outside the try so the catch can tell a nil self apart from other
		// failures.
		object o = null;
		try {
			// ToObject does no type check. A nil self leaves o null, the field read then throws,
			// and the catch reports it as indexing a nil value.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			Pro.Datas.FrontRearUpgradeProperty ret = obj.m_upgrade_property;
			LuaInterface.ToLua.PushObject(L, ret);
			// Returning 1 tells Lua that one value, the field's content, was pushed.
			return 1;
		}
		catch(System.Exception e) {
			// For any other failure, such as self being a different C# type so that the cast
			// throws, the exception's own message is kept.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Straight(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			// The four value getters push the CYBEVIK_DataValue the field holds; changing it in
			// Lua acts on that object.
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Straight;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Straight on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Curve(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Curve;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Curve on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Ramp(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Ramp;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Ramp on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Weight(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			CYBEVIK.Data.CYBEVIK_DataValue ret = obj.m_Weight;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_upgrade_property(System.IntPtr L) {
		object o = null;
		try {
			// Setters receive the object at index 1 and the assigned value at index 2.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			// Unlike the object itself, the new value is type-checked, so a mismatched value
			// raises a Lua error before the field changes.
			Pro.Datas.FrontRearUpgradeProperty arg0 = (Pro.Datas.FrontRearUpgradeProperty)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pro.Datas.FrontRearUpgradeProperty));
			obj.m_upgrade_property = arg0;
			// No results are pushed, because an assignment produces no value in Lua.
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_property on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Straight(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			// The value must be a CYBEVIK_DataValue; the other value setters below apply the same
			// check.
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)LuaInterface.ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Straight = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Straight on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Curve(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)LuaInterface.ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			// The field takes the checked argument only after both the object lookup and the type
			// check have succeeded.
			obj.m_Curve = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Curve on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Ramp(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)LuaInterface.ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Ramp = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Ramp on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Weight(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Pro.Datas.RearData obj = (Pro.Datas.RearData)o;
			CYBEVIK.Data.CYBEVIK_DataValue arg0 = (CYBEVIK.Data.CYBEVIK_DataValue)LuaInterface.ToLua.CheckObject(L, 2, typeof(CYBEVIK.Data.CYBEVIK_DataValue));
			obj.m_Weight = arg0;
			return 0;
		}
		catch(System.Exception e) {
			// As in the getters, a nil object produces the nil-index message naming the field
			// being assigned, and any other error keeps its own message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_Weight on a nil value" : e.Message);
		}
	}
}
