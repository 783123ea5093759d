/*
 * Lets Lua scripts create ShopData objects and read or replace its five array fields. Register
 * must run on a LuaState before scripts use the class. It wires a zero-argument constructor, a
 * tostring hook and one getter/setter pair per field to the static callbacks below. Each field
 * callback finds its target object in Lua stack slot 1, and setters take the new value from slot
 * 2. Every callback returns how many results it left on the Lua stack.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes ShopData to Lua as a class deriving from CYBEVIK_Data, so Lua sees the base class
/// members through inheritance.
/// </summary>
public class Pro_Datas_ShopDataWrap
{
	public static void Register(LuaState L)
	{
		// Registrations between BeginClass and EndClass attach to ShopData, and naming
		// CYBEVIK_Data as the base links the two Lua classes.
		L.BeginClass(typeof(Pro.Datas.ShopData), typeof(CYBEVIK.Data.CYBEVIK_Data));
		L.RegFunction("New", _CreatePro_Datas_ShopData);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("m_shell", get_m_shell, set_m_shell);
		L.RegVar("m_recommend_goods", get_m_recommend_goods, set_m_recommend_goods);
		L.RegVar("m_prop_goods", get_m_prop_goods, set_m_prop_goods);
		L.RegVar("m_diamond_goods", get_m_diamond_goods, set_m_diamond_goods);
		L.RegVar("m_partcar_goods", get_m_partcar_goods, set_m_partcar_goods);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_ShopData(IntPtr L)
	{
		try
		{
			// lua_gettop counts the arguments Lua passed, and only a call with none builds an
			// object. So ShopData.New() succeeds, while ShopData.New(1) sees count 1 and raises
			// the invalid-arguments error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.ShopData obj = new Pro.Datas.ShopData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.ShopData.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_shell(IntPtr L)
	{
		// o is declared outside the try so the catch can tell a missing target from other
		// failures. If o is still null, the error reads as indexing a nil value; otherwise the
		// exception's own message is reported.
		object o = null;

		try
		{
			// A nil in slot 1 leaves o null, and reading the field below then throws, which lands
			// in the nil-value branch. A value of another type there fails the cast with o already
			// set, so its own message is used instead.
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			int[] ret = obj.m_shell;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_shell on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_recommend_goods(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			Pro.Datas.GoodItem[] ret = obj.m_recommend_goods;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_recommend_goods on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_prop_goods(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			Pro.Datas.GoodItem[] ret = obj.m_prop_goods;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_prop_goods on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_diamond_goods(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			Pro.Datas.GoodItem[] ret = obj.m_diamond_goods;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_diamond_goods on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_partcar_goods(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			Pro.Datas.GoodItem[] ret = obj.m_partcar_goods;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_partcar_goods on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_shell(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			// Slot 2 is the right-hand side of the Lua assignment. It is converted before the
			// field is touched, so a failed conversion leaves m_shell unchanged.
			int[] arg0 = ToLua.CheckNumberArray<int>(L, 2);
			// The field takes the new array reference as a whole, and returning 0 tells Lua the
			// setter pushes no results.
			obj.m_shell = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_shell on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_recommend_goods(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			// The goods setters convert slot 2 with GoodItem as the element type, matching what
			// the goods getters push.
			Pro.Datas.GoodItem[] arg0 = ToLua.CheckObjectArray<Pro.Datas.GoodItem>(L, 2);
			obj.m_recommend_goods = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_recommend_goods on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_prop_goods(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			Pro.Datas.GoodItem[] arg0 = ToLua.CheckObjectArray<Pro.Datas.GoodItem>(L, 2);
			obj.m_prop_goods = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_prop_goods on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_diamond_goods(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			Pro.Datas.GoodItem[] arg0 = ToLua.CheckObjectArray<Pro.Datas.GoodItem>(L, 2);
			obj.m_diamond_goods = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_diamond_goods on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_partcar_goods(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ShopData obj = (Pro.Datas.ShopData)o;
			Pro.Datas.GoodItem[] arg0 = ToLua.CheckObjectArray<Pro.Datas.GoodItem>(L, 2);
			obj.m_partcar_goods = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_partcar_goods on a nil value" : e.Message);
		}
	}
}
