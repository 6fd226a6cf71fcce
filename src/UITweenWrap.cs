/*
 * Binds the UITween type to Lua: its duration field and its ToInit and Play methods go to
 * LuaScriptMgr.RegisterLib, with MonoBehaviour as the last argument. The duration accessors
 * resolve the instance at index 1 and raise a Lua error when it is null, and New always raises.
 * The UITweenLocalPosition, UITweenPosition, UITweenRectPosition, UITweenScale and
 * UITweenSizeDelta wrappers each pass UITween in that last place.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UITweenWrap
{
	static Type classType = typeof(UITween);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("ToInit", ToInit),
			new LuaMethod("Play", Play),
			new LuaMethod("New", _CreateUITween),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("duration", get_duration, set_duration),
		};

		LuaScriptMgr.RegisterLib(L, "UITween", typeof(UITween), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUITween(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UITween class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_duration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UITween obj = (UITween)o;

		// luaL_error does not return, so the push of duration below never runs with a null obj.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name duration");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index duration on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.duration);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_duration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UITween obj = (UITween)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name duration");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index duration on a nil value");
			}
		}

		// GetNumber gives a double from index 3, which is narrowed to float: a Lua 0.1 is stored
		// as 0.1f, the nearest float.
		obj.duration = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToInit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UITween obj = (UITween)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UITween");
		obj.ToInit();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UITween obj = (UITween)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UITween");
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
		// as maps non-Unity values to null, so two of them compare equal; Unity's == also equates
		// a destroyed object with null.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
