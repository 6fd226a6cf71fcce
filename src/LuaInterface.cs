/*
 * Pairs a name with its callbacks: LuaMethod holds one function, LuaField a getter and setter,
 * each set by its constructor.
 */
using LuaInterface;

public struct LuaMethod
{
	public string name;
	public LuaCSFunction func;

	public LuaMethod(string str, LuaCSFunction f) { name = str; func = f; }
}

public struct LuaField
{
	public string name;
	public LuaCSFunction getter;
	public LuaCSFunction setter;

	public LuaField(string str, LuaCSFunction g, LuaCSFunction s) { name = str; getter = g; setter = s; }
}
