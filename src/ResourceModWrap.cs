/*
 * Exposes ResourceMod to Lua under the name "ResourceMod", with UIMod named as the base type. It
 * provides two instance methods, Show and Set, and a resText array field that Lua can both read
 * and assign. Each callback takes self from stack slot 1 and converts the remaining Lua arguments.
 * It then calls the instance and returns how many values it pushed. "New" raises an error, so Lua
 * can't create one.
 */
using System;
using LuaInterface;

public class ResourceModWrap
{
	public ResourceModWrap()
	{
	}
	private static Type classType = typeof(ResourceMod);

	public static void Register(IntPtr L)
	{
		LuaMethod[] reg = new LuaMethod[]{
			new LuaMethod("Show", Show),
			new LuaMethod("Set", Set),
			new LuaMethod("New", _CreateResourceMod),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]{
			new LuaField("resText", get_resText, set_resText),
		};

		LuaScriptMgr.RegisterLib(L, "ResourceMod", typeof(ResourceMod), reg, fields, typeof(UIMod));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateResourceMod(IntPtr L)
	{
		LuaDLL.luaL_error(L, "ResourceMod class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resText(IntPtr L)
	{
		// The indexed value arrives in slot 1; the cast throws if it is a non-null object of
		// another type.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ResourceMod obj = (ResourceMod)o;

		// Null means slot 1 held no ResourceMod. A table means the class table itself was indexed,
		// so it gets "unknown member"; anything else gets the nil-index message.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name resText");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index resText on a nil value");
			}
		}

		// The whole UIText array is pushed as one Lua value.
		LuaScriptMgr.PushArray(L, obj.resText);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_resText(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ResourceMod obj = (ResourceMod)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name resText");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index resText on a nil value");
			}
		}

		// Per __newindex (object, key, value), the new value is at slot 3; it is read as a UIText
		// array that replaces the old one.
		obj.resText = LuaScriptMgr.GetArrayObject<UIText>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		// The count includes self, so the call is rm:Show(resType, show).
		LuaScriptMgr.CheckArgsCount(L, 3);
		ResourceMod obj = (ResourceMod)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ResourceMod");
		// The (int) cast truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
		int resType = (int)LuaScriptMgr.GetNumber(L, 2);
		bool show = LuaScriptMgr.GetBoolean(L, 3);
		obj.Show(resType, show);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Set(IntPtr L)
	{
		// Self plus four values: rm:Set(resType, num, instant, unformat). Both numbers are
		// truncated like in Show.
		LuaScriptMgr.CheckArgsCount(L, 5);
		ResourceMod obj = (ResourceMod)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ResourceMod");
		int resType = (int)LuaScriptMgr.GetNumber(L, 2);
		int num = (int)LuaScriptMgr.GetNumber(L, 3);
		bool instant = LuaScriptMgr.GetBoolean(L, 4);
		bool unformat = LuaScriptMgr.GetBoolean(L, 5);
		// Slots 2 to 5 reach Set in the same order Lua passed them.
		obj.Set(resType, num, instant, unformat);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// As in the other wrappers, non-Unity values become null and compare as equal, and a
		// destroyed object equals null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
