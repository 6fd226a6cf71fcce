/*
 * Exposes AudioSourceAgent to Lua by registering callbacks that convert between Lua stack slots
 * and the component's members. Register builds a method table and a property table and hands both
 * to LuaScriptMgr.RegisterLib, with MonoBehaviour as the base type. Each callback takes the Lua
 * state, finds its target object in stack slot 1, and returns how many values it pushed back.
 * Property getters push one value, setters read the new value from slot 3 and push nothing, and
 * methods check the argument count before fetching self. The only static state is the cached type
 * object.
 */
using LuaInterface;

public class AudioSourceAgentWrap
{
	/// <summary>
	/// Cached once and pushed to Lua by GetClassType, so each call reuses the same Type instance.
	/// </summary>
	private static System.Type classType = typeof(AudioSourceAgent);

	public static void Register(System.IntPtr L)
	{
		// Maps Lua-visible names to the static callbacks below; "New" goes to a callback that
		// raises an error, and "__eq" installs the equality metamethod used by == in Lua.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnDestroy", OnDestroy),
			new LuaMethod("Play", Play),
			new LuaMethod("Stop", Stop),
			new LuaMethod("OnSwitchChanged", OnSwitchChanged),
			new LuaMethod("New", _CreateAudioSourceAgent),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter with a setter; AudioSource is registered with a null setter,
		// so Lua has no assignment path for it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("playOnEnable", get_playOnEnable, set_playOnEnable),
			new LuaField("audioType", get_audioType, set_audioType),
			new LuaField("mode", get_mode, set_mode),
			new LuaField("fadeTime", get_fadeTime, set_fadeTime),
			new LuaField("clip", get_clip, set_clip),
			new LuaField("volume", get_volume, set_volume),
			new LuaField("AudioSource", get_AudioSource, null),
		};

		LuaScriptMgr.RegisterLib(L, "AudioSourceAgent", typeof(AudioSourceAgent), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAudioSourceAgent(System.IntPtr L)
	{
		// Instances come from the component system rather than Lua, so calling New from Lua raises
		// this error; the return statement only completes the C# signature.
		LuaDLL.luaL_error(L, "AudioSourceAgent class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		// One result is on the stack: the Type pushed above.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_playOnEnable(System.IntPtr L)
	{
		// The receiver is the value in slot 1; a null result from the cast means slot 1 did not
		// yield an agent.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			// A table in slot 1 means the member was looked up on something other than an agent,
			// so the error names an unknown member; any other type is reported as indexing nil.
			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name playOnEnable");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index playOnEnable on a nil value");
			}
		}

		// Only reached with a non-null obj; the bool is pushed as a single Lua result.
		LuaScriptMgr.Push(L, obj.playOnEnable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_audioType(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name audioType");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index audioType on a nil value");
			}
		}

		// The AudioManager.AudioType enum value is pushed as a .NET object, and the same
		// conversion is read back in set_audioType.
		LuaScriptMgr.Push(L, obj.audioType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mode(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name mode");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index mode on a nil value");
			}
		}

		// Pushes the AudioSourceAgent.PlayMode enum value, which set_mode reads back with the
		// matching type.
		LuaScriptMgr.Push(L, obj.mode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fadeTime(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name fadeTime");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index fadeTime on a nil value");
			}
		}

		// The float widens to a Lua number without loss.
		LuaScriptMgr.Push(L, obj.fadeTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clip(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name clip");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index clip on a nil value");
			}
		}

		// Pushes the AudioClip reference; a clip that is not set is pushed as whatever Push
		// produces for null.
		LuaScriptMgr.Push(L, obj.clip);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_volume(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name volume");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index volume on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.volume);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AudioSource(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name AudioSource");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index AudioSource on a nil value");
			}
		}

		// Read-only from Lua, since no setter is registered for AudioSource.
		LuaScriptMgr.Push(L, obj.AudioSource);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_playOnEnable(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name playOnEnable");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index playOnEnable on a nil value");
			}
		}

		// For assignment the new value sits in slot 3, and slot 2 is left unread; zero results are
		// returned.
		obj.playOnEnable = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_audioType(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name audioType");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index audioType on a nil value");
			}
		}

		// GetNetObject is given the enum type so the Lua value is checked and converted to
		// AudioManager.AudioType before the cast.
		obj.audioType = (AudioManager.AudioType)LuaScriptMgr.GetNetObject(L, 3, typeof(AudioManager.AudioType));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mode(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name mode");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index mode on a nil value");
			}
		}

		obj.mode = (AudioSourceAgent.PlayMode)LuaScriptMgr.GetNetObject(L, 3, typeof(AudioSourceAgent.PlayMode));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fadeTime(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name fadeTime");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index fadeTime on a nil value");
			}
		}

		// The Lua number arrives as a double and is narrowed to float, so 0.1 is stored as the
		// nearest float value.
		obj.fadeTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clip(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name clip");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index clip on a nil value");
			}
		}

		// GetUnityObject is given the AudioClip type, so the value in slot 3 must be a Unity clip
		// object.
		obj.clip = (UnityEngine.AudioClip)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.AudioClip));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_volume(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name volume");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index volume on a nil value");
			}
		}

		// Narrowed to float in the same way as fadeTime.
		obj.volume = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDestroy(System.IntPtr L)
	{
		// Self is the only argument; GetUnityObjectSelf uses the class name when it reports a bad
		// receiver.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AudioSourceAgent");
		obj.OnDestroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Same self-only pattern as OnDestroy, forwarding straight to the component.
		AudioSourceAgent obj = (AudioSourceAgent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AudioSourceAgent");
		obj.Play();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Stop(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AudioSourceAgent obj = (AudioSourceAgent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AudioSourceAgent");
		obj.Stop();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnSwitchChanged(System.IntPtr L)
	{
		// Exactly three values are expected: self in slot 1, the AudioType in slot 2 and the bool
		// in slot 3, passed in that order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		AudioSourceAgent obj = (AudioSourceAgent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AudioSourceAgent");
		AudioManager.AudioType arg0 = (AudioManager.AudioType)LuaScriptMgr.GetNetObject(L, 2, typeof(AudioManager.AudioType));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.OnSwitchChanged(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The "as" casts turn any non-Unity value into null instead of throwing.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// UnityEngine.Object's overloaded == applies here, so two destroyed objects, or two values
		// that were not Unity objects, both compare equal as null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
