/*
 * Lets Lua create a Pro.Datas.SuitData and read or replace its m_all_suit array of SuitDataItem.
 * Register declares the members, and each callback works on the Lua stack and turns exceptions
 * into Lua errors.
 */
using System;
using CYBEVIK;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Binds Pro.Datas.SuitData into Lua, with CYBEVIK_Data as its Lua base so inherited members
/// resolve through that class.
/// </summary>
public class Pro_Datas_SuitDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.SuitData), typeof(CYBEVIK.Data.CYBEVIK_Data));
		L.RegFunction("New", new LuaCSFunction(_CreatePro_Datas_SuitData));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_all_suit", new LuaCSFunction(get_m_all_suit), new LuaCSFunction(set_m_all_suit));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_SuitData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New accepts only zero arguments; any other count raises an error.
			if (count == 0)
			{
				Pro.Datas.SuitData obj = new Pro.Datas.SuitData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.SuitData.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null); 
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_all_suit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SuitData obj = (Pro.Datas.SuitData)o;
			Pro.Datas.SuitDataItem[] ret = obj.m_all_suit;
			// The whole array goes back as one value, matching the single result returned.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_all_suit on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_all_suit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SuitData obj = (Pro.Datas.SuitData)o;
			// Argument 2 is converted into a SuitDataItem array first. The assignment then
			// replaces the field as a whole rather than editing the old array.
			Pro.Datas.SuitDataItem[] arg0 = ToLua.CheckObjectArray<Pro.Datas.SuitDataItem>(L, 2);
			obj.m_all_suit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// If slot 1 held no object, o stays null and the error names a nil index instead of
			// the raw exception text.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_all_suit on a nil value" : e.Message);
		}
	}
}
