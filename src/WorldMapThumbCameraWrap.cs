/*
 * Exposes WorldMapThumbCamera to Lua through LuaScriptMgr. Register publishes a method table and a
 * field table under the name WorldMapThumbCamera, with Camera2D named as the base type. Each field
 * callback takes the camera from Lua stack slot 1, checks it, and then reads or writes the C#
 * member. Every callback returns the number of values it pushed back to Lua, so getters return 1
 * and setters return 0.
 */
using LuaInterface;
public class WorldMapThumbCameraWrap {
    public WorldMapThumbCameraWrap() {
    }

    /// <summary>
    /// Computed once when the wrapper is initialized and pushed unchanged by every GetClassType
    /// call.
    /// </summary>
    static System.Type classType = typeof(WorldMapThumbCamera);

    public static void Register(System.IntPtr L) {
        // These strings are the keys Lua code uses, and __eq is the metamethod Lua consults when
        // == compares two wrapped values.
        LuaMethod[] methods = new LuaMethod[] {
            new LuaMethod("New", _CreateWorldMapThumbCamera),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };

        LuaField[] fields = new LuaField[] {
            new LuaField("m_pWorldMapThumb", get_m_pWorldMapThumb, set_m_pWorldMapThumb),
            new LuaField("IsCanMoved", get_IsCanMoved, set_IsCanMoved),
        };

        LuaScriptMgr.RegisterLib(L, "WorldMapThumbCamera", typeof(WorldMapThumbCamera), methods, fields, typeof(Camera2D));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateWorldMapThumbCamera(System.IntPtr L) {
        // Lua scripts cannot create this camera, so calling New always raises a Lua error.
        LuaDLL.luaL_error(L, "WorldMapThumbCamera class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(System.IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_m_pWorldMapThumb(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        WorldMapThumbCamera obj = (WorldMapThumbCamera)o;

        // A null result means slot 1 held no camera. The message separates a Lua table, reported
        // as an unknown member, from anything else, reported as indexing a nil value.
        if (obj == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name m_pWorldMapThumb");
            }
            else {
                LuaDLL.luaL_error(L, "attempt to index m_pWorldMapThumb on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.m_pWorldMapThumb);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_IsCanMoved(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        WorldMapThumbCamera obj = (WorldMapThumbCamera)o;

        if (obj == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name IsCanMoved");
            }
            else {
                LuaDLL.luaL_error(L, "attempt to index IsCanMoved on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.IsCanMoved);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_m_pWorldMapThumb(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        WorldMapThumbCamera obj = (WorldMapThumbCamera)o;

        if (obj == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name m_pWorldMapThumb");
            }
            else {
                LuaDLL.luaL_error(L, "attempt to index m_pWorldMapThumb on a nil value");
            }
        }

        // The new value is taken from stack slot 3 and fetched as a Unity object of type
        // WorldMapThumb before the cast.
        obj.m_pWorldMapThumb = (WorldMapThumb)LuaScriptMgr.GetUnityObject(L, 3, typeof(WorldMapThumb));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_IsCanMoved(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        WorldMapThumbCamera obj = (WorldMapThumbCamera)o;

        if (obj == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name IsCanMoved");
            }
            else {
                LuaDLL.luaL_error(L, "attempt to index IsCanMoved on a nil value");
            }
        }

        // GetBoolean converts the value in slot 3 to the bool that IsCanMoved stores.
        obj.IsCanMoved = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(System.IntPtr L) {
        // Exactly two operands are required, one for each side of the Lua == comparison.
        LuaScriptMgr.CheckArgsCount(L, 2);
        // The as cast turns any operand that is not a UnityEngine.Object into null, so two such
        // operands compare equal.
        UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;

        // This uses the == operator that UnityEngine.Object overloads, not plain reference
        // comparison.
        bool o = obj1 == obj2;

        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
