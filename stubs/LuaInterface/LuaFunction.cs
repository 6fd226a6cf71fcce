// Stand-in for the Lua binding runtime's references to Lua functions and tables held from C#.
using System;
using KeraLua;
using Lua = KeraLua.Lua;

namespace LuaInterface
{
	// A Lua table kept in the registry of its main state.
	public class LuaTable
	{
		internal readonly int reference;

		internal LuaTable(int reference) { this.reference = reference; }
	}

	// A Lua function kept in the registry of its main state; calls run on that state.
	public class LuaFunction
	{
		internal readonly IntPtr L;
		internal readonly int reference;

		internal LuaFunction(IntPtr L, int reference)
		{
			this.L = L;
			this.reference = reference;
		}

		public IntPtr GetLuaState()
		{
			return L;
		}

		// Pushes the traceback handler and the function; returns the top that EndPCall restores.
		public int BeginPCall()
		{
			Lua l = Lua.FromIntPtr(L);
			int top = l.GetTop();
			l.RawGetInteger(LuaRegistry.Index, LuaScriptMgr.Of(L).tracebackRef);
			l.RawGetInteger(LuaRegistry.Index, reference);
			return top;
		}

		// A Lua error is logged, never thrown into the engine.
		public bool PCall(int top, int nArgs)
		{
			Lua l = Lua.FromIntPtr(L);
			if (l.PCall(nArgs, -1, top + 1) == LuaStatus.OK)
				return true;
			Debugger.LogError("{0}", LuaScriptMgr.ErrorText(l));
			return false;
		}

		public void EndPCall(int top)
		{
			Lua.FromIntPtr(L).SetTop(top);
		}

		// Arguments go as PushVarObject pushes them; every result comes back as GetVarObject reads it
		// (none when the call fails).
		public object[] Call(params object[] args)
		{
			int top = BeginPCall();
			foreach (object arg in args)
				LuaScriptMgr.PushVarObject(L, arg);
			object[] results = new object[0];
			if (PCall(top, args.Length))
			{
				results = new object[LuaDLL.lua_gettop(L) - top - 1];
				for (int i = 0; i < results.Length; i++)
					results[i] = LuaScriptMgr.GetVarObject(L, top + 2 + i);
			}
			EndPCall(top);
			return results;
		}
	}
}
