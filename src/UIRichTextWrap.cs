/*
 * Exposes UIRichText components to Lua under the name UIRichText, registered with UIText as the
 * base type. Refresh and Update are bound as methods; uiMod, controlID, maskModel and text are
 * read-write fields; Contents is read-only. Field getters take the object from stack slot 1 and
 * push one value. Setters take the new value from slot 3, convert it to the field's C# type and
 * push nothing. The methods check their argument count first, take self from slot 1 and call
 * straight through.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UIRichTextWrap
{
	static Type classType = typeof(UIRichText);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Refresh", Refresh),
			new LuaMethod("Update", Update),
			new LuaMethod("New", _CreateUIRichText),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a Lua name with its getter and setter; Contents has a null setter, so
		// scripts can read it but get no assignment hook.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("uiMod", get_uiMod, set_uiMod),
			new LuaField("controlID", get_controlID, set_controlID),
			new LuaField("maskModel", get_maskModel, set_maskModel),
			new LuaField("text", get_text, set_text),
			new LuaField("Contents", get_Contents, null),
		};

		LuaScriptMgr.RegisterLib(L, "UIRichText", typeof(UIRichText), regs, fields, typeof(UIText));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUIRichText(IntPtr L)
	{
		// Components are not built from Lua, so New only raises a Lua error.
		LuaDLL.luaL_error(L, "UIRichText class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uiMod(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// This is a plain cast, so a non-null object of another type throws InvalidCastException
		// before the null check runs.
		UIRichText obj = (UIRichText)o;

		// A missing object raises a Lua error naming the field, worded by whether slot 1 was a Lua
		// table or something else.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name uiMod");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index uiMod on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.uiMod);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_controlID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText obj = (UIRichText)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name controlID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index controlID on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.controlID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maskModel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText obj = (UIRichText)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maskModel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maskModel on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.maskModel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_text(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText obj = (UIRichText)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name text");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index text on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.text);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Contents(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText obj = (UIRichText)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Contents");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Contents on a nil value");
			}
		}

		// Contents is pushed with PushObject, the call the RichContent wrapper's New also uses for
		// its new objects.
		LuaScriptMgr.PushObject(L, obj.Contents);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_uiMod(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText obj = (UIRichText)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name uiMod");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index uiMod on a nil value");
			}
		}

		// Slot 3 holds the assigned value, after the object and the field name, as in rt.uiMod =
		// m; it is read as a UIMod component.
		obj.uiMod = (UIMod)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIMod));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_controlID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText obj = (UIRichText)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name controlID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index controlID on a nil value");
			}
		}

		// The cast to int drops any fraction, so assigning 7.9 stores 7.
		obj.controlID = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maskModel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText obj = (UIRichText)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maskModel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maskModel on a nil value");
			}
		}

		// The assigned value is read as a GameObject.
		obj.maskModel = (GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_text(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText obj = (UIRichText)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name text");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index text on a nil value");
			}
		}

		// The assigned value is read with GetString.
		obj.text = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Refresh(IntPtr L)
	{
		// Only the component itself is passed, as in rt:Refresh().
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIRichText obj = (UIRichText)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIRichText");
		obj.Refresh();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIRichText obj = (UIRichText)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIRichText");
		// This runs the component's Update at once, apart from the per-frame call Unity makes to a
		// MonoBehaviour method with this name.
		obj.Update();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that are not Unity objects become null, and Unity's == then compares, so a
		// destroyed component equals nil.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
