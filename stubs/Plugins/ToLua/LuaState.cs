// Stand-in for LuaInterface.LuaState and ObjectTranslator (tolua): a real Lua 5.4 state from KeraLua.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using KLua = KeraLua.Lua;
using KFunc = KeraLua.LuaFunction;
using KType = KeraLua.LuaType;

namespace LuaInterface
{
    /// <summary>
    /// The C# objects Lua holds. A C# object is a full userdata of 8 bytes (a mark and an index into
    /// this table) whose metatable is the class table registered for its type or nearest base type.
    /// Reference types keep one userdata per object while it lives (a weak registry table maps index
    /// to userdata); value types (enums...) are shared by value.
    /// </summary>
    public class ObjectTranslator
    {
        readonly List<object> objects = new List<object> { null };
        readonly List<int> counts = new List<int> { 0 };
        readonly Stack<int> free = new Stack<int>();
        readonly Dictionary<object, int> byRef = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<object, int> byValue = new Dictionary<object, int>();

        Dictionary<object, int> Map(object o) { return o.GetType().IsValueType ? byValue : byRef; }

        internal int Find(object o)
        {
            int i;
            return Map(o).TryGetValue(o, out i) ? i : 0;
        }

        internal int Add(object o)
        {
            int i;
            if (free.Count > 0) { i = free.Pop(); objects[i] = o; counts[i] = 0; }
            else { i = objects.Count; objects.Add(o); counts.Add(0); }
            Map(o)[o] = i;
            return i;
        }

        internal object Get(int i) { return i > 0 && i < objects.Count ? objects[i] : null; }
        internal void AddRef(int i) { counts[i]++; }

        /// <summary>A userdata of index i was collected.</summary>
        internal void Release(int i)
        {
            if (i <= 0 || i >= objects.Count || --counts[i] > 0) return;
            object o = objects[i];
            int j;
            if (o != null && Map(o).TryGetValue(o, out j) && j == i) Map(o).Remove(o);
            objects[i] = null;
            free.Push(i);
        }

        /// <summary>Forgets destroyed Unity objects: Lua values still pointing at them read as nil from now on.</summary>
        public void ClearData()
        {
            for (int i = 1; i < objects.Count; i++)
            {
                UnityEngine.Object u = objects[i] as UnityEngine.Object;
                if (!ReferenceEquals(u, null) && u == null)
                {
                    byRef.Remove(u);
                    objects[i] = null;
                }
            }
        }
    }

    public class LuaState : IDisposable
    {
        const int REG = LuaDLL.LUA_REGISTRYINDEX;
        internal const int UdMark = 0x7E4A0D;
        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();

        // Class tables live in the Lua table `classes` (by type full name, so a base registered later
        // is found when looked up) and in the registry (by Type, for metatables).
        const string Boot = @"
local M, classes = ...
local rawget, rawset, error, select, tostring, setmetatable = rawget, rawset, error, select, tostring, setmetatable
local function chk(...)
  if ... == M then error((select(2, ...)), 2) end
  return ...
end
local function wrap(f) return function(...) return chk(f(...)) end end
local function find(c, k)
  while c do
    local v = rawget(c, k)
    if v ~= nil then return v end
    local g = rawget(c, '.get')[k]
    if g then return nil, g end
    local b = rawget(c, '.base'); c = b and classes[b]
  end
end
local function setter(c, k, name)
  while c do
    local s = rawget(c, '.set')[k]
    if s then return s end
    if rawget(c, '.get')[k] then error(('field or property %s of %s is read-only'):format(tostring(k), name), 3) end
    local b = rawget(c, '.base'); c = b and classes[b]
  end
end
local function newclass(name, base)
  local cls = {['.get'] = {}, ['.set'] = {}, ['.base'] = base}
  local function index(o, k)
    local v, g = find(cls, k)
    if g then return g(o) end
    return v
  end
  cls.__index = index
  cls.__newindex = function(o, k, v)
    local s = setter(cls, k, name)
    if not s then error(('field or property %s does not exist in %s'):format(tostring(k), name), 2) end
    return s(o, v)
  end
  return setmetatable(cls, {__index = index, __tostring = function() return name end,
    __newindex = function(t, k, v) local s = setter(cls, k, name) if s then return s(t, v) end rawset(t, k, v) end})
end
local function traceback(e) return debug.traceback(tostring(e), 2) end
return wrap, newclass, traceback";

        internal KLua lua;
        public IntPtr L;
        public ObjectTranslator translator = new ObjectTranslator();
        readonly List<KFunc> keep = new List<KFunc>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> mtCache = new Dictionary<Type, int>();
        readonly List<LuaBaseRef> delayed = new List<LuaBaseRef>();
        int wrapRef, newClassRef, tracebackRef, classesRef, uboxRef, objMtRef, arrayMtRef, arrayToTableRef;
        KFunc gcFunc;
        int depth;          // module tables pushed by BeginModule; a class/lib table sits above them

