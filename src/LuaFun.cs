using LuaInterface;

/// <summary>
/// The Lua functions C# calls. GameManager binds each field to the Lua entry's global function of
/// the same name once the entry has run; npcTouch is bound to "LoaclNPCTouch".
/// </summary>
public static class LuaFun
{
	public static LuaFunction timeFormat;
	public static LuaFunction buildingSetTime;
	public static LuaFunction buildingSetTransfrom;
	public static LuaFunction buildingSelect;
	public static LuaFunction buildingHeadAction;
	public static LuaFunction npcTouch;
	public static LuaFunction numFormat;
	public static LuaFunction photoCustomHead;
	public static LuaFunction ping;
	public static LuaFunction gameManagerPlayVoice;
	public static LuaFunction gameManagerStopVoice;

	/// <summary>
	/// Calls a global Lua function by its dotted name ("Table.func"); a missing one is logged and
	/// gives null.
	/// </summary>
	public static object[] Call(string funcName, params object[] args)
	{
		LuaFunction func = fruit.gameManager.uluaMgr.GetLuaFunction(funcName);
		if (func == null)
		{
			LogUtil.GetInstance().WriteGame("LuaFun.Call: no Lua function " + funcName);
			return null;
		}
		return func.Call(args);
	}
}
