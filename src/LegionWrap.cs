/*
 * Exposes the Unity component Legion to Lua scripts through the LuaInterface binding layer.
 * Register builds one table of method callbacks and one table of field getter/setter pairs, then
 * passes both to LuaScriptMgr.RegisterLib under the Lua name "Legion". Each callback reads its
 * arguments from the Lua stack of L, converts them to C# types, calls the matching Legion member,
 * and pushes any result back; its return value is the number of values pushed. For instance
 * members the Legion itself sits at stack index 1. Overloaded methods pick a Legion overload by
 * argument count, or for TurnTo by argument type, and raise a Lua error for any other count. Field
 * setters read the new value from index 3.
 */
using System;
using LuaInterface;

public class LegionWrap
{
	/// <summary>
	/// "New" is bound to _CreateLegion, which only raises an error, so scripts get instances
	/// through the static Create instead. The "__eq" entry is a metamethod, so == between two
	/// Legion values in Lua runs Lua_Eq.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Set", Set),
			new LuaMethod("Create", Create),
			new LuaMethod("Sort", Sort),
			new LuaMethod("SortLine", SortLine),
			new LuaMethod("TurnTo", TurnTo),
			new LuaMethod("SetScale", SetScale),
			new LuaMethod("MoveForward", MoveForward),
			new LuaMethod("MoveBackward", MoveBackward),
			new LuaMethod("MoveTo", MoveTo),
			new LuaMethod("Attack", Attack),
			new LuaMethod("Stop", Stop),
			new LuaMethod("Hide", Hide),
			new LuaMethod("Show", Show),
			new LuaMethod("Walk", Walk),
			new LuaMethod("Die", Die),
			new LuaMethod("OnMoveEnd", OnMoveEnd),
			new LuaMethod("New", _CreateLegion),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// shapeID, Count, maxNum and direction have no setter registered, so only their getters
		// exist. MatrixSize is a static member of Legion, so its getter and setter never read a
		// self argument.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("MatrixSize", get_MatrixSize, set_MatrixSize),
			new LuaField("sortOnStart", get_sortOnStart, set_sortOnStart),
			new LuaField("overrideMatrixSize", get_overrideMatrixSize, set_overrideMatrixSize),
			new LuaField("overrideMatrix", get_overrideMatrix, set_overrideMatrix),
			new LuaField("defaultDirection", get_defaultDirection, set_defaultDirection),
			new LuaField("shapeID", get_shapeID, null),
			new LuaField("Count", get_Count, null),
			new LuaField("maxNum", get_maxNum, null),
			new LuaField("direction", get_direction, null),
		};

		// MonoBehaviour is passed as the parent type of the registered "Legion" library.
		LuaScriptMgr.RegisterLib(L, "Legion", typeof(Legion), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}
	/// <summary>
	/// Cached type object that GetClassType pushes to Lua.
	/// </summary>
	static Type classType = typeof(Legion);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLegion(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally, so the following return is
		// never reached in practice.
		LuaDLL.luaL_error(L, "Legion class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MatrixSize(IntPtr L)
	{
		// Reads the static Legion.MatrixSize, so the value is the same whichever Legion the script
		// indexes it through. PushArray hands it to Lua as an array.
		LuaScriptMgr.PushArray(L, Legion.MatrixSize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sortOnStart(IntPtr L)
	{
		// GetLuaObject resolves the value at index 1 to its C# object. A null result means either
		// a plain Lua table, reported as an unknown member, or nil, reported as indexing nil.
		// Because luaL_error does not return, obj is never dereferenced while null.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sortOnStart");
			else
				LuaDLL.luaL_error(L, "attempt to index sortOnStart on a nil value");
		}

		LuaScriptMgr.Push(L, obj.sortOnStart);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_overrideMatrixSize(IntPtr L)
	{
		// Same self check as get_sortOnStart; only the member name in the error messages differs.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name overrideMatrixSize");
			else
				LuaDLL.luaL_error(L, "attempt to index overrideMatrixSize on a nil value");
		}

		LuaScriptMgr.Push(L, obj.overrideMatrixSize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_overrideMatrix(IntPtr L)
	{
		// Same self check and error choice as the other instance getters.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name overrideMatrix");
			else
				LuaDLL.luaL_error(L, "attempt to index overrideMatrix on a nil value");
		}

		LuaScriptMgr.Push(L, obj.overrideMatrix);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultDirection(IntPtr L)
	{
		// Same self check as the other instance getters; the value is pushed as a Lua number.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name defaultDirection");
			else
				LuaDLL.luaL_error(L, "attempt to index defaultDirection on a nil value");
		}

		LuaScriptMgr.Push(L, obj.defaultDirection);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shapeID(IntPtr L)
	{
		// shapeID is one of the read-only fields, since no setter is registered for it.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name shapeID");
			else
				LuaDLL.luaL_error(L, "attempt to index shapeID on a nil value");
		}

		LuaScriptMgr.Push(L, obj.shapeID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Count(IntPtr L)
	{
		// Count is read-only from Lua and is read from the instance each time it is accessed.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Count");
			else
				LuaDLL.luaL_error(L, "attempt to index Count on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Count);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxNum(IntPtr L)
	{
		// maxNum is read-only from Lua; there is no set_maxNum.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name maxNum");
			else
				LuaDLL.luaL_error(L, "attempt to index maxNum on a nil value");
		}

		LuaScriptMgr.Push(L, obj.maxNum);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_direction(IntPtr L)
	{
		// direction is read-only from Lua, while defaultDirection can be written.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name direction");
			else
				LuaDLL.luaL_error(L, "attempt to index direction on a nil value");
		}

		LuaScriptMgr.Push(L, obj.direction);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MatrixSize(IntPtr L)
	{
		// In a field assignment the new value is at index 3, after the target and the key.
		// GetArrayNumber<float> turns it into a float array that replaces the static MatrixSize
		// for every Legion.
		Legion.MatrixSize = LuaScriptMgr.GetArrayNumber<float>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sortOnStart(IntPtr L)
	{
		// Setters use the same null check as the getters before writing to the instance.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sortOnStart");
			else
				LuaDLL.luaL_error(L, "attempt to index sortOnStart on a nil value");
		}

		// GetBoolean converts the assigned Lua value at index 3 into a C# bool.
		obj.sortOnStart = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_overrideMatrixSize(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name overrideMatrixSize");
			else
				LuaDLL.luaL_error(L, "attempt to index overrideMatrixSize on a nil value");
		}

		// GetVector2 reads the assigned value as a Unity Vector2.
		obj.overrideMatrixSize = LuaScriptMgr.GetVector2(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_overrideMatrix(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name overrideMatrix");
			else
				LuaDLL.luaL_error(L, "attempt to index overrideMatrix on a nil value");
		}

		// Same conversion as set_overrideMatrixSize, but it writes overrideMatrix.
		obj.overrideMatrix = LuaScriptMgr.GetVector2(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_defaultDirection(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Legion obj = (Legion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name defaultDirection");
			else
				LuaDLL.luaL_error(L, "attempt to index defaultDirection on a nil value");
		}

		// Casting the Lua number (a double) to Int32 truncates toward zero: 2.9 becomes 2 and -1.5
		// becomes -1.
		obj.defaultDirection = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Set(IntPtr L)
	{
		// Expects self plus one number, as in the colon call legion:Set(n). Any other count is an
		// error.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetUnityObjectSelf checks that index 1 holds a Legion and uses "Legion" in its error
		// message if it does not.
		Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		obj.Set(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Create is static, so its two numbers sit at indices 1 and 2 with no self. Lua calls it
		// with dot syntax, Legion.Create(a, b). The new Legion is pushed as the single return
		// value.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 1);
		System.Int32 arg1 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		Legion o = Legion.Create(arg0,arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Sort(IntPtr L)
	{
		// lua_gettop counts self too. A count of 1 selects Sort() and a count of 2 selects
		// Sort(Vector3).
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			obj.Sort();
			return 0;
		}
		else if (count == 2)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.Sort(arg0);
			return 0;
		}
		// Any count other than 1 or 2 ends here.
		LuaDLL.luaL_error(L, "invalid arguments to method: Legion.Sort");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SortLine(IntPtr L)
	{
		// A count of 2 passes a Vector3 alone. A count of 3 adds a number, which is converted to
		// float.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.SortLine(arg0);
			return 0;
		}
		else if (count == 3)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			System.Single arg1 = (System.Single)LuaScriptMgr.GetNumber(L, 3);
			obj.SortLine(arg0,arg1);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Legion.SortLine");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TurnTo(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Both branches need a count of 2, so CheckTypes picks the overload by the type of index
		// 2. A number such as legion:TurnTo(3) takes this Int32 branch. A Lua table takes the
		// Vector3 branch.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Legion), typeof(System.Int32)))
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			// The type was already checked, so lua_tonumber is read directly and truncated to int.
			System.Int32 arg0 = (int)LuaDLL.lua_tonumber(L, 2);
			obj.TurnTo(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Legion), typeof(LuaInterface.LuaTable)))
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.TurnTo(arg0);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Legion.TurnTo");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetScale(IntPtr L)
	{
		// Fixed form: self plus one number, converted to float.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
		System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetScale(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveForward(IntPtr L)
	{
		// A count of 2 calls MoveForward(float). A count of 3 calls MoveForward(Vector3, float),
		// with the Vector3 at index 2.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			obj.MoveForward(arg0);
			return 0;
		}
		else if (count == 3)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			obj.MoveForward(arg0,arg1);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Legion.MoveForward");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveBackward(IntPtr L)
	{
		// Unlike MoveForward, only the single-float form is bound.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
		System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.MoveBackward(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveTo(IntPtr L)
	{
		// Self plus a Vector3 read from index 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.MoveTo(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Attack(IntPtr L)
	{
		// Attack, Stop, Walk and Die take only self, so CheckArgsCount requires exactly 1
		// argument.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
		obj.Attack();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Stop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
		obj.Stop();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Hide(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// A count of 1 calls Hide(). A count of 2 passes a bool to Hide(bool).
		if (count == 1)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			obj.Hide();
			return 0;
		}
		else if (count == 2)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
			obj.Hide(arg0);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Legion.Hide");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// A count of 1 calls Show(). A count of 2 passes a number, converted to float, to
		// Show(float).
		if (count == 1)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			obj.Show();
			return 0;
		}
		else if (count == 2)
		{
			Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
			System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			obj.Show(arg0);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Legion.Show");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Walk(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
		obj.Walk();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Die(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
		obj.Die();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnMoveEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Legion obj = (Legion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Legion");
		// GetUnityObject checks that index 2 is a Character before the cast.
		Character arg0 = (Character)LuaScriptMgr.GetUnityObject(L, 2, typeof(Character));
		obj.OnMoveEnd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts give null for any value that is not a UnityEngine.Object, so two such
		// values compare equal. Both variables are typed UnityEngine.Object, so Unity's overloaded
		// == is used, and a destroyed object compares equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		// The comparison result is pushed as a Lua boolean, the single return value of the
		// metamethod.
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
