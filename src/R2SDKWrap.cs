/*
 * Exposes the R2SDK component to Lua as the global library R2SDK. Register builds a table of
 * name-to-callback pairs and a read-only Instance field, then hands them to
 * LuaScriptMgr.RegisterLib with MonoBehaviour as the base type. Each callback checks the exact
 * count of values on the Lua stack and takes the R2SDK object from slot 1. It then converts the
 * remaining slots, in order, to strings or numbers and forwards them to the matching R2SDK method.
 * Because slot 1 must hold the object, scripts fetch it through Instance and call methods with
 * colon syntax. Only GetClassType, get_Instance and __eq push a result.
 */
using System;
using LuaInterface;

public class R2SDKWrap
{
	public static void Register(IntPtr L)
	{
		// Each string is the name Lua code calls, bound to the static callback beside it; the __eq
		// entry makes Lua's == operator on two R2SDK values run Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("init", init),
			new LuaMethod("login", login),
			new LuaMethod("bindfb", bindfb),
			new LuaMethod("bindgp", bindgp),
			new LuaMethod("bindswitchfb", bindswitchfb),
			new LuaMethod("bindswitchgp", bindswitchgp),
			new LuaMethod("pay", pay),
			new LuaMethod("unbind", unbind),
			new LuaMethod("relogin", relogin),
			new LuaMethod("adjustdata", adjustdata),
			new LuaMethod("adjustdata_forpay", adjustdata_forpay),
			new LuaMethod("doFbOpenGraph", doFbOpenGraph),
			new LuaMethod("gpshowAchievements", gpshowAchievements),
			new LuaMethod("gpunlockAchievement", gpunlockAchievement),
			new LuaMethod("gpincrementAchievement", gpincrementAchievement),
			new LuaMethod("gcreportComplete", gcreportComplete),
			new LuaMethod("loginWithNewTempInGame", loginWithNewTempInGame),
			new LuaMethod("New", _CreateR2SDK),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// The null setter leaves Instance readable but not assignable from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "R2SDK", typeof(R2SDK), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateR2SDK(IntPtr L)
	{
		// New raises a Lua error on every call, so scripts must reach the object through the
		// Instance field instead of constructing one.
		LuaDLL.luaL_error(L, "R2SDK class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(R2SDK);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type object as the single result, which is why the callback returns 1.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		// R2SDK.Instance is read afresh on each access, so Lua sees whichever object the static
		// holds at that moment.
		LuaScriptMgr.Push(L, R2SDK.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int init(IntPtr L)
	{
		// Exactly one value, the object itself, must be on the stack; GetUnityObjectSelf fetches
		// it from slot 1 and the cast requires it to be an R2SDK.
		LuaScriptMgr.CheckArgsCount(L, 1);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		obj.init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int login(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		obj.login();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int bindfb(IntPtr L)
	{
		// Two values are required: the object in slot 1 and a string in slot 2, passed unchanged
		// to bindfb.
		LuaScriptMgr.CheckArgsCount(L, 2);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.bindfb(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int bindgp(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.bindgp(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int bindswitchfb(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.bindswitchfb(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int bindswitchgp(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.bindswitchgp(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int pay(IntPtr L)
	{
		// Eight stack values: the object, then seven arguments in the order string, number, five
		// strings. Slot 3 stays a double, so a Lua value such as 4.99 reaches pay unrounded.
		LuaScriptMgr.CheckArgsCount(L, 8);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		double arg1 = LuaScriptMgr.GetNumber(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		string arg6 = LuaScriptMgr.GetLuaString(L, 8);
		obj.pay(arg0,arg1,arg2,arg3,arg4,arg5,arg6);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int unbind(IntPtr L)
	{
		// Three values: the object and two strings, read by position, so their order on the Lua
		// side must match the parameter order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.unbind(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int relogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		obj.relogin();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int adjustdata(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.adjustdata(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int adjustdata_forpay(IntPtr L)
	{
		// Five values: the object, two strings, a double from slot 4 and a final string. Slots are
		// read purely by position, so swapping arguments in Lua silently changes their meaning.
		LuaScriptMgr.CheckArgsCount(L, 5);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		double arg2 = LuaScriptMgr.GetNumber(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		obj.adjustdata_forpay(arg0,arg1,arg2,arg3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doFbOpenGraph(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		obj.doFbOpenGraph(arg0,arg1,arg2,arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int gpshowAchievements(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		obj.gpshowAchievements();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int gpunlockAchievement(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.gpunlockAchievement(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int gpincrementAchievement(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The cast truncates the Lua number toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.gpincrementAchievement(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int gcreportComplete(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		// The first argument stays a double while slot 4 is truncated to int. For example, a call
		// with 10.5, "x", 3.7 passes 10.5, "x", 3.
		double arg0 = LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.gcreportComplete(arg0,arg1,arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loginWithNewTempInGame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		R2SDK obj = (R2SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "R2SDK");
		obj.loginWithNewTempInGame();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both operands are cast with as, so a value that is not a UnityEngine.Object becomes
		// null. The comparison then uses UnityEngine.Object's overloaded ==, which also treats a
		// destroyed object as equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
