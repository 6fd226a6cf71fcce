/*
 * Binds CityBuildingHead to Lua with the same pattern as the other wrappers, but registers
 * Camera2dDragable as its base type. Its two int fields, index and type, are pushed as Lua numbers
 * by the getters. The setters read a number from slot 3 and truncate it to int.
 */
using System;
using LuaInterface;
using UnityEngine.Events;
using UnityEngine;

public class CityBuildingHeadWrap
{
	public CityBuildingHeadWrap() {}
	private static Type classType = typeof(CityBuildingHead);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("New", _CreateCityBuildingHead),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("index", get_index, set_index),
			new LuaField("type", get_type, set_type),
		};

		// Camera2dDragable, not MonoBehaviour, is given as the base type for this table.
		LuaScriptMgr.RegisterLib(L, "CityBuildingHead", typeof(CityBuildingHead), methods, fields, typeof(Camera2dDragable));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCityBuildingHead(IntPtr L)
	{
		
		// New always raises a Lua error here, so scripts cannot construct this component through
		// the table.
		LuaDLL.luaL_error(L, "CityBuildingHead class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_index(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CityBuildingHead obj = (CityBuildingHead)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// The error message depends on whether slot 1 held a Lua table or some other value.
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name index");
			else
				LuaDLL.luaL_error(L, "attempt to index index on a nil value");
		}

		// The int index is pushed as a Lua number and counts as the single result.
		LuaScriptMgr.Push(L, obj.index);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_type(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CityBuildingHead obj = (CityBuildingHead)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name type");
			else
				LuaDLL.luaL_error(L, "attempt to index type on a nil value");
		}

		LuaScriptMgr.Push(L, obj.type);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_index(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CityBuildingHead obj = (CityBuildingHead)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name index");
			else
				LuaDLL.luaL_error(L, "attempt to index index on a nil value");
		}

		// The cast drops the fraction, so assigning 3.9 from Lua stores 3.
		obj.index = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CityBuildingHead obj = (CityBuildingHead)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name type");
			else
				LuaDLL.luaL_error(L, "attempt to index type on a nil value");
		}

		// The same truncation applies as for index, so 1.5 becomes 1.
		obj.type = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Because Unity's == is used, a destroyed head compares equal to a missing one.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
