// Stand-in for the Lua binding runtime's manager (LuaScriptMgr): the Lua 5.4 state of KeraLua, class registration and value passing.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;
using LuaInterface;
using UnityEngine;
using Lua = KeraLua.Lua;
using LuaFunction = LuaInterface.LuaFunction;

// Conventions: C# objects travel as userdata (one per object) with the metatable of their nearest
// registered type; Vector2/Vector3 as tables {x=,y=[,z=]}; arrays as copied 1-based Lua sequences.
public class LuaScriptMgr
{
	// One RegisterLib: the class table (methods), the instance metatable, the fields and the base type.
	class Reg
	{
		public Type baseType;
		public int classRef, metaRef;
		public Dictionary<string, LuaField> fields = new Dictionary<string, LuaField>();
	}

	// Every C# function reaches Lua as check(dispatch-closure): the closure returns err and the message
	// instead of raising, and check raises it from Lua's side.
	const string Prelude = @"local err = {}
local function check(first, ...) if rawequal(first, err) then error((...), 0) end return first, ... end
return err, function(f) return function(...) return check(f(...)) end end, setmetatable({}, {__mode = 'v'}), debug.traceback";

	// Per-state data, keyed by the main state.
	static readonly Dictionary<IntPtr, LuaScriptMgr> states = new Dictionary<IntPtr, LuaScriptMgr>();
	static readonly KeraLua.LuaFunction dispatch = Dispatch;

	readonly Lua lua;
	readonly List<LuaCSFunction> funcs = new List<LuaCSFunction>();
	readonly Dictionary<Type, Reg> regs = new Dictionary<Type, Reg>();
	readonly HashSet<IntPtr> metatables = new HashSet<IntPtr>();
	readonly Dictionary<long, object> objects = new Dictionary<long, object>();
	readonly Dictionary<object, long> ids = new Dictionary<object, long>(ReferenceEqualityComparer.Instance);
	long lastId;
	int errRef, wrapRef, cacheRef, defaultMetaRef;
	internal int tracebackRef;

	public LuaScriptMgr()
	{
		lua = new Lua();
		states[lua.Handle] = this;
		lua.LoadString(Prelude, "runtime");
		lua.Call(0, 4);
		tracebackRef = lua.Ref(LuaRegistry.Index);
		cacheRef = lua.Ref(LuaRegistry.Index);
		wrapRef = lua.Ref(LuaRegistry.Index);
		errRef = lua.Ref(LuaRegistry.Index);
		NewMeta(lua);
		defaultMetaRef = lua.Ref(LuaRegistry.Index);
		LuaBinder.Bind(lua.Handle);
		RegisterDelegates(lua.Handle);
	}

	// Runs a Lua file; an error is logged with its traceback.
	public void DoFile(string fileName)
	{
		int top = lua.GetTop();
		lua.RawGetInteger(LuaRegistry.Index, tracebackRef);
		if (lua.LoadFile(fileName) != LuaStatus.OK || lua.PCall(0, 0, top + 1) != LuaStatus.OK)
			Debugger.LogError("{0}", ErrorText(lua));
		lua.SetTop(top);
	}

	// The global function at a dotted path ("Table.func"), or null.
	public LuaFunction GetLuaFunction(string name)
	{
		lua.PushGlobalTable();
		foreach (string part in name.Split('.'))
		{
			if (lua.Type(-1) != LuaType.Table)
				break;
			PushStr(lua, part);
			lua.RawGet(-2);
			lua.Remove(-2);
		}
		if (lua.Type(-1) == LuaType.Function)
			return new LuaFunction(lua.Handle, lua.Ref(LuaRegistry.Index));
		lua.Pop(1);
		return null;
	}

	// Register throws on a second call, so it runs once per process.
	static bool delegatesRegistered;

	static void RegisterDelegates(IntPtr L)
	{
		if (!delegatesRegistered)
			DelegateFactory.Register(L);
		delegatesRegistered = true;
	}

	static object ToDelegate(Type t, object o)
	{
		return o is LuaFunction && typeof(Delegate).IsAssignableFrom(t) ? DelegateFactory.CreateDelegate(t, (LuaFunction)o) : o;
	}

