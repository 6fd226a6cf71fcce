using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads prefabs and art by name from Resources and keeps what it loaded until it is unloaded.
/// </summary>
public class ResourceManager : MonoBehaviour {
    /// <summary>
    /// Names ResLoadAll preloads; Lua replaces the whole array.
    /// </summary>
    public static string[] m_resIndex;

    static Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
    static Dictionary<string, AssetBundleInfo> s_AssetBundles = new Dictionary<string, AssetBundleInfo>();

    /// <summary>
    /// Forgets everything loaded so far and returns how many names m_resIndex holds.
    /// </summary>
    public static int InitResMap() {
        s_Loaded.Clear();
        return m_resIndex == null ? 0 : m_resIndex.Length;
    }

    /// <summary>
    /// Loads every name of m_resIndex and returns how many were found.
    /// </summary>
    public int ResLoadAll() {
        int n = 0;
        if (m_resIndex != null)
            foreach (string name in m_resIndex)
                if (Load<Object>(name) != null)
                    n++;
        return n;
    }

    static T Load<T>(string name) where T : Object {
        string key = typeof(T).Name + ":" + name;
        Object o;
        if (!s_Loaded.TryGetValue(key, out o))
            s_Loaded[key] = o = Resources.Load<T>(name);
        return (T)o;
    }

    static void Unload<T>(string name) {
        s_Loaded.Remove(typeof(T).Name + ":" + name);
    }

    public static GameObject LoadPrefab(string name) { return Load<GameObject>(name); }
    public static Sprite LoadSprite(string name) { return Load<Sprite>(name); }
    public static Material LoadMaterial(string name) { return Load<Material>(name); }
    public static Object LoadObject(string name) { return Load<Object>(name); }
    public static AnimationClip LoadCharactorAnime(string animeDirctory, string animeName) {
        return Load<AnimationClip>(animeDirctory + "/" + animeName);
    }

    public static void UnloadPrefab(string name) { Unload<GameObject>(name); }
    public static void UnloadSprite(string name) { Unload<Sprite>(name); }
    public static void UnloadObject(string name) { Unload<Object>(name); }

    /// <summary>
    /// null unless a bundle is loaded under key.
    /// </summary>
    public static AssetBundleInfo GetLoadedAssetBundle(string key) {
        AssetBundleInfo info;
        s_AssetBundles.TryGetValue(key, out info);
        return info;
    }

    /// <summary>
    /// Drops one reference; the bundle goes when the last one does.
    /// </summary>
    public static void UnloadAssetBundle(string key) {
        AssetBundleInfo info = GetLoadedAssetBundle(key);
        if (info != null && --info.m_ReferencedCount <= 0)
            s_AssetBundles.Remove(key);
    }

    public static void UnloadAssetBundleImmediately(string key) {
        s_AssetBundles.Remove(key);
    }
}
