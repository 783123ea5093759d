/*
 * Binds SignAward for Lua as a plain object with a type tag and an integer, each readable and
 * writable through getter/setter pairs registered in Register. The type field travels as a
 * SignAwardType enum value, while the integer goes through the raw Lua number API.
 */
using System;
using LuaInterface;

public class Pro_Datas_SignAwardWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.SignAward), typeof(System.Object));
		L.RegFunction("New", _CreatePro_Datas_SignAward);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("m_type", get_m_type, set_m_type);
		L.RegVar("m_numOrId", get_m_numOrId, set_m_numOrId);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_SignAward(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.SignAward obj = new Pro.Datas.SignAward();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.SignAward.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAward obj = (Pro.Datas.SignAward)o;
			Pro.Datas.SignAwardType ret = obj.m_type;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_type on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_numOrId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAward obj = (Pro.Datas.SignAward)o;
			int ret = obj.m_numOrId;
			// The integer is pushed directly with lua_pushinteger, so Lua gets a number it can
			// compare or use in arithmetic.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_numOrId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAward obj = (Pro.Datas.SignAward)o;
			// Slot 2 is expected to hold a SignAwardType value, such as one from the enum
			// wrapper's names or IntToEnum. CheckObject is given that type, and its result is cast
			// before m_type changes, so a failure there leaves the old value.
			Pro.Datas.SignAwardType arg0 = (Pro.Datas.SignAwardType)ToLua.CheckObject(L, 2, typeof(Pro.Datas.SignAwardType));
			obj.m_type = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_type on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_numOrId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAward obj = (Pro.Datas.SignAward)o;
			// A non-number in slot 2 raises an error through luaL_checknumber. A fractional number
			// is truncated by the int cast, so 7.8 stores 7.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_numOrId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_numOrId on a nil value" : e.Message);
		}
	}
}
