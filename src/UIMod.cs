using UnityEngine;

/// <summary>
/// A UI module. Its Lua side is the global table named after its GameObject, whose OnEvent gets
/// each event's values as arguments.
/// </summary>
public class UIMod : MonoBehaviour
{
	public void OnEvent(object[] data)
	{
		LuaFun.Call(gameObject.name + ".OnEvent", data);
	}
}