	internal static LuaScriptMgr Of(IntPtr L)
	{
		LuaScriptMgr m;
		if (states.TryGetValue(L, out m))
			return m;
		// A coroutine: the registry holds the main thread.
		Lua l = Lua.FromIntPtr(L);
		l.RawGetInteger(LuaRegistry.Index, (long)LuaRegistryIndex.MainThread);
		IntPtr main = l.ToPointer(-1);
		l.Pop(1);
		return states[main];
	}

	// The single callback: finds the C# function by its upvalue and turns any exception into the
	// error that check raises.
	static int Dispatch(IntPtr L)
	{
		Lua l = Lua.FromIntPtr(L);
		LuaScriptMgr m = Of(L);
		try
		{
			return m.funcs[(int)l.ToInteger(Lua.UpValueIndex(1))](L);
		}
		catch (Exception e)
		{
			l.SetTop(0);
			l.RawGetInteger(LuaRegistry.Index, m.errRef);
			PushStr(l, e is LuaScriptException ? e.Message : e.GetType().Name + ": " + e.Message);
			return 2;
		}
	}

	void PushFn(Lua l, LuaCSFunction f)
	{
		l.RawGetInteger(LuaRegistry.Index, wrapRef);
		l.PushInteger(funcs.Count);
		funcs.Add(f);
		l.PushCClosure(dispatch, 1);
		l.Call(1, 1);
	}

	// Pushes a new metatable for C# objects; its __gc frees the object's slot.
	void NewMeta(Lua l)
	{
		l.NewTable();
		PushFn(l, Gc);
		l.SetField(-2, "__gc");
		metatables.Add(l.ToPointer(-1));
	}

	int Gc(IntPtr L)
	{
		long id = Marshal.ReadInt64(Lua.FromIntPtr(L).ToUserData(1));
		object o;
		long current;
		if (objects.Remove(id, out o) && ids.TryGetValue(o, out current) && current == id)
			ids.Remove(o);
		return 0;
	}

	static void PushStr(Lua l, string s)
	{
		l.PushBuffer(Encoding.UTF8.GetBytes(s));
	}

	static string ToStr(Lua l, int index)
	{
		return Encoding.UTF8.GetString(l.ToBuffer(index, false));
	}

	internal static string ErrorText(Lua l)
	{
		return l.Type(-1) == LuaType.String ? ToStr(l, -1) : l.TypeName(l.Type(-1));
	}

	// Leaves the table at the dotted global path on the stack, creating what is missing.
	static void PushLib(Lua l, string name)
	{
		l.PushGlobalTable();
		foreach (string part in name.Split('.'))
		{
			if (l.GetField(-1, part) != LuaType.Table)
			{
				l.Pop(1);
				l.NewTable();
				l.PushCopy(-1);
				l.SetField(-3, part);
			}
			l.Remove(-2);
		}
	}

	public static void RegisterLib(IntPtr L, string libName, LuaMethod[] regs)
	{
		LuaScriptMgr m = Of(L);
		Lua l = Lua.FromIntPtr(L);
		PushLib(l, libName);
		foreach (LuaMethod method in regs)
		{
			m.PushFn(l, method.func);
			l.SetField(-2, method.name);
		}
		l.Pop(1);
	}

	// Methods go in the class table, "__" names in the instance metatable; the class table and the
	// instances share __index and __newindex.
	public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
	{
		LuaScriptMgr m = Of(L);
		Lua l = Lua.FromIntPtr(L);
		Reg r = new Reg { baseType = baseType };
		foreach (LuaField field in fields)
			r.fields[field.name] = field;
		PushLib(l, libName);
		m.NewMeta(l);
		foreach (LuaMethod method in regs)
		{
			m.PushFn(l, method.func);
			l.SetField(method.name.StartsWith("__") ? -2 : -3, method.name);
		}
		m.PushFn(l, L2 => m.Index(L2, r));
		l.SetField(-2, "__index");
		m.PushFn(l, L2 => m.NewIndex(L2, r));
		l.SetField(-2, "__newindex");
		l.NewTable();
		l.GetField(-2, "__index");
		l.SetField(-2, "__index");
		l.GetField(-2, "__newindex");
		l.SetField(-2, "__newindex");
		l.SetMetaTable(-3);
		r.metaRef = l.Ref(LuaRegistry.Index);
		r.classRef = l.Ref(LuaRegistry.Index);
		m.regs[t] = r;
	}

