/*
 * Exposes a CityBoard component to Lua. Register hands one method table and one field table of
 * static callbacks to LuaScriptMgr.RegisterLib under the Lua name "CityBoard". Each callback reads
 * its inputs from the Lua stack L, acts on the CityBoard it finds in slot 1, and returns the
 * number of values it pushed back.
 */
using System;
using LuaInterface;
using UnityEngine.Events;
using UnityEngine;

public class CityBoardWrap
{
	public CityBoardWrap() {}
	/// <summary>
	/// Cached once, so GetClassType pushes the same Type object on every call.
	/// </summary>
	private static Type classType = typeof(CityBoard);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("SetNum", SetNum),
			new LuaMethod("New", _CreateCityBoard),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("numSprites", get_numSprites, set_numSprites),
			new LuaField("nums", get_nums, set_nums),
		};

		// MonoBehaviour is passed as the base type that goes with the CityBoard table.
		LuaScriptMgr.RegisterLib(L, "CityBoard", typeof(CityBoard), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCityBoard(IntPtr L)
	{
		
		// luaL_error raises a Lua error and does not return normally, so CityBoard.New always
		// fails from Lua and the return below is not reached.
		LuaDLL.luaL_error(L, "CityBoard class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_numSprites(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CityBoard obj = (CityBoard)o;

		if (obj == null)
		{
			// A table in slot 1 means a plain Lua table was indexed rather than a wrapped board,
			// so the error reports an unknown member; any other missing value is reported as
			// indexing nil.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name numSprites");
			else
				LuaDLL.luaL_error(L, "attempt to index numSprites on a nil value");
		}

		LuaScriptMgr.PushArray(L, obj.numSprites);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nums(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CityBoard obj = (CityBoard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name nums");
			else
				LuaDLL.luaL_error(L, "attempt to index nums on a nil value");
		}

		LuaScriptMgr.PushArray(L, obj.nums);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_numSprites(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CityBoard obj = (CityBoard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name numSprites");
			else
				LuaDLL.luaL_error(L, "attempt to index numSprites on a nil value");
		}

		// The new array comes from stack slot 3, and slot 1 holds the board, so the whole
		// numSprites array is replaced at once.
		obj.numSprites = LuaScriptMgr.GetArrayObject<Sprite>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nums(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CityBoard obj = (CityBoard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name nums");
			else
				LuaDLL.luaL_error(L, "attempt to index nums on a nil value");
		}

		obj.nums = LuaScriptMgr.GetArrayObject<SpriteRenderer>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNum(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CityBoard obj = (CityBoard)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CityBoard");
		// The Lua number is truncated toward zero by the cast, so 2.7 becomes 2 and -2.7 becomes
		// -2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetNum(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// UnityEngine.Object's overloaded == treats a destroyed object as equal to null. Two
		// values that are not Unity objects both become null through the as cast, so they compare
		// true.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
