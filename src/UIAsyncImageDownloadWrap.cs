/*
 * Lets Lua scripts drive UIAsyncImageDownload components. Register binds SetImage, SetAsyncImage,
 * equality, type lookup and a New entry under the name UIAsyncImageDownload, with MonoBehaviour as
 * the base type and no fields. Each setter callback takes the component from stack slot 1 and a
 * string from slot 2, then forwards the string to the component.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UIAsyncImageDownloadWrap
{
	static Type classType = typeof(UIAsyncImageDownload);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetImage", SetImage),
			new LuaMethod("SetAsyncImage", SetAsyncImage),
			new LuaMethod("New", _CreateUIAsyncImageDownload),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "UIAsyncImageDownload", typeof(UIAsyncImageDownload), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUIAsyncImageDownload(IntPtr L)
	{
		// Components are not built from Lua, so New only raises a Lua error.
		LuaDLL.luaL_error(L, "UIAsyncImageDownload class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetImage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The component comes from slot 1, as in img:SetImage(s), so the count of 2 is self plus
		// the string.
		UIAsyncImageDownload obj = (UIAsyncImageDownload)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIAsyncImageDownload");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetImage(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAsyncImage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIAsyncImageDownload obj = (UIAsyncImageDownload)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIAsyncImageDownload");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetAsyncImage(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// A value that is not a Unity object becomes null here, and Unity's overloaded == then
		// decides, so a destroyed component compares equal to nil.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
