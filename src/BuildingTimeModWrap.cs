/*
 * Binds BuildingTimeMod for Lua: SetTime as a method, and timeProgress and timeLeftText as fields
 * with a getter and a setter each. Getters find the object at stack index 1. Setters find the
 * value at index 3, after the object and the field name, as Lua's __newindex passes them. The
 * setters cast that value to UIProgress or UIText, so Lua can replace the references the component
 * holds.
 */
using System;
using LuaInterface;
using UnityEngine.Events;
using UnityEngine;

public class BuildingTimeModWrap
{
	public BuildingTimeModWrap() {}
	private static Type classType = typeof(BuildingTimeMod);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("SetTime", SetTime),
			new LuaMethod("New", _CreateBuildingTimeMod),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("timeProgress", get_timeProgress, set_timeProgress),
			new LuaField("timeLeftText", get_timeLeftText, set_timeLeftText),
		};

		LuaScriptMgr.RegisterLib(L, "BuildingTimeMod", typeof(BuildingTimeMod), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBuildingTimeMod(IntPtr L)
	{
		// New raises a Lua error, because a component cannot be created with new.
		LuaDLL.luaL_error(L, "BuildingTimeMod class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_timeProgress(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BuildingTimeMod obj = (BuildingTimeMod)o;

		// The check uses Unity's overloaded ==, so a destroyed BuildingTimeMod takes this branch
		// too. A table at index 1, such as the class table itself, gets the unknown-member
		// message, and any other value is reported as a nil index.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name timeProgress");
			else
				LuaDLL.luaL_error(L, "attempt to index timeProgress on a nil value");
		}

		LuaScriptMgr.Push(L, obj.timeProgress);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_timeLeftText(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BuildingTimeMod obj = (BuildingTimeMod)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name timeLeftText");
			else
				LuaDLL.luaL_error(L, "attempt to index timeLeftText on a nil value");
		}

		LuaScriptMgr.Push(L, obj.timeLeftText);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_timeProgress(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BuildingTimeMod obj = (BuildingTimeMod)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name timeProgress");
			else
				LuaDLL.luaL_error(L, "attempt to index timeProgress on a nil value");
		}

		// Index 3 holds the assigned value, which is cast to UIProgress.
		obj.timeProgress = (UIProgress)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIProgress));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_timeLeftText(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BuildingTimeMod obj = (BuildingTimeMod)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name timeLeftText");
			else
				LuaDLL.luaL_error(L, "attempt to index timeLeftText on a nil value");
		}

		// Same as the timeProgress setter, with the value at index 3 cast to UIText.
		obj.timeLeftText = (UIText)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIText));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTime(IntPtr L)
	{
		// Four arguments: the object and three numbers. Each number is cast to int, which
		// truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
		LuaScriptMgr.CheckArgsCount(L, 4);
		BuildingTimeMod obj = (BuildingTimeMod)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BuildingTimeMod");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.SetTime(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// __eq casts both sides with as and compares them with Unity's ==, so two references to
		// one object are equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