        public LuaState()
        {
            lua = new KLua(true);
            L = lua.Handle;
            states[L] = this;
            gcFunc = Collected;
            lua.NewTable(); classesRef = lua.Ref(KeraLua.LuaRegistry.Index);
            lua.NewTable(); lua.NewTable(); LuaDLL.lua_pushstring(L, "v"); lua.SetField(-2, "__mode"); lua.SetMetaTable(-2);
            uboxRef = lua.Ref(KeraLua.LuaRegistry.Index);
            if (lua.LoadBuffer(Encoding.UTF8.GetBytes(Boot), "=tolua") != KeraLua.LuaStatus.OK) throw new LuaException(lua.ToString(-1));
            lua.PushLightUserData(LuaDLL.ErrorMark);
            lua.RawGetInteger(REG, classesRef);
            lua.Call(2, 3);
            tracebackRef = lua.Ref(KeraLua.LuaRegistry.Index);
            newClassRef = lua.Ref(KeraLua.LuaRegistry.Index);
            wrapRef = lua.Ref(KeraLua.LuaRegistry.Index);

            objMtRef = NewMetatable(false);
            arrayMtRef = NewMetatable(true);
            PushWrapped(ArrayToTable); arrayToTableRef = lua.Ref(KeraLua.LuaRegistry.Index);

            NewClass(typeof(EventObject), null, "EventObject");
            RegFunction("__add", EventAdd);
            RegFunction("__sub", EventSub);
            EndClass();
        }

        internal bool IsAlive { get { return lua != null; } }

        /// <summary>The state that owns L (the main thread or one of its coroutines).</summary>
        public static LuaState Get(IntPtr L)
        {
            LuaState st;
            if (states.TryGetValue(L, out st)) return st;
            KLua main = KLua.FromIntPtr(L).MainThread;
            return main != null && states.TryGetValue(main.Handle, out st) ? st : null;
        }

        // ---------- registration (LuaBinder and the wraps) ----------

        public void BeginModule(string name)
        {
            if (name == null) lua.RawGetInteger(REG, 2);   // LUA_RIDX_GLOBALS
            else PushSubTable(name);
            depth++;
        }

        public void EndModule()
        {
            lua.Pop(1);
            depth--;
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            NewClass(t, baseType, name ?? t.Name);
            PlaceInModule(name ?? t.Name);
        }

        public void EndClass()
        {
            lua.Pop(1);
            mtCache.Clear();
        }

        public void BeginEnum(Type t) { BeginClass(t, null); }
        public void EndEnum() { EndClass(); }

        public void BeginStaticLibs(string name) { PushSubTable(name); }

        public void EndStaticLibs() { EndClass(); }

        public void RegFunction(string name, LuaCSFunction func)
        {
            LuaDLL.lua_pushstring(L, name);
            PushWrapped(func);
            lua.RawSet(-3);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            if (get != null) RegAccessor(".get", name, get);
            if (set != null) RegAccessor(".set", name, set);
        }

