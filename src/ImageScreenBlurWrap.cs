/// <summary>
/// Exposes the ImageScreenBlur component to Lua scripts. Register builds the method table and
/// registers it as the library "ImageScreenBlur", with MonoBehaviour as its base type and no
/// fields. Each callback reads its arguments from the Lua stack at L and returns how many values it
/// pushed back.
/// </summary>
public class ImageScreenBlurWrap
{
	public ImageScreenBlurWrap()
	{
	}

	static System.Type classType = typeof(ImageScreenBlur);


	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Refresh", Refresh),
			new LuaMethod("New", _CreateImageScreenBlur),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[0];

		LuaScriptMgr.RegisterLib(L, "ImageScreenBlur", typeof(ImageScreenBlur), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateImageScreenBlur(System.IntPtr L)
	{
		// Lua scripts cannot construct this component, so "New" raises a Lua error instead of
		// returning an instance.
		LuaInterface.LuaDLL.luaL_error(L, "ImageScreenBlur class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Refresh(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Argument 1 is the self object from a colon call; Refresh takes no other arguments.
		ImageScreenBlur obj = (ImageScreenBlur)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ImageScreenBlur");
		obj.Refresh();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object lhs = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object rhs = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// A non-Unity argument becomes null through the as cast, so the comparison uses
		// UnityEngine.Object's == operator.
		bool o = lhs == rhs;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
