/*
 * Binds Pro.Datas.GoodContent to Lua as a plain class rooted at System.Object. It offers a
 * zero-argument New and two integer fields, m_good_id and m_good_count, which scripts can both
 * read and write. Each accessor takes the instance from stack index 1, and setters take the new
 * value from index 2.
 */
using System;
using Pro.Datas;
using LuaInterface;

public class Pro_Datas_GoodContentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.GoodContent), typeof(System.Object));
		L.RegFunction("New", _CreatePro_Datas_GoodContent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_good_id", get_m_good_id, set_m_good_id);
		L.RegVar("m_good_count", get_m_good_count, set_m_good_count);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_GoodContent(IntPtr L)
	{
		try
		{
			// Any argument count other than zero is rejected with a Lua error, so
			// GoodContent.New() is the only valid form.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				GoodContent obj = new GoodContent();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.GoodContent.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_good_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodContent obj = (GoodContent)o;
			int ret = obj.m_good_id;
			// The int is pushed as a Lua integer, so scripts get a plain number rather than a
			// wrapped object.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_good_count(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodContent obj = (GoodContent)o;
			int ret = obj.m_good_count;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_count on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_good_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodContent obj = (GoodContent)o;
			// A non-number raises a Lua error, and a number is truncated toward zero, so 3.7
			// stores 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_good_id = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// A nil receiver reports an indexing error naming the field; other exceptions pass
			// their own message through.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_good_count(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodContent obj = (GoodContent)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_good_count = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_count on a nil value" : e.Message);
		}
	}
}
