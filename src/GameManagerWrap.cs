/*
 * Exposes the GameManager MonoBehaviour to Lua under the name GameManager, with MonoBehaviour
 * registered as its base type. Instance methods expect the GameManager in stack slot 1 and their
 * arguments after it. Field getters and setters also take the instance from slot 1, and setters
 * take the new value from slot 3. The two LuaExecute fields accept either a .NET delegate or a Lua
 * function; a Lua function is wrapped in a closure that calls back into Lua. Lua cannot construct
 * a GameManager, so instances must come from C#.
 */
using System;
using LuaInterface;
using UnityEngine;

public class GameManagerWrap
{
    private static Type classType = typeof(GameManager);

    public static void Register(IntPtr L)
    {
        // The entry named __eq uses the Lua equality metamethod name and maps it to Lua_Eq.
        LuaMethod[] methods = new LuaMethod[]
        {
            new LuaMethod("OnInited", OnInited),
            new LuaMethod("GameInvoke", GameInvoke),
            new LuaMethod("GameInvoke_Stop", GameInvoke_Stop),
            new LuaMethod("LuaStartCoroutine", LuaStartCoroutine),
            new LuaMethod("UploadFile", UploadFile),
            new LuaMethod("setDesignContentScale", setDesignContentScale),
            new LuaMethod("LatMessage", LatMessage),
            new LuaMethod("New", _CreateGameManager),
            new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

        LuaField[] fields = new LuaField[]
        {
            new LuaField("uluaMgr", get_uluaMgr, set_uluaMgr),
            new LuaField("delayExecute", get_delayExecute, set_delayExecute),
            new LuaField("luaCoroutineFunc", get_luaCoroutineFunc, set_luaCoroutineFunc),
        };

        LuaScriptMgr.RegisterLib(L, "GameManager", typeof(GameManager), methods, fields, typeof(UnityEngine.MonoBehaviour));
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameManager(IntPtr L)
	{
		// New always raises an error and pushes nothing.
		LuaDLL.luaL_error(L, "GameManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uluaMgr(IntPtr L)
	{
		// Every field accessor uses this guard. When no GameManager is found, a Lua table in slot
		// 1 gives "unknown member name", and any other value gives "attempt to index ... on a nil
		// value".
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameManager obj = (GameManager)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name uluaMgr");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index uluaMgr on a nil value");
            }
        }

		LuaScriptMgr.PushObject(L, obj.uluaMgr);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_delayExecute(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameManager obj = (GameManager)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name delayExecute");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index delayExecute on a nil value");
            }
        }

		LuaScriptMgr.Push(L, obj.delayExecute);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_luaCoroutineFunc(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameManager obj = (GameManager)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name luaCoroutineFunc");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index luaCoroutineFunc on a nil value");
            }
        }

		LuaScriptMgr.Push(L, obj.luaCoroutineFunc);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_uluaMgr(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameManager obj = (GameManager)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name uluaMgr");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index uluaMgr on a nil value");
            }
        }

		// The new value must be a LuaScriptMgr .NET object; it is fetched from slot 3 and cast.
		obj.uluaMgr = (LuaScriptMgr)LuaScriptMgr.GetNetObject(L, 3, typeof(LuaScriptMgr));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_delayExecute(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameManager obj = (GameManager)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name delayExecute");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index delayExecute on a nil value");
            }
        }

        // The Lua type of the value decides how it is stored. Anything other than a function goes
        // through GetNetObject and must already be a GameManager.LuaExecute delegate.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            obj.delayExecute = (GameManager.LuaExecute)LuaScriptMgr.GetNetObject(L, 3, typeof(GameManager.LuaExecute));
        }
        else
        {
            // A Lua function is wrapped in a C# lambda that captures this LuaFunction and the
            // state pointer L. Later invocations from C# therefore run that same Lua function on
            // that state.
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
            obj.delayExecute = (param0) => 
            {
                // Each invocation brackets the call: BeginPCall records the stack top, one
                // parameter of any type is pushed, PCall runs with one argument, and EndPCall
                // restores the stack to the recorded top.
                int top = func.BeginPCall();
                LuaScriptMgr.PushVarObject(L, param0);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_luaCoroutineFunc(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		GameManager obj = (GameManager)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name luaCoroutineFunc");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index luaCoroutineFunc on a nil value");
            }
        }

        // Follows the same rule as delayExecute: a Lua function is wrapped in a lambda, and any
        // other value must be a LuaExecute delegate.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            obj.luaCoroutineFunc = (GameManager.LuaExecute)LuaScriptMgr.GetNetObject(L, 3, typeof(GameManager.LuaExecute));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
            obj.luaCoroutineFunc = (param0) => 
            {
                int top = func.BeginPCall();
                LuaScriptMgr.PushVarObject(L, param0);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnInited(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetUnityObjectSelf fetches the GameManager receiver from slot 1, looked up by the name
		// "GameManager".
		GameManager obj = (GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameManager");
		obj.OnInited();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GameInvoke(IntPtr L)
	{
		// Needs exactly four slots: the instance, a number narrowed to float, a value of any type
		// and a string. For example, gm:GameInvoke(1.5, data, "tick") passes 1.5f, data and
		// "tick".
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameManager obj = (GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		object arg1 = LuaScriptMgr.GetVarObject(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.GameInvoke(arg0,arg1,arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GameInvoke_Stop(IntPtr L)
	{
		// Takes the instance and one string, which is passed to GameInvoke_Stop unchanged.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameManager obj = (GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.GameInvoke_Stop(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LuaStartCoroutine(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameManager obj = (GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameManager");
		// The number is truncated to int, so 2.8 is passed as 2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.LuaStartCoroutine(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UploadFile(IntPtr L)
	{
		// Takes the instance plus three strings, passed on in stack order: slot 2, then 3, then 4.
		LuaScriptMgr.CheckArgsCount(L, 4);
		GameManager obj = (GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.UploadFile(arg0,arg1,arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDesignContentScale(IntPtr L)
	{
		// Static call: there is no instance on the stack, and exactly zero arguments are required.
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameManager.setDesignContentScale();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LatMessage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameManager obj = (GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.LatMessage(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Both operands are cast with "as", so any value that is not a UnityEngine.Object becomes
		// null before Unity's == operator compares them. As a result, two non-Unity values compare
		// as equal, and a destroyed Unity object compares equal to null.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
