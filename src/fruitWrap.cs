/*
 * Binds fruit to Lua under the name fruit, with System.Object as its base. Each of its eleven
 * fields exposes a static member of fruit through a getter only, so Lua can read these fields but
 * has no setter for them. New builds a fresh fruit only when it is called with no arguments.
 * Destroy forwards to the static fruit.Destroy.
 */
using LuaInterface;
public class fruitWrap {
    public fruitWrap() {
    }

    static System.Type classType = typeof(fruit);

    public static void Register(System.IntPtr L) {
        LuaMethod[] methods = new LuaMethod[] {
            new LuaMethod("Destroy", Destroy),
            new LuaMethod("New", _Createfruit),
            new LuaMethod("GetClassType", GetClassType),
        };

        // A null setter leaves each of these fields without a write callback.
        LuaField[] fields = new LuaField[] {
            new LuaField("manager", get_manager, null),
            new LuaField("gameManager", get_gameManager, null),
            new LuaField("networkManager", get_networkManager, null),
            new LuaField("uiManager", get_uiManager, null),
            new LuaField("audioManager", get_audioManager, null),
            new LuaField("resourceManager", get_resourceManager, null),
            new LuaField("scenceManager", get_scenceManager, null),
            new LuaField("nativeNotificationManager", get_nativeNotificationManager, null),
            new LuaField("photoManager", get_photoManager, null),
            new LuaField("voiceManager", get_voiceManager, null),
            new LuaField("serverTime", get_serverTime, null),
        };

        LuaScriptMgr.RegisterLib(L, "fruit", typeof(fruit), methods, fields, typeof(System.Object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _Createfruit(System.IntPtr L) {
        // lua_gettop gives the number of arguments passed. fruit.New() therefore pushes a new
        // object, while fruit.New(x) finds a count of 1 and raises an error.
        int count = LuaDLL.lua_gettop(L);

        if (count == 0) {
            fruit obj = new fruit();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else {
            LuaDLL.luaL_error(L, "invalid arguments to method: fruit.New");
        }

        // Returns zero results on the error path.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(System.IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// These getters never read the Lua stack and return static members. They give the same value
    /// whichever fruit value or table is indexed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_manager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.manager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_gameManager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.gameManager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_networkManager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.networkManager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_uiManager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.uiManager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_audioManager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.audioManager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_resourceManager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.resourceManager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_scenceManager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.scenceManager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_nativeNotificationManager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.nativeNotificationManager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_photoManager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.photoManager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_voiceManager(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.voiceManager);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_serverTime(System.IntPtr L) {
        LuaScriptMgr.Push(L, fruit.serverTime);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Destroy(System.IntPtr L) {
        // A call with no arguments is required. fruit.Destroy() passes, but obj:Destroy() passes
        // obj as argument 1, so the count is 1 and the check fails.
        LuaScriptMgr.CheckArgsCount(L, 0);
        // Destroy is static, so it acts on fruit as a whole and not on any instance made by New.
        fruit.Destroy();
        return 0;
    }
}
