/*
 * Lets Lua create a NoticeData and read or replace its m_contents field. The getter pushes the
 * field with ToLua.Push, and the setter converts slot 2 with CheckObjectArray. Lua therefore reads
 * and replaces the contents as a whole array through this one field.
 */
using System;
using LuaInterface;

/// <summary>
/// Binds NoticeData to Lua as a subclass of CYBEVIK_Data holding an array of NoticeContent entries.
/// </summary>
public class Pro_Datas_NoticeDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.NoticeData), typeof(CYBEVIK.Data.CYBEVIK_Data));
		L.RegFunction("New", _CreatePro_Datas_NoticeData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_contents", get_m_contents, set_m_contents);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreatePro_Datas_NoticeData(System.IntPtr L)
	{
		try
		{
			// New() with no arguments is the only accepted form; any argument raises the ctor
			// error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.NoticeData obj = new Pro.Datas.NoticeData();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.NoticeData.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_contents(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.NoticeData obj = (Pro.Datas.NoticeData)o;
			Pro.Datas.NoticeContent[] ret = obj.m_contents;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_contents on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_contents(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.NoticeData obj = (Pro.Datas.NoticeData)o;
			// The field is replaced by whatever array CheckObjectArray returns. A conversion
			// failure throws before the assignment, leaving the previous array in place.
			Pro.Datas.NoticeContent[] arg0 = ToLua.CheckObjectArray<Pro.Datas.NoticeContent>(L, 2);
			obj.m_contents = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_contents on a nil value" : e.Message);
		}
	}
}
