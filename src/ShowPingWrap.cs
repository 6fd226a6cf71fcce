/*
 * Exposes the ShowPing component to Lua. Register builds a table of method callbacks and a table
 * of getter and setter pairs for fields, then passes both to LuaScriptMgr.RegisterLib under the
 * name "ShowPing", with MonoBehaviour as the base type. Each callback reads its arguments from the
 * Lua stack at L, with the target object in slot 1, and returns how many values it pushed back.
 * Lua scripts cannot create new instances, so they only work with components that already exist.
 */
using LuaInterface;

public class ShowPingWrap
{
	public ShowPingWrap()
	{
	}

	static System.Type classType = typeof(ShowPing);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Begin", Begin),
			new LuaMethod("Pause", Pause),
			new LuaMethod("Response", Response),
			new LuaMethod("New", _CreateShowPing),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("loopSec", get_loopSec, set_loopSec),
			new LuaField("m_stateImage", get_m_stateImage, set_m_stateImage),
		};

		LuaScriptMgr.RegisterLib(L, "ShowPing", typeof(ShowPing), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateShowPing(System.IntPtr L)
	{
		// luaL_error raises a Lua error, so a script that calls ShowPing.New gets an error instead
		// of an object.
		LuaDLL.luaL_error(L, "ShowPing class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_loopSec(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ShowPing obj = (ShowPing)o;

		// A null object means slot 1 was not a ShowPing. A table gets the "unknown member"
		// message, and any other value, such as nil, gets the "nil value" message.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name loopSec");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index loopSec on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.loopSec);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_stateImage(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ShowPing obj = (ShowPing)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_stateImage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_stateImage on a nil value");
			}
		}

		// The Image array goes to Lua as a whole array, not as single elements.
		LuaScriptMgr.PushArray(L, obj.m_stateImage);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_loopSec(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ShowPing obj = (ShowPing)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name loopSec");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index loopSec on a nil value");
			}
		}

		// The value is read from slot 3, which holds the assigned value; slot 2 is not used. The
		// cast to int cuts off the fraction toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
		obj.loopSec = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_stateImage(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ShowPing obj = (ShowPing)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_stateImage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_stateImage on a nil value");
			}
		}

		// The whole array is replaced, not merged with the old one.
		obj.m_stateImage = LuaScriptMgr.GetArrayObject<UnityEngine.UI.Image>(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Begin(System.IntPtr L)
	{
		// Begin, Pause and Response accept only the object itself, so a colon call that passes
		// extra arguments fails this check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		ShowPing obj = (ShowPing)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ShowPing");
		obj.Begin();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Pause(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ShowPing obj = (ShowPing)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ShowPing");
		obj.Pause();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Response(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ShowPing obj = (ShowPing)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ShowPing");
		obj.Response();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// With "as", any value that is not a UnityEngine.Object becomes null. Two such values
		// therefore compare equal, because null == null is true.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's overloaded ==, which also treats a destroyed object as
		// equal to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
