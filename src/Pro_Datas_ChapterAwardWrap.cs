/*
 * Exposes Pro.Datas.ChapterAward to Lua with ToLua as a class deriving directly from
 * System.Object. It offers a zero-argument New, tostring, and get/set access to the two
 * SignAward[] fields m_award_8 and m_award_12. The getters push each array with ToLua.Push, and
 * the setters convert argument 2 back with CheckObjectArray, so each field is read and replaced as
 * a whole array. Errors in any callback are turned into Lua errors.
 */
using System;
using LuaInterface;

public class Pro_Datas_ChapterAwardWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Pro.Datas.ChapterAward), typeof(System.Object));
		L.RegFunction("New", _CreatePro_Datas_ChapterAward);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_award_8", get_m_award_8, set_m_award_8);
		L.RegVar("m_award_12", get_m_award_12, set_m_award_12);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePro_Datas_ChapterAward(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only New() with no arguments builds an instance; any argument raises the
			// invalid-arguments error.
			if (count == 0)
			{
				Pro.Datas.ChapterAward obj = new Pro.Datas.ChapterAward();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pro.Datas.ChapterAward.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_award_8(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A missing receiver makes this cast yield null. The field read then throws, and the
			// catch reports the nil-value message.
			Pro.Datas.ChapterAward obj = (Pro.Datas.ChapterAward)o;
			Pro.Datas.SignAward[] ret = obj.m_award_8;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_award_8 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_award_12(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ChapterAward obj = (Pro.Datas.ChapterAward)o;
			Pro.Datas.SignAward[] ret = obj.m_award_12;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_award_12 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_award_8(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ChapterAward obj = (Pro.Datas.ChapterAward)o;
			// CheckObjectArray converts argument 2 to a SignAward[] or raises a Lua error; on
			// error, m_award_8 keeps its old array.
			Pro.Datas.SignAward[] arg0 = ToLua.CheckObjectArray<Pro.Datas.SignAward>(L, 2);
			obj.m_award_8 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_award_8 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_award_12(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Pro.Datas.ChapterAward obj = (Pro.Datas.ChapterAward)o;
			// The same conversion is used for m_award_12, and the resulting array replaces the old
			// one entirely.
			Pro.Datas.SignAward[] arg0 = ToLua.CheckObjectArray<Pro.Datas.SignAward>(L, 2);
			obj.m_award_12 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// The nil-value text is used only when slot 1 gave no object; conversion failures keep
			// their own message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_award_12 on a nil value" : e.Message);
		}
	}
}
