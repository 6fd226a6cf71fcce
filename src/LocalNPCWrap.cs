/*
 * Registers LocalNPC's methods with Lua and no fields of its own. Create is the way Lua gets an
 * NPC, because New only raises an error. Create is static, so it reads no object from the stack
 * and pushes the new NPC as its single result. Destroy, OnHide and Touch each take just the NPC at
 * slot 1 and push nothing back.
 */
using System;
using LuaInterface;

/// <summary>
/// Binds LocalNPC to Lua under "LocalNPC"; Character is the base type, so its members are reached
/// through the Character binding.
/// </summary>
public class LocalNPCWrap
{
	static Type classType = typeof(LocalNPC);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Create", Create),
			new LuaMethod("Destroy", Destroy),
			new LuaMethod("OnHide", OnHide),
			new LuaMethod("Touch", Touch),
			new LuaMethod("New", _CreateLocalNPC),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Empty, so no field accessors are registered under LocalNPC itself.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "LocalNPC", typeof(LocalNPC), regs, fields, typeof(Character));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLocalNPC(IntPtr L)
	{
		LuaDLL.luaL_error(L, "LocalNPC class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		// Static: the id at slot 1 and the shape name at slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The id is truncated toward zero, so 12.8 becomes 12.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		LocalNPC o = LocalNPC.Create(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The NPC comes from slot 1, checked as a LocalNPC.
		LocalNPC obj = (LocalNPC)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LocalNPC");
		obj.Destroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnHide(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LocalNPC obj = (LocalNPC)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LocalNPC");
		obj.OnHide();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Touch(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LocalNPC obj = (LocalNPC)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LocalNPC");
		obj.Touch();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Values that are not Unity objects become null through the casts, and destroyed objects
		// compare equal to null, so any two of these compare equal.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
