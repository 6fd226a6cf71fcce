/*
 * Exposes RecUtil to Lua as the global library RecUtil, registered with System.Object as its base,
 * so instances are fetched as plain managed objects. Register maps Lua names to static callbacks
 * and adds a read-only frame field. Instances come from New, which takes no arguments, or from
 * GetInstance; the other instance callbacks read the object from slot 1 with GetNetObjectSelf.
 * Create and WriteOpData choose an overload from the number and types of the stack values, while
 * the rest demand a fixed count. Only New, GetInstance, IsRec, Create, GetClassType and frame push
 * a value back to Lua.
 */
using System;
using LuaInterface;

public class RecUtilWrap
{
	public static void Register(IntPtr L)
	{
		// New, GetInstance and GetClassType do not read an instance from slot 1; every other entry
		// expects the RecUtil object there.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetInstance", GetInstance),
			new LuaMethod("IsRec", IsRec),
			new LuaMethod("Create", Create),
			new LuaMethod("Close", Close),
			new LuaMethod("WriteOpData", WriteOpData),
			new LuaMethod("WriteClickWorld", WriteClickWorld),
			new LuaMethod("WriteClickCity", WriteClickCity),
			new LuaMethod("WriteNetData", WriteNetData),
			new LuaMethod("ReadOpData_int", ReadOpData_int),
			new LuaMethod("ReadOpData_float", ReadOpData_float),
			new LuaMethod("ReadNetData", ReadNetData),
			new LuaMethod("ReadCamera", ReadCamera),
			new LuaMethod("ReadClickWorld", ReadClickWorld),
			new LuaMethod("ReadClickCity", ReadClickCity),
			new LuaMethod("TryRead", TryRead),
			new LuaMethod("FrameUpdate", FrameUpdate),
			new LuaMethod("WriteCamera", WriteCamera),
			new LuaMethod("New", _CreateRecUtil),
			new LuaMethod("GetClassType", GetClassType),
		};

		// frame has only a getter, so Lua can read it but not assign it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("frame", get_frame, null),
		};

		LuaScriptMgr.RegisterLib(L, "RecUtil", typeof(RecUtil), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateRecUtil(IntPtr L)
	{
		// lua_gettop gives the number of values passed. Only zero is accepted, so RecUtil.New()
		// succeeds and RecUtil.New(x) raises an error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			// Each call builds a new, separate RecUtil and pushes it as the single result.
			RecUtil obj = new RecUtil();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: RecUtil.New");
		}

		return 0;
	}

	static Type classType = typeof(RecUtil);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_frame(IntPtr L)
	{
		// Slot 1 holds the value being indexed; when no RecUtil comes back, the check below only
		// decides which message the Lua error carries.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		RecUtil obj = (RecUtil)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 yields the unknown-member message, and any other value that gave
			// no RecUtil yields the nil-index message.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name frame");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index frame on a nil value");
			}
		}

		// frame is read on each access from Lua rather than cached in the binding.
		LuaScriptMgr.Push(L, obj.frame);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		// Accepts no arguments, so it is called with a dot, as RecUtil.GetInstance(); whatever
		// RecUtil.GetInstance returns is pushed as the one result.
		LuaScriptMgr.CheckArgsCount(L, 0);
		RecUtil o = RecUtil.GetInstance();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsRec(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		bool o = obj.IsRec();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The overload is chosen by count alone. For example, rec:Create("a") has two stack values
		// and calls Create(string), while rec:Create("a", true) has three and calls Create(string,
		// bool); any other count raises an error. In both branches the boolean from Create is the
		// call's only result.
		if (count == 2)
		{
			RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			bool o = obj.Create(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3)
		{
			RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
			bool o = obj.Create(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: RecUtil.Create");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Close(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		obj.Close();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteOpData(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Branches are tried in order, and the first whose CheckTypes accepts slots 1 to 5 runs.
		// The float signature is therefore tested before the int and object ones, and a fifth
		// value rejected by both numeric checks can still match the object branch, which reads it
		// with GetVarObject.
		if (count == 5 && LuaScriptMgr.CheckTypes(L, 1, typeof(RecUtil), typeof(string), typeof(int), typeof(int), typeof(float)))
		{
			RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			// The int casts truncate slots 3 and 4 toward zero, so 7.8 becomes 7.
			int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
			int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
			float arg3 = (float)LuaDLL.lua_tonumber(L, 5);
			obj.WriteOpData(arg0, arg1, arg2, arg3);
			return 0;
		}
		else if (count == 5 && LuaScriptMgr.CheckTypes(L, 1, typeof(RecUtil), typeof(string), typeof(int), typeof(int), typeof(int)))
		{
			RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
			int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
			int arg3 = (int)LuaDLL.lua_tonumber(L, 5);
			obj.WriteOpData(arg0, arg1, arg2, arg3);
			return 0;
		}
		else if (count == 5 && LuaScriptMgr.CheckTypes(L, 1, typeof(RecUtil), typeof(string), typeof(int), typeof(int), typeof(object)))
		{
			RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
			int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
			object arg3 = LuaScriptMgr.GetVarObject(L, 5);
			obj.WriteOpData(arg0, arg1, arg2, arg3);
			return 0;
		}
		else
		{
			// A count other than five, or types matching none of the three signatures, ends in a
			// Lua error.
			LuaDLL.luaL_error(L, "invalid arguments to method: RecUtil.WriteOpData");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteClickWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		// Slot 2 is truncated to int, while slots 3 and 4 are narrowed from double to float and
		// keep only about seven significant digits.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		obj.WriteClickWorld(arg0,arg1,arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteClickCity(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.WriteClickCity(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteNetData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Slot 3 must hold a ByteBuffer; GetNetObject is given that type for the conversion.
		ByteBuffer arg1 = (ByteBuffer)LuaScriptMgr.GetNetObject(L, 3, typeof(ByteBuffer));
		obj.WriteNetData(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadOpData_int(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		// Pushes no result, so Lua receives nothing back from this call; the same holds for the
		// other Read callbacks and TryRead.
		obj.ReadOpData_int();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadOpData_float(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		obj.ReadOpData_float();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadNetData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		// The Lua number is truncated to int before ReadNetData receives it.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.ReadNetData(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadCamera(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		obj.ReadCamera();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadClickWorld(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		obj.ReadClickWorld();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadClickCity(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		obj.ReadClickCity();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryRead(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		obj.TryRead();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FrameUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		obj.FrameUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteCamera(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		RecUtil obj = (RecUtil)LuaScriptMgr.GetNetObjectSelf(L, 1, "RecUtil");
		// All three values are narrowed from double to float and passed in the order they follow
		// the object.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		obj.WriteCamera(arg0,arg1,arg2);
		return 0;
	}
}
