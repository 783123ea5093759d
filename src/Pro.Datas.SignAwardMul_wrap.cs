/*
 * Binds SignAwardMul for Lua as a plain class based on System.Object, exposing an integer day
 * field and a nested SignAward array through getter/setter pairs. Objects come only from the
 * zero-argument New. Each field callback reads its target from slot 1, and each setter reads the
 * value from slot 2.
 */
using System;
using LuaInterface;

public class Pro_Datas_SignAwardMulWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.SignAwardMul), typeof(System.Object));
		L.RegFunction("New", _CreatePro_Datas_SignAwardMul);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("m_day", get_m_day, set_m_day);
		L.RegVar("m_sign", get_m_sign, set_m_sign);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_SignAwardMul(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.SignAwardMul obj = new Pro.Datas.SignAwardMul();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.SignAwardMul.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_day(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardMul obj = (Pro.Datas.SignAwardMul)o;
			int ret = obj.m_day;
			// m_day is pushed with lua_pushinteger, so Lua sees a plain number, unlike the array
			// field, which goes through ToLua.Push.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_day on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardMul obj = (Pro.Datas.SignAwardMul)o;
			Pro.Datas.SignAward[] ret = obj.m_sign;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_sign on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_day(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardMul obj = (Pro.Datas.SignAwardMul)o;
			// luaL_checknumber raises a Lua error for a non-number. A number is cast to int, which
			// truncates toward zero, so assigning 3.9 stores 3 and -2.5 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_day = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_day on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardMul obj = (Pro.Datas.SignAwardMul)o;
			// The nested list is converted to SignAward[] and replaces m_sign as a whole
			// reference.
			Pro.Datas.SignAward[] arg0 = ToLua.CheckObjectArray<Pro.Datas.SignAward>(L, 2);
			obj.m_sign = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_sign on a nil value" : e.Message);
		}
	}
}
