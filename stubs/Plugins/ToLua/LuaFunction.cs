// Stand-in for LuaInterface.LuaBaseRef, LuaFunction and LuaTable (tolua): C# handles on Lua values.
using System;
using System.Collections.Generic;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    /// <summary>A registry reference to a Lua value; two handles on the same Lua value are ==.</summary>
    public abstract class LuaBaseRef : IDisposable
    {
        protected LuaState luaState;
        int reference;
        readonly IntPtr ptr;

        internal LuaBaseRef(int reference, LuaState state, IntPtr ptr)
        {
            this.reference = reference;
            luaState = state;
            this.ptr = ptr;
        }

        protected IntPtr L { get { return luaState.L; } }
        protected KLua S { get { return luaState.lua; } }

        internal void PushRef(IntPtr L)
        {
            if (reference <= 0 || !luaState.IsAlive) throw new LuaException(GetType().Name + " has been disposed");
            LuaDLL.S(L).RawGetInteger(LuaDLL.LUA_REGISTRYINDEX, reference);
        }

        public virtual void Dispose()
        {
            // There is no count here, so one Dispose frees the slot, while tolua's LuaBaseRef
            // waits until every AddRef is matched.
            if (reference > 0 && luaState.IsAlive) luaState.Unref(reference);
            reference = 0;
        }

        public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.ptr == b.ptr && a.luaState == b.luaState;
        }

        public static bool operator !=(LuaBaseRef a, LuaBaseRef b) { return !(a == b); }
        public override bool Equals(object o) { return this == o as LuaBaseRef; }
        public override int GetHashCode() { return ptr.GetHashCode(); }
    }

    public class LuaFunction : LuaBaseRef
    {
        readonly Stack<int> tops = new Stack<int>();   // stack top before each BeginPCall (nested calls)

        internal LuaFunction(int reference, LuaState state, IntPtr ptr) : base(reference, state, ptr) { }

        public void BeginPCall()
        {
            int top = S.GetTop();
            luaState.PushTraceback();
            PushRef(L);
            tops.Push(top);
        }

        public void Push(int n) { LuaDLL.lua_pushinteger(L, n); }
        public void Push(float n) { LuaDLL.lua_pushnumber(L, n); }
        public void Push(double n) { LuaDLL.lua_pushnumber(L, n); }
        public void Push(bool b) { LuaDLL.lua_pushboolean(L, b); }
        public void Push(string s) { LuaDLL.lua_pushstring(L, s); }
        public void Push(object o) { ToLua.Push(L, o); }
        public void Push(UnityEngine.Object o) { ToLua.Push(L, o); }
        public void Push(Array a) { ToLua.Push(L, a); }

        public void PushArgs(object[] args)
        {
            if (args == null) return;
            foreach (object o in args) ToLua.Push(L, o);
        }

        /// <summary>Calls with the pushed arguments; results stay on the stack until EndPCall. A Lua error throws LuaException.</summary>
        public void PCall()
        {
            int top = tops.Peek();
            if (S.PCall(S.GetTop() - top - 2, -1, top + 1) != KeraLua.LuaStatus.OK)
            {
                string msg = LuaDLL.lua_tostring(L, -1) ?? "error object is not a string";
                S.SetTop(top);
                tops.Pop();
                throw new LuaException(msg);
            }
        }

        public void EndPCall()
        {
            if (tops.Count > 0) S.SetTop(tops.Pop());
        }

        public void Call(params object[] args)
        {
            Invoke(null, null, args);
        }

        public R Invoke<T1, R>(T1 arg1)
        {
            return (R)Invoke(typeof(R), null, new object[] { arg1 });
        }

        /// <summary>Calls with self (if any) and args; the first result read as type ret (default when missing).</summary>
        internal object Invoke(Type ret, object self, object[] args)
        {
            BeginPCall();
            int first = tops.Peek() + 2;
            try
            {
                if (self != null) ToLua.Push(L, self);
                PushArgs(args);
                PCall();
                if (ret == null || ret == typeof(void)) return null;
                if (S.GetTop() < first || S.IsNil(first)) return ret.IsValueType ? Activator.CreateInstance(ret) : null;
                return ToLua.CheckValue(L, first, ret);
            }
            finally
            {
                if (tops.Count > 0 && tops.Peek() == first - 2) EndPCall();
            }
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(int reference, LuaState state, IntPtr ptr) : base(reference, state, ptr) { }

        public object this[string key]
        {
            get { PushRef(L); LuaDLL.lua_pushstring(L, key); S.RawGet(-2); return PopValue(); }
            set { PushRef(L); LuaDLL.lua_pushstring(L, key); ToLua.Push(L, value); S.RawSet(-3); S.Pop(1); }
        }

        public object this[int key]
        {
            get { PushRef(L); S.RawGetInteger(-1, key); return PopValue(); }
            set { PushRef(L); ToLua.Push(L, value); S.RawSetInteger(-2, key); S.Pop(1); }
        }

        public int Length
        {
            get { PushRef(L); int n = (int)S.RawLen(-1); S.Pop(1); return n; }
        }

        public object[] ToArray()
        {
            int n = Length;
            object[] a = new object[n];
            for (int i = 0; i < n; i++) a[i] = this[i + 1];
            return a;
        }

        public LuaFunction GetLuaFunction(string name)
        {
            return this[name] as LuaFunction;
        }

        object PopValue()
        {
            object o = ToLua.ToVarObject(L, -1);
            S.Pop(2);
            return o;
        }
    }
}
