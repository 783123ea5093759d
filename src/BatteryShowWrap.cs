/*
 * Exposes BatteryShow to Lua over the MonoBehaviour binding. ShowBatteryValue forwards one number
 * to the component, and __eq and __tostring give Unity-aware comparison and printing.
 */
using System;
using LuaInterface;
using UnityEngine;

public class BatteryShowWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(BatteryShow), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("ShowBatteryValue", new LuaInterface.LuaCSFunction(BatteryShowWrap.ShowBatteryValue));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(BatteryShowWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// Expects exactly the component and one number. luaL_checknumber yields a double, which is
	/// narrowed to float. Nothing is returned to Lua, so the count is 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ShowBatteryValue(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BatteryShow batteryShow = (BatteryShow)LuaInterface.ToLua.CheckObject(L, 1, typeof(BatteryShow));
			float value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			batteryShow.ShowBatteryValue(value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object b = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// UnityEngine.Object's overloaded == is used, so a destroyed component compares equal
			// to nil on the Lua side.
			bool b2 = lhs == b;
			LuaInterface.LuaDLL.lua_pushboolean(L, b2);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
