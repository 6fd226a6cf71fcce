/*
 * Exposes the static Localization API to Lua as a library named Localization. Register builds a
 * method table and a field table of callbacks and hands both to LuaScriptMgr.RegisterLib. Each
 * callback reads its arguments from the Lua stack, calls the matching static member, pushes any
 * result and returns how many values it pushed. Field setters read the new value from stack slot
 * 3, so they expect the table, key, value layout of an assignment, and the only state they touch
 * is Localization's own static data. Methods that accept either a number or a string choose the
 * overload at call time by testing the argument's type, number first.
 */
using System;
using LuaInterface;

public class LocalizationWrap
{
	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call.
	/// </summary>
	private static Type classType = typeof(Localization);

	public static void Register(IntPtr L)
	{
		// The names here are the keys Lua scripts call; New and GetClassType sit alongside the
		// real methods so scripts can query the wrapped type, while construction is refused.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("init", init),
			new LuaMethod("destroy", destroy),
			new LuaMethod("countryID", countryID),
			new LuaMethod("countryCode", countryCode),
			new LuaMethod("countryName", countryName),
			new LuaMethod("countryFlag", countryFlag),
			new LuaMethod("countryMoney", countryMoney),
			new LuaMethod("languageCustomID", languageCustomID),
			new LuaMethod("languageCode", languageCode),
			new LuaMethod("languageName", languageName),
			new LuaMethod("languageDirectory", languageDirectory),
			new LuaMethod("translationCode", translationCode),
			new LuaMethod("text", text),
			new LuaMethod("text_item", text_item),
			new LuaMethod("text_quest", text_quest),
			new LuaMethod("New", _CreateLocalization),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry pairs a getter with a setter, so Lua reads and writes go straight through to
		// Localization's static fields and nothing is cached in this wrapper.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("currentCountry", get_currentCountry, set_currentCountry),
			new LuaField("currentLanguage", get_currentLanguage, set_currentLanguage),
			new LuaField("countryCodeTable", get_countryCodeTable, set_countryCodeTable),
			new LuaField("countryIdTable", get_countryIdTable, set_countryIdTable),
			new LuaField("languageCodeTable", get_languageCodeTable, set_languageCodeTable),
			new LuaField("languageIdTable", get_languageIdTable, set_languageIdTable),
			new LuaField("bInited", get_bInited, set_bInited),
		};

		// The last argument is null, so Localization is registered with no base type.
		LuaScriptMgr.RegisterLib(L, "Localization", typeof(Localization), regs, fields, null);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLocalization(IntPtr L)
	{
		// Localization is used only through static members, so calling New from Lua raises a Lua
		// error instead of creating an instance.
		LuaDLL.luaL_error(L, "Localization class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentCountry(IntPtr L)
	{
		LuaScriptMgr.Push(L, Localization.currentCountry);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentLanguage(IntPtr L)
	{
		LuaScriptMgr.Push(L, Localization.currentLanguage);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_countryCodeTable(IntPtr L)
	{
		// The dictionaries go out through PushObject rather than Push, so Lua receives the
		// dictionary as an object.
		LuaScriptMgr.PushObject(L, Localization.countryCodeTable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_countryIdTable(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Localization.countryIdTable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_languageCodeTable(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Localization.languageCodeTable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_languageIdTable(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Localization.languageIdTable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bInited(IntPtr L)
	{
		LuaScriptMgr.Push(L, Localization.bInited);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currentCountry(IntPtr L)
	{
		// Slot 3 holds the assigned value, after the table at 1 and the key at 2, which is the
		// order Lua uses for an assignment through the field table.
		Localization.currentCountry = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currentLanguage(IntPtr L)
	{
		Localization.currentLanguage = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_countryCodeTable(IntPtr L)
	{
		// GetNetObject is asked for the exact dictionary type and its result is cast to it, so the
		// assigned value must be a Dictionary<string, string[]>; the id tables below expect
		// Dictionary<int, string[]> instead.
		Localization.countryCodeTable = (System.Collections.Generic.Dictionary<string, string[]>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, string[]>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_countryIdTable(IntPtr L)
	{
		Localization.countryIdTable = (System.Collections.Generic.Dictionary<int, string[]>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<int, string[]>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_languageCodeTable(IntPtr L)
	{
		Localization.languageCodeTable = (System.Collections.Generic.Dictionary<string, string[]>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, string[]>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_languageIdTable(IntPtr L)
	{
		Localization.languageIdTable = (System.Collections.Generic.Dictionary<int, string[]>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<int, string[]>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bInited(IntPtr L)
	{
		// Lets Lua overwrite the initialised flag directly, separately from calling init or
		// destroy.
		Localization.bInited = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int init(IntPtr L)
	{
		// init takes no arguments; the int it returns is pushed back unchanged as a Lua number.
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = Localization.init();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int destroy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		Localization.destroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int countryID(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		int o = Localization.countryID(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int countryCode(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The Lua number is cast to int, which truncates toward zero, so an argument of 3.9
		// becomes country id 3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string o = Localization.countryCode(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int countryName(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The int test runs first, so a number argument goes to the id overload; the string
		// overload is tried only when that test fails.
		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(int)))
		{
			// lua_tonumber gives a double and the cast drops any fraction, so 2.5 looks up entry
			// 2.
			int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
			string o = Localization.countryName(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(string)))
		{
			string arg0 = LuaScriptMgr.GetString(L, 1);
			string o = Localization.countryName(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		// Reached when there are no arguments, more than one, or a single argument of neither
		// type, such as a table or nil.
		LuaDLL.luaL_error(L, "invalid arguments to method: Localization.countryName");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int countryFlag(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Same number-then-string dispatch as countryName, with each branch calling the matching
		// countryFlag overload.
		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(int)))
		{
			int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
			string o = Localization.countryFlag(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(string)))
		{
			string arg0 = LuaScriptMgr.GetString(L, 1);
			string o = Localization.countryFlag(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Localization.countryFlag");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int countryMoney(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Unlike the overloaded methods, the argument is read with GetLuaString after a fixed
		// count check, so Lua is offered only the string form.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = Localization.countryMoney(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int languageCustomID(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		int o = Localization.languageCustomID(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int languageCode(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string o = Localization.languageCode(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int languageName(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Same number-then-string dispatch as countryName and countryFlag, applied to language
		// names.
		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(int)))
		{
			int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
			string o = Localization.languageName(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(string)))
		{
			string arg0 = LuaScriptMgr.GetString(L, 1);
			string o = Localization.languageName(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Localization.languageName");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int languageDirectory(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = Localization.languageDirectory(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int translationCode(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = Localization.translationCode(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int text(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Text lookups take only a numeric key, truncated to int; text_item and text_quest below
		// follow the same shape against their own Localization methods.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string o = Localization.text(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int text_item(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string o = Localization.text_item(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int text_quest(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string o = Localization.text_quest(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
