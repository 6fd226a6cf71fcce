/*
 * Exposes the transform's parent to Lua scripts. Register binds the SetParent method and a
 * read-write parent field under the Lua name UnityEngine.Transform, with Component as the base
 * type. Each callback reads its values from the Lua stack and returns the number of results it
 * pushed. The field accessors take the object from slot 1, and a write takes the new value from
 * slot 3.
 */
using System;
using UnityEngine;
using LuaInterface;

// Only what scripts use to place objects: a transform's parent and SetParent.
public class TransformWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetParent", SetParent),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("parent", get_parent, set_parent),
		};

		LuaScriptMgr.RegisterLib(L, "UnityEngine.Transform", typeof(Transform), regs, fields, typeof(Component));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_parent(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Transform obj = (Transform)o;

		// When slot 1 holds no Transform, a Lua error is raised whose wording tells a table
		// without this member from an index on nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name parent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index parent on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.parent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_parent(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Transform obj = (Transform)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name parent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index parent on a nil value");
			}
		}

		// Slot 3 holds the assigned value, after the object and the field name, as in t.parent =
		// p.
		obj.parent = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetParent(IntPtr L)
	{
		// Two values: the transform itself and the new parent, as in t:SetParent(p).
		LuaScriptMgr.CheckArgsCount(L, 2);
		Transform obj = (Transform)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Transform");
		Transform arg0 = (Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(Transform));
		obj.SetParent(arg0);
		return 0;
	}
}
