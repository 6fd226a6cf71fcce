/*
 * Exposes ScenceManager to Lua under the name "ScenceManager", with MonoBehaviour named as the
 * base type. It provides one instance method, Change, and two fields, cityScence and
 * worldMapScence. Lua can read those fields but not assign them, since their setters are null.
 * Each getter checks that stack slot 1 holds a ScenceManager before pushing the field. "New"
 * raises an error, so Lua can't create one.
 */
using System;
using LuaInterface;

public class ScenceManagerWrap
{
	public ScenceManagerWrap()
	{
	}
	private static Type classType = typeof(ScenceManager);

	public static void Register(IntPtr L)
	{
		LuaMethod[] reg = new LuaMethod[]{
			new LuaMethod("Change", Change),
			new LuaMethod("New", _CreateScenceManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// A null setter leaves each field read-only from Lua.
		LuaField[] fields = new LuaField[]{
			new LuaField("cityScence", get_cityScence, null),
			new LuaField("worldMapScence", get_worldMapScence, null),
		};

		LuaScriptMgr.RegisterLib(L, "ScenceManager", typeof(ScenceManager), reg, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateScenceManager(IntPtr L)
	{
		LuaDLL.luaL_error(L, "ScenceManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cityScence(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ScenceManager obj = (ScenceManager)o;

		// Null means slot 1 wasn't a ScenceManager. A table means the class table itself was
		// indexed, so it reports an unknown member; any other value gets the nil-index message.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cityScence");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cityScence on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.cityScence);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_worldMapScence(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ScenceManager obj = (ScenceManager)o;

		// Same check and messages as get_cityScence, with this field's name.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name worldMapScence");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index worldMapScence on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.worldMapScence);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Change(IntPtr L)
	{
		// Two arguments including self, so the call is sm:Change(name).
		LuaScriptMgr.CheckArgsCount(L, 2);
		ScenceManager obj = (ScenceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ScenceManager");
        string name = LuaScriptMgr.GetLuaString(L, 2);
		obj.Change(name);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Non-Unity values become null and compare as equal; Unity's == also treats a destroyed
		// object as null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
