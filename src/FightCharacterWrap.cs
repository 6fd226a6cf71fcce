/*
 * Exposes the FightCharacter type to Lua scripts through the LuaInterface binding layer. Register
 * builds a table of static callbacks and field accessors and hands it to LuaScriptMgr.RegisterLib
 * under the name "FightCharacter", with Character passed as the base type. Every callback receives
 * the raw Lua state pointer. It reads its arguments from fixed stack slots, with slot 1 holding
 * the character itself for instance calls, then forwards the call to the matching FightCharacter
 * member. It returns how many values it pushed back onto the Lua stack, which is 0 or 1.
 */
using LuaInterface;

public class FightCharacterWrap
{
	public FightCharacterWrap()
	{
	}

	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call without recomputing
	/// typeof.
	/// </summary>
	private static System.Type classType = typeof(FightCharacter);

	/// <summary>
	/// Must run against a live Lua state before any script touches FightCharacter, since the
	/// callbacks below are only reachable through the names bound here.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// Each entry binds a Lua-visible name to a static callback. "New" maps to a callback that
		// only raises an error, so scripts get instances through Create instead, and "__eq"
		// supplies the equality metamethod.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("RandomMoveSpeed", RandomMoveSpeed),
			new LuaMethod("Create", Create),
			new LuaMethod("IsAlive", IsAlive),
			new LuaMethod("IsTargetAlive", IsTargetAlive),
			new LuaMethod("SetRange", SetRange),
			new LuaMethod("Kill", Kill),
			new LuaMethod("Killed", Killed),
			new LuaMethod("KilledHideRandom", KilledHideRandom),
			new LuaMethod("BlowKilled", BlowKilled),
			new LuaMethod("AttackTo", AttackTo),
			new LuaMethod("AttackAt", AttackAt),
			new LuaMethod("Siege", Siege),
			new LuaMethod("Victory", Victory),
			new LuaMethod("Revive", Revive),
			new LuaMethod("Stop", Stop),
			new LuaMethod("MoveTo", MoveTo),
			new LuaMethod("MoveForward", MoveForward),
			new LuaMethod("MoveBackward", MoveBackward),
			new LuaMethod("Attack", Attack),
			new LuaMethod("OnAttack", OnAttack),
			new LuaMethod("OnHide", OnHide),
			new LuaMethod("New", _CreateFightCharacter),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each field pairs a getter with a setter. currAI is given null for its setter, so only a
		// getter is registered for it.
		LuaField[] fields = new LuaField[]{
			new LuaField("legion", get_legion, set_legion),
			new LuaField("attackOnce", get_attackOnce, set_attackOnce),
			new LuaField("currAI", get_currAI, null),
		};

