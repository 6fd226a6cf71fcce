/*
 * Exposes a SplusSDK MonoBehaviour to Lua scripts through LuaInterface. Register builds a table of
 * Lua-callable static functions and one read-only field, then hands them to
 * LuaScriptMgr.RegisterLib under the Lua name "SplusSDK" with MonoBehaviour as the base type. Each
 * wrapper follows the same pattern: it checks the exact argument count, takes the SplusSDK object
 * from stack slot 1 as self, and reads the remaining slots in order. It then forwards them to the
 * same-named instance method and returns how many values it pushed back onto the Lua stack.
 */
using System;
using LuaInterface;

public class SplusSDKWrap {
	public SplusSDKWrap() {}
	/// <summary>
	/// Cached once and pushed by GetClassType, so Lua receives the same Type object on every call.
	/// </summary>
	static System.Type classType = typeof(SplusSDK);
	public static void Register(System.IntPtr L) {
		// Each string is the key Lua code uses. "New" maps to a function that only raises an
		// error, so Lua reaches the object through the Instance field instead.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("init", init),
			new LuaMethod("login", login),
			new LuaMethod("pay", pay),
			new LuaMethod("getLoginType", getLoginType),
			new LuaMethod("AdjustGameLevelData", AdjustGameLevelData),
			new LuaMethod("open_user_center", open_user_center),
			new LuaMethod("logout", logout),
			new LuaMethod("bbs", bbs),
			new LuaMethod("exit", exit),
			new LuaMethod("switch_account", switch_account),
			new LuaMethod("upload_stats", upload_stats),
			new LuaMethod("New", _CreateSplusSDK),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		
		// Instance has a getter but a null setter, so Lua can read SplusSDK.Instance but has no
		// setter to assign it through.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
		};
		
		LuaScriptMgr.RegisterLib(L, "SplusSDK", typeof(SplusSDK), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSplusSDK(IntPtr L) {
		// Raises a Lua error, so calling SplusSDK.New from Lua fails instead of creating an
		// object.
		LuaDLL.luaL_error(L, "SplusSDK class does not have a constructor function");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L) {
		// Pushes whatever SplusSDK.Instance currently holds and reports one return value.
		LuaScriptMgr.Push(L, SplusSDK.Instance);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int init(IntPtr L) {
		// The count includes self, so Lua must call with colon syntax, as in sdk:init(), to pass
		// exactly one argument.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Slot 1 is read as the SplusSDK receiver; the remaining wrappers use this same step.
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		obj.init();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int login(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		obj.login();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int pay(IntPtr L) {
		// Twelve slots are self plus eleven values: one number followed by ten strings, read in
		// slot order 2 through 12.
		LuaScriptMgr.CheckArgsCount(L, 12);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		// The Lua number is cast to int, so a fractional value such as 6.9 arrives as 6.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		string arg6 = LuaScriptMgr.GetLuaString(L, 8);
		string arg7 = LuaScriptMgr.GetLuaString(L, 9);
		string arg8 = LuaScriptMgr.GetLuaString(L, 10);
		string arg9 = LuaScriptMgr.GetLuaString(L, 11);
		string arg10 = LuaScriptMgr.GetLuaString(L, 12);
		obj.pay(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getLoginType(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		int o = obj.getLoginType();
		// The int result is pushed as the single return value, which is why this wrapper returns
		// 1.
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AdjustGameLevelData(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AdjustGameLevelData(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int open_user_center(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		obj.open_user_center();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int logout(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		obj.logout();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int bbs(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		obj.bbs();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int exit(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		obj.exit();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int switch_account(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		obj.switch_account();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int upload_stats(IntPtr L) {
		// Nine slots are self plus eight strings, passed to upload_stats in slot order 2 through
		// 9.
		LuaScriptMgr.CheckArgsCount(L, 9);
		SplusSDK obj = (SplusSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SplusSDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		string arg6 = LuaScriptMgr.GetLuaString(L, 8);
		string arg7 = LuaScriptMgr.GetLuaString(L, 9);
		obj.upload_stats(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as-cast turns a value that is not a UnityEngine.Object into null. Two such values
		// therefore compare equal, because == on UnityEngine.Object then compares null with null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
