/*
 * Binds CYBEVIK_BehaviourBase, a MonoBehaviour subclass, into Lua. It registers checkInited and
 * __eq as methods, m_transform as a read-write field, and three initialisation properties as
 * read-only values. Each accessor takes the receiver from slot 1, reads or writes one member and
 * pushes the matching Lua type: userdata, boolean or number. Failures in any callback surface as
 * Lua errors, and the getters and setters turn a nil receiver into an index-on-nil message.
 */
using System;
using CYBEVIK.Struct.Base;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Lua binding for CYBEVIK_BehaviourBase. The PicNumber and PicNumberGroup wrappers name this type
/// as their base, so these members are reachable from those types as well.
/// </summary>
public class CYBEVIK_Struct_Base_CYBEVIK_BehaviourBaseWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("checkInited", new LuaInterface.LuaCSFunction(CYBEVIK_Struct_Base_CYBEVIK_BehaviourBaseWrap.checkInited));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(CYBEVIK_Struct_Base_CYBEVIK_BehaviourBaseWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("m_transform", new LuaInterface.LuaCSFunction(CYBEVIK_Struct_Base_CYBEVIK_BehaviourBaseWrap.get_m_transform), new LuaInterface.LuaCSFunction(CYBEVIK_Struct_Base_CYBEVIK_BehaviourBaseWrap.set_m_transform));
		// No setter is passed for IsSelfInited, IsAllInited or InitProcess, so Lua can read them
		// but has no assignment path through this binding.
		L.RegVar("IsSelfInited", new LuaInterface.LuaCSFunction(CYBEVIK_Struct_Base_CYBEVIK_BehaviourBaseWrap.get_IsSelfInited), null);
		L.RegVar("IsAllInited", new LuaInterface.LuaCSFunction(CYBEVIK_Struct_Base_CYBEVIK_BehaviourBaseWrap.get_IsAllInited), null);
		L.RegVar("InitProcess", new LuaInterface.LuaCSFunction(CYBEVIK_Struct_Base_CYBEVIK_BehaviourBaseWrap.get_InitProcess), null);
		L.EndClass();
	}

	/// <summary>
	/// Takes the receiver, a second behaviour and an init state, and all three are required. The
	/// boolean answer from checkInited is the only value handed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int checkInited(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase cybeVik_BehaviourBase = (CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase));
			// The second behaviour is checked with CheckUnityObject, while the receiver in slot 1
			// uses CheckObject.
			CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase behaviourBase = (CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase));
			// The enum arrives boxed. It is unboxed to int and then cast back to
			// CYBEVIK_InitState.
			CYBEVIK.Struct.Base.CYBEVIK_InitState initState = (CYBEVIK.Struct.Base.CYBEVIK_InitState)((int)LuaInterface.ToLua.CheckObject(L, 3, typeof(CYBEVIK.Struct.Base.CYBEVIK_InitState)));
			bool b = cybeVik_BehaviourBase.checkInited(behaviourBase, initState);
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Compares through UnityEngine.Object's == operator, which treats a destroyed object as equal
	/// to null, so a destroyed behaviour equals nil from Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object b = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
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
	private static int get_m_transform(IntPtr L)
	{
		// obj is kept outside the try so the handler can report a nil receiver as "attempt to
		// index m_transform on a nil value". The cast of null succeeds, and it is the member read
		// that throws.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase cybeVik_BehaviourBase = (CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase)obj;
			UnityEngine.Transform m_transform = cybeVik_BehaviourBase.m_transform;
			// The cast selects the UnityEngine.Object overload of Push instead of the general
			// object one.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)m_transform);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_transform on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsSelfInited(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase cybeVik_BehaviourBase = (CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase)obj;
			// Both initialisation flags map directly to Lua booleans.
			bool isSelfInited = cybeVik_BehaviourBase.IsSelfInited;
			LuaInterface.LuaDLL.lua_pushboolean(L, isSelfInited);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index IsSelfInited on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsAllInited(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase cybeVik_BehaviourBase = (CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase)obj;
			bool isAllInited = cybeVik_BehaviourBase.IsAllInited;
			LuaInterface.LuaDLL.lua_pushboolean(L, isAllInited);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index IsAllInited on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_InitProcess(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase cybeVik_BehaviourBase = (CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase)obj;
			// The float widens to a double when it is pushed, so Lua sees the same value as a
			// number.
			float initProcess = cybeVik_BehaviourBase.InitProcess;
			LuaInterface.LuaDLL.lua_pushnumber(L, initProcess);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index InitProcess on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_transform(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase cybeVik_BehaviourBase = (CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase)obj;
			// The new value must be a Transform, and CheckUnityObject rejects other types before
			// the field changes. The setter pushes nothing and returns 0.
			UnityEngine.Transform m_transform = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			cybeVik_BehaviourBase.m_transform = m_transform;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_transform on a nil value" : e.Message);
		}
		return result;
	}
}
