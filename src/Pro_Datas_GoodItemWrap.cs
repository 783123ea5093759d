/*
 * Exposes Pro.Datas.GoodItem to Lua as a class rooted at System.Object, with a zero-argument New
 * and eight fields that scripts can read and write. How a value crosses the boundary depends on
 * the field type. Integers go through lua_pushinteger and luaL_checknumber, and the name through
 * lua_pushstring and CheckString. The GoodContent array and the TitleColor, GoodLabel, BuyWay and
 * BuyType values go through ToLua.Push and the checked object readers. Every accessor takes the
 * instance from stack index 1, setters take the new value from index 2, and any exception becomes
 * a Lua error.
 */
using System;
using Pro.Datas;
using LuaInterface;

public class Pro_Datas_GoodItemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.GoodItem), typeof(System.Object));
		L.RegFunction("New", _CreatePro_Datas_GoodItem);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// m_good_content holds an array of GoodContent; the GoodContent binding supplies m_good_id
		// and m_good_count for each element.
		L.RegVar("m_good_content", get_m_good_content, set_m_good_content);
		L.RegVar("m_good_name", get_m_good_name, set_m_good_name);
		L.RegVar("m_good_titlecol", get_m_good_titlecol, set_m_good_titlecol);
		L.RegVar("m_good_label", get_m_good_label, set_m_good_label);
		L.RegVar("m_buy_way", get_m_buy_way, set_m_buy_way);
		L.RegVar("m_good_price", get_m_good_price, set_m_good_price);
		L.RegVar("m_good_discount", get_m_good_discount, set_m_good_discount);
		L.RegVar("m_buy_type", get_m_buy_type, set_m_buy_type);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_GoodItem(IntPtr L)
	{
		try
		{
			// Only a call with no arguments constructs a GoodItem; GoodItem.New(x) raises the
			// error below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				GoodItem obj = new GoodItem();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.GoodItem.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_good_content(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject only fetches the value at index 1, so a receiver of another type fails at
			// the cast on the next line and surfaces through the catch with the cast's message.
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			GoodContent[] ret = obj.m_good_content;
			// The whole array goes to ToLua.Push as one value; scripts then reach each element's
			// fields through the GoodContent binding.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_content on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_good_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			string ret = obj.m_good_name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_good_titlecol(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			TitleColor ret = obj.m_good_titlecol;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_titlecol on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_good_label(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			GoodLabel ret = obj.m_good_label;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_label on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_buy_way(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			BuyWay ret = obj.m_buy_way;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_buy_way on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_good_price(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			int ret = obj.m_good_price;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_price on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_good_discount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			int ret = obj.m_good_discount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_discount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_buy_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			BuyType ret = obj.m_buy_type;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_buy_type on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_good_content(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			// CheckObjectArray converts the argument at index 2 into a GoodContent[] and raises a
			// Lua error when it cannot be read as one. Only a successful conversion replaces the
			// field.
			GoodContent[] arg0 = ToLua.CheckObjectArray<Pro.Datas.GoodContent>(L, 2);
			obj.m_good_content = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_content on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_good_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			// CheckString reads index 2 as a string and raises a Lua error for a value it cannot
			// accept.
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_good_name = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_good_titlecol(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			// TitleColor is checked with CheckObject against its exact type, as are GoodLabel,
			// BuyWay and BuyType below. A value of another type raises a Lua error, and the field
			// keeps its old value.
			TitleColor arg0 = (TitleColor)ToLua.CheckObject(L, 2, typeof(TitleColor));
			obj.m_good_titlecol = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_titlecol on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_good_label(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			GoodLabel arg0 = (GoodLabel)ToLua.CheckObject(L, 2, typeof(GoodLabel));
			obj.m_good_label = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_label on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_buy_way(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			BuyWay arg0 = (BuyWay)ToLua.CheckObject(L, 2, typeof(BuyWay));
			obj.m_buy_way = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_buy_way on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_good_price(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			// The price arrives as a Lua number and is cast to int, dropping any fraction toward
			// zero, so 19.99 stores 19.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_good_price = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_price on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_good_discount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			// The discount follows the same truncation, so a script passing 0.5 stores 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_good_discount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_good_discount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_buy_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GoodItem obj = (GoodItem)o;
			BuyType arg0 = (BuyType)ToLua.CheckObject(L, 2, typeof(BuyType));
			obj.m_buy_type = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// A nil receiver becomes an indexing error naming m_buy_type; otherwise the
			// exception's own message is kept, as in every accessor here.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_buy_type on a nil value" : e.Message);
		}
	}
}
