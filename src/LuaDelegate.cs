using UnityEngine;

/// <summary>
/// Hands param to the function Lua set as execute when Execute is called.
/// </summary>
public class LuaDelegate : MonoBehaviour
{
	public GameManager.LuaExecute execute;
	public object param;

	public void Execute()
	{
		execute(param);
	}
}
