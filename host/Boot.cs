// The boot scene as the engine would load it: the "GameManager" root with its four SDK callback children.
using System.IO;
using UnityEngine;

public static class Boot
{
	// luaFile: the Lua entry to run instead of the game's own (src/Lua/Main.lua), or null.
	public static GameObject Scene(string luaFile)
	{
		if (luaFile != null) GameManager.luaEntry = Path.GetFullPath(luaFile);
		var root = new GameObject("GameManager");
		Child<R2SDK>(root, "R2SdkIosCallbackEntry");
		Child<R2SDK>(root, "R2SdkAndroidCallbackEntry");
		Child<SplusSDK>(root, "SdkIosCallbackEntry");
		Child<SplusSDK>(root, "SdkAndroidCallbackEntry");
		root.AddComponent<GameManager>();
		return root;
	}

	static void Child<T>(GameObject root, string name) where T : Component
	{
		var child = new GameObject(name);
		child.AddComponent<T>();
		child.transform.SetParent(root.transform);
	}
}
