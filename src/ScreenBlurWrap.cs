/// <summary>
/// Exposes the ScreenBlur component to Lua scripts. Register builds the method and property tables
/// and hands them to LuaScriptMgr.RegisterLib under the name "ScreenBlur", with MonoBehaviour as
/// the base type. Each callback reads its arguments from the Lua stack L, converts them to
/// ScreenBlur or Unity types, and calls the matching member. It returns the number of values it
/// pushed back to Lua. Getters and setters take the instance from stack slot 1, and setters read
/// the new value from slot 3.
/// </summary>
public class ScreenBlurWrap {
	public ScreenBlurWrap() {
	}

	/// <summary>
	/// Cached type object that GetClassType pushes to Lua, so every call returns the same Type.
	/// </summary>
	static System.Type classType = typeof (ScreenBlur);

	public static void Register (System.IntPtr L) {
		// "New" maps to a callback that only raises an error, so Lua scripts cannot construct the
		// component. "__eq" routes == between wrapped objects to Lua_Eq.
		LuaMethod[] regs = new LuaMethod[] {new LuaMethod("FourTapCone", new LuaInterface.LuaCSFunction(FourTapCone)), new LuaMethod("OnDisable", new LuaInterface.LuaCSFunction(OnDisable)), new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateScreenBlur)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)), new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))};
		LuaField[] fields = new LuaField[] {new LuaField("BlurBoxShader", new LuaInterface.LuaCSFunction(get_BlurBoxShader), new LuaInterface.LuaCSFunction(set_BlurBoxShader)), new LuaField("BlurSize", new LuaInterface.LuaCSFunction(get_BlurSize), new LuaInterface.LuaCSFunction(set_BlurSize))};
		LuaScriptMgr.RegisterLib(L, "ScreenBlur", typeof (ScreenBlur), regs, fields, typeof (UnityEngine.MonoBehaviour));
	}

	[LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
	static int _CreateScreenBlur (System.IntPtr L) {
		// luaL_error raises a Lua error with this message in the calling script.
		LuaInterface.LuaDLL.luaL_error(L, "ScreenBlur class does not have a constructor function");
		return 0;
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetClassType(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

	[LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
	static int get_BlurBoxShader (System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ScreenBlur obj = (ScreenBlur)o;

		// When slot 1 does not hold a ScreenBlur, the message depends on what the slot holds. A
		// table gets "unknown member name", and anything else is reported as indexing a nil value.
		if (obj == null) {
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name BlurBoxShader");
			} else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index BlurBoxShader on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.BlurBoxShader);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
	static int get_BlurSize (System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ScreenBlur obj = (ScreenBlur)o;

		if (obj == null) {
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name BlurSize");
			} else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index BlurSize on a nil value");
			}
		}

		// BlurSize goes back to Lua as a number.
		LuaScriptMgr.Push(L, obj.BlurSize);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
	static int set_BlurBoxShader (System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ScreenBlur obj = (ScreenBlur)o;

		if (obj == null) {
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name BlurBoxShader");
			} else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index BlurBoxShader on a nil value");
			}
		}

		// The value is read from slot 3, and slot 2 is not read. GetUnityObject converts it to a
		// Shader.
		obj.BlurBoxShader = (UnityEngine.Shader)LuaScriptMgr.GetUnityObject(L, 3, typeof (UnityEngine.Shader));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
	static int set_BlurSize (System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ScreenBlur obj = (ScreenBlur)o;

		if (obj == null) {
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name BlurSize");
			} else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index BlurSize on a nil value");
			}
		}

		// Lua numbers are narrowed to float here, so a value such as 0.1 is stored as the nearest
		// float.
		obj.BlurSize = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
	static int FourTapCone (System.IntPtr L) {
		// The stack must hold self plus the three arguments, four slots in all.
		LuaScriptMgr.CheckArgsCount(L, 4);
		ScreenBlur obj = (ScreenBlur)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ScreenBlur");
		UnityEngine.RenderTexture arg0 = (UnityEngine.RenderTexture)LuaScriptMgr.GetUnityObject(L, 2, typeof (UnityEngine.RenderTexture));
		UnityEngine.RenderTexture arg1 = (UnityEngine.RenderTexture)LuaScriptMgr.GetUnityObject(L, 3, typeof (UnityEngine.RenderTexture));
		// The cast to int drops any fraction, so a Lua value of 2.9 passes 2.
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.FourTapCone(arg0, arg1, arg2);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
	static int OnDisable (System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetUnityObjectSelf fetches the ScreenBlur instance from slot 1.
		ScreenBlur obj = (ScreenBlur)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ScreenBlur");
		obj.OnDisable();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
	static int Lua_Eq (System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// as yields null for values that are not Unity objects. The == below uses
		// UnityEngine.Object's overloaded equality, so two such values compare as equal.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
