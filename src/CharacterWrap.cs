/*
 * Exposes the Character MonoBehaviour to Lua through the LuaInterface binding layer. Register
 * pairs Lua names with the static callbacks below and passes them to LuaScriptMgr.RegisterLib
 * under the name "Character". Each callback follows the Lua C-function convention: it reads its
 * arguments from the stack of state L, forwards them to the matching Character member, pushes any
 * result and returns the number of values it pushed. Instance methods and field accessors take the
 * Character at stack index 1, and field setters read the new value at index 3, after the object
 * and the key. Lua functions assigned to the event fields are wrapped in C# delegates that call
 * back into the same Lua state.
 */
using System;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

public class CharacterWrap
{
	/// <summary>
	/// Cached type handle that GetClassType pushes, so the typeof lookup happens once.
	/// </summary>
	private static Type classType = typeof(Character);

	/// <summary>
	/// Each string in the two arrays is the key Lua code uses to reach the paired callback, so
	/// renaming a string changes the Lua-facing API without touching Character itself.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// "New" is mapped to a callback that always raises an error, so Lua gets instances from
		// Create. "__eq" installs the equality metamethod that Lua uses for == between two wrapped
		// objects.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("SetShape", SetShape),
			new LuaMethod("SetPosition", SetPosition),
			new LuaMethod("SetSpeed", SetSpeed),
			new LuaMethod("SetWalkAnimeSpeed", SetWalkAnimeSpeed),
			new LuaMethod("MoveTo", MoveTo),
			new LuaMethod("MoveForward", MoveForward),
			new LuaMethod("MoveBackward", MoveBackward),
			new LuaMethod("Stop", Stop),
			new LuaMethod("TurnTo", TurnTo),
			new LuaMethod("Hide", Hide),
			new LuaMethod("Show", Show),
			new LuaMethod("Walk", Walk),
			new LuaMethod("Attack", Attack),
			new LuaMethod("Idle", Idle),
			new LuaMethod("Die", Die),
			new LuaMethod("SP1", SP1),
			new LuaMethod("SP2", SP2),
			new LuaMethod("OnShow", OnShow),
			new LuaMethod("OnHide", OnHide),
			new LuaMethod("OnAttack", OnAttack),
			new LuaMethod("OnDie", OnDie),
			new LuaMethod("OnSP1", OnSP1),
			new LuaMethod("OnSP2", OnSP2),
			new LuaMethod("ClearStatic", ClearStatic),
			new LuaMethod("Create", Create),
			new LuaMethod("GetShape", GetShape),
			new LuaMethod("GetShapeNumPerLegion", GetShapeNumPerLegion),
			new LuaMethod("New", _CreateCharacter),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter with a setter. The last three pass null as the setter, so Lua
		// can read targetDirection, currShape and currDirection but cannot assign them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("onMoveEnd", get_onMoveEnd, set_onMoveEnd),
			new LuaField("onSP1End", get_onSP1End, set_onSP1End),
			new LuaField("onSP2End", get_onSP2End, set_onSP2End),
			new LuaField("shapeID", get_shapeID, set_shapeID),
			new LuaField("moveSpeed", get_moveSpeed, set_moveSpeed),
			new LuaField("defalutDirction", get_defalutDirction, set_defalutDirction),
			new LuaField("defalutAction", get_defalutAction, set_defalutAction),
			new LuaField("hideOnDeath", get_hideOnDeath, set_hideOnDeath),
			new LuaField("disableOnHide", get_disableOnHide, set_disableOnHide),
			new LuaField("targetDirection", get_targetDirection, null),
			new LuaField("currShape", get_currShape, null),
			new LuaField("currDirection", get_currDirection, null),
		};

		// Character is registered with MonoBehaviour as its base type.
		LuaScriptMgr.RegisterLib(L, "Character", typeof(Character), methods, fields, typeof(MonoBehaviour));
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateCharacter(IntPtr L)
    {
        // Lua code that calls Character.New receives this error message; the return value only
        // satisfies the callback signature.
        LuaDLL.luaL_error(L, "Character class does not have a constructor function");
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the System.Type object itself, so Lua receives a type value rather than a
		// Character instance.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onMoveEnd(IntPtr L)
	{
		// Every getter and setter opens the same way. It looks up the object at index 1, and if
		// the lookup yields no Character it picks its error text by the Lua type of that slot. A
		// table there means the key is not a member of the wrapped class, and anything else is
		// reported as indexing a nil value.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onMoveEnd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onMoveEnd on a nil value");
			}
		}
		// The delegate currently stored on the Character is pushed as it is, so Lua reads back the
		// handler that was last assigned.
		LuaScriptMgr.Push(L, obj.onMoveEnd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onSP1End(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onSP1End");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onSP1End on a nil value");
			}
		}
		// Same pattern as get_onMoveEnd, for the SP1-end handler.
		LuaScriptMgr.Push(L, obj.onSP1End);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onSP2End(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onSP2End");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onSP2End on a nil value");
			}
		}
		// Same pattern as get_onMoveEnd, for the SP2-end handler.
		LuaScriptMgr.Push(L, obj.onSP2End);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shapeID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shapeID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shapeID on a nil value");
			}
		}
		// The Push overload is chosen by the field's compile-time type, so the value reaches Lua
		// as a number.
		LuaScriptMgr.Push(L, obj.shapeID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_moveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveSpeed on a nil value");
			}
		}
		// Pushed through the numeric overload; set_moveSpeed narrows incoming values to float, so
		// readback can differ slightly from the double that Lua assigned.
		LuaScriptMgr.Push(L, obj.moveSpeed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defalutDirction(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name defalutDirction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index defalutDirction on a nil value");
			}
		}
		// Integer field. set_defalutDirction truncates any fractional Lua number before storing
		// it.
		LuaScriptMgr.Push(L, obj.defalutDirction);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defalutAction(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name defalutAction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index defalutAction on a nil value");
			}
		}
		// Integer field, truncated on assignment the same way as defalutDirction.
		LuaScriptMgr.Push(L, obj.defalutAction);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hideOnDeath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name hideOnDeath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index hideOnDeath on a nil value");
			}
		}
		// Pushed through the bool overload, so Lua sees true or false.
		LuaScriptMgr.Push(L, obj.hideOnDeath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_disableOnHide(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name disableOnHide");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index disableOnHide on a nil value");
			}
		}
		// Boolean field, pushed the same way as hideOnDeath.
		LuaScriptMgr.Push(L, obj.disableOnHide);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_targetDirection(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name targetDirection");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index targetDirection on a nil value");
			}
		}
		// Read-only from Lua, because its registration entry has no setter.
		LuaScriptMgr.Push(L, obj.targetDirection);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currShape(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name currShape");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index currShape on a nil value");
			}
		}
		// Uses PushObject rather than Push, as GetShape does for its Character.Shape result.
		LuaScriptMgr.PushObject(L, obj.currShape);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currDirection(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name currDirection");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index currDirection on a nil value");
			}
		}
		// Read-only from Lua; there is no setter, so it only changes through Character's own code.
		LuaScriptMgr.Push(L, obj.currDirection);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onMoveEnd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onMoveEnd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onMoveEnd on a nil value");
			}
		}

		// The value to assign sits at index 3: index 1 is the object and index 2 is the field
		// name.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 // A value that is not a Lua function is read with GetNetObject as an existing
			 // Character.OnEvent delegate, for example one previously read back through
			 // get_onMoveEnd.
			 obj.onMoveEnd = (Character.OnEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(Character.OnEvent));
		}
		else
		{
			// A Lua function is held through a LuaFunction reference, and the delegate built below
			// captures both that reference and L for as long as the Character keeps the handler.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			obj.onMoveEnd = (arg0) =>
			{
				// BeginPCall records the stack top, one argument is pushed, PCall invokes the
				// function with that single argument, and EndPCall restores the stack. Calling the
				// handler repeatedly therefore leaves the Lua stack as it found it.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, arg0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onSP1End(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onSP1End");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onSP1End on a nil value");
			}
		}

		// Same conversion as set_onMoveEnd: a Lua function is wrapped in a delegate, and any other
		// value is read as an OnEvent object.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 obj.onSP1End = (Character.OnEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(Character.OnEvent));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			// Each call forwards the event's single argument to the Lua function, inside the same
			// BeginPCall and EndPCall bracket.
			obj.onSP1End = (arg0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, arg0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onSP2End(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onSP2End");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onSP2End on a nil value");
			}
		}

		// Same conversion as set_onMoveEnd, applied to the SP2-end handler.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 obj.onSP2End = (Character.OnEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(Character.OnEvent));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			// The wrapper captures L from this setter call, so the handler runs against the state
			// that assigned it.
			obj.onSP2End = (arg0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, arg0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shapeID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shapeID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shapeID on a nil value");
			}
		}
		// The Lua number is cast to Int32, which drops the fraction: 2.7 becomes 2 and -1.5
		// becomes -1.
		obj.shapeID = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_moveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveSpeed on a nil value");
			}
		}
		// Narrowing to float keeps about seven significant digits, so 0.1 is stored as the nearest
		// float value.
		obj.moveSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_defalutDirction(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name defalutDirction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index defalutDirction on a nil value");
			}
		}
		// Truncated to Int32 like shapeID, so 3.9 is stored as 3.
		obj.defalutDirction = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_defalutAction(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name defalutAction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index defalutAction on a nil value");
			}
		}
		// Truncated to Int32 like shapeID.
		obj.defalutAction = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hideOnDeath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name hideOnDeath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index hideOnDeath on a nil value");
			}
		}
		// The value at index 3 is read as a C# bool through GetBoolean.
		obj.hideOnDeath = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_disableOnHide(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Character obj = (Character)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name disableOnHide");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index disableOnHide on a nil value");
			}
		}
		// Read through GetBoolean like hideOnDeath.
		obj.disableOnHide = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetShape(IntPtr L)
	{
		// A count of 2 means self plus one argument, matching a Lua colon call such as
		// obj:SetShape(3). Any other count is rejected by CheckArgsCount.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetUnityObjectSelf fetches the receiver at index 1; the "Character" string names the
		// expected type for its checks.
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// The shape number is cast to int, so fractional input is truncated before it reaches
		// SetShape.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetShape(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// GetVector3 reads a Vector3 value from stack index 2.
		Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.SetPosition(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// The double from Lua is narrowed to float before it reaches SetSpeed.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetSpeed(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWalkAnimeSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Narrowed to float like SetSpeed.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetWalkAnimeSpeed(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveTo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// The target point is read as a Vector3 from index 2, the same way as in SetPosition.
		Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.MoveTo(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveForward(IntPtr L)
	{
		// The overload is chosen by argument count alone. Two values, as in obj:MoveForward(n),
		// call MoveForward(float). Three values, as in obj:MoveForward(v, n), call
		// MoveForward(Vector3, float). Argument types are not checked before they are read.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			obj.MoveForward(arg0);
			return 0;
		}
		else if (count == 3)
		{
			Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			obj.MoveForward(arg0, arg1);
			return 0;
		}
		else
		{
			// Any other count, including a call with no receiver, raises this error.
			LuaDLL.luaL_error(L, "invalid arguments to method: Character.MoveForward");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveBackward(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Single numeric argument, narrowed to float.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.MoveBackward(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Stop(IntPtr L)
	{
		// Takes only the receiver; any extra argument makes CheckArgsCount reject the call.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		obj.Stop();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TurnTo(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Both branches take two values, so types decide the overload. CheckTypes starting at
		// index 1 checks the receiver and the argument together. A number is tested first and
		// selects TurnTo(Int32), with lua_tonumber truncating 2.5 to 2. A table selects the
		// Vector3 overload instead.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Character), typeof(System.Int32)))
		{
			Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
			System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
			obj.TurnTo(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Character), typeof(LuaTable)))
		{
			Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.TurnTo(arg0);
			return 0;
		}
		else
		{
			// Two arguments of any other type, or any other count, end here.
			LuaDLL.luaL_error(L, "invalid arguments to method: Character.TurnTo");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Hide(IntPtr L)
	{
		// One value, obj:Hide(), calls the parameterless overload; two values pass the second one
		// as a bool to Hide(bool).
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
			obj.Hide();
			return 0;
		}
		else if (count == 2)
		{
			Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
			System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
			obj.Hide(arg0);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Character.Hide");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		// Dispatches like Hide: the receiver alone calls Show(), and a second value is passed as a
		// bool to Show(bool).
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
			obj.Show();
			return 0;
		}
		else if (count == 2)
		{
			Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
			System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
			obj.Show(arg0);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Character.Show");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Walk(IntPtr L)
	{
		// Walk and the other action wrappers below take only the receiver and forward the call
		// with no arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		obj.Walk();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Attack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to Attack with no arguments; CheckArgsCount rejects any extra value.
		obj.Attack();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Idle(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to Idle with no arguments.
		obj.Idle();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Die(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to Die with no arguments.
		obj.Die();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SP1(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to SP1 with no arguments.
		obj.SP1();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SP2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to SP2 with no arguments.
		obj.SP2();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnShow(IntPtr L)
	{
		// The On* members are exposed as plain callable methods, so Lua can invoke them directly,
		// just like the action methods.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		obj.OnShow();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnHide(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to OnHide with no arguments.
		obj.OnHide();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnAttack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to OnAttack with no arguments.
		obj.OnAttack();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDie(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to OnDie with no arguments.
		obj.OnDie();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnSP1(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to OnSP1 with no arguments.
		obj.OnSP1();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnSP2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Character obj = (Character)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Character");
		// Forwards to OnSP2 with no arguments.
		obj.OnSP2();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearStatic(IntPtr L)
	{
		// This is a static member, so zero stack values are expected and Lua calls it as
		// Character.ClearStatic() with a dot; a colon call would pass one value and fail the count
		// check.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Character.ClearStatic();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		// Static factory with its argument at index 1, because there is no receiver. It is the Lua
		// route to instances, since New only raises an error.
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		Character o = Character.Create(arg0);
		// The returned Character is pushed as a wrapped object; its value is whatever
		// Character.Create returned for the truncated integer.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetShape(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Static lookup; the number is truncated to int before the call.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		Character.Shape o = Character.GetShape(arg0);
		// The Character.Shape result is pushed with PushObject, matching how get_currShape returns
		// its value.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetShapeNumPerLegion(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		// Static call returning an int, which Lua receives as a number.
		int o = Character.GetShapeNumPerLegion(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that are not UnityEngine.Object become null under the as cast, so two non-Unity
		// values compare equal to each other.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// The comparison uses UnityEngine.Object's overloaded ==, so two wrappers of the same
		// Character give true, and a destroyed object compares equal to null.
		bool b = obj1 == obj2;
		LuaScriptMgr.Push(L, b);
		return 1;
	}
}
