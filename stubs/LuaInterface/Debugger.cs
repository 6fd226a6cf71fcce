// Stand-in for the Lua binding runtime's logger (Debugger) and its code generator's type names (ToLuaExport).
using System;

public static class Debugger
{
	public static void LogError(string format, params object[] args)
	{
		Console.Error.WriteLine(string.Format(format, args));
	}
}

public static class ToLuaExport
{
	// C# spelling of a type: System.Action<UnityEngine.GameObject>, Character.OnEvent.
	public static string GetTypeStr(Type t)
	{
		if (!t.IsGenericType)
			return t.FullName.Replace('+', '.');
		string name = t.GetGenericTypeDefinition().FullName.Replace('+', '.');
		return name.Substring(0, name.IndexOf('`')) + "<" + string.Join(",", Array.ConvertAll(t.GetGenericArguments(), GetTypeStr)) + ">";
	}

	// Library name of a generic type: Action_GameObject.
	public static string GetGenericLibName(Type t)
	{
		string name = t.Name.Substring(0, t.Name.IndexOf('`'));
		return name + "_" + string.Join("_", Array.ConvertAll(t.GetGenericArguments(), a => a.IsGenericType ? GetGenericLibName(a) : a.Name));
	}
}
