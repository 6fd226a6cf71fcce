/*
 * Exposes AudioManager to Lua under the name "AudioManager". Each static callback reads its
 * arguments from the Lua stack, calls the C# member, pushes any result and returns how many values
 * it pushed. Instance calls expect the object as the first argument, as a Lua colon call supplies
 * it.
 */
using System;
using UnityEngine;
using LuaInterface;

public class AudioManagerWrap
{
	static Type classType = typeof(AudioManager);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("IsOn", IsOn),
			new LuaMethod("Switch", Switch),
			new LuaMethod("New", _CreateAudioManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "AudioManager", typeof(AudioManager), regs, fields, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Components are added with AddComponent rather than constructed, so New only raises a Lua
	/// error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAudioManager(IntPtr L)
	{
		LuaDLL.luaL_error(L, "AudioManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsOn(IntPtr L)
	{
		// Two arguments: the AudioManager itself and the AudioType, which is fetched as a .NET
		// object and cast back to the enum.
		LuaScriptMgr.CheckArgsCount(L, 2);
		AudioManager obj = (AudioManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AudioManager");
		AudioManager.AudioType arg0 = (AudioManager.AudioType)LuaScriptMgr.GetNetObject(L, 2, typeof(AudioManager.AudioType));
		bool o = obj.IsOn(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Switch(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		AudioManager obj = (AudioManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AudioManager");
		AudioManager.AudioType arg0 = (AudioManager.AudioType)LuaScriptMgr.GetNetObject(L, 2, typeof(AudioManager.AudioType));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.Switch(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses Unity's == on UnityEngine.Object. A value that is not one becomes null through as,
		// so two such values compare equal.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
