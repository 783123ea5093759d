// Stand-in for LuaInterface.EventObject, EventOp, LuaMisc and LuaDelegate (tolua): C# events and delegates from Lua.
using System;
using System.Reflection;

namespace LuaInterface
{
    public enum EventOp { None, Add, Sub }

    /// <summary>What an event getter gives Lua; `obj.ev = obj.ev + f` (or - f) hands it back with op and func set.</summary>
    public class EventObject
    {
        public EventOp op = EventOp.None;
        public LuaFunction func;
        public string name;

        public EventObject(string name) { this.name = name; }
        public override string ToString() { return "event " + name; }
    }

    public static class LuaMisc
    {
        /// <summary>The delegate behind a field-like event (its compiler-made field has the event's name).</summary>
        public static Delegate GetEventHandler(object obj, Type t, string eventName)
        {
            FieldInfo f = t.GetField(eventName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return f == null ? null : (Delegate)f.GetValue(obj);
        }
    }

    /// <summary>Target of every delegate DelegateFactory makes: the Lua function (and self table) it calls.</summary>
    public class LuaDelegate
    {
        public LuaFunction func;
        public LuaTable self;

        protected object Call(Type ret, params object[] args)
        {
            return func.Invoke(ret, self, args);
        }
    }
}
