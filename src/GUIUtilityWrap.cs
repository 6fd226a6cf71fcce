/*
 * Exposes Unity's static GUIUtility class to Lua scripts as UnityEngine.GUIUtility. Register
 * passes method and property tables to LuaScriptMgr.RegisterLib. Each callback then reads its
 * arguments from the Lua stack by position and forwards them to the matching GUIUtility member. It
 * pushes any result and returns how many values it pushed. The only state kept between calls is
 * the cached Type.
 */
using System;
using LuaInterface;
using UnityEngine;

public class GUIUtilityWrap
{
	/// <summary>
	/// Cached once, so GetClassType pushes the same Type object on every call.
	/// </summary>
	private static Type classType = typeof(GUIUtility);

	public static void Register(IntPtr L)
	{
		// Each entry pairs the name Lua code calls with a static callback; New and GetClassType
		// are helpers of this wrapper, not GUIUtility members.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("GetControlID", GetControlID),
			new LuaMethod("GetStateObject", GetStateObject),
			new LuaMethod("QueryStateObject", QueryStateObject),
			new LuaMethod("ExitGUI", ExitGUI),
			new LuaMethod("GUIToScreenPoint", GUIToScreenPoint),
			new LuaMethod("ScreenToGUIPoint", ScreenToGUIPoint),
			new LuaMethod("ScreenToGUIRect", ScreenToGUIRect),
			new LuaMethod("RotateAroundPivot", RotateAroundPivot),
			new LuaMethod("ScaleAroundPivot", ScaleAroundPivot),
			new LuaMethod("New", _CreateGUIUtility),
			new LuaMethod("GetClassType", GetClassType)
		};

