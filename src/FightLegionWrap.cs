/*
 * Exposes the game's FightLegion type to Lua scripts through the LuaInterface binding layer.
 * Register builds one table of callable functions and one of property accessors and hands both to
 * LuaScriptMgr.RegisterLib under the Lua name FightLegion, with Legion as the base type. Every
 * callback has the same shape: check the exact argument count, take the receiver from stack slot 1
 * and further arguments from the following slots, call the matching FightLegion member, push any
 * result, and return how many values were pushed. Scripts get instances from Create, since New
 * only raises an error.
 */
using System;
using LuaInterface;

public class FightLegionWrap
{
	/// <summary>
	/// Cached Type object handed back by GetClassType; the static initializer evaluates typeof
	/// once, not on every call.
	/// </summary>
	static Type classType = typeof(FightLegion);

	/// <summary>
	/// Each string below is the name scripts use, and the paired delegate is the C# callback it
	/// reaches, so renaming a string changes the script-facing API without touching FightLegion
	/// itself.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// "New" maps to a callback that always errors, and "__eq" is the name Lua uses for the
		// equality metamethod, pointing at Lua_Eq below.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Create", Create),
			new LuaMethod("Set", Set),
			new LuaMethod("Fill", Fill),
			new LuaMethod("IsAlive", IsAlive),
			new LuaMethod("GetNearestFightCharacter", GetNearestFightCharacter),
			new LuaMethod("GetRandomFightCharacter", GetRandomFightCharacter),
			new LuaMethod("GetPosition", GetPosition),
			new LuaMethod("Kill", Kill),
			new LuaMethod("Search", Search),
			new LuaMethod("Watch", Watch),
			new LuaMethod("Victory", Victory),
			new LuaMethod("AttackOnlyAlive", AttackOnlyAlive),
			new LuaMethod("AttackTarget", AttackTarget),
			new LuaMethod("AttackAt", AttackAt),
			new LuaMethod("Siege", Siege),
			new LuaMethod("SetMoveSpeed", SetMoveSpeed),
			new LuaMethod("RandomMoveSpeed", RandomMoveSpeed),
			new LuaMethod("SetRange", SetRange),
			new LuaMethod("RandomDie", RandomDie),
			new LuaMethod("RandomDieNormal", RandomDieNormal),
			new LuaMethod("RandomDieRandomHide", RandomDieRandomHide),
			new LuaMethod("MoveTo", MoveTo),
			new LuaMethod("MoveForward", MoveForward),
			new LuaMethod("MoveBackward", MoveBackward),
			new LuaMethod("AttackOnce", AttackOnce),
			new LuaMethod("OnEnemyDeath", OnEnemyDeath),
			new LuaMethod("New", _CreateFightLegion),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		// Each entry pairs a getter with a setter, so scripts can both read and assign side,
		// fightStage and fightStageRef.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("side", get_side, set_side),
			new LuaField("fightStage", get_fightStage, set_fightStage),
			new LuaField("fightStageRef", get_fightStageRef, set_fightStageRef),
		};

		// Legion is passed as the base type and FightLegion as the registered type, alongside both
		// tables built above.
		LuaScriptMgr.RegisterLib(L, "FightLegion", typeof(FightLegion), regs, fields, typeof(Legion));
	}

	/// <summary>
	/// Bound to the Lua name New; it always raises a Lua error, so FightLegion.New() from a script
	/// yields a message instead of an object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFightLegion(IntPtr L)
	{
		LuaDLL.luaL_error(L, "FightLegion class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Returns 1 because exactly one value, the cached System.Type, is left on the stack for the
	/// caller.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Getters read the object from slot 1; when that yields null, the block below raises a Lua
	/// error whose text depends on what slot 1 actually held.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_side(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightLegion obj = (FightLegion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A Lua table in slot 1 gives the unknown-member message; nil, numbers, strings and
			// every other type give the nil-index message.
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name side");
			else
				LuaDLL.luaL_error(L, "attempt to index side on a nil value");
		}
		LuaScriptMgr.Push(L, obj.side);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fightStage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightLegion obj = (FightLegion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fightStage");
			else
				LuaDLL.luaL_error(L, "attempt to index fightStage on a nil value");
		}
		LuaScriptMgr.Push(L, obj.fightStage);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fightStageRef(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightLegion obj = (FightLegion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fightStageRef");
			else
				LuaDLL.luaL_error(L, "attempt to index fightStageRef on a nil value");
		}
		LuaScriptMgr.Push(L, obj.fightStageRef);
		return 1;
	}

	/// <summary>
	/// Setters repeat the getters' null check and error texts; slot 2 is never read, and the new
	/// value is taken from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_side(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightLegion obj = (FightLegion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name side");
			else
				LuaDLL.luaL_error(L, "attempt to index side on a nil value");
		}
		// The Int32 cast drops any fraction toward zero, so assigning 2.7 from Lua stores 2 and
		// -1.5 stores -1.
		obj.side = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fightStage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightLegion obj = (FightLegion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fightStage");
			else
				LuaDLL.luaL_error(L, "attempt to index fightStage on a nil value");
		}
		obj.fightStage = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fightStageRef(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		FightLegion obj = (FightLegion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fightStageRef");
			else
				LuaDLL.luaL_error(L, "attempt to index fightStageRef on a nil value");
		}
		// Slot 3 is fetched with FightStage as the expected type before the cast, so this field
		// links the legion to a stage object.
		obj.fightStageRef = (FightStage)LuaScriptMgr.GetUnityObject(L, 3, typeof(FightStage));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		// Create is static, so the two counted arguments are both integers with no receiver in
		// front, unlike the instance callbacks below that count the object as argument 1.
		LuaScriptMgr.CheckArgsCount(L, 2);
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 1);
		System.Int32 arg1 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		// The new legion goes back through Push, the call used for every Unity object in this
		// file, while FileUtilWrap pushes its plain object with PushObject.
		FightLegion o = FightLegion.Create(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Set(IntPtr L)
	{
		// Instance callbacks count the receiver, so Set needs 3: a script call legion:Set(1, 2)
		// passes the legion plus two integers.
		LuaScriptMgr.CheckArgsCount(L, 3);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		// Both integers are truncated toward zero like side above before reaching FightLegion.Set.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		System.Int32 arg1 = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		obj.Set(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Fill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		obj.Fill(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAlive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		System.Boolean o = obj.IsAlive();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNearestFightCharacter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		// Slot 2 is read as a UnityEngine.Vector3, and whatever FightCharacter the legion reports
		// for that point is pushed as the single result.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		FightCharacter o = obj.GetNearestFightCharacter(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRandomFightCharacter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		FightCharacter o = obj.GetRandomFightCharacter();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		UnityEngine.Vector3 o = obj.GetPosition();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Kill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		// Kill takes a FightCharacter, not a legion, from slot 2 and hands FightLegion.Kill's bool
		// back to the script.
		FightCharacter arg0 = (FightCharacter)LuaScriptMgr.GetUnityObject(L, 2, typeof(FightCharacter));
		System.Boolean o = obj.Kill(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Search(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.Search();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Watch(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.Watch();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Victory(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.Victory();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AttackOnlyAlive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.AttackOnlyAlive();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AttackTarget(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.AttackTarget();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AttackAt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.AttackAt(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Siege(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.Siege(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMoveSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		// Speeds, ranges and the MoveForward and MoveBackward distances are narrowed to Single, so
		// values reach FightLegion with float precision.
		System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 2);
		obj.SetMoveSpeed(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RandomMoveSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.RandomMoveSpeed();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRange(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 2);
		obj.SetRange(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RandomDie(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.RandomDie();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RandomDieNormal(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.RandomDieNormal();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RandomDieRandomHide(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.RandomDieRandomHide();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveTo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.MoveTo(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveForward(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 2);
		obj.MoveForward(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveBackward(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 2);
		obj.MoveBackward(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AttackOnce(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		obj.AttackOnce();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEnemyDeath(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		FightLegion obj = (FightLegion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "FightLegion");
		// The enemy legion in slot 2 is read with GetUnityObject, while the receiver in slot 1
		// uses the Self variant.
		FightLegion arg0 = (FightLegion)LuaScriptMgr.GetUnityObject(L, 2, typeof(FightLegion));
		obj.OnEnemyDeath(arg0);
		return 0;
	}

	/// <summary>
	/// Both operands go through UnityEngine.Object's overloaded == instead of a plain Lua identity
	/// test.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast yields null for any value that is not a UnityEngine.Object, so comparing two
		// such values returns true because null == null.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's overloaded == also treats a destroyed object as equal to null, so a destroyed
		// legion compared with a non-Unity value returns true.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
