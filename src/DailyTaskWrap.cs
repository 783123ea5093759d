/*
 * Exposes DailyTask to Lua through ToLua. Register declares the class, its three check methods, a
 * zero-argument constructor, a string conversion, and a getter/setter pair for each public field.
 * Each callback reads its arguments from the Lua stack, acts on the DailyTask found at stack index
 * 1, and returns how many values it pushed back. Any exception is turned into a Lua error by
 * toluaL_exception. For field accessors, a nil receiver gets an "attempt to index … on a nil
 * value" message; other failures keep the exception's own message.
 */
using System;
using LuaInterface;
using Pro.Datas;

public class DailyTaskWrap
{
    public static void Register(LuaState L)
    {
        // Registers DailyTask with object as its base type. Every RegFunction and RegVar call
        // below must sit between this call and EndClass.
        L.BeginClass(typeof(DailyTask), typeof(object));
        L.RegFunction("CheckTaskFinish", CheckTaskFinish);
        L.RegFunction("CheckDailyTaskFinish", CheckDailyTaskFinish);
        L.RegFunction("CheckDureTaskFinish", CheckDureTaskFinish);
        // Lua builds instances with DailyTask.New(), which is routed to _CreateDailyTask.
        L.RegFunction("New", _CreateDailyTask);
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each field name maps to a getter and a setter, so reading or assigning the field from
        // Lua runs these static callbacks.
        L.RegVar("m_taskName", get_m_taskName, set_m_taskName);
        L.RegVar("m_taskType", get_m_taskType, set_m_taskType);
        L.RegVar("m_taskTitle", get_m_taskTitle, set_m_taskTitle);
        L.RegVar("m_titleBg", get_m_titleBg, set_m_titleBg);
        L.RegVar("m_taskContent", get_m_taskContent, set_m_taskContent);
        L.RegVar("m_taskFlag", get_m_taskFlag, set_m_taskFlag);
        L.RegVar("m_hasFinish", get_m_hasFinish, set_m_hasFinish);
        L.RegVar("m_hasReceive", get_m_hasReceive, set_m_hasReceive);
        L.RegVar("m_condition", get_m_condition, set_m_condition);
        L.RegVar("m_oneTime", get_m_oneTime, set_m_oneTime);
        L.RegVar("m_process", get_m_process, set_m_process);
        L.RegVar("m_price", get_m_price, set_m_price);
        L.EndClass();
    }