		// hasModalWindow is given a null setter, so Lua can read it but not assign it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("hotControl", get_hotControl, set_hotControl),
			new LuaField("keyboardControl", get_keyboardControl, set_keyboardControl),
			new LuaField("systemCopyBuffer", get_systemCopyBuffer, set_systemCopyBuffer),
			new LuaField("hasModalWindow", get_hasModalWindow, null),
		};

		LuaScriptMgr.RegisterLib(L, "UnityEngine.GUIUtility", typeof(GUIUtility), methods, fields, typeof(System.Object));
	}

	/// <summary>
	/// MonoPInvokeCallback lets the static method be handed to native Lua code under ahead-of-time
	/// compilation. The constructor accepts only a call with no arguments; any argument raises a
	/// Lua error instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGUIUtility(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			GUIUtility obj = new GUIUtility();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GUIUtility.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hotControl(IntPtr L)
	{
		LuaScriptMgr.Push(L, GUIUtility.hotControl);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyboardControl(IntPtr L)
	{
		LuaScriptMgr.Push(L, GUIUtility.keyboardControl);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_systemCopyBuffer(IntPtr L)
	{
		LuaScriptMgr.Push(L, GUIUtility.systemCopyBuffer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hasModalWindow(IntPtr L)
	{
		LuaScriptMgr.Push(L, GUIUtility.hasModalWindow);
		return 1;
	}

	/// <summary>
	/// Setters take the new value from stack slot 3 and do not read slots 1 and 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hotControl(IntPtr L)
	{
		// The Lua number is a double, and the int cast truncates toward zero, so 3.9 becomes 3.
		GUIUtility.hotControl = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyboardControl(IntPtr L)
	{
		GUIUtility.keyboardControl = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_systemCopyBuffer(IntPtr L)
	{
		GUIUtility.systemCopyBuffer = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	/// <summary>
	/// Chooses a GetControlID overload by argument count, then by argument types, tested in the
	/// order written; the first match wins.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetControlID(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			// With one argument there is no type check; it is always read as a FocusType.
			FocusType arg0 = (FocusType)LuaScriptMgr.GetNetObject(L, 1, typeof(FocusType));
			int o = GUIUtility.GetControlID(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Int32), typeof(UnityEngine.FocusType)))
		{
			// Reached when the first argument is a number. GetControlID(42.7, focus) calls the
			// (int, FocusType) overload with 42.
			int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
			FocusType arg1 = (FocusType)LuaScriptMgr.GetLuaObject(L, 2);
			int o = GUIUtility.GetControlID(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.FocusType), typeof(UnityEngine.Rect)))
		{
			FocusType arg0 = (FocusType)LuaScriptMgr.GetLuaObject(L, 1);
			Rect arg1 = (Rect)LuaScriptMgr.GetLuaObject(L, 2);
			int o = GUIUtility.GetControlID(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GUIContent), typeof(UnityEngine.FocusType)))
		{
			GUIContent arg0 = (GUIContent)LuaScriptMgr.GetLuaObject(L, 1);
			FocusType arg1 = (FocusType)LuaScriptMgr.GetLuaObject(L, 2);
			int o = GUIUtility.GetControlID(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GUIContent), typeof(UnityEngine.FocusType), typeof(UnityEngine.Rect)))
		{
			// Both three-argument forms take a FocusType and a Rect; they differ only in whether
			// the first argument is a GUIContent or a number.
			GUIContent arg0 = (GUIContent)LuaScriptMgr.GetLuaObject(L, 1);
			FocusType arg1 = (FocusType)LuaScriptMgr.GetLuaObject(L, 2);
			Rect arg2 = (Rect)LuaScriptMgr.GetLuaObject(L, 3);
			int o = GUIUtility.GetControlID(arg0, arg1, arg2);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Int32), typeof(UnityEngine.FocusType), typeof(UnityEngine.Rect)))
		{
			int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
			FocusType arg1 = (FocusType)LuaScriptMgr.GetLuaObject(L, 2);
			Rect arg2 = (Rect)LuaScriptMgr.GetLuaObject(L, 3);
			int o = GUIUtility.GetControlID(arg0, arg1, arg2);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			// Zero arguments, four or more, or an unmatched type combination all end here with a
			// Lua error naming the method.
			return LuaDLL.luaL_error(L, "invalid arguments to method: GUIUtility.GetControlID");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetStateObject(IntPtr L)
	{
		// Expects a Type in slot 1 and a control ID in slot 2, truncated to int. PushVarObject is
		// used because the state object can be of any type.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Type arg0 = LuaScriptMgr.GetTypeObject(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		object o = GUIUtility.GetStateObject(arg0, arg1);
		LuaScriptMgr.PushVarObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int QueryStateObject(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Type arg0 = LuaScriptMgr.GetTypeObject(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		object o = GUIUtility.QueryStateObject(arg0, arg1);
		LuaScriptMgr.PushVarObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ExitGUI(IntPtr L)
	{
		// Takes no arguments and pushes nothing, so the callback reports 0 results.
		LuaScriptMgr.CheckArgsCount(L, 0);
		GUIUtility.ExitGUI();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GUIToScreenPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Vector2 arg0 = LuaScriptMgr.GetVector2(L, 1);
		Vector2 o = GUIUtility.GUIToScreenPoint(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScreenToGUIPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Vector2 arg0 = LuaScriptMgr.GetVector2(L, 1);
		Vector2 o = GUIUtility.ScreenToGUIPoint(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScreenToGUIRect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The Rect is fetched as a generic .NET object checked against typeof(Rect) and is
		// returned with PushValue.
		Rect arg0 = (Rect)LuaScriptMgr.GetNetObject(L, 1, typeof(Rect));
		Rect o = GUIUtility.ScreenToGUIRect(arg0);
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RotateAroundPivot(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The angle is narrowed from a Lua double to float; nothing is returned to Lua.
		System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 1);
		Vector2 arg1 = LuaScriptMgr.GetVector2(L, 2);
		GUIUtility.RotateAroundPivot(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScaleAroundPivot(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The scale comes from slot 1 and the pivot from slot 2.
		Vector2 arg0 = LuaScriptMgr.GetVector2(L, 1);
		Vector2 arg1 = LuaScriptMgr.GetVector2(L, 2);
		GUIUtility.ScaleAroundPivot(arg0, arg1);
		return 0;
	}
}
