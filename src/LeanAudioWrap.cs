/*
 * Exposes the static LeanAudio API to Lua through tolua. Register, called with a LuaState, opens a
 * class table for LeanAudio, binds each Lua name to one of the static callbacks below, and closes
 * the table with EndClass. Every callback reads its arguments from the Lua stack, calls the
 * matching LeanAudio member, pushes any result and returns how many values it pushed. Exceptions
 * inside a callback are caught and reported to Lua as errors through toluaL_exception. Four static
 * fields are bound as getter/setter pairs, so writes from Lua change LeanAudio's shared static
 * state directly.
 */
using System;
using LuaInterface;

public class LeanAudioWrap
{
	public static void Register(LuaState L)
	{
		// Every registration below goes into the table opened here, so any new binding must sit
		// between this call and EndClass.
		L.BeginClass(typeof(LeanAudio), typeof(System.Object), null);
		L.RegFunction("options", options);
		L.RegFunction("createAudioStream", createAudioStream);
		L.RegFunction("createAudio", createAudio);
		L.RegFunction("generateAudioFromCurve", generateAudioFromCurve);
		L.RegFunction("play", play);
		L.RegFunction("playClipAt", playClipAt);
		L.RegFunction("printOutAudioClip", printOutAudioClip);
		// Lua code creates instances by calling New, which is routed to _CreateLeanAudio.
		L.RegFunction("New", _CreateLeanAudio);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar string is the name Lua code uses and is separate from the C# member name, so
		// renaming one does not rename the other; both a getter and a setter are supplied.
		L.RegVar("MIN_FREQEUNCY_PERIOD", get_MIN_FREQEUNCY_PERIOD, set_MIN_FREQEUNCY_PERIOD);
		L.RegVar("PROCESSING_ITERATIONS_MAX", get_PROCESSING_ITERATIONS_MAX, set_PROCESSING_ITERATIONS_MAX);
		L.RegVar("generatedWaveDistances", get_generatedWaveDistances, set_generatedWaveDistances);
		L.RegVar("generatedWaveDistancesCount", get_generatedWaveDistancesCount, set_generatedWaveDistancesCount);
		L.EndClass();
	}
	
	/// <summary>
	/// MonoPInvokeCallback lets native Lua call this static method when the code is compiled ahead
	/// of time, such as under IL2CPP; every callback in this class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLeanAudio(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the stack. Only the zero-argument form
			// is accepted, so New(x) raises the error below instead of ignoring x.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 0)
			{
				LeanAudio obj = new LeanAudio();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LeanAudio.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int options(IntPtr L)
	{
		try
		{
			// CheckArgsCount with 0 rejects any call that passes an argument, for example
			// options(1).
			ToLua.CheckArgsCount(L, 0);
			LeanAudioOptions o = LeanAudio.options();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createAudioStream(IntPtr L)
	{
		try
		{
			// Exactly three arguments are required: AnimationCurves at slots 1 and 2, then a
			// LeanAudioOptions at slot 3. A wrong type in any slot raises an error before
			// LeanAudio is called.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject(L, 1, typeof(UnityEngine.AnimationCurve));
			UnityEngine.AnimationCurve arg1 = (UnityEngine.AnimationCurve)ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationCurve));
			LeanAudioOptions arg2 = (LeanAudioOptions)ToLua.CheckObject(L, 3, typeof(LeanAudioOptions));
			LeanAudioStream o = LeanAudio.createAudioStream(arg0, arg1, arg2);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createAudio(IntPtr L)
	{
		try
		{
			// Uses the same argument checks as createAudioStream. Only the result differs: an
			// AudioClip pushed with ToLua.Push instead of PushObject.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject(L, 1, typeof(UnityEngine.AnimationCurve));
			UnityEngine.AnimationCurve arg1 = (UnityEngine.AnimationCurve)ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationCurve));
			LeanAudioOptions arg2 = (LeanAudioOptions)ToLua.CheckObject(L, 3, typeof(LeanAudioOptions));
			UnityEngine.AudioClip o = LeanAudio.createAudio(arg0, arg1, arg2);
			
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int generateAudioFromCurve(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject(L, 1, typeof(UnityEngine.AnimationCurve));
			// The int cast truncates the Lua number toward zero, so 44100.9 becomes 44100 and -1.5
			// becomes -1. This wrapper does no range check.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.AudioClip o = LeanAudio.generateAudioFromCurve(arg0, arg1);
			
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int play(IntPtr L)
	{
		try
		{
			// play is overloaded, and the wrapper picks an overload from the argument count and
			// the types at slots 1 onward. Two arguments whose second is not a Vector3 therefore
			// reach the error branch rather than the one-argument form.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.AudioClip)))
			{
				UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)ToLua.ToObject(L, 1);
				LeanAudio.play(arg0);
				// Nothing is pushed back to Lua, so the callback returns 0.
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.AudioClip), typeof(UnityEngine.Vector3)))
			{
				UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
				LeanAudio.play(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.AudioClip), typeof(UnityEngine.Vector3), typeof(System.Single)))
			{
				UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
				// The types were already checked above, so plain lua_tonumber is enough here; the
				// double is narrowed to float.
				float arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				LeanAudio.play(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LeanAudio.play");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playClipAt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.AudioClip));
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			UnityEngine.AudioSource o = LeanAudio.playClipAt(arg0, arg1);
			
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int printOutAudioClip(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.AudioClip));
			UnityEngine.AnimationCurve arg1 = (UnityEngine.AnimationCurve)ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationCurve));
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			// Lua has no by-reference arguments. The curve passed by ref is pushed after the call,
			// so Lua receives the possibly reassigned curve as the single return value.
			LeanAudio.printOutAudioClip(arg0, ref arg1, arg2);
			ToLua.PushObject(L, arg1);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MIN_FREQEUNCY_PERIOD(IntPtr L)
	{
		try
		{
			// Getters read no arguments and push exactly one value, so each returns 1. Float
			// fields use lua_pushnumber and int fields use lua_pushinteger.
			LuaDLL.lua_pushnumber(L, LeanAudio.MIN_FREQEUNCY_PERIOD);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PROCESSING_ITERATIONS_MAX(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, LeanAudio.PROCESSING_ITERATIONS_MAX);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_generatedWaveDistances(IntPtr L)
	{
		try
		{
			ToLua.Push(L, LeanAudio.generatedWaveDistances);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_generatedWaveDistancesCount(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, LeanAudio.generatedWaveDistancesCount);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MIN_FREQEUNCY_PERIOD(IntPtr L)
	{
		try
		{
			// Setters read the new value from stack slot 2 and never read slot 1. They push
			// nothing and return 0. The float cast narrows the Lua double.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			LeanAudio.MIN_FREQEUNCY_PERIOD = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PROCESSING_ITERATIONS_MAX(IntPtr L)
	{
		try
		{
			// Truncates like the other int conversions here, so 12.8 stores 12.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			LeanAudio.PROCESSING_ITERATIONS_MAX = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_generatedWaveDistances(IntPtr L)
	{
		try
		{
			// CheckNumberArray converts slot 2 into a float[] and raises a Lua error if it cannot.
			// The static field is replaced with that array rather than filled element by element.
			float[] arg0 = ToLua.CheckNumberArray<float>(L, 2);
			LeanAudio.generatedWaveDistances = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_generatedWaveDistancesCount(IntPtr L)
	{
		try
		{
			// Setting this count from Lua does not resize generatedWaveDistances, because the two
			// fields are written by separate setters.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			LeanAudio.generatedWaveDistancesCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
