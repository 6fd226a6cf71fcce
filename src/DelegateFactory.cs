/*
 * Builds typed delegates that forward their calls into Lua functions, choosing the factory by
 * delegate type from a table that Register fills. CreateDelegate finds the factory for a type and
 * applies it to a LuaFunction. When invoked, each wrapper opens a protected call, pushes its
 * single argument, calls, and closes the call at the saved stack top. Register must run before
 * CreateDelegate, and running it twice throws because Add rejects duplicate keys.
 */
using System;
using System.Collections.Generic;
using LuaInterface;


public static class DelegateFactory
{
    delegate Delegate DelegateValue(LuaFunction func);
    static Dictionary<Type, DelegateValue> dict = new Dictionary<Type, DelegateValue>();

    [NoToLua]
    public static void Register(IntPtr L)
    {
        dict.Add(typeof(System.Action<UnityEngine.GameObject>), new DelegateValue(Action_GameObject));
        dict.Add(typeof(Character.OnEvent), new DelegateValue(Character_OnEvent));
        dict.Add(typeof(GameManager.LuaExecute), new DelegateValue(GameManager_LuaExecute));
    }

    [NoToLua]
    public static Delegate CreateDelegate(Type t, LuaFunction func)
    {
        DelegateValue create = null;

        // Types without a registered factory are logged and yield null, which callers must check.
        if (!dict.TryGetValue(t, out create))
        {
            Debugger.LogError("Delegate {0} not register", t.FullName);
            return null;
        }

        return create(func);
    }

    public static Delegate Action_GameObject(LuaFunction func)
    {
        Action<UnityEngine.GameObject> act = (arg0) =>
        {
            int top = func.BeginPCall();
            IntPtr L = func.GetLuaState();
            LuaScriptMgr.Push(L, arg0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };

        return act;
    }

    public static Delegate Character_OnEvent(LuaFunction func)
    {
        Character.OnEvent act = (arg0) =>
        {
            int top = func.BeginPCall();
            IntPtr L = func.GetLuaState();
            LuaScriptMgr.Push(L, arg0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };

        return act;
    }

    public static Delegate GameManager_LuaExecute(LuaFunction func)
    {
        GameManager.LuaExecute act = (arg0) =>
        {
            int top = func.BeginPCall();
            IntPtr L = func.GetLuaState();
            // Pushes through PushVarObject rather than the Push used by the other wrappers.
            LuaScriptMgr.PushVarObject(L, arg0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };

        return act;
    }
}
