/*
 * Exposes LTDescrImpl to Lua scripts through the LuaInterface binding layer. Register declares the
 * Lua class and binds each Lua-visible name to one static callback. Each callback reads its
 * arguments from the Lua stack, calls the matching LTDescrImpl member, pushes any result and
 * returns how many values it pushed. Set-style method callbacks push back the LTDescr that the
 * call returns, so Lua can chain them, while property callbacks read or write a single field.
 * Overloaded names are resolved at call time by argument count and type checks tried in order, and
 * every callback turns a thrown exception into a Lua error through toluaL_exception.
 */
using LuaInterface;

/// <summary>
/// Holds no state of its own: every member is static and works only on the LuaState or raw stack
/// handle passed to it.
/// </summary>
public class LTDescrImplWrap
{
	/// <summary>
	/// Builds the Lua-side class for LTDescrImpl. Each name registered here becomes callable or
	/// readable from Lua only after this runs, so Register must be called on a LuaState before any
	/// script touches the class.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class for LTDescrImpl, with System.Object as its base. Every RegFunction and
		// RegVar below attaches to this open class until EndClass closes it, so they must stay
		// between the two calls.
		L.BeginClass(typeof(LTDescrImpl), typeof(System.Object));
		// ToString is registered as an ordinary method, separate from the __tostring metamethod
		// further down. Lua can call obj:ToString() explicitly, while tostring(obj) and print go
		// through op_ToString.
		L.RegFunction("ToString", ToString);
		L.RegFunction("reset", reset);
		L.RegFunction("cleanup", cleanup);
		L.RegFunction("init", init);
		L.RegFunction("setFromColor", setFromColor);
		L.RegFunction("pause", pause);
		L.RegFunction("resume", resume);
		L.RegFunction("setAxis", setAxis);
		L.RegFunction("setDelay", setDelay);
		L.RegFunction("setEase", setEase);
		L.RegFunction("setOvershoot", setOvershoot);
		L.RegFunction("setPeriod", setPeriod);
		L.RegFunction("setTo", setTo);
		L.RegFunction("setFrom", setFrom);
		L.RegFunction("setDiff", setDiff);
		L.RegFunction("setHasInitialized", setHasInitialized);
		L.RegFunction("setId", setId);
		L.RegFunction("setTime", setTime);
		L.RegFunction("setRepeat", setRepeat);
		L.RegFunction("setLoopType", setLoopType);
		L.RegFunction("setUseEstimatedTime", setUseEstimatedTime);
		L.RegFunction("setIgnoreTimeScale", setIgnoreTimeScale);
		L.RegFunction("setUseFrames", setUseFrames);
		L.RegFunction("setUseManualTime", setUseManualTime);
		L.RegFunction("setLoopCount", setLoopCount);
		L.RegFunction("setLoopOnce", setLoopOnce);
		L.RegFunction("setLoopClamp", setLoopClamp);
		L.RegFunction("setLoopPingPong", setLoopPingPong);
		L.RegFunction("setOnComplete", setOnComplete);
		L.RegFunction("setOnCompleteParam", setOnCompleteParam);
		L.RegFunction("setOnUpdate", setOnUpdate);
		L.RegFunction("setOnUpdateRatio", setOnUpdateRatio);
		L.RegFunction("setOnUpdateObject", setOnUpdateObject);
		L.RegFunction("setOnUpdateVector2", setOnUpdateVector2);
		L.RegFunction("setOnUpdateVector3", setOnUpdateVector3);
		L.RegFunction("setOnUpdateColor", setOnUpdateColor);
		L.RegFunction("setOnUpdateParam", setOnUpdateParam);
		L.RegFunction("setOrientToPath", setOrientToPath);
		L.RegFunction("setOrientToPath2d", setOrientToPath2d);
		L.RegFunction("setRect", setRect);
		L.RegFunction("setPath", setPath);
		L.RegFunction("setPoint", setPoint);
		L.RegFunction("setDestroyOnComplete", setDestroyOnComplete);
		L.RegFunction("setAudio", setAudio);
		L.RegFunction("setOnCompleteOnRepeat", setOnCompleteOnRepeat);
		L.RegFunction("setOnCompleteOnStart", setOnCompleteOnStart);
		L.RegFunction("setSprites", setSprites);
		L.RegFunction("setFrameRate", setFrameRate);
		L.RegFunction("setOnStart", setOnStart);
		L.RegFunction("setDirection", setDirection);
		// "New" is the only constructor entry point. Lua calls LTDescrImpl.New() with no arguments
		// and receives a fresh instance from _CreateLTDescrImpl.
		L.RegFunction("New", _CreateLTDescrImpl);
		// __tostring is the Lua metamethod used by tostring() and print. It is served by the
		// library's shared op_ToString helper, not by the ToString wrapper in this class.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter callback with a setter callback: reading obj.rectTransform in
		// Lua runs the first, and assigning obj.rectTransform = v runs the second.
		L.RegVar("rectTransform", get_rectTransform, set_rectTransform);
		L.RegVar("uiText", get_uiText, set_uiText);
		L.RegVar("uiImage", get_uiImage, set_uiImage);
		L.RegVar("sprites", get_sprites, set_sprites);
		L.RegVar("toggle", get_toggle, set_toggle);
		L.RegVar("useEstimatedTime", get_useEstimatedTime, set_useEstimatedTime);
		L.RegVar("useFrames", get_useFrames, set_useFrames);
		L.RegVar("useManualTime", get_useManualTime, set_useManualTime);
		// The Lua field name hasInitiliazed matches the C# field exactly, so Lua code must use
		// this spelling for the property. The method setHasInitialized registered above is a
		// separate entry.
		L.RegVar("hasInitiliazed", get_hasInitiliazed, set_hasInitiliazed);
		L.RegVar("hasPhysics", get_hasPhysics, set_hasPhysics);
		L.RegVar("onCompleteOnRepeat", get_onCompleteOnRepeat, set_onCompleteOnRepeat);
		L.RegVar("onCompleteOnStart", get_onCompleteOnStart, set_onCompleteOnStart);
		L.RegVar("passed", get_passed, set_passed);
		L.RegVar("delay", get_delay, set_delay);
		L.RegVar("time", get_time, set_time);
		L.RegVar("lastVal", get_lastVal, set_lastVal);
		L.RegVar("loopCount", get_loopCount, set_loopCount);
		L.RegVar("counter", get_counter, set_counter);
		L.RegVar("direction", get_direction, set_direction);
		L.RegVar("directionLast", get_directionLast, set_directionLast);
		L.RegVar("overshoot", get_overshoot, set_overshoot);
		L.RegVar("period", get_period, set_period);
		L.RegVar("destroyOnComplete", get_destroyOnComplete, set_destroyOnComplete);
		L.RegVar("trans", get_trans, set_trans);
		L.RegVar("toTrans", get_toTrans, set_toTrans);
		L.RegVar("ltRect", get_ltRect, set_ltRect);
		L.RegVar("from", get_from, set_from);
		L.RegVar("to", get_to, set_to);
		L.RegVar("diff", get_diff, set_diff);
		L.RegVar("point", get_point, set_point);
		L.RegVar("axis", get_axis, set_axis);
		L.RegVar("origRotation", get_origRotation, set_origRotation);
		L.RegVar("path", get_path, set_path);
		L.RegVar("spline", get_spline, set_spline);
		L.RegVar("type", get_type, set_type);
		L.RegVar("tweenType", get_tweenType, set_tweenType);
		L.RegVar("animationCurve", get_animationCurve, set_animationCurve);
		L.RegVar("loopType", get_loopType, set_loopType);
		L.RegVar("hasUpdateCallback", get_hasUpdateCallback, set_hasUpdateCallback);
		L.RegVar("onUpdateFloat", get_onUpdateFloat, set_onUpdateFloat);
		L.RegVar("onUpdateFloatRatio", get_onUpdateFloatRatio, set_onUpdateFloatRatio);
		L.RegVar("onUpdateFloatObject", get_onUpdateFloatObject, set_onUpdateFloatObject);
		L.RegVar("onUpdateVector2", get_onUpdateVector2, set_onUpdateVector2);
		L.RegVar("onUpdateVector3", get_onUpdateVector3, set_onUpdateVector3);
		L.RegVar("onUpdateVector3Object", get_onUpdateVector3Object, set_onUpdateVector3Object);
		L.RegVar("onUpdateColor", get_onUpdateColor, set_onUpdateColor);
		L.RegVar("onComplete", get_onComplete, set_onComplete);
		L.RegVar("onCompleteObject", get_onCompleteObject, set_onCompleteObject);
		L.RegVar("onCompleteParam", get_onCompleteParam, set_onCompleteParam);
		L.RegVar("onUpdateParam", get_onUpdateParam, set_onUpdateParam);
		L.RegVar("onStart", get_onStart, set_onStart);
		// uniqueId and id are registered with a null setter, so from Lua they can only be read; no
		// callback here handles an assignment to them.
		L.RegVar("uniqueId", get_uniqueId, null);
		L.RegVar("id", get_id, null);
		// Closes the class opened by BeginClass. Registrations made after this call would no
		// longer attach to LTDescrImpl.
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute marks a static method that native Lua code calls back
	/// into, which ahead-of-time compiled Mono builds require. The int it returns is the number of
	/// results left on the Lua stack for the caller.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLTDescrImpl(System.IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of values on the callee's stack, which here is the
			// number of arguments passed to LTDescrImpl.New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is exposed, so a count of exactly zero is the
			// single accepted shape.
			if (count == 0)
			{
				LTDescrImpl obj = new LTDescrImpl();
				// PushObject places the new instance on the stack as userdata; the return value of
				// 1 tells Lua that one result is waiting there.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any other argument count raises a Lua error carrying this message. For example,
				// LTDescrImpl.New(5) has a count of 1 and ends up here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LTDescrImpl.New");
			}
		}
		catch (System.Exception e)
		{
			// An exception thrown while creating or pushing the object is converted into a Lua
			// error, and the value toluaL_exception returns is passed back as this callback's
			// result.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Wraps LTDescrImpl.ToString for an explicit obj:ToString() call. The colon syntax passes obj
	/// as argument 1, so the stack holds exactly one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ToString(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount raises an error when the stack size differs from 1, so
			// obj:ToString(x) is rejected rather than silently ignoring x.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that argument 1 holds an LTDescrImpl before the cast, so a
			// wrong Lua value produces a type error message instead of a bare cast failure.
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			string o = obj.ToString();
			// The string is pushed as a native Lua string, and the return value of 1 makes it the
			// call's single result.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls LTDescrImpl.reset on the instance in argument 1. It returns 0 because reset gives back
	/// nothing, so unlike the set-style methods this call cannot be chained in Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int reset(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The instance is checked for type before use. The single-argument count check above
			// means obj:reset() is the only accepted form.
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			obj.reset();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls cleanup on the instance and, like reset, leaves nothing on the stack for Lua to
	/// receive.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int cleanup(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			obj.cleanup();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls init on the instance passed as the only argument. Nothing is pushed, so the Lua call
	/// evaluates to no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int init(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			obj.init();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes the instance and one color, calls setFromColor, and pushes the LTDescr it returns so
	/// Lua can keep chaining calls such as d:setFromColor(c):setDelay(1).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setFromColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			// ToColor converts the Lua value at index 2 into a UnityEngine.Color struct before the
			// call.
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			LTDescr o = obj.setFromColor(arg0);
			// Whatever LTDescr the method returns is pushed by its runtime object, so a further
			// method call from Lua goes to that returned object.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls pause on the instance and pushes the LTDescr it returns; only the instance itself may
	/// be passed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int pause(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			LTDescr o = obj.pause();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirror of pause: calls resume on the single instance argument and pushes the returned
	/// LTDescr for chaining.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int resume(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			LTDescr o = obj.resume();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads argument 2 as a Vector3, passes it to setAxis, and returns the resulting LTDescr to
	/// Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setAxis(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			// ToVector3 converts the Lua vector at index 2 into a UnityEngine.Vector3 value that
			// is copied into the call.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			LTDescr o = obj.setAxis(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads a number for setDelay and returns the chained LTDescr; exactly two stack values are
	/// required.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setDelay(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			// luaL_checknumber raises a Lua error if argument 2 is not a number. The double it
			// returns is narrowed to float, so digits beyond float precision are dropped.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LTDescr o = obj.setDelay(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// setEase has two C# overloads, so this callback chooses one at run time. Each branch checks
	/// the count and the types of every argument starting at index 1, and the first branch that
	/// matches handles the call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setEase(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// CheckTypes starts at index 1, so it verifies both the instance and the argument. The
			// AnimationCurve shape is tried before the LeanTweenType shape.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(UnityEngine.AnimationCurve)))
			{
				// ToObject is used here instead of CheckObject because CheckTypes has already
				// confirmed the types, so no second check is made.
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)LuaInterface.ToLua.ToObject(L, 2);
				LTDescr o = obj.setEase(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(LeanTweenType)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				// The enum value arrives from Lua as a boxed object and is unboxed into
				// LeanTweenType by the cast.
				LeanTweenType arg0 = (LeanTweenType)LuaInterface.ToLua.ToObject(L, 2);
				LTDescr o = obj.setEase(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Reached when the arguments fit neither shape, for example a string as the ease
				// or a missing ease argument.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LTDescrImpl.setEase");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads a number for setOvershoot and pushes the returned LTDescr; luaL_checknumber rejects a
	/// non-numeric argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOvershoot(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LTDescr o = obj.setOvershoot(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as setOvershoot: one number narrowed to float and passed to setPeriod, with the
	/// returned LTDescr pushed back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setPeriod(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LTDescr o = obj.setPeriod(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// setTo accepts either a Transform or a Vector3 target. The branches are tried in that order,
	/// and the first one whose CheckTypes succeeds runs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setTo(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(UnityEngine.Transform)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				// The Transform branch passes the Unity object itself, taken straight from
				// argument 2 after the type check.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				LTDescr o = obj.setTo(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(UnityEngine.Vector3)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				// The Vector3 branch converts the Lua vector into a struct value, so later changes
				// to the Lua value are not seen by the tween.
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				LTDescr o = obj.setTo(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Raised for any other count or argument type, for example d:setTo() with no
				// target or d:setTo(1).
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LTDescrImpl.setTo");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// setFrom has a float overload and a Vector3 overload. A plain Lua number matches the float
	/// branch, which is checked first; a Lua vector falls through to the second branch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setFrom(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(float)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				// lua_tonumber is used rather than luaL_checknumber because the number type was
				// already confirmed; the double is narrowed to float.
				float arg0 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				LTDescr o = obj.setFrom(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(UnityEngine.Vector3)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				LTDescr o = obj.setFrom(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Thrown when argument 2 is neither a number nor a Vector3, or when the argument
				// count is not 2.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LTDescrImpl.setFrom");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads a Vector3 from argument 2, passes it to setDiff, and returns the chained LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setDiff(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			LTDescr o = obj.setDiff(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to setHasInitialized and pushes the returned LTDescr. Two stack values
	/// are required: the instance and the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setHasInitialized(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			// luaL_checkboolean requires a real boolean, so passing nil or 0 raises an error
			// instead of being read as false.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setHasInitialized(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the id for setId as a Lua number and casts it to uint before the call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setId(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			// The double from luaL_checknumber is cast to uint, which drops any fraction, so 7.9
			// becomes 7.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LTDescr o = obj.setId(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the duration for setTime as a number narrowed to float, then pushes the LTDescr
	/// returned by setTime.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LTDescr o = obj.setTime(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the repeat count for setRepeat as a number cast to int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setRepeat(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			// The cast drops the fractional part toward zero, so 2.5 becomes 2 and -2.5 becomes
			// -2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LTDescr o = obj.setRepeat(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the loop type as a LeanTweenType enum value and passes it to setLoopType.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setLoopType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			// Unlike the overloaded setEase, this single-shape call uses CheckObject, which both
			// type-checks and fetches argument 2 in one step.
			LeanTweenType arg0 = (LeanTweenType)LuaInterface.ToLua.CheckObject(L, 2, typeof(LeanTweenType));
			LTDescr o = obj.setLoopType(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a strict Lua boolean to setUseEstimatedTime and returns the chained LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setUseEstimatedTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setUseEstimatedTime(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a strict Lua boolean to setIgnoreTimeScale; the instance and the flag must be the
	/// only two arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setIgnoreTimeScale(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setIgnoreTimeScale(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a boolean to setUseFrames and pushes the returned LTDescr for chaining.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setUseFrames(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setUseFrames(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a boolean to setUseManualTime and pushes the returned LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setUseManualTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setUseManualTime(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the loop count for setLoopCount as an int, dropping any fraction, so 3.7 becomes 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setLoopCount(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LTDescr o = obj.setLoopCount(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls setLoopOnce, which takes no value of its own, so the instance must be the only
	/// argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setLoopOnce(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			LTDescr o = obj.setLoopOnce();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// setLoopClamp can be called with just the instance or with an extra int. Because the two
	/// shapes differ in argument count, the count alone decides which branch can match.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setLoopClamp(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// With a count of 1, only the instance is checked, and the parameterless overload
			// runs.
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				LTDescr o = obj.setLoopClamp();
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(int)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				// In the two-argument form, the number already confirmed by CheckTypes is read
				// with lua_tonumber and cast to int.
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				LTDescr o = obj.setLoopClamp(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Raised for three or more arguments, or when argument 2 is not accepted as an
				// int.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LTDescrImpl.setLoopClamp");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two shapes as setLoopClamp: instance only, or instance plus an int count for
	/// setLoopPingPong.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setLoopPingPong(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				LTDescr o = obj.setLoopPingPong();
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(int)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				// The number is read without a second check, since CheckTypes already accepted it
				// as an int.
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				LTDescr o = obj.setLoopPingPong(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LTDescrImpl.setLoopPingPong");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// setOnComplete supports three shapes: a one-argument callback, a no-argument callback, and a
	/// one-argument callback with an extra parameter. Branches are tried top to bottom.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnComplete(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// If a Lua function passes the delegate check for both Action<object> and Action, this
			// earlier branch wins. A two-argument call with a Lua function would then bind through
			// the Action<object> overload.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(System.Action<System.Object>)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				System.Action<System.Object> arg0 = null;
				// The Lua type of argument 2 decides how the delegate is obtained: a real Lua
				// function is wrapped, and anything else must already be a delegate object.
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					// A value that is not a Lua function is taken as an existing C# delegate of
					// the expected type, for example one previously read from a getter.
					arg0 = (System.Action<System.Object>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					// DelegateFactory wraps the Lua function in a delegate of exactly the
					// requested type, so the C# side can invoke it like any Action.
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Object>), func) as System.Action<System.Object>;
				}

				LTDescr o = obj.setOnComplete(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(System.Action)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				System.Action arg0 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Action)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					// Same conversion as above, but to the parameterless System.Action overload.
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
				}

				LTDescr o = obj.setOnComplete(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(System.Action<System.Object>), typeof(System.Object)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				System.Action<System.Object> arg0 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Action<System.Object>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Object>), func) as System.Action<System.Object>;
				}

				// ToVarObject converts argument 3, whatever its Lua type, into a CLR object, which
				// becomes the parameter handed to the callback.
				object arg1 = LuaInterface.ToLua.ToVarObject(L, 3);
				LTDescr o = obj.setOnComplete(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Raised when no shape matches, for example four arguments or a number given in
				// place of the callback.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LTDescrImpl.setOnComplete");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Sets the parameter passed to the completion callback. ToVarObject accepts any Lua value, so
	/// this call has no type check beyond the argument count.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnCompleteParam(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
			LTDescr o = obj.setOnCompleteParam(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// setOnUpdate dispatches across six overloads: two single-argument callbacks (Color, Single)
	/// and four callback-plus-parameter forms. The argument count separates the groups, and order
	/// decides within each group.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnUpdate(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Among two-argument calls, the Color callback is tried before the Single callback. If
			// a Lua function satisfies both checks, it is bound as Action<Color>.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(System.Action<UnityEngine.Color>)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				System.Action<UnityEngine.Color> arg0 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Action<UnityEngine.Color>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Color>), func) as System.Action<UnityEngine.Color>;
				}

				LTDescr o = obj.setOnUpdate(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(System.Action<System.Single>)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				System.Action<System.Single> arg0 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Action<System.Single>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Single>), func) as System.Action<System.Single>;
				}

				LTDescr o = obj.setOnUpdate(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(System.Action<UnityEngine.Vector2>), typeof(System.Object)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				System.Action<UnityEngine.Vector2> arg0 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Action<UnityEngine.Vector2>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Vector2>), func) as System.Action<UnityEngine.Vector2>;
				}

				// The third Lua argument is converted with ToVarObject and handed to the overload
				// alongside the callback.
				object arg1 = LuaInterface.ToLua.ToVarObject(L, 3);
				LTDescr o = obj.setOnUpdate(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(System.Action<UnityEngine.Vector3>), typeof(System.Object)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				System.Action<UnityEngine.Vector3> arg0 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Action<UnityEngine.Vector3>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Vector3>), func) as System.Action<UnityEngine.Vector3>;
				}

				object arg1 = LuaInterface.ToLua.ToVarObject(L, 3);
				LTDescr o = obj.setOnUpdate(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(System.Action<System.Single, System.Object>), typeof(System.Object)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				System.Action<System.Single, System.Object> arg0 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Action<System.Single, System.Object>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Single, System.Object>), func) as System.Action<System.Single, System.Object>;
				}

				object arg1 = LuaInterface.ToLua.ToVarObject(L, 3);
				LTDescr o = obj.setOnUpdate(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(System.Action<UnityEngine.Vector3, System.Object>), typeof(System.Object)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				System.Action<UnityEngine.Vector3, System.Object> arg0 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Action<UnityEngine.Vector3, System.Object>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Vector3, System.Object>), func) as System.Action<UnityEngine.Vector3, System.Object>;
				}

				object arg1 = LuaInterface.ToLua.ToVarObject(L, 3);
				LTDescr o = obj.setOnUpdate(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Raised when no branch matches, for example when called with one argument or more
				// than three.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LTDescrImpl.setOnUpdate");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single-shape wrapper for setOnUpdateRatio, which takes an Action&lt;float, float&gt;. The
	/// argument count is fixed at 2, so no branching by count is needed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnUpdateRatio(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			System.Action<System.Single, System.Single> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				// Because no CheckTypes ran beforehand, CheckObject both verifies and fetches a
				// non-function argument. A value that is not an Action<float, float> therefore
				// raises a type error.
				arg0 = (System.Action<System.Single, System.Single>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<System.Single, System.Single>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// A Lua function is wrapped so that each C# invocation of the delegate calls back
				// into the Lua function with both float arguments.
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Single, System.Single>), func) as System.Action<System.Single, System.Single>;
			}

			LTDescr o = obj.setOnUpdateRatio(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Binds an Action&lt;float, object&gt; callback through setOnUpdateObject; the conversion
	/// follows the same function-or-delegate rule as setOnUpdateRatio.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnUpdateObject(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			System.Action<System.Single, System.Object> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<System.Single, System.Object>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<System.Single, System.Object>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Single, System.Object>), func) as System.Action<System.Single, System.Object>;
			}

			LTDescr o = obj.setOnUpdateObject(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Binds an Action&lt;Vector2&gt; callback for setOnUpdateVector2. A Lua function is wrapped,
	/// and any other value must already be that delegate type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnUpdateVector2(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			System.Action<UnityEngine.Vector2> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<UnityEngine.Vector2>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.Vector2>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Vector2>), func) as System.Action<UnityEngine.Vector2>;
			}

			LTDescr o = obj.setOnUpdateVector2(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Binds an Action&lt;Vector3&gt; callback for setOnUpdateVector3, with the same two conversion
	/// paths.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnUpdateVector3(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			System.Action<UnityEngine.Vector3> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<UnityEngine.Vector3>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.Vector3>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Vector3>), func) as System.Action<UnityEngine.Vector3>;
			}

			LTDescr o = obj.setOnUpdateVector3(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Binds an Action&lt;Color&gt; callback for setOnUpdateColor and returns the chained LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnUpdateColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			System.Action<UnityEngine.Color> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<UnityEngine.Color>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.Color>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Color>), func) as System.Action<UnityEngine.Color>;
			}

			LTDescr o = obj.setOnUpdateColor(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Sets the parameter object used by update callbacks. Any Lua value is accepted and converted
	/// by ToVarObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnUpdateParam(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
			LTDescr o = obj.setOnUpdateParam(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a strict boolean to setOrientToPath and pushes the returned LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOrientToPath(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setOrientToPath(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a strict boolean to setOrientToPath2d and pushes the returned LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOrientToPath2d(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setOrientToPath2d(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// setRect dispatches among RectTransform, Rect and LTRect overloads, tried in that order with
	/// exactly two arguments each time.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setRect(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(UnityEngine.RectTransform)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				// A RectTransform is a Unity component, so the reference itself is passed to
				// setRect.
				UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaInterface.ToLua.ToObject(L, 2);
				LTDescr o = obj.setRect(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(UnityEngine.Rect)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				// Rect is a struct, so the cast unboxes a copy from the object returned by
				// ToObject.
				UnityEngine.Rect arg0 = (UnityEngine.Rect)LuaInterface.ToLua.ToObject(L, 2);
				LTDescr o = obj.setRect(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(LTDescrImpl), typeof(LTRect)))
			{
				LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.ToObject(L, 1);
				// LTRect is the third accepted shape, reached only after both Unity types have
				// failed to match.
				LTRect arg0 = (LTRect)LuaInterface.ToLua.ToObject(L, 2);
				LTDescr o = obj.setRect(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Raised for any other argument, for example a plain table or a Vector3.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LTDescrImpl.setRect");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads an LTBezierPath from argument 2, type-checked by CheckObject, and passes it to
	/// setPath.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setPath(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			LTBezierPath arg0 = (LTBezierPath)LuaInterface.ToLua.CheckObject(L, 2, typeof(LTBezierPath));
			LTDescr o = obj.setPath(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads a Vector3 from argument 2 for setPoint and returns the chained LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setPoint(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			LTDescr o = obj.setPoint(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a strict boolean to setDestroyOnComplete; the call requires exactly two arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setDestroyOnComplete(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setDestroyOnComplete(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// setAudio takes an untyped object, so ToVarObject passes whatever Lua value is given without
	/// a type check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setAudio(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
			LTDescr o = obj.setAudio(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a strict boolean to setOnCompleteOnRepeat and pushes the returned LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnCompleteOnRepeat(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setOnCompleteOnRepeat(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a strict boolean to setOnCompleteOnStart and pushes the returned LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnCompleteOnStart(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LTDescr o = obj.setOnCompleteOnStart(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads argument 2 as a Sprite array for setSprites and pushes the returned LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setSprites(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			// CheckObjectArray builds a Sprite[] from argument 2 and raises an error if the value
			// cannot be read as an array of Sprite.
			UnityEngine.Sprite[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.Sprite>(L, 2);
			LTDescr o = obj.setSprites(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the frame rate for setFrameRate as a number narrowed to float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setFrameRate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LTDescr o = obj.setFrameRate(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Binds a parameterless System.Action for setOnStart. A Lua function is wrapped, and any other
	/// value must already be an Action.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setOnStart(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			System.Action arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}

			LTDescr o = obj.setOnStart(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads a number for setDirection, narrowed to float, and pushes the returned LTDescr.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setDirection(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LTDescrImpl obj = (LTDescrImpl)LuaInterface.ToLua.CheckObject(L, 1, typeof(LTDescrImpl));
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LTDescr o = obj.setDirection(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Property getter for rectTransform. Getters skip any argument-count check and read the
	/// instance from index 1, which Lua supplies when indexing obj.rectTransform.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rectTransform(System.IntPtr L)
	{
		// The object is declared outside the try block so the catch can tell a nil receiver apart
		// from other failures.
		object o = null;

		try
		{
			// ToObject fetches without a type check. A wrong type then fails at the cast below,
			// and a nil receiver fails when the field is read.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.RectTransform ret = obj.rectTransform;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// When the receiver was nil, the error reads "attempt to index rectTransform on a nil
			// value"; any other failure keeps the exception's own message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index rectTransform on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiText(System.IntPtr L)
	{
		object o = null;

		try
		{
			// Same getter pattern as rectTransform: fetch the receiver, read the uiText field, and
			// push the Unity object.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.UI.Text ret = obj.uiText;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uiText on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiImage(System.IntPtr L)
	{
		object o = null;

		try
		{
			// Reads the uiImage field and pushes it with the Unity-object Push overload.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.UI.Image ret = obj.uiImage;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uiImage on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_sprites(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// The array reference is pushed as a whole, so Lua receives the array object held by
			// the field.
			UnityEngine.Sprite[] ret = obj.sprites;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sprites on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Boolean getters push with lua_pushboolean, so Lua sees a native true or false.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_toggle(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool ret = obj.toggle;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index toggle on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_useEstimatedTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Pushes useEstimatedTime as a Lua boolean.
			bool ret = obj.useEstimatedTime;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useEstimatedTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_useFrames(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool ret = obj.useFrames;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useFrames on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_useManualTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool ret = obj.useManualTime;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useManualTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_hasInitiliazed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Reads the hasInitiliazed flag under its field spelling and pushes it as a Lua
			// boolean.
			bool ret = obj.hasInitiliazed;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hasInitiliazed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_hasPhysics(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool ret = obj.hasPhysics;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hasPhysics on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onCompleteOnRepeat(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool ret = obj.onCompleteOnRepeat;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onCompleteOnRepeat on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onCompleteOnStart(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool ret = obj.onCompleteOnStart;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onCompleteOnStart on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Float getters push through lua_pushnumber, which widens the float to a Lua double without
	/// losing any value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_passed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float ret = obj.passed;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index passed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_delay(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float ret = obj.delay;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index delay on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_time(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float ret = obj.time;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index time on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_lastVal(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float ret = obj.lastVal;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index lastVal on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Integer getters use lua_pushinteger for int fields.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_loopCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			int ret = obj.loopCount;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index loopCount on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// counter is a uint, so it is pushed as a Lua number. Every uint value fits exactly in a
	/// double, so none is rounded.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_counter(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			uint ret = obj.counter;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index counter on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes direction as a Lua number; directionLast below follows the same pattern.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_direction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float ret = obj.direction;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index direction on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_directionLast(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float ret = obj.directionLast;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index directionLast on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_overshoot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float ret = obj.overshoot;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index overshoot on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_period(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float ret = obj.period;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index period on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_destroyOnComplete(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool ret = obj.destroyOnComplete;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index destroyOnComplete on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes the trans Transform as a Unity object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_trans(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Transform ret = obj.trans;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index trans on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_toTrans(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Transform ret = obj.toTrans;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index toTrans on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// LTRect is pushed with PushObject as a plain userdata reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ltRect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			LTRect ret = obj.ltRect;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ltRect on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// from is a Vector3 struct, so the local holds a copy. Changing the Lua value returned here
	/// does not alter the field; it must be written back through obj.from = v.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_from(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Vector3 ret = obj.from;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index from on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Copies the to vector onto the stack; as with from, edits in Lua need an assignment to take
	/// effect.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_to(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Vector3 ret = obj.to;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index to on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Copies diff onto the stack as a Lua vector.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_diff(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Vector3 ret = obj.diff;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index diff on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Copies point onto the stack as a Lua vector.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_point(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Vector3 ret = obj.point;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index point on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Copies axis onto the stack as a Lua vector.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_axis(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Vector3 ret = obj.axis;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index axis on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// origRotation is a Quaternion struct, pushed as a copy through the Quaternion Push overload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_origRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Quaternion ret = obj.origRotation;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index origRotation on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes the LTBezierPath reference with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_path(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			LTBezierPath ret = obj.path;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index path on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes the LTSpline reference with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_spline(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			LTSpline ret = obj.spline;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index spline on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes the TweenAction enum value through the enum overload of Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_type(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			TweenAction ret = obj.type;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index type on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes tweenType as a LeanTweenType enum value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_tweenType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			LeanTweenType ret = obj.tweenType;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index tweenType on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes the AnimationCurve reference with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_animationCurve(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.AnimationCurve ret = obj.animationCurve;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index animationCurve on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes loopType as a LeanTweenType enum value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_loopType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			LeanTweenType ret = obj.loopType;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index loopType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_hasUpdateCallback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool ret = obj.hasUpdateCallback;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hasUpdateCallback on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Delegate getters push the stored delegate so Lua can hold it and later pass it back through
	/// a setter or a set-style method.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpdateFloat(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<System.Single> ret = obj.onUpdateFloat;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateFloat on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpdateFloatRatio(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<System.Single, System.Single> ret = obj.onUpdateFloatRatio;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateFloatRatio on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpdateFloatObject(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<System.Single, System.Object> ret = obj.onUpdateFloatObject;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateFloatObject on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpdateVector2(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<UnityEngine.Vector2> ret = obj.onUpdateVector2;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateVector2 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpdateVector3(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<UnityEngine.Vector3> ret = obj.onUpdateVector3;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateVector3 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpdateVector3Object(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<UnityEngine.Vector3, System.Object> ret = obj.onUpdateVector3Object;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateVector3Object on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpdateColor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<UnityEngine.Color> ret = obj.onUpdateColor;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateColor on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onComplete(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action ret = obj.onComplete;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onComplete on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onCompleteObject(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<System.Object> ret = obj.onCompleteObject;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onCompleteObject on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// onCompleteParam is an untyped object, so Push picks the Lua representation from the value's
	/// runtime type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onCompleteParam(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			object ret = obj.onCompleteParam;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onCompleteParam on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpdateParam(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			object ret = obj.onUpdateParam;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateParam on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onStart(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action ret = obj.onStart;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onStart on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Read-only from Lua, since Register gives uniqueId no setter; the int is pushed as a Lua
	/// integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_uniqueId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			int ret = obj.uniqueId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uniqueId on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Read-only like uniqueId; pushes the int id field as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_id(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			int ret = obj.id;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index id on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Property setter for rectTransform. Setters read the new value from index 2, assign it to the
	/// field and return 0, because an assignment yields no values in Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rectTransform(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// CheckUnityObject confirms that argument 2 is a RectTransform before the assignment,
			// so a wrong Unity type raises an error and the field keeps its value.
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.RectTransform));
			obj.rectTransform = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// Uses the same nil-receiver message scheme as the getters, so obj.rectTransform = x
			// on a nil obj reports an index error.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index rectTransform on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiText(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Type-checks a UnityEngine.UI.Text before storing it in uiText.
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.Text));
			obj.uiText = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uiText on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiImage(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.Image));
			obj.uiImage = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uiImage on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_sprites(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// CheckObjectArray builds the Sprite[] that replaces the sprites field.
			UnityEngine.Sprite[] arg0 = LuaInterface.ToLua.CheckObjectArray<UnityEngine.Sprite>(L, 2);
			obj.sprites = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sprites on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_toggle(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Boolean setters require a strict Lua boolean; nil or a number raises an error
			// instead of being stored.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.toggle = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index toggle on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_useEstimatedTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.useEstimatedTime = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useEstimatedTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_useFrames(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.useFrames = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useFrames on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_useManualTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.useManualTime = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useManualTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_hasInitiliazed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.hasInitiliazed = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hasInitiliazed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_hasPhysics(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.hasPhysics = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hasPhysics on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onCompleteOnRepeat(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.onCompleteOnRepeat = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onCompleteOnRepeat on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onCompleteOnStart(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.onCompleteOnStart = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onCompleteOnStart on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_passed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Float setters take a checked number narrowed to float, for example 0.25 for passed.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.passed = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index passed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_delay(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.delay = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index delay on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_time(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.time = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index time on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_lastVal(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.lastVal = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index lastVal on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_loopCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// The count is cast to int with the fraction dropped, so 4.9 stores 4.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.loopCount = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index loopCount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_counter(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// The number is cast to uint with the fraction dropped before it is stored in counter.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.counter = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index counter on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_direction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.direction = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index direction on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_directionLast(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.directionLast = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index directionLast on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_overshoot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.overshoot = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index overshoot on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_period(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.period = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index period on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_destroyOnComplete(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.destroyOnComplete = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index destroyOnComplete on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_trans(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Type-checks a Transform with CheckUnityObject before assigning trans; toTrans below
			// follows the same check.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.trans = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index trans on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_toTrans(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.toTrans = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index toTrans on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_ltRect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// CheckObject confirms the value is an LTRect before it replaces ltRect.
			LTRect arg0 = (LTRect)LuaInterface.ToLua.CheckObject(L, 2, typeof(LTRect));
			obj.ltRect = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ltRect on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_from(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// The Lua vector is converted to a Vector3 value, and the field receives that copy.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			obj.from = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index from on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_to(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			obj.to = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index to on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_diff(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			obj.diff = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index diff on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_point(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			obj.point = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index point on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_axis(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			obj.axis = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index axis on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_origRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// ToQuaternion converts the Lua value into a Quaternion struct before it is stored.
			UnityEngine.Quaternion arg0 = LuaInterface.ToLua.ToQuaternion(L, 2);
			obj.origRotation = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index origRotation on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_path(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			LTBezierPath arg0 = (LTBezierPath)LuaInterface.ToLua.CheckObject(L, 2, typeof(LTBezierPath));
			obj.path = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index path on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_spline(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			LTSpline arg0 = (LTSpline)LuaInterface.ToLua.CheckObject(L, 2, typeof(LTSpline));
			obj.spline = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index spline on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_type(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// CheckObject requires a TweenAction enum value; the cast unboxes it for the
			// assignment.
			TweenAction arg0 = (TweenAction)LuaInterface.ToLua.CheckObject(L, 2, typeof(TweenAction));
			obj.type = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index type on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_tweenType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Requires a LeanTweenType value for tweenType; loopType below uses the same check.
			LeanTweenType arg0 = (LeanTweenType)LuaInterface.ToLua.CheckObject(L, 2, typeof(LeanTweenType));
			obj.tweenType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index tweenType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_animationCurve(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Type-checks an AnimationCurve before storing it in animationCurve.
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationCurve));
			obj.animationCurve = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index animationCurve on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_loopType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			LeanTweenType arg0 = (LeanTweenType)LuaInterface.ToLua.CheckObject(L, 2, typeof(LeanTweenType));
			obj.loopType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index loopType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_hasUpdateCallback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Stores a strict boolean into hasUpdateCallback.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.hasUpdateCallback = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hasUpdateCallback on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpdateFloat(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Delegate setters accept either a Lua function, which is wrapped in the field's
			// delegate type, or an existing delegate of exactly that type. Anything else fails
			// CheckObject.
			System.Action<System.Single> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<System.Single>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<System.Single>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// The wrapped delegate calls the Lua function each time C# invokes onUpdateFloat,
				// passing the float argument through.
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Single>), func) as System.Action<System.Single>;
			}

			obj.onUpdateFloat = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateFloat on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpdateFloatRatio(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<System.Single, System.Single> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<System.Single, System.Single>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<System.Single, System.Single>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Single, System.Single>), func) as System.Action<System.Single, System.Single>;
			}

			obj.onUpdateFloatRatio = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateFloatRatio on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpdateFloatObject(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<System.Single, System.Object> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<System.Single, System.Object>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<System.Single, System.Object>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Single, System.Object>), func) as System.Action<System.Single, System.Object>;
			}

			obj.onUpdateFloatObject = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateFloatObject on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpdateVector2(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<UnityEngine.Vector2> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<UnityEngine.Vector2>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.Vector2>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Vector2>), func) as System.Action<UnityEngine.Vector2>;
			}

			obj.onUpdateVector2 = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateVector2 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpdateVector3(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<UnityEngine.Vector3> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<UnityEngine.Vector3>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.Vector3>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Vector3>), func) as System.Action<UnityEngine.Vector3>;
			}

			obj.onUpdateVector3 = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateVector3 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpdateVector3Object(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<UnityEngine.Vector3, System.Object> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<UnityEngine.Vector3, System.Object>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.Vector3, System.Object>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Vector3, System.Object>), func) as System.Action<UnityEngine.Vector3, System.Object>;
			}

			obj.onUpdateVector3Object = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateVector3Object on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpdateColor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<UnityEngine.Color> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<UnityEngine.Color>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.Color>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.Color>), func) as System.Action<UnityEngine.Color>;
			}

			obj.onUpdateColor = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateColor on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onComplete(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// Wraps a Lua function as a parameterless Action for onComplete.
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}

			obj.onComplete = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onComplete on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onCompleteObject(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action<System.Object> arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<System.Object>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<System.Object>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// Wraps a Lua function as an Action<object> for onCompleteObject, so the Lua
				// function receives the completion parameter.
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<System.Object>), func) as System.Action<System.Object>;
			}

			obj.onCompleteObject = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onCompleteObject on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onCompleteParam(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Any Lua value is accepted as the completion parameter after conversion by
			// ToVarObject.
			object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
			obj.onCompleteParam = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onCompleteParam on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpdateParam(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			// Any Lua value is accepted as the update parameter after conversion by ToVarObject.
			object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
			obj.onUpdateParam = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onUpdateParam on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onStart(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LTDescrImpl obj = (LTDescrImpl)o;
			System.Action arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// Wraps a Lua function as the parameterless Action stored in onStart; a
				// non-function value must already be an Action.
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}

			obj.onStart = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onStart on a nil value" : e.Message);
		}
	}
}
