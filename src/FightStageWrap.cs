/*
 * Exposes FightStage, a MonoBehaviour, to Lua: Register lists six instance methods plus New,
 * GetClassType and __eq, and passes an empty field table, so scripts can call stage methods but
 * have no properties to read or write. Each callback checks the exact argument count, counting the
 * stage in slot 1, converts any further argument, calls the matching FightStage method and returns
 * the number of values pushed.
 */
using System;
using LuaInterface;

public class FightStageWrap
{
	static Type classType = typeof(FightStage);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Clear", Clear),
			new LuaMethod("Fight", Fight),
			new LuaMethod("EnemyKill", EnemyKill),
			new LuaMethod("LegionDie", LegionDie),
			new LuaMethod("FighStageGetNearestEnemy", FighStageGetNearestEnemy),
			new LuaMethod("Add", Add),
			new LuaMethod("New", _CreateFightStage),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "FightStage", typeof(FightStage), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// As in FightLegionWrap, New always raises a Lua error, so scripts cannot construct a stage
	/// this way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFightStage(IntPtr L)
	{
		LuaDLL.luaL_error(L, "FightStage class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightStage obj = (FightStage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightStage");
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Fight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightStage obj = (FightStage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightStage");
		obj.Fight();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnemyKill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightStage obj = (FightStage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightStage");
		// The Lua number is truncated toward zero, so 3.9 reaches EnemyKill as 3, and the method's
		// bool is pushed back.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		System.Boolean o = obj.EnemyKill(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LegionDie(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightStage obj = (FightStage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightStage");
		FightLegion arg0 = (FightLegion)LuaScriptMgr.GetUnityObject(L, 2, typeof(FightLegion));
		obj.LegionDie(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FighStageGetNearestEnemy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightStage obj = (FightStage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightStage");
		// The legion in slot 2 is passed to FighStageGetNearestEnemy, and the FightLegion it
		// returns is pushed as the single result.
		FightLegion arg0 = (FightLegion)LuaScriptMgr.GetUnityObject(L, 2, typeof(FightLegion));
		FightLegion o = obj.FighStageGetNearestEnemy(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Add(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightStage obj = (FightStage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightStage");
		FightLegion arg0 = (FightLegion)LuaScriptMgr.GetUnityObject(L, 2, typeof(FightLegion));
		obj.Add(arg0);
		return 0;
	}

	/// <summary>
	/// Same UnityEngine.Object comparison as FightLegionWrap.Lua_Eq, including a destroyed stage
	/// comparing equal to a non-Unity value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
