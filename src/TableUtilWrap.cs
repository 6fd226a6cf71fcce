/*
 * Exposes TableUtil to Lua scripts under the library name "TableUtil". Register builds the table
 * of names and callbacks and passes it to LuaScriptMgr.RegisterLib, so later calls from Lua land
 * in the static callbacks below. Each method callback reads the TableUtil instance from stack slot
 * 1, converts the other Lua arguments, calls the matching instance method and pushes its single
 * result. Register must run on a Lua state before scripts can use these names.
 */
using System;
using LuaInterface;

public class TableUtilWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OpenFromData", OpenFromData),
			new LuaMethod("OpenFromTXT", OpenFromTXT),
			new LuaMethod("OpenFromMemory", OpenFromMemory),
			new LuaMethod("GetValue", GetValue),
			new LuaMethod("GetColumn", GetColumn),
			new LuaMethod("GetRecordsNum", GetRecordsNum),
			new LuaMethod("GetFieldsNum", GetFieldsNum),
			new LuaMethod("New", _CreateTableUtil),
			new LuaMethod("GetClassType", GetClassType),
		};

		// No fields or properties are exposed, so scripts reach TableUtil only through the methods
		// listed above.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "TableUtil", typeof(TableUtil), regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// Kept in a static field so that GetClassType pushes the same Type object on every call.
	/// </summary>
	static Type classType = typeof(TableUtil);
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateTableUtil(IntPtr L)
	{
		// lua_gettop gives the number of arguments passed, and only a call with none, such as
		// TableUtil.New(), builds an instance.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			TableUtil obj = new TableUtil();
			LuaScriptMgr.PushObject(L, obj);
			// The return value is the number of results left on the Lua stack, here just the new
			// object.
			return 1;
		}
		
		// Any argument at all, for example TableUtil.New(5), raises a Lua error instead of
		// constructing an instance.
		LuaDLL.luaL_error(L, "invalid arguments to method: TableUtil.New");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OpenFromData(IntPtr L)
	{
		// Slot 1 holds the instance that a colon call passes, so a count of two means one real
		// argument, and a wrong count is rejected before any value is read.
		LuaScriptMgr.CheckArgsCount(L, 2);
		TableUtil obj = (TableUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "TableUtil");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		var o = obj.OpenFromData(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OpenFromTXT(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TableUtil obj = (TableUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "TableUtil");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		var o = obj.OpenFromTXT(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OpenFromMemory(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TableUtil obj = (TableUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "TableUtil");
		// The Lua array in slot 2 is read as numbers and converted to a Byte[].
		Byte[] arg0 = LuaScriptMgr.GetArrayNumber<Byte>(L, 2);
		var o = obj.OpenFromMemory(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetValue(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		TableUtil obj = (TableUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "TableUtil");
		// Lua numbers arrive as doubles, and the cast truncates toward zero, so 2.7 becomes 2 and
		// -1.5 becomes -1.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		var o = obj.GetValue(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetColumn(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TableUtil obj = (TableUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "TableUtil");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		var o = obj.GetColumn(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRecordsNum(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TableUtil obj = (TableUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "TableUtil");
		var o = obj.GetRecordsNum();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetFieldsNum(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TableUtil obj = (TableUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "TableUtil");
		var o = obj.GetFieldsNum();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