	// The registration of the base type, resolved when it is needed.
	Reg Base(Reg r)
	{
		Reg b;
		for (Type t = r.baseType; t != null && t != typeof(object); t = t.BaseType)
			if (regs.TryGetValue(t, out b))
				return b;
		return null;
	}

	static string Key(Lua l)
	{
		return l.Type(2) == LuaType.String ? ToStr(l, 2) : null;
	}

	// (target, key): a method of the class or a base is returned, a field's getter is called.
	int Index(IntPtr L, Reg r)
	{
		Lua l = Lua.FromIntPtr(L);
		string key = Key(l);
		LuaField field;
		for (; r != null; r = Base(r))
		{
			l.RawGetInteger(LuaRegistry.Index, r.classRef);
			l.PushCopy(2);
			if (l.RawGet(-2) != LuaType.Nil)
				return 1;
			l.SetTop(2);
			if (key != null && r.fields.TryGetValue(key, out field))
				return field.getter(L);
		}
		return 0;
	}

	// (target, key, value): a field's setter is called; a class table takes other names as they are.
	int NewIndex(IntPtr L, Reg r)
	{
		Lua l = Lua.FromIntPtr(L);
		string key = Key(l);
		LuaField field;
		for (; r != null; r = Base(r))
			if (key != null && r.fields.TryGetValue(key, out field))
				return field.setter != null ? field.setter(L) : LuaDLL.luaL_error(L, "field " + key + " is read-only");
		if (l.Type(1) != LuaType.Table)
			return LuaDLL.luaL_error(L, "unknown member name " + key);
		l.RawSet(1);
		return 0;
	}

	public static void CheckArgsCount(IntPtr L, int count)
	{
		int n = LuaDLL.lua_gettop(L);
		if (n != count)
			LuaDLL.luaL_error(L, "expected " + count + " arguments, got " + n);
	}

	public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
	{
		for (int i = 0; i < types.Length; i++)
			if (!Matches(L, begin + i, types[i]))
				return false;
		return true;
	}

	// object takes any value; a number matches any numeric type (the wrap's cast truncates).
	static bool Matches(IntPtr L, int index, Type t)
	{
		Lua l = Lua.FromIntPtr(L);
		TypeCode code = t.IsEnum ? TypeCode.Object : Type.GetTypeCode(t);
		if (t == typeof(object))
			return true;
		switch (l.Type(index))
		{
			case LuaType.Number:
				return code >= TypeCode.SByte && code <= TypeCode.Double;
			case LuaType.String: return t == typeof(string);
			case LuaType.Boolean: return t == typeof(bool);
			case LuaType.Table: return t == typeof(LuaTable);
			case LuaType.UserData: return t.IsInstanceOfType(GetLuaObject(L, index));
		}
		return false;
	}

	public static double GetNumber(IntPtr L, int index)
	{
		double? d = Lua.FromIntPtr(L).ToNumberX(index);
		if (d == null)
			LuaDLL.luaL_error(L, "number expected at argument " + index);
		return d.Value;
	}

	// Lua truthiness: nil and false are false.
	public static bool GetBoolean(IntPtr L, int index)
	{
		return Lua.FromIntPtr(L).ToBoolean(index);
	}

	// A string, a number as Lua writes it, or null for nil.
	public static string GetLuaString(IntPtr L, int index)
	{
		Lua l = Lua.FromIntPtr(L);
		switch (l.Type(index))
		{
			case LuaType.None:
			case LuaType.Nil:
				return null;
			case LuaType.String:
				return ToStr(l, index);
			case LuaType.Number:
				l.PushCopy(index);
				string s = ToStr(l, -1);
				l.Pop(1);
				return s;
		}
		LuaDLL.luaL_error(L, "string expected at argument " + index);
		return null;
	}

	public static string GetString(IntPtr L, int index)
	{
		return GetLuaString(L, index);
	}

	static float Coord(Lua l, int index, string name)
	{
		index = l.AbsIndex(index);
		PushStr(l, name);
		l.RawGet(index);
		float f = (float)l.ToNumber(-1);
		l.Pop(1);
		return f;
	}

