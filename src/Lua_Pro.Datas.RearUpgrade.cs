/// <summary>
/// Exposes Pro.Datas.RearUpgrade to Lua with only a constructor and tostring; its other members
/// come through the registered CYBEVIK_Data base.
/// </summary>
public class Pro_Datas_RearUpgradeWrap {
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Pro.Datas.RearUpgrade), typeof(CYBEVIK.Data.CYBEVIK_Data));
		L.RegFunction("New", _CreatePro_Datas_RearUpgrade);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreatePro_Datas_RearUpgrade(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0) {
				Pro.Datas.RearUpgrade obj = new Pro.Datas.RearUpgrade();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else {
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.RearUpgrade.New");
			}
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
