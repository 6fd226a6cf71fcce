/*
 * Exposes UITweenLocalPosition to Lua: Register hands a method table and a field table to
 * LuaScriptMgr.RegisterLib under the name "UITweenLocalPosition". Each callback gets only the Lua
 * state pointer, reads its inputs by stack index and returns how many values it pushed. The from
 * and to accessors resolve the instance at index 1 before touching it, and ToInit and Play check
 * the argument count before forwarding. New always raises a Lua error, so Lua code cannot
 * construct one.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UITweenLocalPositionWrap
{
	static Type classType = typeof(UITweenLocalPosition);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("ToInit", ToInit),
			new LuaMethod("Play", Play),
			new LuaMethod("New", _CreateUITweenLocalPosition),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("from", get_from, set_from),
			new LuaField("to", get_to, set_to),
		};

		// UITween, passed last, is the type whose own wrapper registers duration; this field table
		// lists only from and to.
		LuaScriptMgr.RegisterLib(L, "UITweenLocalPosition", typeof(UITweenLocalPosition), regs, fields, typeof(UITween));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUITweenLocalPosition(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UITweenLocalPosition class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_from(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UITweenLocalPosition obj = (UITweenLocalPosition)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table at index 1 reports an unknown member, and any other value, such as nil,
			// reports indexing a nil value; luaL_error does not return, so the push below only
			// runs with a non-null obj.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name from");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index from on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.from);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_to(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UITweenLocalPosition obj = (UITweenLocalPosition)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name to");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index to on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.to);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_from(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UITweenLocalPosition obj = (UITweenLocalPosition)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name from");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index from on a nil value");
			}
		}

		// The assigned value is read from index 3, matching Lua's __newindex order of object, key,
		// value, and is converted with GetVector3.
		obj.from = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_to(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UITweenLocalPosition obj = (UITweenLocalPosition)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name to");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index to on a nil value");
			}
		}

		obj.to = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToInit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UITweenLocalPosition obj = (UITweenLocalPosition)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UITweenLocalPosition");
		obj.ToInit();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UITweenLocalPosition obj = (UITweenLocalPosition)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UITweenLocalPosition");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.Play(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// A value that is not a UnityEngine.Object becomes null through as, so two such values
		// compare equal; Unity's overloaded == also counts a destroyed object as equal to null.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
