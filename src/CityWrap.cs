/*
 * Binds the City component to Lua under the name "City", with MonoBehaviour as its base type.
 * Register gathers three instance methods plus New, GetClassType and __eq, and nine fields that
 * each have a getter and a setter. Getters take the City from stack slot 1 and push one field
 * value. Setters take the City from slot 1 and the new value from slot 3, converting it to the
 * field's exact type: four Transforms, one GameObject, a FightStage, a HomeStage, a Camera2D and
 * two floats. Method callbacks check the argument count, which includes the City itself, before
 * reading anything.
 */
using System;
using LuaInterface;
using UnityEngine.Events;
using UnityEngine;

public class CityWrap
{
	public CityWrap() {}
	/// <summary>
	/// Cached once, so GetClassType returns the same Type object to every caller.
	/// </summary>
	private static Type classType = typeof(City);

	public static void Register(IntPtr L)
	{
		// The strings are the names Lua sees. Changing one changes what scripts must call, while
		// the C# callback stays the same.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("SelectBuilding", SelectBuilding),
			new LuaMethod("Snow", Snow),
			new LuaMethod("SnowStart", SnowStart),
			new LuaMethod("New", _CreateCity),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// None of these entries has a null setter, so every field listed is both readable and
		// writable from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("buildingList", get_buildingList, set_buildingList),
			new LuaField("fightStage", get_fightStage, set_fightStage),
			new LuaField("homeStage", get_homeStage, set_homeStage),
			new LuaField("camera", get_camera, set_camera),
			new LuaField("clearOnDisable", get_clearOnDisable, set_clearOnDisable),
			new LuaField("outUnlock", get_outUnlock, set_outUnlock),
			new LuaField("snow", get_snow, set_snow),
			new LuaField("snowDuration", get_snowDuration, set_snowDuration),
			new LuaField("snowInterval", get_snowInterval, set_snowInterval),
		};

		LuaScriptMgr.RegisterLib(L, "City", typeof(City), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCity(IntPtr L)
	{
		
		// luaL_error does not return normally, so Lua cannot create a City through this table, and
		// the return 0 is never reached.
		LuaDLL.luaL_error(L, "City class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_buildingList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// A non-null object of another type throws InvalidCastException at this cast, before the
		// null check is reached.
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 gets the unknown-member message; nil or any other non-object gets
			// the nil-index message.
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name buildingList");
			else
				LuaDLL.luaL_error(L, "attempt to index buildingList on a nil value");
		}

		LuaScriptMgr.Push(L, obj.buildingList);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fightStage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fightStage");
			else
				LuaDLL.luaL_error(L, "attempt to index fightStage on a nil value");
		}

		LuaScriptMgr.Push(L, obj.fightStage);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_homeStage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name homeStage");
			else
				LuaDLL.luaL_error(L, "attempt to index homeStage on a nil value");
		}

		LuaScriptMgr.Push(L, obj.homeStage);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_camera(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name camera");
			else
				LuaDLL.luaL_error(L, "attempt to index camera on a nil value");
		}

		LuaScriptMgr.Push(L, obj.camera);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clearOnDisable(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name clearOnDisable");
			else
				LuaDLL.luaL_error(L, "attempt to index clearOnDisable on a nil value");
		}

		// clearOnDisable holds a Transform, the same type that set_clearOnDisable reads back.
		LuaScriptMgr.Push(L, obj.clearOnDisable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_outUnlock(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name outUnlock");
			else
				LuaDLL.luaL_error(L, "attempt to index outUnlock on a nil value");
		}

		LuaScriptMgr.Push(L, obj.outUnlock);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_snow(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name snow");
			else
				LuaDLL.luaL_error(L, "attempt to index snow on a nil value");
		}

		LuaScriptMgr.Push(L, obj.snow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_snowDuration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name snowDuration");
			else
				LuaDLL.luaL_error(L, "attempt to index snowDuration on a nil value");
		}

		// The float snowDuration reaches Lua as an ordinary number.
		LuaScriptMgr.Push(L, obj.snowDuration);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_snowInterval(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name snowInterval");
			else
				LuaDLL.luaL_error(L, "attempt to index snowInterval on a nil value");
		}

		LuaScriptMgr.Push(L, obj.snowInterval);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_buildingList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name buildingList");
			else
				LuaDLL.luaL_error(L, "attempt to index buildingList on a nil value");
		}

		// GetUnityObject is asked for a Transform from slot 3, and the result is then cast to that
		// type.
		obj.buildingList = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fightStage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fightStage");
			else
				LuaDLL.luaL_error(L, "attempt to index fightStage on a nil value");
		}

		// The same lookup is used with FightStage as the requested type, so the setter expects a
		// FightStage from slot 3.
		obj.fightStage = (FightStage)LuaScriptMgr.GetUnityObject(L, 3, typeof(FightStage));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_homeStage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name homeStage");
			else
				LuaDLL.luaL_error(L, "attempt to index homeStage on a nil value");
		}

		obj.homeStage = (HomeStage)LuaScriptMgr.GetUnityObject(L, 3, typeof(HomeStage));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_camera(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name camera");
			else
				LuaDLL.luaL_error(L, "attempt to index camera on a nil value");
		}

		// camera is typed Camera2D, so the value from slot 3 is requested and cast as that type,
		// not as Unity's Camera.
		obj.camera = (Camera2D)LuaScriptMgr.GetUnityObject(L, 3, typeof(Camera2D));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clearOnDisable(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name clearOnDisable");
			else
				LuaDLL.luaL_error(L, "attempt to index clearOnDisable on a nil value");
		}

		// clearOnDisable is set as a Transform, like buildingList and outUnlock.
		obj.clearOnDisable = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_outUnlock(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name outUnlock");
			else
				LuaDLL.luaL_error(L, "attempt to index outUnlock on a nil value");
		}

		obj.outUnlock = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_snow(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name snow");
			else
				LuaDLL.luaL_error(L, "attempt to index snow on a nil value");
		}

		// snow is a GameObject rather than a component, so the requested type is GameObject.
		obj.snow = (GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_snowDuration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name snowDuration");
			else
				LuaDLL.luaL_error(L, "attempt to index snowDuration on a nil value");
		}

		// The Lua double is narrowed to float, so a value such as 0.1 is stored as the nearest
		// float.
		obj.snowDuration = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_snowInterval(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		City obj = (City)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name snowInterval");
			else
				LuaDLL.luaL_error(L, "attempt to index snowInterval on a nil value");
		}

		// snowInterval is narrowed to float in the same way as snowDuration.
		obj.snowInterval = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SelectBuilding(IntPtr L)
	{
		// The count of two covers the City in slot 1, as a Lua colon call passes it, and the
		// Transform in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		City obj = (City)LuaScriptMgr.GetUnityObjectSelf(L, 1, "City");
		Transform arg0 = (Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(Transform));
		obj.SelectBuilding(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Snow(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		City obj = (City)LuaScriptMgr.GetUnityObjectSelf(L, 1, "City");
		// Slot 2 is read as a bool and forwarded unchanged to City.Snow.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.Snow(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SnowStart(IntPtr L)
	{
		// SnowStart takes nothing but the City, so the count must be exactly one.
		LuaScriptMgr.CheckArgsCount(L, 1);
		City obj = (City)LuaScriptMgr.GetUnityObjectSelf(L, 1, "City");
		obj.SnowStart();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's overloaded == is used, so a destroyed City compares equal to a missing one, and
		// two non-Unity values both compare as null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
