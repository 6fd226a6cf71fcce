/*
 * Makes the UIRichText.RichContentType enum usable from Lua under that name. Each of the four
 * member names is a getter that pushes that member. IntToEnum turns a number into a member, and
 * GetClassType hands back the enum's Type. RichContent's Type setter reads these same values back
 * through GetNetObject.
 */
using System;
using LuaInterface;

/// <summary>
/// The values are read-only fields of the table; they arrive as userdata, so __eq compares them by
/// value.
/// </summary>
public class UIRichText_RichContentTypeWrap
{
	static Type classType = typeof(UIRichText.RichContentType);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("IntToEnum", IntToEnum),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Normal", get_Normal, null),
			new LuaField("LinkText", get_LinkText, null),
			new LuaField("Image", get_Image, null),
			new LuaField("Url", get_Url, null),
		};

		LuaScriptMgr.RegisterLib(L, "UIRichText.RichContentType", typeof(UIRichText.RichContentType), regs, fields, typeof(System.Enum));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Normal(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIRichText.RichContentType.Normal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LinkText(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIRichText.RichContentType.LinkText);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Image(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIRichText.RichContentType.Image);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Url(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIRichText.RichContentType.Url);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The int cast drops any fraction, so 2.9 gives 2, and every integer converts, including
		// one with no named member.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		UIRichText.RichContentType o = (UIRichText.RichContentType)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		object arg0 = LuaScriptMgr.GetLuaObject(L, 1);
		object arg1 = LuaScriptMgr.GetLuaObject(L, 2);
		// The static object.Equals is true for two nulls and otherwise defers to the first value's
		// Equals, under which two boxed enum values match when their type and value agree.
		bool o = Equals(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
