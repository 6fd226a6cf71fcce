/*
 * Exposes the plain class UIRichText.RichContent to Lua under that name, with System.Object as the
 * base type. New builds an instance, and all six fields are read-write. PureText, OriginText,
 * ShowText and Value are strings, Type is a RichContentType value, and ID is a number. Getters
 * take the object from stack slot 1; setters take the new value from slot 3 and convert it. No
 * __eq is registered for this type.
 */
using System;
using LuaInterface;

public class UIRichText_RichContentWrap
{
	static Type classType = typeof(UIRichText.RichContent);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateUIRichText_RichContent),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Every field here has both a getter and a setter, so scripts can read and assign each
		// one.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("PureText", get_PureText, set_PureText),
			new LuaField("OriginText", get_OriginText, set_OriginText),
			new LuaField("ShowText", get_ShowText, set_ShowText),
			new LuaField("Value", get_Value, set_Value),
			new LuaField("Type", get_Type, set_Type),
			new LuaField("ID", get_ID, set_ID),
		};

		LuaScriptMgr.RegisterLib(L, "UIRichText.RichContent", typeof(UIRichText.RichContent), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUIRichText_RichContent(IntPtr L)
	{
		// lua_gettop counts the arguments. RichContent.New() passes 0 and makes an object, while
		// RichContent:New() passes the table as one argument and takes the error branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			UIRichText.RichContent obj = new UIRichText.RichContent();
			// The new object reaches Lua through PushObject, the same call UIRichText's Contents
			// getter uses.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: UIRichText.RichContent.New");
		}

		// The error branch falls through to here, which reports no results.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PureText(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// This is a plain cast, so a non-null value of another type throws InvalidCastException
		// before the null check is reached.
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		// A missing object raises a Lua error naming the field, worded by whether slot 1 was a Lua
		// table or something else.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name PureText");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index PureText on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.PureText);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OriginText(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OriginText");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OriginText on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.OriginText);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ShowText(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ShowText");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ShowText on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ShowText);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Value(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Value");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Value on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Value);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Type(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Type");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Type on a nil value");
			}
		}

		// Type is pushed as the enum value, the same kind of value the RichContentType wrapper's
		// getters push.
		LuaScriptMgr.Push(L, obj.Type);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PureText(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name PureText");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index PureText on a nil value");
			}
		}

		// Slot 3 holds the assigned value, after the object and the field name, as in c.PureText =
		// s.
		obj.PureText = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OriginText(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OriginText");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OriginText on a nil value");
			}
		}

		obj.OriginText = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ShowText(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ShowText");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ShowText on a nil value");
			}
		}

		obj.ShowText = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Value(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Value");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Value on a nil value");
			}
		}

		// Value is read with GetString, the same as the three text fields.
		obj.Value = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Type(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Type");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Type on a nil value");
			}
		}

		// Type takes a RichContentType value, such as one pushed by the RichContentType wrapper's
		// member getters or IntToEnum. GetNetObject fetches it as that type before the unboxing
		// cast.
		obj.Type = (UIRichText.RichContentType)LuaScriptMgr.GetNetObject(L, 3, typeof(UIRichText.RichContentType));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIRichText.RichContent obj = (UIRichText.RichContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
			}
		}

		// The cast to int drops any fraction, so assigning 12.5 stores 12.
		obj.ID = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
}
