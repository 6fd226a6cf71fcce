/*
 * Binds Bullet for Lua. Create and Clear are static, so their arguments start at stack index 1
 * with no object in front of them. moveSpeed is a read-write field whose getter and setter take
 * the object at index 1. New raises a Lua error, because the component is never constructed
 * directly.
 */
using System;
using LuaInterface;
using UnityEngine;

public class BulletWrap
{
	static Type classType = typeof(Bullet);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Create", Create),
			new LuaMethod("Clear", Clear),
			new LuaMethod("New", _CreateBullet),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("moveSpeed", get_moveSpeed, set_moveSpeed),
		};

		LuaScriptMgr.RegisterLib(L, "Bullet", typeof(Bullet), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBullet(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Bullet class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_moveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Bullet obj = (Bullet)o;

		// Unity's == makes a destroyed Bullet count as null here. The message separates a table
		// (unknown member) from any other value (nil index).
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name moveSpeed");
			else
				LuaDLL.luaL_error(L, "attempt to index moveSpeed on a nil value");
		}

		LuaScriptMgr.Push(L, obj.moveSpeed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_moveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Bullet obj = (Bullet)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name moveSpeed");
			else
				LuaDLL.luaL_error(L, "attempt to index moveSpeed on a nil value");
		}

		// The Lua number at index 3, which is the assigned value, is narrowed to float.
		obj.moveSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		// Exactly five arguments: a string, a FightCharacter, two Vector3 values and a number. The
		// number is cast to int, truncating toward zero, so 3.7 gives 3. The new Bullet is pushed
		// back as the single result.
		LuaScriptMgr.CheckArgsCount(L, 5);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		FightCharacter arg1 = (FightCharacter)LuaScriptMgr.GetUnityObject(L, 2, typeof(FightCharacter));
		Vector3 arg2 = LuaScriptMgr.GetVector3(L, 3);
		Vector3 arg3 = LuaScriptMgr.GetVector3(L, 4);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);
		Bullet o = Bullet.Create(arg0, arg1, arg2, arg3, arg4);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		// Clear takes no arguments and pushes nothing, so it returns 0.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Bullet.Clear();
		return 0;
	}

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
