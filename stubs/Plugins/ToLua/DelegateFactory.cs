// Stand-in for DelegateFactory (tolua): real delegates of any type that call a Lua function.
using System;
using System.Reflection;
using LuaInterface;

/// <summary>
/// CreateDelegate(type, func[, self]) builds a delegate of `type` whose Target is a LuaDelegate: it
/// calls func (with self first when given) with the delegate's arguments and reads the first result
/// as the return type. Signatures of up to 4 parameters without ref/out are supported.
/// </summary>
public static class DelegateFactory
{
    static readonly Type[] actions = { typeof(LuaAction), typeof(LuaAction<>), typeof(LuaAction<,>), typeof(LuaAction<,,>), typeof(LuaAction<,,,>) };
    static readonly Type[] funcs = { typeof(LuaFunc<>), typeof(LuaFunc<,>), typeof(LuaFunc<,,>), typeof(LuaFunc<,,,>), typeof(LuaFunc<,,,,>) };

    public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self = null)
    {
        if (func == null) return null;
        MethodInfo invoke = t.GetMethod("Invoke");
        ParameterInfo[] ps = invoke.GetParameters();
        bool isVoid = invoke.ReturnType == typeof(void);
        if (ps.Length >= actions.Length || Array.Exists(ps, p => p.ParameterType.IsByRef))
            throw new NotSupportedException("DelegateFactory cannot adapt " + t.FullName);
        Type[] args = new Type[ps.Length + (isVoid ? 0 : 1)];
        for (int i = 0; i < ps.Length; i++) args[i] = ps[i].ParameterType;
        if (!isVoid) args[ps.Length] = invoke.ReturnType;
        Type adapter = isVoid ? actions[ps.Length] : funcs[ps.Length];
        if (args.Length > 0) adapter = adapter.MakeGenericType(args);
        LuaDelegate target = (LuaDelegate)Activator.CreateInstance(adapter);
        target.func = func;
        target.self = self;
        return Delegate.CreateDelegate(t, target, adapter.GetMethod("Invoke"));
    }

    sealed class LuaAction : LuaDelegate { public void Invoke() { Call(null); } }
    sealed class LuaAction<A> : LuaDelegate { public void Invoke(A a) { Call(null, a); } }
    sealed class LuaAction<A, B> : LuaDelegate { public void Invoke(A a, B b) { Call(null, a, b); } }
    sealed class LuaAction<A, B, C> : LuaDelegate { public void Invoke(A a, B b, C c) { Call(null, a, b, c); } }
    sealed class LuaAction<A, B, C, D> : LuaDelegate { public void Invoke(A a, B b, C c, D d) { Call(null, a, b, c, d); } }
    sealed class LuaFunc<R> : LuaDelegate { public R Invoke() { return (R)Call(typeof(R)); } }
    sealed class LuaFunc<A, R> : LuaDelegate { public R Invoke(A a) { return (R)Call(typeof(R), a); } }
    sealed class LuaFunc<A, B, R> : LuaDelegate { public R Invoke(A a, B b) { return (R)Call(typeof(R), a, b); } }
    sealed class LuaFunc<A, B, C, R> : LuaDelegate { public R Invoke(A a, B b, C c) { return (R)Call(typeof(R), a, b, c); } }
    sealed class LuaFunc<A, B, C, D, R> : LuaDelegate { public R Invoke(A a, B b, C c, D d) { return (R)Call(typeof(R), a, b, c, d); } }
}