		LuaScriptMgr.RegisterLib(L, "FightCharacter", typeof(FightCharacter), regs, fields, typeof(Character));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateFightCharacter(System.IntPtr L)
	{
		// Raises a Lua error for any attempt to construct the type directly from a script.
		LuaDLL.luaL_error(L, "FightCharacter class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		// Pushes the cached System.Type and reports one return value.
		LuaScriptMgr.Push(L, classType);

		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_legion(System.IntPtr L)
	{
		// Slot 1 holds the object being indexed.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightCharacter obj = (FightCharacter)o;
		// The cast yields null when slot 1 maps to no object. The error message then depends on
		// the Lua type: a table gets "unknown member name", anything else gets the nil-index
		// message.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name legion");
			else
				LuaDLL.luaL_error(L, "attempt to index legion on a nil value");
		}

		// One value, the legion, is pushed, matching the returned count of 1.
		LuaScriptMgr.Push(L, obj.legion);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_attackOnce(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightCharacter obj = (FightCharacter)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name attackOnce");
			else
				LuaDLL.luaL_error(L, "attempt to index attackOnce on a nil value");
		}

		LuaScriptMgr.Push(L, obj.attackOnce);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_currAI(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightCharacter obj = (FightCharacter)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name currAI");
			else
				LuaDLL.luaL_error(L, "attempt to index currAI on a nil value");
		}

		// currAI is pushed through PushObject, while legion and attackOnce use Push.
		LuaScriptMgr.PushObject(L, obj.currAI);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_legion(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightCharacter obj = (FightCharacter)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name legion");
			else
				LuaDLL.luaL_error(L, "attempt to index legion on a nil value");
		}

		// Setters read the new value from slot 3 and leave slot 2 unread, while slot 1 is still
		// the target object. The value is fetched as a Unity object of type FightLegion.
		obj.legion = (FightLegion)LuaScriptMgr.GetUnityObject(L, 3, typeof(FightLegion));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_attackOnce(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightCharacter obj = (FightCharacter)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name attackOnce");
			else
				LuaDLL.luaL_error(L, "attempt to index attackOnce on a nil value");
		}

		// The value is read from slot 3 as a boolean, following the same slot layout as
		// set_legion.
		obj.attackOnce = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int RandomMoveSpeed(System.IntPtr L)
	{
		// Instance methods with no parameters expect exactly one stack value, the character
		// itself.
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		obj.RandomMoveSpeed();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Create(System.IntPtr L)
	{
		// Create is overloaded, and the argument count alone picks the overload.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			// Lua numbers arrive as doubles, and the int cast truncates toward zero, so 3.7 from a
			// script becomes id 3.
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
			FightCharacter o = FightCharacter.Create(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2)
		{
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
			// With two arguments, the second is read as a FightLegion and passed to the
			// two-parameter Create.
			FightLegion arg1 = (FightLegion)LuaScriptMgr.GetUnityObject(L, 2, typeof(FightLegion));
			FightCharacter o = FightCharacter.Create(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			// Any count other than 1 or 2 raises a Lua error naming the method.
			LuaDLL.luaL_error(L, "invalid arguments to method: FightCharacter.Create");
		}

		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int IsAlive(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		bool o = obj.IsAlive();
		// The boolean result is pushed, so the callback returns 1.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int IsTargetAlive(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		bool o = obj.IsTargetAlive();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetRange(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		// The range arrives as a Lua number and is narrowed to float before SetRange is called.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetRange(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Kill(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		obj.Kill();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Killed(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		obj.Killed();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int KilledHideRandom(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		obj.KilledHideRandom();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int BlowKilled(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		obj.BlowKilled();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AttackTo(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		// The target is read from slot 2 as another FightCharacter.
		FightCharacter arg0 = (FightCharacter)LuaScriptMgr.GetUnityObject(L, 2, typeof(FightCharacter));
		obj.AttackTo(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AttackAt(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		// Slot 2 is converted to a Vector3, the point AttackAt receives.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.AttackAt(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Siege(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		// Slot 2 becomes the Vector3 passed to Siege.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.Siege(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Victory(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		obj.Victory();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Revive(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		obj.Revive();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Stop(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		obj.Stop();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int MoveTo(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		// Slot 2 becomes the Vector3 passed to MoveTo.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.MoveTo(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int MoveForward(System.IntPtr L)
	{
		// MoveForward is overloaded by count. A call such as c:MoveForward(2.5) gives 2 stack
		// values and takes the float-only path. A call such as c:MoveForward(dir, 2.5) gives 3 and
		// takes the Vector3-plus-float path.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			obj.MoveForward(arg0);
			return 0;
		}
		else if (count == 3)
		{
			FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
			// In the three-value form, slot 2 is the Vector3 and slot 3 is the float, in the order
			// MoveForward(Vector3, float) takes them.
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			obj.MoveForward(arg0,arg1);
			return 0;
		}
		else
		{
			// Counts other than 2 or 3 are reported as a Lua error, since no overload matches.
			LuaDLL.luaL_error(L, "invalid arguments to method: FightCharacter.MoveForward");
		}

		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int MoveBackward(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		// Only the float overload of MoveBackward is bound, so exactly two stack values are
		// expected.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.MoveBackward(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Attack(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		obj.Attack();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int OnAttack(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		// OnAttack is bound the same way as Attack, as a separate callable name taking only the
		// character.
		obj.OnAttack();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int OnHide(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightCharacter obj = (FightCharacter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightCharacter");
		// OnHide follows the same single-argument pattern, taking only the character in slot 1.
		obj.OnHide();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both operands are read with "as", so any value that is not a UnityEngine.Object becomes
		// null rather than throwing.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// The comparison uses UnityEngine.Object's == operator. Two operands that are both
		// non-Unity values both become null and compare equal.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		// One boolean is pushed as the result of the Lua == comparison.
		return 1;
	}
}
