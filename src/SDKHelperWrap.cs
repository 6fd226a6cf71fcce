/*
 * Exposes SDKHelper's static functions to Lua under the name "SDKHelper". The four functions are
 * Destroy, Helpshift_Init, HelpShift_ShowFAQ and AdjustGameLevelData, and each takes either
 * strings or nothing. Unlike the other wrappers, it registers with the method list alone, so there
 * are no fields, no base type and no __eq.
 */
using System;
using LuaInterface;

public class SDKHelperWrap
{
	public SDKHelperWrap()
	{
	}
	private static Type classType = typeof(SDKHelper);

	public static void Register(IntPtr L)
	{
		LuaMethod[] reg = new LuaMethod[]{
			new LuaMethod("Destroy", Destroy),
			new LuaMethod("Helpshift_Init", Helpshift_Init),
			new LuaMethod("HelpShift_ShowFAQ", HelpShift_ShowFAQ),
			new LuaMethod("AdjustGameLevelData", AdjustGameLevelData),
			new LuaMethod("New", _CreateSDKHelper),
			new LuaMethod("GetClassType", GetClassType),
		};

		// This overload gets no Type or field list, so Lua sees only the listed functions.
		LuaScriptMgr.RegisterLib(L, "SDKHelper", reg);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSDKHelper(IntPtr L)
	{
		LuaDLL.luaL_error(L, "SDKHelper class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		// Static call with no arguments, so the stack must be empty.
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelper.Destroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Helpshift_Init(IntPtr L)
	{
		// Three strings are required, in the order apiKey, domainName, appID. Swapping them passes
		// the wrong values with no type error, since all three are strings.
		LuaScriptMgr.CheckArgsCount(L, 3);
		string apiKey = LuaScriptMgr.GetLuaString(L, 1);
		string domainName = LuaScriptMgr.GetLuaString(L, 2);
		string appID = LuaScriptMgr.GetLuaString(L, 3);
		SDKHelper.Helpshift_Init(apiKey, domainName, appID);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HelpShift_ShowFAQ(IntPtr L)
	{
		// Same as Destroy: no arguments and no result.
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelper.HelpShift_ShowFAQ();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AdjustGameLevelData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// One string argument with no self; nothing is pushed back.
		string level = LuaScriptMgr.GetLuaString(L, 1);
		SDKHelper.AdjustGameLevelData(level);
		return 0;
	}
}
