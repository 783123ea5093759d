/*
 * Exposes Pro.Datas.SuitDataItem to Lua through ToLua. Register declares the class with a
 * no-argument constructor, tostring, and a get/set pair for each of its two string fields. Each
 * static callback reads its arguments from the Lua stack and pushes results back. Every callback
 * returns the count of values it left on the stack, and turns a managed exception into a Lua error
 * so it does not cross the native boundary.
 */
using System;
using CYBEVIK;
using LuaInterface;
using UnityEngine;

public class Pro_Datas_SuitDataItemWrap
{
	public static void Register(LuaState L)
	{
		// Members registered between BeginClass and EndClass attach to this type; object is given
		// as the base, so it inherits from no other wrapped class.
		L.BeginClass(typeof(Pro.Datas.SuitDataItem), typeof(object));
		L.RegFunction("New", new LuaCSFunction(_CreatePro_Datas_SuitDataItem));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_suit_two_name", new LuaCSFunction(get_m_suit_two_name), new LuaCSFunction(set_m_suit_two_name));
		L.RegVar("m_suit_four_name", new LuaCSFunction(get_m_suit_four_name), new LuaCSFunction(set_m_suit_four_name));
		L.EndClass();
	}

	/// <summary>
	/// This attribute lets AOT builds call the static method back from native Lua code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_SuitDataItem(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance; New with any argument raises the
			// error below.
			if (count == 0)
			{
				Pro.Datas.SuitDataItem obj = new Pro.Datas.SuitDataItem();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.SuitDataItem.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null); 
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_suit_two_name(IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 holds the instance (self). If it is null, reading the field throws, and the
			// catch reports it as indexing a nil value.
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SuitDataItem obj = (Pro.Datas.SuitDataItem)o;
			string ret = obj.m_suit_two_name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// If o was never set or is null, the fixed nil message is used; otherwise the
			// exception's own message is passed on.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_suit_two_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_suit_four_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SuitDataItem obj = (Pro.Datas.SuitDataItem)o;
			string ret = obj.m_suit_four_name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_suit_four_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_suit_two_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SuitDataItem obj = (Pro.Datas.SuitDataItem)o;
			// Slot 2 holds the value being assigned.
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_suit_two_name = arg0;
			// A setter pushes nothing, so it reports zero results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_suit_two_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_suit_four_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SuitDataItem obj = (Pro.Datas.SuitDataItem)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_suit_four_name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_suit_four_name on a nil value" : e.Message);
		}
	}
}