    /// <summary>
    /// Lets the static method be passed to native Lua code as a callback under ahead-of-time
    /// compilation; every callback in this class carries it.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateDailyTask(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Only a call with no arguments is accepted. New(5) sees a count of 1 and raises the
            // "invalid arguments" error instead.
            if (count == 0)
            {
                DailyTask obj = new DailyTask();
                ToLua.PushObject(L, obj);
                // The return value of 1 tells Lua that one value, the new object, was pushed.
                return 1;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DailyTask.New");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CheckTaskFinish(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            // Argument 1 is the receiver, as with obj:CheckTaskFinish(...). A missing or wrongly
            // typed receiver raises a Lua error.
            DailyTask obj = (DailyTask)ToLua.CheckObject(L, 1, typeof(DailyTask));
            // Lua numbers are cast to int, which drops any fraction: 2.9 becomes 2.
            int taskId = (int)LuaDLL.luaL_checknumber(L, 2);
            int triggerId = (int)LuaDLL.luaL_checknumber(L, 3);
            // Every argument from position 4 on goes into the float array. obj:CheckTaskFinish(10,
            // 3, 5) has count 4, so the array is [5]. With no extra arguments the array is empty,
            // and DailyTask then throws when it reads element 0.
            float[] parammarray = ToLua.CheckParamsNumber<float>(L, 4, count - 3);
            obj.CheckTaskFinish(taskId, triggerId, parammarray);
            // Returns 0 because the method has no result to push.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CheckDailyTaskFinish(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            DailyTask obj = (DailyTask)ToLua.CheckObject(L, 1, typeof(DailyTask));
            int triggerId = (int)LuaDLL.luaL_checknumber(L, 2);
            // Here the extra arguments start at position 3, so count - 2 of them are gathered.
            // obj:CheckDailyTaskFinish(8, 2) gives [2].
            float[] parammarray = ToLua.CheckParamsNumber<float>(L, 3, count - 2);
            obj.CheckDailyTaskFinish(triggerId, parammarray);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CheckDureTaskFinish(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            DailyTask obj = (DailyTask)ToLua.CheckObject(L, 1, typeof(DailyTask));
            int taskId = (int)LuaDLL.luaL_checknumber(L, 2);
            // Same layout as CheckDailyTaskFinish: the task id, then any number of threshold
            // values.
            float[] parammarray = ToLua.CheckParamsNumber<float>(L, 3, count - 2);
            obj.CheckDureTaskFinish(taskId, parammarray);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_taskName(IntPtr L)
    {
        // Declared outside the try block so that the catch can tell a nil receiver apart from any
        // other failure.
        object o = null;

        try
        {
            // ToObject does no type check here. A nil receiver leaves o null, so the field read
            // below throws and the catch reports the nil-index message.
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            string ret = obj.m_taskName;
            // Pushes the string as a Lua string; one result is returned.
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskName on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_taskType(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            TaskType ret = obj.m_taskType;
            // Boxing to Enum selects ToLua's enum overload, so Lua receives a TaskType enum value
            // rather than a plain number.
            ToLua.Push(L, (Enum)ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskType on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_taskTitle(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            string ret = obj.m_taskTitle;
            // Same pattern as the other string getters: read the field and push it as a Lua
            // string.
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskTitle on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_titleBg(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            TaskTitleBG ret = obj.m_titleBg;
            // Pushed as an enum through the same Enum overload as m_taskType.
            ToLua.Push(L, (Enum)ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_titleBg on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_taskContent(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            string ret = obj.m_taskContent;
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskContent on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_taskFlag(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            int ret = obj.m_taskFlag;
            // The int is pushed as a Lua integer.
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskFlag on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_hasFinish(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            bool ret = obj.m_hasFinish;
            // Pushed as a Lua boolean. The other boolean fields, m_hasReceive and m_oneTime,
            // follow the same pattern.
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_hasFinish on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_hasReceive(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            bool ret = obj.m_hasReceive;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_hasReceive on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_condition(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            float ret = obj.m_condition;
            // The float is widened to a Lua number, so reading it loses no precision.
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_condition on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_oneTime(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            bool ret = obj.m_oneTime;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_oneTime on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_process(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            float ret = obj.m_process;
            // Pushed as a number like m_condition; its value is whatever was last assigned from C#
            // or Lua.
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_process on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_price(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            SignAward[] ret = obj.m_price;
            // The cast to Array selects ToLua's array overload, so Lua gets the SignAward array
            // itself and not its elements one by one.
            ToLua.Push(L, (Array)ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_price on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_taskName(IntPtr L)
    {
        object o = null;

        try
        {
            // Setters take the receiver at index 1 and the new value at index 2, as Lua does for
            // obj.field = value.
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            // CheckString raises a Lua error when argument 2 cannot be used as a string, and the
            // field keeps its old value.
            string value = ToLua.CheckString(L, 2);
            obj.m_taskName = value;
            // Returns 0 because an assignment pushes nothing.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskName on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_taskType(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            // The value must be a TaskType enum object. A plain Lua number fails the check and
            // raises an error.
            TaskType value = (TaskType)ToLua.CheckObject(L, 2, typeof(TaskType));
            obj.m_taskType = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskType on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_taskTitle(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            string value = ToLua.CheckString(L, 2);
            obj.m_taskTitle = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskTitle on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_titleBg(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            // As with m_taskType, only a TaskTitleBG enum value passes CheckObject.
            TaskTitleBG value = (TaskTitleBG)ToLua.CheckObject(L, 2, typeof(TaskTitleBG));
            obj.m_titleBg = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_titleBg on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_taskContent(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            string value = ToLua.CheckString(L, 2);
            obj.m_taskContent = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskContent on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_taskFlag(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            // The number is cast to int, so 3.7 is stored as 3.
            int value = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.m_taskFlag = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_taskFlag on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_hasFinish(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            // luaL_checkboolean requires a boolean at argument 2; m_hasReceive and m_oneTime use
            // the same check.
            bool value = LuaDLL.luaL_checkboolean(L, 2);
            obj.m_hasFinish = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_hasFinish on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_hasReceive(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            bool value = LuaDLL.luaL_checkboolean(L, 2);
            obj.m_hasReceive = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_hasReceive on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_condition(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            // Lua's double is narrowed to float, so large or very precise values are rounded.
            // Assigning 0 here resets the progress that the check methods compare against
            // parammarray[0].
            float value = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.m_condition = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_condition on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_oneTime(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            bool value = LuaDLL.luaL_checkboolean(L, 2);
            obj.m_oneTime = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_oneTime on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_process(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            // Same narrowing as m_condition; nothing in DailyTask's check methods reads this
            // field.
            float value = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.m_process = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_process on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_price(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DailyTask obj = (DailyTask)o;
            // Replaces the whole array reference with the converted Lua array, so its length is
            // whatever Lua passes and no longer the two slots set by the field initializer.
            SignAward[] value = ToLua.CheckObjectArray<SignAward>(L, 2);
            obj.m_price = value;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_price on a nil value" : e.Message);
        }
    }
}
