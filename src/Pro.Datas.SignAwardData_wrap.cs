/*
 * Binds SignAwardData for Lua with the same callback pattern as the other data wrappers: a
 * zero-argument New, a tostring hook, and getter/setter pairs registered in Register. Getters read
 * the object from slot 1 and push the stored array. Setters convert slot 2 to the field's exact
 * array type and store it. The four fields use three element types (SignAward, SignAwardMul and
 * ChapterAward), so each setter names its own element type when converting.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes SignAwardData to Lua with the four sign-in reward lists as read-write fields, inheriting
/// from CYBEVIK_Data.
/// </summary>
public class Pro_Datas_SignAwardDataWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass must open before any RegFunction or RegVar call, and EndClass closes the
		// class once every member is in.
		L.BeginClass(typeof(Pro.Datas.SignAwardData), typeof(CYBEVIK.Data.CYBEVIK_Data));
		L.RegFunction("New", _CreatePro_Datas_SignAwardData);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("m_new_sign", get_m_new_sign, set_m_new_sign);
		L.RegVar("m_month_sign", get_m_month_sign, set_m_month_sign);
		L.RegVar("m_acc_sign", get_m_acc_sign, set_m_acc_sign);
		L.RegVar("m_chapter_awd", get_m_chapter_awd, set_m_chapter_awd);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_SignAwardData(IntPtr L)
	{
		try
		{
			// Any argument count other than zero raises the invalid-arguments error. This includes
			// a stray self from a colon call such as SignAwardData:New(), which gives count 1.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Pro.Datas.SignAwardData obj = new Pro.Datas.SignAwardData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.SignAwardData.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_new_sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardData obj = (Pro.Datas.SignAwardData)o;
			// The array is pushed as a single Lua value, and returning 1 makes it the result of
			// the field read.
			Pro.Datas.SignAward[] ret = obj.m_new_sign;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// The nil-value text is chosen only when slot 1 gave no object. Any other failure,
			// such as a wrong type in slot 1, reports the exception's own message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_new_sign on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_month_sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardData obj = (Pro.Datas.SignAwardData)o;
			Pro.Datas.SignAward[] ret = obj.m_month_sign;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_month_sign on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_acc_sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardData obj = (Pro.Datas.SignAwardData)o;
			// m_acc_sign is the only field here typed as SignAwardMul[], and each of its entries
			// holds its own SignAward array.
			Pro.Datas.SignAwardMul[] ret = obj.m_acc_sign;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_acc_sign on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_chapter_awd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardData obj = (Pro.Datas.SignAwardData)o;
			Pro.Datas.ChapterAward[] ret = obj.m_chapter_awd;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_chapter_awd on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_new_sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardData obj = (Pro.Datas.SignAwardData)o;
			// The new value is converted before assignment. If slot 2 cannot become a SignAward[],
			// the exception is raised and m_new_sign keeps its old array.
			Pro.Datas.SignAward[] arg0 = ToLua.CheckObjectArray<Pro.Datas.SignAward>(L, 2);
			obj.m_new_sign = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_new_sign on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_month_sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardData obj = (Pro.Datas.SignAwardData)o;
			Pro.Datas.SignAward[] arg0 = ToLua.CheckObjectArray<Pro.Datas.SignAward>(L, 2);
			obj.m_month_sign = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_month_sign on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_acc_sign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardData obj = (Pro.Datas.SignAwardData)o;
			// The element type here must stay SignAwardMul to match the field's declared type.
			Pro.Datas.SignAwardMul[] arg0 = ToLua.CheckObjectArray<Pro.Datas.SignAwardMul>(L, 2);
			obj.m_acc_sign = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_acc_sign on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_chapter_awd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.SignAwardData obj = (Pro.Datas.SignAwardData)o;
			Pro.Datas.ChapterAward[] arg0 = ToLua.CheckObjectArray<Pro.Datas.ChapterAward>(L, 2);
			obj.m_chapter_awd = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_chapter_awd on a nil value" : e.Message);
		}
	}
}
