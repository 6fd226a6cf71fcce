/*
 * Exposes VoiceManager to Lua scripts. Register builds a table of method bindings and a read-only
 * FullPath field, and registers them under the name "VoiceManager" with MonoBehaviour as the
 * parent type. Each method binding first checks the argument count and reads the target object
 * from stack slot 1. It then reads any further arguments from later slots, calls the matching
 * VoiceManager method, and returns the number of values it pushed back to Lua. Lua cannot create
 * instances through "New", and equality is decided by comparing the values as UnityEngine.Object.
 */
using System;
using LuaInterface;

public class VoiceManagerWrap
{
	public VoiceManagerWrap()
	{
	}

		private static System.Type classType = typeof(VoiceManager);

		public static void Register(System.IntPtr L)
		{
			// Each string is the name Lua code uses for the binding. The "__eq" entry makes Lua's
			// == operator on these objects call Lua_Eq.
			LuaMethod[] regs = new LuaMethod[] 
			{
				new LuaMethod("InitGhplus", InitGhplus),
				new LuaMethod("Set", Set),
				new LuaMethod("StartLat", StartLat),
				new LuaMethod("StopLat", StopLat),
				new LuaMethod("UpLoad", UpLoad),
				new LuaMethod("Play", Play),
				new LuaMethod("Stop", Stop),
				new LuaMethod("Clear", Clear),
				new LuaMethod("New", _CreateVoiceManager),
				new LuaMethod("GetClassType", GetClassType),
				new LuaMethod("__eq", Lua_Eq),
			};

			// The setter is null, so Lua can read FullPath but cannot assign it.
			LuaField[] fields = new LuaField[] 
			{
				new LuaField("FullPath", get_FullPath, null),
			};

			LuaScriptMgr.RegisterLib(L, "VoiceManager", typeof(VoiceManager), regs, fields, typeof(UnityEngine.MonoBehaviour));
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int _CreateVoiceManager(IntPtr L)
		{
			// luaL_error raises a Lua error and does not come back here, so the return below is
			// never reached.
			LuaDLL.luaL_error(L, "VoiceManager class does not have a constructor function");
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int GetClassType(IntPtr L)
		{
			LuaScriptMgr.Push(L, classType);
			// The return value tells Lua how many values were pushed, here the one Type.
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int get_FullPath(IntPtr L)
		{
			object o = LuaScriptMgr.GetLuaObject(L, 1);
			VoiceManager obj = (VoiceManager)o;

			if (obj == null)
			{
				// If slot 1 holds a table, the error reports an unknown member; any other value is
				// reported as indexing nil.
				LuaTypes types = LuaDLL.lua_type(L, 1);

				if (types == LuaTypes.LUA_TTABLE)
				{
					LuaDLL.luaL_error(L, "unknown member name FullPath");
				}
				else
				{
					LuaDLL.luaL_error(L, "attempt to index FullPath on a nil value");
				}
			}

			// luaL_error does not return to this code, so obj is never null when this line runs.
			LuaScriptMgr.Push(L, obj.FullPath);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int InitGhplus(IntPtr L)
		{
			// The count includes the object itself, so Lua calls this as obj:InitGhplus() with no
			// further arguments.
			LuaScriptMgr.CheckArgsCount(L, 1);
			VoiceManager obj = (VoiceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "VoiceManager");
			obj.InitGhplus();
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int Set(IntPtr L)
		{
			// Three slots are expected: the object followed by two strings.
			LuaScriptMgr.CheckArgsCount(L, 3);
			VoiceManager obj = (VoiceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "VoiceManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			obj.Set(arg0, arg1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int StartLat(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 1);
			VoiceManager obj = (VoiceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "VoiceManager");
			obj.StartLat();
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int StopLat(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 1);
			VoiceManager obj = (VoiceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "VoiceManager");
			obj.StopLat();
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int UpLoad(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 2);
			VoiceManager obj = (VoiceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "VoiceManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.UpLoad(arg0);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int Play(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 3);
			VoiceManager obj = (VoiceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "VoiceManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			// The cast to int drops any fraction, so a Lua value of 2.9 arrives as 2.
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
			obj.Play(arg0, arg1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int Stop(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 1);
			VoiceManager obj = (VoiceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "VoiceManager");
			obj.Stop();
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int Clear(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 1);
			VoiceManager obj = (VoiceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "VoiceManager");
			obj.Clear();
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int Lua_Eq(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 2);
			// Any value that is not a UnityEngine.Object becomes null here, so two such values
			// compare as equal.
			UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
			UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
			bool o = obj1 == obj2;
			LuaScriptMgr.Push(L, o);
			return 1;
		}
}
