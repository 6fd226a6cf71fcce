// Stand-in for the Lua binding runtime's low-level API (LuaDLL, LuaTypes, LuaCSFunction), on KeraLua's Lua 5.4.
using System;
using Lua = KeraLua.Lua;

namespace LuaInterface
{
	public delegate int LuaCSFunction(IntPtr L);

	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type t) { }
	}

	// Lua's C numbering of value types.
	public enum LuaTypes
	{
		LUA_TNONE = -1, LUA_TNIL, LUA_TBOOLEAN, LUA_TLIGHTUSERDATA, LUA_TNUMBER, LUA_TSTRING,
		LUA_TTABLE, LUA_TFUNCTION, LUA_TUSERDATA, LUA_TTHREAD,
	}

	// Thrown by luaL_error; the callback trampoline turns it into a Lua error raised from Lua's side,
	// so no longjmp crosses managed frames.
	class LuaScriptException : Exception
	{
		public LuaScriptException(string msg) : base(msg) { }
	}

	public static class LuaDLL
	{
		// Never returns: the message is not a format string.
		public static int luaL_error(IntPtr L, string message)
		{
			throw new LuaScriptException(message);
		}

		public static LuaTypes lua_type(IntPtr L, int index)
		{
			return (LuaTypes)Lua.FromIntPtr(L).Type(index);
		}

		public static int lua_gettop(IntPtr L)
		{
			return Lua.FromIntPtr(L).GetTop();
		}

		public static double lua_tonumber(IntPtr L, int index)
		{
			return Lua.FromIntPtr(L).ToNumber(index);
		}
	}
}