	public static Vector3 GetVector3(IntPtr L, int index)
	{
		Lua l = Lua.FromIntPtr(L);
		if (l.Type(index) != LuaType.Table)
			LuaDLL.luaL_error(L, "Vector3 table expected at argument " + index);
		return new Vector3(Coord(l, index, "x"), Coord(l, index, "y"), Coord(l, index, "z"));
	}

	public static Vector2 GetVector2(IntPtr L, int index)
	{
		Lua l = Lua.FromIntPtr(L);
		if (l.Type(index) != LuaType.Table)
			LuaDLL.luaL_error(L, "Vector2 table expected at argument " + index);
		return new Vector2(Coord(l, index, "x"), Coord(l, index, "y"));
	}

	public static LuaFunction GetLuaFunction(IntPtr L, int index)
	{
		Lua l = Lua.FromIntPtr(L);
		l.PushCopy(index);
		return new LuaFunction(Of(L).lua.Handle, l.Ref(LuaRegistry.Index));
	}

	// The object of a userdata from this runtime, else null (a table, a class table, nil).
	public static object GetLuaObject(IntPtr L, int index)
	{
		Lua l = Lua.FromIntPtr(L);
		if (l.Type(index) != LuaType.UserData || !l.GetMetaTable(index))
			return null;
		IntPtr meta = l.ToPointer(-1);
		l.Pop(1);
		LuaScriptMgr m = Of(L);
		object o;
		return m.metatables.Contains(meta) && m.objects.TryGetValue(Marshal.ReadInt64(l.ToUserData(index)), out o) ? o : null;
	}

	// nil, boolean, number (long for integers, double for floats), string, LuaTable, LuaFunction or the userdata's object.
	public static object GetVarObject(IntPtr L, int index)
	{
		Lua l = Lua.FromIntPtr(L);
		switch (l.Type(index))
		{
			case LuaType.Boolean:
				return l.ToBoolean(index);
			case LuaType.Number:
				return l.IsInteger(index) ? (object)l.ToInteger(index) : l.ToNumber(index);
			case LuaType.String:
				return ToStr(l, index);
			case LuaType.Table:
				l.PushCopy(index);
				return new LuaTable(l.Ref(LuaRegistry.Index));
			case LuaType.Function:
				return GetLuaFunction(L, index);
			case LuaType.UserData:
				return GetLuaObject(L, index);
		}
		return null;
	}

	// nil gives null; an enum also takes an integer.
	public static object GetNetObject(IntPtr L, int index, Type t)
	{
		object o = ToDelegate(t, GetVarObject(L, index));
		if (t.IsEnum && o is long)
			o = Enum.ToObject(t, (long)o);
		if (o != null && !t.IsInstanceOfType(o))
			LuaDLL.luaL_error(L, t.Name + " expected at argument " + index + ", got " + o.GetType().Name);
		return o;
	}

	public static object GetUnityObject(IntPtr L, int index, Type t)
	{
		return GetNetObject(L, index, t);
	}

	public static Type GetTypeObject(IntPtr L, int index)
	{
		return (Type)GetNetObject(L, index, typeof(Type));
	}

	public static object GetNetObjectSelf(IntPtr L, int index, string name)
	{
		object o = GetLuaObject(L, index);
		if (o == null)
			LuaDLL.luaL_error(L, name + " expected as self, got " + LuaDLL.lua_type(L, index));
		return o;
	}

	public static object GetUnityObjectSelf(IntPtr L, int index, string name)
	{
		object o = GetNetObjectSelf(L, index, name);
		if (o is UnityEngine.Object u && u == null)
			LuaDLL.luaL_error(L, name + " has been destroyed");
		return o;
	}

	static T[] GetArray<T>(IntPtr L, int index, Func<int, T> item)
	{
		Lua l = Lua.FromIntPtr(L);
		if (l.IsNoneOrNil(index))
			return null;
		if (l.Type(index) != LuaType.Table)
			LuaDLL.luaL_error(L, "table expected at argument " + index);
		index = l.AbsIndex(index);
		T[] a = new T[l.RawLen(index)];
		for (int i = 0; i < a.Length; i++)
		{
			l.RawGetInteger(index, i + 1);
			a[i] = item(-1);
			l.Pop(1);
		}
		return a;
	}

