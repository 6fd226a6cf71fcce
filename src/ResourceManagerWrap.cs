/*
 * Exposes ResourceManager to Lua scripts. Register builds a table of Lua-callable functions and
 * one field accessor, then hands them to LuaScriptMgr.RegisterLib under the name
 * "ResourceManager", with MonoBehaviour named as the base type. Each callback reads its arguments
 * from the Lua stack and forwards them to the matching ResourceManager member. It then pushes any
 * result back and returns how many values it pushed. Most loaders and unloaders are static and
 * take one name string; ResLoadAll is the one call that needs an instance as self. Lua cannot
 * create instances, because "New" raises an error.
 */
using System;
using LuaInterface;

public class ResourceManagerWrap
{
	public ResourceManagerWrap()
	{
	}
	/// <summary>
	/// Cached Type that GetClassType pushes to Lua.
	/// </summary>
	private static Type classType = typeof(ResourceManager);

	public static void Register(IntPtr L)
	{
		// The string on each entry is the key Lua code uses; "__eq" is the metamethod Lua calls
		// for == between two wrapped values.
		LuaMethod[] reg = new LuaMethod[]{
			new LuaMethod("InitResMap", InitResMap),
			new LuaMethod("ResLoadAll", ResLoadAll),
			new LuaMethod("GetLoadedAssetBundle", GetLoadedAssetBundle),
			new LuaMethod("UnloadAssetBundle", UnloadAssetBundle),
			new LuaMethod("UnloadAssetBundleImmediately", UnloadAssetBundleImmediately),
			new LuaMethod("LoadPrefab", LoadPrefab),
			new LuaMethod("LoadSprite", LoadSprite),
			new LuaMethod("LoadMaterial", LoadMaterial),
			new LuaMethod("LoadObject", LoadObject),
			new LuaMethod("LoadCharactorAnime", LoadCharactorAnime),
			new LuaMethod("UnloadPrefab", UnloadPrefab),
			new LuaMethod("UnloadSprite", UnloadSprite),
			new LuaMethod("UnloadObject", UnloadObject),
			new LuaMethod("New", _CreateResourceManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// m_resIndex is static on ResourceManager, so its getter and setter never read the object
		// at stack slot 1.
		LuaField[] fields = new LuaField[]{
			new LuaField("m_resIndex", get_m_resIndex, set_m_resIndex),
		};

		LuaScriptMgr.RegisterLib(L, "ResourceManager", typeof(ResourceManager), reg, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as a native callback so AOT builds can hand it to Lua;
	/// every callback here carries it and returns the number of values it pushed, per the Lua C
	/// function convention.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateResourceManager(IntPtr L)
	{
		// Raises a Lua error, so ResourceManager.New() in Lua never yields an object.
		LuaDLL.luaL_error(L, "ResourceManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_resIndex(IntPtr L)
	{
		// Pushes the whole static string array; the indexed object in slot 1 is ignored.
		LuaScriptMgr.PushArray(L, ResourceManager.m_resIndex);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_resIndex(IntPtr L)
	{
		// Lua's __newindex passes (object, key, value), so the new array sits at slot 3; assigning
		// replaces the whole static array rather than editing it.
		ResourceManager.m_resIndex = LuaScriptMgr.GetArrayString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitResMap(IntPtr L)
	{
		// InitResMap is static, so Lua calls ResourceManager.InitResMap() with an empty stack; any
		// extra argument fails the count check.
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = ResourceManager.InitResMap();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResLoadAll(IntPtr L)
	{
		// The one argument is self, so the call is rm:ResLoadAll(); GetUnityObjectSelf reads slot
		// 1 as a ResourceManager.
		LuaScriptMgr.CheckArgsCount(L, 1);
		ResourceManager obj = (ResourceManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ResourceManager");
		int o = obj.ResLoadAll();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLoadedAssetBundle(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// There is no self here, so the bundle key is at slot 1.
		string key = LuaScriptMgr.GetLuaString(L, 1);
		AssetBundleInfo o = ResourceManager.GetLoadedAssetBundle(key);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnloadAssetBundle(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string key = LuaScriptMgr.GetLuaString(L, 1);
		// Returns 0 because nothing is pushed, so Lua gets no result.
		ResourceManager.UnloadAssetBundle(key);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnloadAssetBundleImmediately(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string key = LuaScriptMgr.GetLuaString(L, 1);
		// Same key handling as UnloadAssetBundle; only the ResourceManager method called differs.
		ResourceManager.UnloadAssetBundleImmediately(key);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadPrefab(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		// Whatever LoadPrefab returns is pushed unchanged; no check is made here.
		UnityEngine.GameObject o = ResourceManager.LoadPrefab(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadSprite(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Sprite o = ResourceManager.LoadSprite(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadMaterial(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Material o = ResourceManager.LoadMaterial(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadObject(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Object o = ResourceManager.LoadObject(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadCharactorAnime(IntPtr L)
	{
		// Two static arguments with no self: the directory string first, then the clip name.
		LuaScriptMgr.CheckArgsCount(L, 2);
		string animeDirctory = LuaScriptMgr.GetLuaString(L, 1);
		string animeName = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.AnimationClip o = ResourceManager.LoadCharactorAnime(animeDirctory, animeName);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnloadPrefab(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		ResourceManager.UnloadPrefab(name);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnloadSprite(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		ResourceManager.UnloadSprite(name);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnloadObject(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		ResourceManager.UnloadObject(name);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// `as` turns any value that isn't a UnityEngine.Object into null, so two such values
		// compare as equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's overloaded == is used, which also treats a destroyed object as equal to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
