/*
 * Binds Pro.Datas.NoticeContent to Lua as a plain class, with a zero-argument constructor and
 * string access to m_title and m_imageName. Getters push the field with lua_pushstring, and
 * setters read slot 2 through CheckString. All callbacks take the instance from slot 1 and turn
 * exceptions into Lua errors.
 */
using System;
using LuaInterface;

public class Pro_Datas_NoticeContentWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Unlike NoticeData, which is bound under CYBEVIK_Data, this type is registered directly
		// on System.Object.
		L.BeginClass(typeof(Pro.Datas.NoticeContent), typeof(System.Object));
		L.RegFunction("New", _CreatePro_Datas_NoticeContent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_title", get_m_title, set_m_title);
		L.RegVar("m_imageName", get_m_imageName, set_m_imageName);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreatePro_Datas_NoticeContent(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments constructs an object; NoticeContent.New("title") is
			// rejected rather than used to fill m_title.
			if (count == 0)
			{
				Pro.Datas.NoticeContent obj = new Pro.Datas.NoticeContent();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.NoticeContent.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_title(System.IntPtr L)
	{
		// A nil self leaves o null, so the null dereference below is reported as "attempt to index
		// m_title on a nil value".
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.NoticeContent obj = (Pro.Datas.NoticeContent)o;
			string ret = obj.m_title;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_title on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_imageName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.NoticeContent obj = (Pro.Datas.NoticeContent)o;
			string ret = obj.m_imageName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_imageName on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_title(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.NoticeContent obj = (Pro.Datas.NoticeContent)o;
			// CheckString validates slot 2 before the assignment, so a failed check raises an
			// error and m_title is not written.
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_title = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_title on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_imageName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.NoticeContent obj = (Pro.Datas.NoticeContent)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_imageName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_imageName on a nil value" : e.Message);
		}
	}
}
