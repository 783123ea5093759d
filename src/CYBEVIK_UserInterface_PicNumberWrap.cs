/*
 * Binds PicNumber, a CYBEVIK_BehaviourBase subclass, into Lua with four methods, Unity-aware
 * equality and two read-write fields. Number arguments pass through luaL_checknumber and are
 * truncated to int, and Unity objects go through CheckUnityObject. Unity results return through
 * the UnityEngine.Object overload of Push. setNumber, initFront and updateNumber push nothing,
 * while getSprite returns one sprite. The field accessors turn a nil receiver into an index-on-nil
 * message instead of the raw exception text.
 */
using System;
using CYBEVIK.UserInterface;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Lua binding for PicNumber, registered on top of CYBEVIK_BehaviourBase. m_beginNumber and
/// m_auotoUpdate are exposed as read-write fields.
/// </summary>
public class CYBEVIK_UserInterface_PicNumberWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CYBEVIK.UserInterface.PicNumber), typeof(CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase), null);
		L.RegFunction("setNumber", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberWrap.setNumber));
		L.RegFunction("initFront", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberWrap.initFront));
		L.RegFunction("updateNumber", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberWrap.updateNumber));
		L.RegFunction("getSprite", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberWrap.getSprite));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Both fields are registered with a getter and a setter, so Lua can read and assign
		// m_beginNumber and m_auotoUpdate directly on the component.
		L.RegVar("m_beginNumber", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberWrap.get_m_beginNumber), new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberWrap.set_m_beginNumber));
		L.RegVar("m_auotoUpdate", new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberWrap.get_m_auotoUpdate), new LuaInterface.LuaCSFunction(CYBEVIK_UserInterface_PicNumberWrap.set_m_auotoUpdate));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int setNumber(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CYBEVIK.UserInterface.PicNumber picNumber = (CYBEVIK.UserInterface.PicNumber)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.UserInterface.PicNumber));
			// For example, setNumber(42.7) arrives as the double 42.7 and is passed on as 42.
			int number = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			picNumber.setNumber(number);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int initFront(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CYBEVIK.UserInterface.PicNumber picNumber = (CYBEVIK.UserInterface.PicNumber)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.UserInterface.PicNumber));
			// frontObj must be a GameObject. Any other Unity object type fails the check and
			// becomes a Lua error before initFront runs.
			UnityEngine.GameObject frontObj = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			picNumber.initFront(frontObj);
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
			// Only the receiver is accepted, and no result is produced.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CYBEVIK.UserInterface.PicNumber picNumber = (CYBEVIK.UserInterface.PicNumber)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.UserInterface.PicNumber));
			picNumber.updateNumber();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getSprite(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CYBEVIK.UserInterface.PicNumber picNumber = (CYBEVIK.UserInterface.PicNumber)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.UserInterface.PicNumber));
			// The index is truncated toward zero first, so getSprite(2.6) asks for index 2. The
			// sprite that comes back is the single Lua result.
			int index = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Sprite sprite = picNumber.getSprite(index);
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)sprite);
			result = 1;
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
			// Unity's == operator is used, so a destroyed PicNumber compares equal to nil in Lua.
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

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_beginNumber(IntPtr L)
	{
		// obj stays null when ToObject yields null for a nil receiver. The cast then succeeds and
		// the field read throws, so the catch reports "attempt to index m_beginNumber on a nil
		// value". Other errors keep their own message.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.UserInterface.PicNumber picNumber = (CYBEVIK.UserInterface.PicNumber)obj;
			int m_beginNumber = picNumber.m_beginNumber;
			LuaInterface.LuaDLL.lua_pushinteger(L, m_beginNumber);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_beginNumber on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_auotoUpdate(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.UserInterface.PicNumber picNumber = (CYBEVIK.UserInterface.PicNumber)obj;
			// The boolean field maps straight to a Lua boolean.
			bool m_auotoUpdate = picNumber.m_auotoUpdate;
			LuaInterface.LuaDLL.lua_pushboolean(L, m_auotoUpdate);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_auotoUpdate on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_beginNumber(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.UserInterface.PicNumber picNumber = (CYBEVIK.UserInterface.PicNumber)obj;
			// The new value is checked as a number and truncated, so assigning 10.9 stores 10. The
			// setter returns 0 because assignment yields nothing.
			int m_beginNumber = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			picNumber.m_beginNumber = m_beginNumber;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_beginNumber on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_auotoUpdate(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.UserInterface.PicNumber picNumber = (CYBEVIK.UserInterface.PicNumber)obj;
			// The value in slot 2 is read with luaL_checkboolean before the field is written, so a
			// failing check leaves m_auotoUpdate unchanged.
			bool m_auotoUpdate = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			picNumber.m_auotoUpdate = m_auotoUpdate;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_auotoUpdate on a nil value" : e.Message);
		}
		return result;
	}
}