        void RegAccessor(string table, string name, LuaCSFunction f)
        {
            LuaDLL.lua_pushstring(L, table);
            lua.RawGet(-2);
            LuaDLL.lua_pushstring(L, name);
            PushWrapped(f);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        void NewClass(Type t, Type baseType, string name)
        {
            lua.RawGetInteger(REG, newClassRef);
            LuaDLL.lua_pushstring(L, t.FullName);
            LuaDLL.lua_pushstring(L, baseType == null ? null : baseType.FullName);
            lua.Call(2, 1);
            lua.RawGetInteger(REG, classesRef);
            LuaDLL.lua_pushstring(L, t.FullName);
            lua.PushCopy(-3);
            lua.RawSet(-3);
            lua.Pop(1);
            int old;
            if (classRefs.TryGetValue(t, out old)) lua.Unref(KeraLua.LuaRegistry.Index, old);
            lua.PushCopy(-1);
            classRefs[t] = lua.Ref(KeraLua.LuaRegistry.Index);
            LuaDLL.lua_pushstring(L, "__gc"); lua.PushCFunction(gcFunc); lua.RawSet(-3);
            LuaDLL.lua_pushstring(L, "__tostring"); PushWrapped(ToLua.op_ToString); lua.RawSet(-3);
        }

        void PlaceInModule(string name)
        {
            if (depth == 0) lua.RawGetInteger(REG, 2); else lua.PushCopy(-2);
            LuaDLL.lua_pushstring(L, name);
            lua.PushCopy(-3);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        /// <summary>Pushes current module (or _G)[name], creating the table if missing.</summary>
        void PushSubTable(string name)
        {
            if (depth == 0) lua.RawGetInteger(REG, 2); else lua.PushCopy(-1);
            LuaDLL.lua_pushstring(L, name);
            if (lua.RawGet(-2) != KType.Table)
            {
                lua.Pop(1);
                lua.NewTable();
                LuaDLL.lua_pushstring(L, name);
                lua.PushCopy(-2);
                lua.RawSet(-4);
            }
            lua.Remove(-2);
        }

        int NewMetatable(bool array)
        {
            lua.NewTable();
            lua.PushCFunction(gcFunc); lua.SetField(-2, "__gc");
            LuaDLL.lua_pushstring(L, "__tostring"); PushWrapped(ToLua.op_ToString); lua.RawSet(-3);
            if (array)
            {
                LuaDLL.lua_pushstring(L, "__index"); PushWrapped(ArrayIndex); lua.RawSet(-3);
                LuaDLL.lua_pushstring(L, "__newindex"); PushWrapped(ArrayNewIndex); lua.RawSet(-3);
                LuaDLL.lua_pushstring(L, "__len"); PushWrapped(ArrayLength); lua.RawSet(-3);
            }
            return lua.Ref(KeraLua.LuaRegistry.Index);
        }

        /// <summary>Pushes f as a Lua function that raises a Lua error when f reports one.</summary>
        void PushWrapped(LuaCSFunction f)
        {
            KFunc k = new Trampoline(f).Call;
            keep.Add(k);
            lua.RawGetInteger(REG, wrapRef);
            lua.PushCFunction(k);
            lua.Call(1, 1);
        }

        sealed class Trampoline
        {
            readonly LuaCSFunction f;
            public Trampoline(LuaCSFunction f) { this.f = f; }
            public int Call(IntPtr L)
            {
                try { return f(L); }
                catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
            }
        }

        // ---------- C# objects as userdata ----------

        internal void PushUserdata(IntPtr L, object o)
        {
            KLua s = LuaDLL.S(L);
            int idx = translator.Find(o);
            if (idx > 0)
            {
                s.RawGetInteger(REG, uboxRef);
                if (s.RawGetInteger(-1, idx) == KType.UserData) { s.Remove(-2); return; }
                s.Pop(2);
            }
            else idx = translator.Add(o);
            translator.AddRef(idx);
            IntPtr p = s.NewUserData(8);
            Marshal.WriteInt32(p, UdMark);
            Marshal.WriteInt32(p, 4, idx);
            int mt;
            if (!mtCache.TryGetValue(o.GetType(), out mt)) mtCache[o.GetType()] = mt = ResolveMetatable(o.GetType());
            s.RawGetInteger(REG, mt);
            s.SetMetaTable(-2);
            s.RawGetInteger(REG, uboxRef);
            s.PushCopy(-2);
            s.RawSetInteger(-2, idx);
            s.Pop(1);
        }

        int ResolveMetatable(Type t)
        {
            int r;
            for (Type c = t; c != null; c = c.BaseType)
                if (classRefs.TryGetValue(c, out r)) return r;
            return t.IsArray ? arrayMtRef : objMtRef;
        }

        static int Collected(IntPtr L)
        {
            LuaState st = Get(L);
            int idx = ToLua.UserdataIndex(L, 1);
            if (st != null && idx > 0) st.translator.Release(idx);
            return 0;
        }

        static int ArrayIndex(IntPtr L)
        {
            Array a = (Array)ToLua.ToObject(L, 1);
            if (LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
            {
                int i = (int)LuaDLL.lua_tonumber(L, 2);
                if (i < 0 || i >= a.Length) throw new LuaException("array index out of bounds: " + i + "/" + a.Length);
                ToLua.Push(L, a.GetValue(i));
            }
            else
            {
                string k = LuaDLL.lua_tostring(L, 2);
                if (k == "Length") LuaDLL.lua_pushinteger(L, a.Length);
                else if (k == "ToTable") LuaDLL.S(L).RawGetInteger(REG, Get(L).arrayToTableRef);
                else LuaDLL.lua_pushnil(L);
            }
            return 1;
        }

        static int ArrayNewIndex(IntPtr L)
        {
            Array a = (Array)ToLua.ToObject(L, 1);
            int i = (int)LuaDLL.luaL_checknumber(L, 2);
            if (i < 0 || i >= a.Length) throw new LuaException("array index out of bounds: " + i + "/" + a.Length);
            a.SetValue(ToLua.CheckValue(L, 3, a.GetType().GetElementType()), i);
            return 0;
        }

        static int ArrayLength(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, ((Array)ToLua.ToObject(L, 1)).Length);
            return 1;
        }

        /// <summary>arr:ToTable() gives a 1-based Lua table of the elements.</summary>
        static int ArrayToTable(IntPtr L)
        {
            Array a = (Array)ToLua.CheckValue(L, 1, typeof(Array));
            KLua s = LuaDLL.S(L);
            s.CreateTable(a.Length, 0);
            for (int i = 0; i < a.Length; i++) { ToLua.Push(L, a.GetValue(i)); s.RawSetInteger(-2, i + 1); }
            return 1;
        }

        static int EventAdd(IntPtr L) { return EventOperand(L, EventOp.Add); }
        static int EventSub(IntPtr L) { return EventOperand(L, EventOp.Sub); }

        /// <summary>`obj.ev + f` / `obj.ev - f`: the EventObject the getter made now carries op and f.</summary>
        static int EventOperand(IntPtr L, EventOp op)
        {
            EventObject ev = (EventObject)ToLua.CheckValue(L, 1, typeof(EventObject));
            ev.op = op;
            ev.func = ToLua.CheckLuaFunction(L, 2);
            ToLua.Push(L, ev);
            return 1;
        }

        // ---------- references, calls, globals ----------

        internal int Ref(IntPtr L, int pos)
        {
            KLua s = LuaDLL.S(L);
            s.PushCopy(pos);
            return s.Ref(KeraLua.LuaRegistry.Index);
        }

        internal void Unref(int r) { lua.Unref(KeraLua.LuaRegistry.Index, r); }
        internal void PushTraceback() { lua.RawGetInteger(REG, tracebackRef); }

        /// <summary>Pushes the value at a dotted global path (raw lookups), or nil.</summary>
        void PushPath(string path)
        {
            lua.RawGetInteger(REG, 2);
            foreach (string part in path.Split('.'))
            {
                if (lua.Type(-1) != KType.Table) { lua.Pop(1); lua.PushNil(); return; }
                LuaDLL.lua_pushstring(L, part);
                lua.RawGet(-2);
                lua.Remove(-2);
            }
        }

        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            PushPath(name);
            LuaFunction f = ToLua.ToLuaFunction(L, -1);
            lua.Pop(1);
            if (f == null && beLogMiss) UnityEngine.Debug.LogWarning("Lua function " + name + " not exists");
            return f;
        }

        /// <summary>A global (dotted path allowed): read as ToLua.ToVarObject, written with ToLua.Push.</summary>
        public object this[string path]
        {
            get
            {
                PushPath(path);
                object o = ToLua.ToVarObject(L, -1);
                lua.Pop(1);
                return o;
            }
            set
            {
                int dot = path.LastIndexOf('.');
                if (dot < 0) lua.RawGetInteger(REG, 2); else PushPath(path.Substring(0, dot));
                if (lua.Type(-1) != KType.Table) { lua.Pop(1); throw new LuaException("no table for " + path); }
                LuaDLL.lua_pushstring(L, path.Substring(dot + 1));
                ToLua.Push(L, value);
                lua.RawSet(-3);
                lua.Pop(1);
            }
        }

        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            int top = lua.GetTop();
            PushTraceback();
            if (lua.LoadBuffer(Encoding.UTF8.GetBytes(chunk), chunkName) != KeraLua.LuaStatus.OK ||
                lua.PCall(0, 0, top + 1) != KeraLua.LuaStatus.OK)
            {
                string msg = LuaDLL.lua_tostring(L, -1) ?? "error object is not a string";
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            lua.SetTop(top);
        }

        public void DoFile(string fileName)
        {
            // fileName is read as a plain path with File.ReadAllText and run under the chunk name
            // "@" plus its file name. tolua's DoFile instead resolves the name through
            // LuaFileUtils and its Lua search paths.
            DoString(File.ReadAllText(fileName), "@" + Path.GetFileName(fileName));
        }

        /// <summary>Releases the reference at the next Collect (used while its function may still run).</summary>
        public void DelayDispose(LuaBaseRef r)
        {
            if (r != null) delayed.Add(r);
        }

        /// <summary>
        /// Here Collect only disposes the references queued by DelayDispose. In tolua, Collect also
        /// has the ObjectTranslator free the objects whose userdata Lua has collected. This code
        /// frees those at once in Collected, the __gc handler.
        /// </summary>
        public void Collect()
        {
            foreach (LuaBaseRef r in delayed.ToArray()) r.Dispose();
            delayed.Clear();
        }

        public void Dispose()
        {
            if (lua == null) return;
            delayed.Clear();
            lua.Close();
            states.Remove(L);
            lua = null;
            translator = new ObjectTranslator();
        }
    }
}
