/// <summary>
/// Exposes LuaTool, a MonoBehaviour, to Lua scripts through the ToLua binding layer. Register
/// builds the Lua class table with methods, two metamethods and eight field accessors, and each
/// static callback below runs when Lua calls or reads the matching name. The callbacks share one
/// path: check the Lua argument count, fetch the receiver from stack slot 1, convert the remaining
/// slots to C# values, call into LuaTool, push any result back, and return how many values were
/// pushed. Exceptions raised along that path are caught and passed to toluaL_exception, so they
/// surface in Lua as errors instead of escaping into native code. Scripts can reach none of these
/// names until Register has run on the LuaState.
/// </summary>
public class LuaToolWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class definition. Every RegFunction and RegVar call belongs to LuaTool only
		// while it sits between BeginClass and EndClass. MonoBehaviour as the base type lets Lua
		// find members not registered here through the base class binding. The null third argument
		// leaves the Lua-side name to the library default.
		L.BeginClass(typeof(LuaTool), typeof(UnityEngine.MonoBehaviour), null);
		// The string is the name Lua scripts call, and it is bound to the callback delegate beside
		// it. Changing the string changes what scripts must write, even though the C# side still
		// compiles.
		L.RegFunction("ChangeCarMat", new LuaInterface.LuaCSFunction(ChangeCarMat));
		L.RegFunction("SetCarIndex", new LuaInterface.LuaCSFunction(SetCarIndex));
		L.RegFunction("ToArray", new LuaInterface.LuaCSFunction(ToArray));
		L.RegFunction("IsTvMode", new LuaInterface.LuaCSFunction(IsTvMode));
		L.RegFunction("GetTaskCount", new LuaInterface.LuaCSFunction(GetTaskCount));
		L.RegFunction("EnterMainMenu", new LuaInterface.LuaCSFunction(EnterMainMenu));
		L.RegFunction("TutorExitGame", new LuaInterface.LuaCSFunction(TutorExitGame));
		L.RegFunction("RegisterBagBtn", new LuaInterface.LuaCSFunction(RegisterBagBtn));
		L.RegFunction("RegisterBtn", new LuaInterface.LuaCSFunction(RegisterBtn));
		// The Lua-side name is registered exactly as written here, so scripts must use this
		// spelling to reach it.
		L.RegFunction("SetTurorialProcess", new LuaInterface.LuaCSFunction(SetTurorialProcess));
		L.RegFunction("GetTutorialProcess", new LuaInterface.LuaCSFunction(GetTutorialProcess));
		L.RegFunction("LoadCursor", new LuaInterface.LuaCSFunction(LoadCursor));
		L.RegFunction("SetButtonSelect", new LuaInterface.LuaCSFunction(SetButtonSelect));
		L.RegFunction("SetNavigation", new LuaInterface.LuaCSFunction(SetNavigation));
		L.RegFunction("SetAbilities", new LuaInterface.LuaCSFunction(SetAbilities));
		L.RegFunction("GetAblityIcon", new LuaInterface.LuaCSFunction(GetAblityIcon));
		L.RegFunction("GetLevelIcon", new LuaInterface.LuaCSFunction(GetLevelIcon));
		L.RegFunction("PlayUIAudio", new LuaInterface.LuaCSFunction(PlayUIAudio));
		L.RegFunction("playBgMusic", new LuaInterface.LuaCSFunction(playBgMusic));
		L.RegFunction("stopBgMusic", new LuaInterface.LuaCSFunction(stopBgMusic));
		L.RegFunction("StartGame", new LuaInterface.LuaCSFunction(StartGame));
		L.RegFunction("StartLevel", new LuaInterface.LuaCSFunction(StartLevel));
		L.RegFunction("FinishLevel", new LuaInterface.LuaCSFunction(FinishLevel));
		L.RegFunction("FailLevel", new LuaInterface.LuaCSFunction(FailLevel));
		L.RegFunction("LoginChannel", new LuaInterface.LuaCSFunction(LoginChannel));
		L.RegFunction("GetDeviceName", new LuaInterface.LuaCSFunction(GetDeviceName));
		L.RegFunction("GetUniqueID", new LuaInterface.LuaCSFunction(GetUniqueID));
		L.RegFunction("MD5Encrypt", new LuaInterface.LuaCSFunction(MD5Encrypt));
		L.RegFunction("ReadFromPb", new LuaInterface.LuaCSFunction(ReadFromPb));
		// __eq is the Lua equality metamethod, so a == b between two wrapped objects runs
		// op_Equality below instead of comparing userdata identity. __tostring reuses ToLua's
		// shared implementation.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter and a setter for each field: reading tool.m_debug in Lua runs
		// get_m_debug, and assigning to it runs set_m_debug.
		L.RegVar("m_debug", new LuaInterface.LuaCSFunction(get_m_debug), new LuaInterface.LuaCSFunction(set_m_debug));
		L.RegVar("m_upgrade_car_tutorial", new LuaInterface.LuaCSFunction(get_m_upgrade_car_tutorial), new LuaInterface.LuaCSFunction(set_m_upgrade_car_tutorial));
		L.RegVar("m_upgrade_skill_tutorial", new LuaInterface.LuaCSFunction(get_m_upgrade_skill_tutorial), new LuaInterface.LuaCSFunction(set_m_upgrade_skill_tutorial));
		// m_show_time is static on LuaTool, so its accessor pair below works without a receiver
		// instance.
		L.RegVar("m_show_time", new LuaInterface.LuaCSFunction(get_m_show_time), new LuaInterface.LuaCSFunction(set_m_show_time));
		L.RegVar("m_change_shader", new LuaInterface.LuaCSFunction(get_m_change_shader), new LuaInterface.LuaCSFunction(set_m_change_shader));
		L.RegVar("m_init_value_change", new LuaInterface.LuaCSFunction(get_m_init_value_change), new LuaInterface.LuaCSFunction(set_m_init_value_change));
		L.RegVar("m_end_value_change", new LuaInterface.LuaCSFunction(get_m_end_value_change), new LuaInterface.LuaCSFunction(set_m_end_value_change));
		L.RegVar("m_greyMat", new LuaInterface.LuaCSFunction(get_m_greyMat), new LuaInterface.LuaCSFunction(set_m_greyMat));
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as a native callback, which ahead-of-time compiled
	/// platforms such as IL2CPP need in order to call it through a function pointer. Every callback
	/// in this class carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ChangeCarMat(System.IntPtr L)
	{
		try
		{
			// The count includes the receiver. A Lua call tool:ChangeCarMat(1, 2) arrives as three
			// stack slots: self at 1 and the two numbers at 2 and 3. Any other count raises a Lua
			// error before anything else is read.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			// CheckObject raises a type error unless slot 1 holds a LuaTool, so a call with the
			// wrong receiver fails before reaching game code.
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			// luaL_checknumber returns a double and the cast truncates toward zero, so 2.9 becomes
			// 2 and -1.5 becomes -1. A non-number argument raises a Lua error.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.ChangeCarMat(arg0, arg1);
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the caught C# exception into a Lua error, so a surrounding
			// pcall in the script receives it. Its return value goes straight back to Lua.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetCarIndex(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			// Slot 2 is converted by CheckString before being passed on as the single string
			// argument.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.SetCarIndex(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ToArray(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			// CheckLuaTable wraps the table at slot 2 as a LuaTable reference, which
			// LuaTool.ToArray turns into a C# object array.
			LuaInterface.LuaTable arg0 = LuaInterface.ToLua.CheckLuaTable(L, 2);
			object[] o = obj.ToArray(arg0);
			// The array is pushed back to Lua. The Push overload is picked by the static type
			// object[].
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsTvMode(System.IntPtr L)
	{
		try
		{
			// Only the receiver is expected, so tool:IsTvMode() called with any extra argument is
			// rejected by the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			bool o = obj.IsTvMode();
			// The C# bool becomes a Lua boolean, the one result this call returns.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetTaskCount(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			int o = obj.GetTaskCount();
			// The int result is pushed as a Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int EnterMainMenu(System.IntPtr L)
	{
		try
		{
			// EnterMainMenu takes only the receiver and returns nothing to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			obj.EnterMainMenu();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int TutorExitGame(System.IntPtr L)
	{
		try
		{
			// TutorExitGame has the same receiver-only shape as EnterMainMenu.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			obj.TutorExitGame();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterBagBtn(System.IntPtr L)
	{
		try
		{
			// Same shape as ChangeCarMat: the receiver plus two numbers, each truncated to int.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.RegisterBagBtn(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterBtn(System.IntPtr L)
	{
		try
		{
			// RegisterBtn takes no arguments beyond the receiver.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			obj.RegisterBtn();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetTurorialProcess(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			// The step value from Lua is truncated to int before it reaches LuaTool, so 4.5
			// arrives as 4.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetTurorialProcess(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetTutorialProcess(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			int o = obj.GetTutorialProcess();
			// The int from GetTutorialProcess is pushed as a Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadCursor(System.IntPtr L)
	{
		try
		{
			// LoadCursor is static on LuaTool, so there is no receiver and the expected count is
			// 0. Lua must call LuaTool.LoadCursor() with a dot, because a colon call adds a slot,
			// makes the count 1 and fails.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaTool.LoadCursor();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetButtonSelect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			// CheckUnityObject raises an error unless slot 2 holds a GameObject, so a Component or
			// other Unity object passed there is rejected rather than converted.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.SetButtonSelect(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetNavigation(System.IntPtr L)
	{
		try
		{
			// Six slots: the receiver and five GameObjects. They are read in stack order and
			// passed in the same order, so the argument order in the Lua call maps directly onto
			// SetNavigation's parameters.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 4, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject arg3 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 5, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject arg4 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 6, typeof(UnityEngine.GameObject));
			obj.SetNavigation(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetAbilities(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			// The number is truncated to int before SetAbilities sees it.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetAbilities(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetAblityIcon(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The string key goes to LuaTool.GetAblityIcon, and the Sprite it returns is pushed
			// back as a Unity object.
			UnityEngine.Sprite o = obj.GetAblityIcon(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetLevelIcon(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Same lookup-and-push shape as GetAblityIcon, with GetLevelIcon as the source of the
			// Sprite.
			UnityEngine.Sprite o = obj.GetLevelIcon(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PlayUIAudio(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			// The audio index is truncated to int, so a Lua value of 3.0 or 3.7 both play index 3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.PlayUIAudio(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int playBgMusic(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			// Same truncation as PlayUIAudio for the index handed to playBgMusic.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.playBgMusic(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int stopBgMusic(System.IntPtr L)
	{
		try
		{
			// stopBgMusic needs only the receiver.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			obj.stopBgMusic();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StartGame(System.IntPtr L)
	{
		try
		{
			// StartGame takes no arguments beyond the receiver.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			obj.StartGame();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StartLevel(System.IntPtr L)
	{
		try
		{
			// StartLevel, FinishLevel and FailLevel share this shape: the receiver plus one
			// string, with nothing returned.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.StartLevel(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int FinishLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.FinishLevel(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int FailLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.FailLevel(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoginChannel(System.IntPtr L)
	{
		try
		{
			// Two strings at slots 2 and 3 are passed on in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.LoginChannel(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetDeviceName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			string o = obj.GetDeviceName();
			// The device name string goes back to Lua as a Lua string.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetUniqueID(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			// Same shape as GetDeviceName, with GetUniqueID supplying the string.
			string o = obj.GetUniqueID();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int MD5Encrypt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The input string goes to LuaTool.MD5Encrypt, and the string it returns is pushed
			// back as the one result.
			string o = obj.MD5Encrypt(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ReadFromPb(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaTool obj = (LuaTool)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaTool));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			ByteBuffer o = obj.ReadFromPb(arg0);
			// PushObject hands Lua a userdata reference to the ByteBuffer rather than a copied Lua
			// value, so Lua reads from the same buffer object that LuaTool returned.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check. If either operand is not a UnityEngine.Object, the cast
			// throws InvalidCastException, which the catch below reports as a Lua error.
			UnityEngine.Object a1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object a2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This calls UnityEngine.Object's overloaded ==, not plain reference equality, so a
			// destroyed object compares equal to null.
			bool o = a1 == a2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_debug(System.IntPtr L)
	{
		// o is declared outside the try so that the catch can tell a nil receiver apart from other
		// failures.
		object o = null;

		try
		{
			// ToObject skips the type check that CheckObject performs. A nil receiver gives null
			// here, and the field read below then throws NullReferenceException.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			bool ret = obj.m_debug;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// When the receiver was nil, the message is replaced with Lua-style text naming the
			// field. Otherwise the exception's own message is kept, for example an
			// InvalidCastException message when slot 1 holds another type.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_debug on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_upgrade_car_tutorial(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			// The int field is pushed as a Lua integer. Nil-receiver handling matches get_m_debug.
			int ret = obj.m_upgrade_car_tutorial;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_car_tutorial on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_upgrade_skill_tutorial(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			// Same int getter shape as get_m_upgrade_car_tutorial.
			int ret = obj.m_upgrade_skill_tutorial;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_skill_tutorial on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_show_time(System.IntPtr L)
	{
		try
		{
			// m_show_time is static, so no receiver is read and no nil check is made. The float is
			// widened to a Lua number.
			LuaInterface.LuaDLL.lua_pushnumber(L, LuaTool.m_show_time);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_change_shader(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			UnityEngine.Shader ret = obj.m_change_shader;
			// Push sends the Shader to Lua as a Unity object reference.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_change_shader on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_init_value_change(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			float ret = obj.m_init_value_change;
			// The float is widened to a double for lua_pushnumber, so Lua can see extra digits.
			// For example, 0.1f reads back as about 0.100000001.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_init_value_change on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_end_value_change(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			float ret = obj.m_end_value_change;
			// Same float-to-number widening as get_m_init_value_change.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_end_value_change on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_greyMat(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			UnityEngine.Material ret = obj.m_greyMat;
			// The Material is pushed as a Unity object reference, so Lua code changing it affects
			// the same Material that LuaTool holds.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_greyMat on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_debug(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			// Slot 1 is the receiver and slot 2 is the assigned value. luaL_checkboolean requires
			// a Lua boolean there.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_debug = arg0;
			// Setters push nothing and return 0.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_debug on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_upgrade_car_tutorial(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			// The assigned number is truncated to int, so tool.m_upgrade_car_tutorial = 3.8 stores
			// 3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_upgrade_car_tutorial = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_car_tutorial on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_upgrade_skill_tutorial(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			// Same truncation as the car tutorial setter: 2.2 stores 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_upgrade_skill_tutorial = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_upgrade_skill_tutorial on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_show_time(System.IntPtr L)
	{
		try
		{
			// The value is read from slot 2 even though the field is static; slot 1, where the
			// receiver or class table sits, is never read.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LuaTool.m_show_time = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_change_shader(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			// CheckUnityObject requires a Shader at slot 2 and raises an error for any other type.
			UnityEngine.Shader arg0 = (UnityEngine.Shader)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Shader));
			obj.m_change_shader = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_change_shader on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_init_value_change(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			// The Lua number is narrowed from double to float, so precision beyond about seven
			// significant digits is lost. For example, 1.23456789 is stored as roughly 1.2345679.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_init_value_change = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_init_value_change on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_end_value_change(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			// Same double-to-float narrowing as set_m_init_value_change.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_end_value_change = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_end_value_change on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_greyMat(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaTool obj = (LuaTool)o;
			// CheckUnityObject requires a Material at slot 2. The field then holds a reference to
			// that same Material object.
			UnityEngine.Material arg0 = (UnityEngine.Material)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Material));
			obj.m_greyMat = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_greyMat on a nil value" : e.Message);
		}
	}
}
