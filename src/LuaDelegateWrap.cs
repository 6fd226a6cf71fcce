/*
 * Exposes LuaDelegate to Lua, registered with MonoBehaviour as its base type, with an Execute
 * method, an equality operator and read-write execute and param fields. Field accessors take the
 * instance from stack slot 1 and raise a Lua error when it cannot be resolved. Assigning a Lua
 * function to execute wraps it in a GameManager.LuaExecute delegate that calls back into the Lua
 * state, so the stored delegate can later run Lua code with the argument it is given.
 */
using System;
using LuaInterface;

public class LuaDelegateWrap
{
	private static Type classType = typeof(LuaDelegate);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Execute", Execute),
			new LuaMethod("New", _CreateLuaDelegate),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("execute", get_execute, set_execute),
			new LuaField("param", get_param, set_param),
		};

		LuaScriptMgr.RegisterLib(L, "LuaDelegate", typeof(LuaDelegate), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLuaDelegate(IntPtr L)
	{
		LuaDLL.luaL_error(L, "LuaDelegate class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_execute(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaDelegate obj = (LuaDelegate)o;
		// When the instance cannot be resolved, the message depends on slot 1: a table means the
		// member is not known on it, and anything else is reported as indexing nil.
		if (obj == null) 
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name execute");
			else 
				LuaDLL.luaL_error(L, "attempt to index execute on a nil value");
		}
		LuaScriptMgr.Push(L, obj.execute);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_param(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaDelegate obj = (LuaDelegate)o;
		if (obj == null) 
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name param");
			else 
				LuaDLL.luaL_error(L, "attempt to index param on a nil value");
		}
		LuaScriptMgr.PushVarObject(L, obj.param);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_execute(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaDelegate obj = (LuaDelegate)o;
		if (obj == null) 
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name execute");
			else 
				LuaDLL.luaL_error(L, "attempt to index execute on a nil value");
		}

        // A value that is not a Lua function is taken as an existing LuaExecute delegate object; a
        // Lua function is wrapped instead.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            obj.execute = (GameManager.LuaExecute)LuaScriptMgr.GetNetObject(L, 3, typeof(GameManager.LuaExecute));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
            // The lambda captures this state L and the LuaFunction; each call pushes arg0 as the
            // only value after the top saved by BeginPCall, runs the function, and EndPCall is
            // given that same top.
            obj.execute = (arg0) =>
            {
                int top = func.BeginPCall();
                LuaScriptMgr.PushVarObject(L, arg0);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
        }

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_param(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaDelegate obj = (LuaDelegate)o;
		if (obj == null) 
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name param");
			else 
				LuaDLL.luaL_error(L, "attempt to index param on a nil value");
		}
		// GetVarObject accepts any Lua value, so param can hold a number, string, table or object;
		// get_param hands it back through PushVarObject.
		obj.param = LuaScriptMgr.GetVarObject(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Execute(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The one counted argument is the instance itself, resolved from slot 1 by
		// GetUnityObjectSelf.
		LuaDelegate obj = (LuaDelegate)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaDelegate");
		obj.Execute();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both sides are cast with as, so a value that is not a UnityEngine.Object becomes null;
		// Unity's overloaded == then compares them, which makes two such values equal.
		bool o = left == right;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
