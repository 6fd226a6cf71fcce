/*
 * Exposes FightAnimeController to Lua: Register hands a method table and a field table of static
 * callbacks to LuaScriptMgr.RegisterLib under "FightAnimeController", with MonoBehaviour as the
 * base type. Each callback reads its arguments by stack slot, with slot 1 as the controller. It
 * converts them, calls or sets the C# member, and returns how many values it pushed. The field
 * getters and setters all start with the same null check on slot 1.
 */
using System;
using LuaInterface;
using UnityEngine;

public class FightAnimeControllerWrap
{
	static Type classType = typeof(FightAnimeController);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Set", Set),
			new LuaMethod("New", _CreateFightAnimeController),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("winstate", get_winstate, set_winstate),
			new LuaField("legions", get_legions, set_legions),
		};

		LuaScriptMgr.RegisterLib(L, "FightAnimeController", typeof(FightAnimeController), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFightAnimeController(IntPtr L)
	{
		// New is registered but only raises a Lua error, so Lua cannot build this component
		// through FightAnimeController.New.
		LuaDLL.luaL_error(L, "FightAnimeController class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_winstate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightAnimeController obj = (FightAnimeController)o;

		// When slot 1 yields no controller, a table there reports an unknown member, while nil or
		// any other value reports indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name winstate");
			else
				LuaDLL.luaL_error(L, "attempt to index winstate on a nil value");
		}

		LuaScriptMgr.Push(L, obj.winstate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_legions(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightAnimeController obj = (FightAnimeController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name legions");
			else
				LuaDLL.luaL_error(L, "attempt to index legions on a nil value");
		}

		// The whole Animator array goes to Lua through PushArray.
		LuaScriptMgr.PushArray(L, obj.legions);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_winstate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightAnimeController obj = (FightAnimeController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name winstate");
			else
				LuaDLL.luaL_error(L, "attempt to index winstate on a nil value");
		}

		// The new value is taken from slot 3, and the cast truncates toward zero, so 2.9 becomes 2
		// and -2.9 becomes -2.
		obj.winstate = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_legions(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightAnimeController obj = (FightAnimeController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name legions");
			else
				LuaDLL.luaL_error(L, "attempt to index legions on a nil value");
		}

		// The array at slot 3 replaces legions outright, and nothing of the old array is kept.
		obj.legions = LuaScriptMgr.GetArrayObject<Animator>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Set(IntPtr L)
	{
		// Two slots: the controller and the number passed on to Set as an int.
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightAnimeController obj = (FightAnimeController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightAnimeController");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.Set(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast turns anything that is not a UnityEngine.Object into null, and Unity's ==
		// treats a destroyed object as null, so any two such values compare equal.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