	public static T[] GetArrayObject<T>(IntPtr L, int index)
	{
		return GetArray(L, index, i => (T)GetNetObject(L, i, typeof(T)));
	}

	public static T[] GetArrayNumber<T>(IntPtr L, int index)
	{
		return GetArray(L, index, i => (T)Convert.ChangeType(GetNumber(L, i), typeof(T)));
	}

	public static string[] GetArrayString(IntPtr L, int index)
	{
		return GetArray(L, index, i => GetLuaString(L, i));
	}

	// Pushes any value as PushVarObject does; int goes as a Lua integer.
	public static void Push(IntPtr L, object o)
	{
		PushVarObject(L, o);
	}

	// A struct goes as userdata, like any object.
	public static void PushValue(IntPtr L, object o)
	{
		PushObject(L, o);
	}

	// The same object gives the same userdata; null and a destroyed engine object give nil.
	public static void PushObject(IntPtr L, object o)
	{
		Lua l = Lua.FromIntPtr(L);
		if (o == null || (o is UnityEngine.Object u && u == null))
		{
			l.PushNil();
			return;
		}
		LuaScriptMgr m = Of(L);
		long id;
		if (m.ids.TryGetValue(o, out id))
		{
			l.RawGetInteger(LuaRegistry.Index, m.cacheRef);
			if (l.RawGetInteger(-1, id) == LuaType.UserData)
			{
				l.Remove(-2);
				return;
			}
			l.Pop(2);
		}
		id = ++m.lastId;
		Marshal.WriteInt64(l.NewUserData(8), id);
		l.RawGetInteger(LuaRegistry.Index, m.MetaRef(o.GetType()));
		l.SetMetaTable(-2);
		l.RawGetInteger(LuaRegistry.Index, m.cacheRef);
		l.PushCopy(-2);
		l.RawSetInteger(-2, id);
		l.Pop(1);
		m.objects[id] = o;
		m.ids[o] = id;
	}

	int MetaRef(Type t)
	{
		Reg r;
		for (; t != null; t = t.BaseType)
			if (regs.TryGetValue(t, out r))
				return r.metaRef;
		return defaultMetaRef;
	}

	// Copies the array into a 1-based Lua sequence.
	public static void PushArray(IntPtr L, Array a)
	{
		Lua l = Lua.FromIntPtr(L);
		if (a == null)
		{
			l.PushNil();
			return;
		}
		l.CreateTable(a.Length, 0);
		for (int i = 0; i < a.Length; i++)
		{
			PushVarObject(L, a.GetValue(i));
			l.RawSetInteger(-2, i + 1);
		}
	}

	static void PushCoords(Lua l, params float[] coords)
	{
		l.CreateTable(0, coords.Length);
		for (int i = 0; i < coords.Length; i++)
		{
			l.PushNumber(coords[i]);
			l.SetField(-2, "xyz".Substring(i, 1));
		}
	}

	// nil, boolean, integer (integral types), float, string, the referenced table or function, a
	// vector table, a sequence for an array, or a userdata for anything else.
	public static void PushVarObject(IntPtr L, object o)
	{
		Lua l = Lua.FromIntPtr(L);
		TypeCode code = o == null || o is Enum ? TypeCode.Object : Convert.GetTypeCode(o);
		if (o == null)
			l.PushNil();
		else if (o is bool)
			l.PushBoolean((bool)o);
		else if (o is string)
			PushStr(l, (string)o);
		else if (o is LuaTable)
			l.RawGetInteger(LuaRegistry.Index, ((LuaTable)o).reference);
		else if (o is LuaFunction)
			l.RawGetInteger(LuaRegistry.Index, ((LuaFunction)o).reference);
		else if (o is Vector3 v)
			PushCoords(l, v.x, v.y, v.z);
		else if (o is Vector2 w)
			PushCoords(l, w.x, w.y);
		else if (code >= TypeCode.SByte && code <= TypeCode.UInt64)
			l.PushInteger(Convert.ToInt64(o));
		else if (code >= TypeCode.Single && code <= TypeCode.Decimal)
			l.PushNumber(Convert.ToDouble(o));
		else if (o is Array a)
			PushArray(L, a);
		else
			PushObject(L, o);
	}
}
