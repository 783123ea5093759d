/*
 * Adds PicNumberGroup's two number display calls to Lua on top of the CYBEVIK_BehaviourBase
 * binding, plus Unity-aware __eq and __tostring. Both methods validate the receiver as
 * PicNumberGroup, forward the call to the component and push no results.
 */
using System;
using CYBEVIK.UserInterface;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Lua binding for PicNumberGroup. Only setNumber and updateNumber are added here. The
/// initialisation members come from the CYBEVIK_BehaviourBase registration that is named as the
/// base.
/// </summary>
public class CYBEVIK_UserInterface_PicNumberGroupWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CYBEVIK.UserInterface.PicNumberGroup), typeof(CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase), null);
		L.RegFunction("setNumber", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberGroupWrap.setNumber));
		L.RegFunction("updateNumber", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberGroupWrap.updateNumber));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberGroupWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int setNumber(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CYBEVIK.UserInterface.PicNumberGroup picNumberGroup = (CYBEVIK.UserInterface.PicNumberGroup)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.UserInterface.PicNumberGroup));
			// luaL_checknumber returns a double, which the cast truncates toward zero. So
			// setNumber(12.9) passes 12 and setNumber(-3.5) passes -3.
			int number = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			picNumberGroup.setNumber(number);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int updateNumber(IntPtr L)
	{
		int result;
		try
		{
			// Only the receiver is allowed, and a call with an extra argument is rejected by
			// CheckArgsCount.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CYBEVIK.UserInterface.PicNumberGroup picNumberGroup = (CYBEVIK.UserInterface.PicNumberGroup)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.UserInterface.PicNumberGroup));
			picNumberGroup.updateNumber();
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
			// lhs is the second operand and b the first. The order does not change the result of
			// Unity's == operator, which also treats destroyed objects as equal to null.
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
