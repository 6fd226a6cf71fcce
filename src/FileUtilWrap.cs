/*
 * Exposes FileUtil, a plain .NET object rather than a Unity object, to Lua. GetInstance and
 * DestroyInstance are static calls taking no arguments, while the four file methods need an
 * instance in slot 1, read through GetNetObjectSelf, followed by string arguments. Byte arrays
 * return through PushArray, and unlike the two Unity wrappers no __eq is registered.
 */
using System;
using LuaInterface;

public class FileUtilWrap
{
	static Type classType = typeof(FileUtil);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetInstance", GetInstance),
			new LuaMethod("DestroyInstance", DestroyInstance),
			new LuaMethod("ReadStreamingFile", ReadStreamingFile),
			new LuaMethod("GetDataFromFile", GetDataFromFile),
			new LuaMethod("WriteFile", WriteFile),
			new LuaMethod("IsFileExist", IsFileExist),
			new LuaMethod("New", _CreateFileUtil),
			new LuaMethod("GetClassType", GetClassType),
		};
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "FileUtil", typeof(FileUtil), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFileUtil(IntPtr L)
	{
		LuaDLL.luaL_error(L, "FileUtil class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Uses PushObject, matching the GetNetObjectSelf reads below, whereas the Unity wrappers use
	/// Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		FileUtil o = FileUtil.GetInstance();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyInstance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		FileUtil.DestroyInstance();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadStreamingFile(IntPtr L)
	{
		// Two arguments: the instance and a path string; the resulting byte array is pushed as the
		// single result.
		LuaScriptMgr.CheckArgsCount(L, 2);
		FileUtil obj = (FileUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "FileUtil");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.Byte[] o = obj.ReadStreamingFile(arg0);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDataFromFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FileUtil obj = (FileUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "FileUtil");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.Byte[] o = obj.GetDataFromFile(arg0);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteFile(IntPtr L)
	{
		// Three arguments: the instance, then two strings passed in order to FileUtil.WriteFile;
		// nothing is returned to Lua.
		LuaScriptMgr.CheckArgsCount(L, 3);
		FileUtil obj = (FileUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "FileUtil");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.WriteFile(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsFileExist(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FileUtil obj = (FileUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "FileUtil");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.Boolean o = obj.IsFileExist(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
