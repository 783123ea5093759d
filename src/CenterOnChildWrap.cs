/// <summary>
/// Exposes the CenterOnChild MonoBehaviour to Lua through ToLua. Register declares the class and
/// maps each Lua-visible name to one of the static callbacks below. Each callback reads its
/// arguments from the Lua stack behind L, with index 1 holding the instance. It then calls, reads
/// or writes the matching CenterOnChild member, pushes any result, and returns how many values it
/// pushed. Managed exceptions are caught in every callback that uses try and turned into Lua errors
/// with toluaL_exception. The onCenter event is subscribed from Lua with += and -=, which go
/// through the get_onCenter and set_onCenter pair, and OnCenterHandler builds handler delegates
/// from Lua functions.
/// </summary>
public class CenterOnChildWrap
{
	/// <summary>
	/// Every name registered here must have its callback in this class. RegFunction entries become
	/// callable methods, and RegVar entries pair a getter and a setter so Lua reads and assigns
	/// them like fields.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// MonoBehaviour is given as the base type, so a lookup that finds nothing in this class's
		// table can continue into the base class's registered members.
		L.BeginClass(typeof(CenterOnChild), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("PlayAnim", new LuaInterface.LuaCSFunction(CenterOnChildWrap.PlayAnim));
		L.RegFunction("InitData", new LuaInterface.LuaCSFunction(CenterOnChildWrap.InitData));
		L.RegFunction("SetMaxId", new LuaInterface.LuaCSFunction(CenterOnChildWrap.SetMaxId));
		L.RegFunction("MoveRight", new LuaInterface.LuaCSFunction(CenterOnChildWrap.MoveRight));
		L.RegFunction("MoveLeft", new LuaInterface.LuaCSFunction(CenterOnChildWrap.MoveLeft));
		L.RegFunction("OnEndDrag", new LuaInterface.LuaCSFunction(CenterOnChildWrap.OnEndDrag));
		L.RegFunction("OnDrag", new LuaInterface.LuaCSFunction(CenterOnChildWrap.OnDrag));
		// Maps Lua's == on two of these userdata to op_Equality below, which uses
		// UnityEngine.Object equality rather than raw reference identity.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(CenterOnChildWrap.op_Equality));
		// __tostring reuses ToLua's shared op_ToString instead of a callback defined in this
		// class.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("centerSpeed", new LuaInterface.LuaCSFunction(CenterOnChildWrap.get_centerSpeed), new LuaInterface.LuaCSFunction(CenterOnChildWrap.set_centerSpeed));
		L.RegVar("m_fix_value", new LuaInterface.LuaCSFunction(CenterOnChildWrap.get_m_fix_value), new LuaInterface.LuaCSFunction(CenterOnChildWrap.set_m_fix_value));
		L.RegVar("m_anim_time", new LuaInterface.LuaCSFunction(CenterOnChildWrap.get_m_anim_time), new LuaInterface.LuaCSFunction(CenterOnChildWrap.set_m_anim_time));
		L.RegVar("m_max_width", new LuaInterface.LuaCSFunction(CenterOnChildWrap.get_m_max_width), new LuaInterface.LuaCSFunction(CenterOnChildWrap.set_m_max_width));
		L.RegVar("m_min_width", new LuaInterface.LuaCSFunction(CenterOnChildWrap.get_m_min_width), new LuaInterface.LuaCSFunction(CenterOnChildWrap.set_m_min_width));
		L.RegVar("m_speed", new LuaInterface.LuaCSFunction(CenterOnChildWrap.get_m_speed), new LuaInterface.LuaCSFunction(CenterOnChildWrap.set_m_speed));
		L.RegVar("m_play_anim", new LuaInterface.LuaCSFunction(CenterOnChildWrap.get_m_play_anim), new LuaInterface.LuaCSFunction(CenterOnChildWrap.set_m_play_anim));
		L.RegVar("m_sign", new LuaInterface.LuaCSFunction(CenterOnChildWrap.get_m_sign), new LuaInterface.LuaCSFunction(CenterOnChildWrap.set_m_sign));
		// onCenter is registered as a variable even though it is an event. Its getter hands out an
		// EventObject, and its setter only accepts the result of += or -= on that object.
		L.RegVar("onCenter", new LuaInterface.LuaCSFunction(CenterOnChildWrap.get_onCenter), new LuaInterface.LuaCSFunction(CenterOnChildWrap.set_onCenter));
		// Exposed as a function that Lua calls to build a CenterOnChild.OnCenterHandler delegate
		// from a Lua function, optionally with a self table.
		L.RegFunction("OnCenterHandler", new LuaInterface.LuaCSFunction(CenterOnChildWrap.CenterOnChild_OnCenterHandler));
		// All RegFunction and RegVar calls for this class must come before EndClass, which closes
		// the class table opened by BeginClass.
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayAnim(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument is allowed, the instance, so Lua must use colon syntax, e.g.
			// obj:PlayAnim(). Calling obj.PlayAnim() with no arguments fails this check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that the value at index 1 is a CenterOnChild before the cast
			// runs.
			CenterOnChild centerOnChild = (CenterOnChild)LuaInterface.ToLua.CheckObject(L, 1, typeof(CenterOnChild));
			centerOnChild.PlayAnim();
			result = 0;
		}
		catch (System.Exception e)
		{
			// Converts the managed exception into a Lua error instead of letting it unwind through
			// the native Lua call.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int InitData(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)LuaInterface.ToLua.CheckObject(L, 1, typeof(CenterOnChild));
			centerOnChild.InitData();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetMaxId(System.IntPtr L)
	{
		int result;
		try
		{
			// Two arguments are expected: the instance plus the new maximum id.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CenterOnChild centerOnChild = (CenterOnChild)LuaInterface.ToLua.CheckObject(L, 1, typeof(CenterOnChild));
			// luaL_checknumber raises a Lua error for a non-number. Otherwise the double is
			// truncated toward zero by the cast, so 3.9 becomes 3 and -1.5 becomes -1.
			int maxId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			centerOnChild.SetMaxId(maxId);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MoveRight(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)LuaInterface.ToLua.CheckObject(L, 1, typeof(CenterOnChild));
			centerOnChild.MoveRight();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MoveLeft(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)LuaInterface.ToLua.CheckObject(L, 1, typeof(CenterOnChild));
			centerOnChild.MoveLeft();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnEndDrag(System.IntPtr L)
	{
		int result;
		try
		{
			// Two arguments are expected: the instance and the pointer event.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CenterOnChild centerOnChild = (CenterOnChild)LuaInterface.ToLua.CheckObject(L, 1, typeof(CenterOnChild));
			// The second argument is type-checked as a PointerEventData before it is forwarded.
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			centerOnChild.OnEndDrag(eventData);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnDrag(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CenterOnChild centerOnChild = (CenterOnChild)LuaInterface.ToLua.CheckObject(L, 1, typeof(CenterOnChild));
			// Uses the same argument checks as OnEndDrag. It only forwards the event and does not
			// track drag state itself.
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			centerOnChild.OnDrag(eventData);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check. If either argument is not a UnityEngine.Object, the
			// cast throws InvalidCastException, which the catch turns into a Lua error.
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so the result follows Unity's equality
			// rules rather than plain reference comparison.
			bool b = x == y;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			// Returns 1 because exactly one boolean was pushed.
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_centerSpeed(System.IntPtr L)
	{
		// Declared outside the try so the catch can tell whether the instance itself was missing.
		object obj = null;
		int result;
		try
		{
			// ToObject is used instead of CheckObject, so nothing here verifies the type. A wrong
			// type fails at the cast on the next line.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			// If obj is null, the cast still succeeds and this read throws NullReferenceException.
			// The catch then reports "attempt to index centerSpeed on a nil value" instead of the
			// raw message.
			float centerSpeed = centerOnChild.centerSpeed;
			// Lua numbers are doubles, so the float is widened before it is pushed.
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)centerSpeed);
			result = 1;
		}
		catch (System.Exception e)
		{
			// Uses the exception's own message when an instance was found, and the nil-index
			// message only when obj stayed null.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index centerSpeed on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_fix_value(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			// Follows the same pattern as get_centerSpeed: an untyped fetch, a cast, then the
			// field read that throws when obj is null.
			float m_fix_value = centerOnChild.m_fix_value;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)m_fix_value);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_fix_value on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_anim_time(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			float m_anim_time = centerOnChild.m_anim_time;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)m_anim_time);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_anim_time on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_max_width(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			// Like the other float getters, this pushes the value as a Lua number widened to
			// double.
			float m_max_width = centerOnChild.m_max_width;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)m_max_width);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_max_width on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_min_width(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			float m_min_width = centerOnChild.m_min_width;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)m_min_width);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_min_width on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_speed(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			float m_speed = centerOnChild.m_speed;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)m_speed);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_speed on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_play_anim(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			bool m_play_anim = centerOnChild.m_play_anim;
			// Pushed as a real Lua boolean, so Lua sees true or false rather than a number.
			LuaInterface.LuaDLL.lua_pushboolean(L, m_play_anim);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_play_anim on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_sign(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			int m_sign = centerOnChild.m_sign;
			// Pushed with lua_pushinteger because the field is an int rather than a float.
			LuaInterface.LuaDLL.lua_pushinteger(L, m_sign);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_sign on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onCenter(System.IntPtr L)
	{
		// Does not read the event at all. It pushes a fresh EventObject tagged with the event
		// name. Lua's += or -= combine it with a function, and the resulting object, carrying op
		// and func, is what set_onCenter receives.
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject("CenterOnChild.onCenter"));
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_centerSpeed(System.IntPtr L)
	{
		// Setters use the same nil handling as the getters: obj stays null when index 1 is nil,
		// which selects the nil-index message.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			// The Lua number is a double narrowed to float, so precision beyond float is lost. A
			// non-number at index 2 raises a Lua error.
			float centerSpeed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			centerOnChild.centerSpeed = centerSpeed;
			// Returns 0 because assignment pushes nothing back to Lua.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index centerSpeed on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_fix_value(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			// Has the same narrowing as centerSpeed: the double from Lua is stored as a float
			// field.
			float m_fix_value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			centerOnChild.m_fix_value = m_fix_value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_fix_value on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_anim_time(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			float m_anim_time = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			centerOnChild.m_anim_time = m_anim_time;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_anim_time on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_max_width(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			float m_max_width = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			centerOnChild.m_max_width = m_max_width;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_max_width on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_min_width(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			// Any number is accepted. Nothing here checks it against m_max_width.
			float m_min_width = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			centerOnChild.m_min_width = m_min_width;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_min_width on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_speed(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			float m_speed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			centerOnChild.m_speed = m_speed;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_speed on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_play_anim(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			// luaL_checkboolean requires a boolean at index 2, so a number or nil is not coerced
			// here.
			bool m_play_anim = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			centerOnChild.m_play_anim = m_play_anim;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_play_anim on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_sign(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CenterOnChild centerOnChild = (CenterOnChild)obj;
			// The double is truncated to int, so a value such as 1.7 is stored as 1.
			int m_sign = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			centerOnChild.m_sign = m_sign;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_sign on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onCenter(System.IntPtr L)
	{
		int result;
		try
		{
			// Unlike the field setters, this checks the instance type up front with CheckObject.
			CenterOnChild centerOnChild = (CenterOnChild)LuaInterface.ToLua.CheckObject(L, 1, typeof(CenterOnChild));
			LuaInterface.EventObject eventObject = null;
			// Only userdata, such as the EventObject produced by += or -=, is accepted. Assigning
			// a plain function, as in obj.onCenter = f, falls to the error branch.
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eventObject = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			}
			else
			{
				// This returns from inside the try, so result is never set on this path.
				return LuaInterface.LuaDLL.luaL_throw(L, "The event 'CenterOnChild.onCenter' can only appear on the left hand side of += or -= when used outside of the type 'CenterOnChild'");
			}
			// An EventObject whose op is neither Add nor Sub changes nothing and falls through to
			// return 0.
			if (eventObject.op == LuaInterface.EventOp.Add)
			{
				// DelegateFactory wraps the Lua function in a CenterOnChild.OnCenterHandler so it
				// can be combined into the C# event.
				CenterOnChild.OnCenterHandler value = (CenterOnChild.OnCenterHandler)DelegateFactory.CreateDelegate(typeof(CenterOnChild.OnCenterHandler), eventObject.func);
				centerOnChild.onCenter += value;
			}
			else if (eventObject.op == LuaInterface.EventOp.Sub)
			{
				// Fetches the event's current combined delegate so its individual subscribers can
				// be inspected.
				CenterOnChild.OnCenterHandler onCenterHandler = (CenterOnChild.OnCenterHandler)LuaInterface.LuaMisc.GetEventHandler(centerOnChild, typeof(CenterOnChild), "onCenter");
				System.Delegate[] invocationList = onCenterHandler.GetInvocationList();
				LuaInterface.LuaState luaState = LuaInterface.LuaState.Get(L);
				// Walks the subscribers in order and removes only the first one whose LuaDelegate
				// target matches. A function subscribed twice needs two -= to be fully removed.
				for (int i = 0; i < invocationList.Length; i++)
				{
					onCenterHandler = (CenterOnChild.OnCenterHandler)invocationList[i];
					// Subscribers that are not Lua-backed have no LuaDelegate target, so they
					// never match and are left attached.
					LuaInterface.LuaDelegate luaDelegate = onCenterHandler.Target as LuaInterface.LuaDelegate;
					if (luaDelegate != null && luaDelegate.func == eventObject.func)
					{
						centerOnChild.onCenter -= onCenterHandler;
						// The removed handler's function reference is queued on the LuaState for
						// disposal rather than disposed immediately.
						luaState.DelayDispose(luaDelegate.func);
						break;
					}
				}
				// The EventObject's own function reference is released whether or not a match was
				// found, because it was only needed for the comparison.
				eventObject.func.Dispose();
			}
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CenterOnChild_OnCenterHandler(System.IntPtr L)
	{
		int result;
		try
		{
			// The argument count decides whether a self table was supplied.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			LuaInterface.LuaFunction luaFunction = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			// One argument gives a delegate that simply calls the function. Two arguments bind the
			// table at index 2 as self, so CenterOnChild.OnCenterHandler(f, t) lets f run as a
			// method of t.
			if (num == 1)
			{
				System.Delegate value = DelegateFactory.CreateDelegate(typeof(CenterOnChild.OnCenterHandler), luaFunction);
				// The delegate is pushed as userdata, ready to be passed to onCenter += or stored
				// by Lua code.
				LuaInterface.ToLua.Push(L, value);
			}
			else
			{
				LuaInterface.LuaTable luaSelf = LuaInterface.ToLua.CheckLuaTable(L, 2);
				System.Delegate value2 = DelegateFactory.CreateDelegate(typeof(CenterOnChild.OnCenterHandler), luaFunction, luaSelf);
				LuaInterface.ToLua.Push(L, value2);
			}
			// Both branches push exactly one delegate, hence 1.
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
