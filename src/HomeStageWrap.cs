/*
 * Registers HomeStage's methods and two fields with Lua through LuaScriptMgr.RegisterLib, with
 * MonoBehaviour as the base type. Each method callback reads slot 1 as the stage, converts the
 * later slots and returns the count of values it pushed. MATRIXNUM belongs to each stage and goes
 * through the null check on slot 1. LegionLoadInterval is static, so its accessors never read slot
 * 1, and a change is seen by every stage.
 */
using System;
using LuaInterface;

/// <summary>
/// Binds HomeStage, a MonoBehaviour, to Lua under "HomeStage". Scripts get the stage from the city
/// (City.homeStage) and hand it the troop counts.
/// </summary>
public class HomeStageWrap
{
	static Type classType = typeof(HomeStage);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetTroop", SetTroop),
			new LuaMethod("Refresh", Refresh),
			new LuaMethod("ShowAll", ShowAll),
			new LuaMethod("New", _CreateHomeStage),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("MATRIXNUM", get_MATRIXNUM, set_MATRIXNUM),
			new LuaField("LegionLoadInterval", get_LegionLoadInterval, set_LegionLoadInterval),
		};

		LuaScriptMgr.RegisterLib(L, "HomeStage", typeof(HomeStage), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateHomeStage(IntPtr L)
	{
		// Lua's HomeStage.New only raises an error; a stage is never built from this binding.
		LuaDLL.luaL_error(L, "HomeStage class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MATRIXNUM(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeStage obj = (HomeStage)o;

		// A table at slot 1 that maps to no stage reports an unknown member; nil or any other
		// value reports indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name MATRIXNUM");
			else
				LuaDLL.luaL_error(L, "attempt to index MATRIXNUM on a nil value");
		}

		// The stage's whole int array goes to Lua through PushArray.
		LuaScriptMgr.PushArray(L, obj.MATRIXNUM);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LegionLoadInterval(IntPtr L)
	{
		// Slot 1 is not read, so the value is the same whichever stage it is read through.
		LuaScriptMgr.Push(L, HomeStage.LegionLoadInterval);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MATRIXNUM(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeStage obj = (HomeStage)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name MATRIXNUM");
			else
				LuaDLL.luaL_error(L, "attempt to index MATRIXNUM on a nil value");
		}

		// The Lua array at slot 3, read as ints, replaces this stage's MATRIXNUM outright.
		obj.MATRIXNUM = LuaScriptMgr.GetArrayNumber<int>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LegionLoadInterval(IntPtr L)
	{
		// The number is narrowed to float without truncation, so 0.25 stays 0.25, unlike the int
		// fields.
		HomeStage.LegionLoadInterval = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTroop(IntPtr L)
	{
		// Four slots: the stage, two numbers truncated to int (3.7 gives 3, -3.7 gives -3) and a
		// bool.
		LuaScriptMgr.CheckArgsCount(L, 4);
		HomeStage obj = (HomeStage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "HomeStage");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 4);
		obj.SetTroop(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Refresh(IntPtr L)
	{
		// Only the stage itself is expected, with no further arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		HomeStage obj = (HomeStage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "HomeStage");
		obj.Refresh();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowAll(IntPtr L)
	{
		// The stage followed by a single bool.
		LuaScriptMgr.CheckArgsCount(L, 2);
		HomeStage obj = (HomeStage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "HomeStage");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.ShowAll(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Non-Unity values become null through the as casts, and Unity's == counts destroyed
		// objects as null, so such pairs compare equal.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
