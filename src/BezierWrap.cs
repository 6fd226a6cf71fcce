/*
 * Makes the Bezier type usable from Lua scripts through LuaInterface callbacks that each take the
 * Lua state pointer, read arguments from the Lua stack, act on a Bezier, push any result and
 * return how many values they pushed. Register must run first: it builds the name-to-callback
 * tables and hands them to LuaScriptMgr.RegisterLib under the global name "Bezier". Field getters
 * and setters share one check: the object at stack index 1 must resolve to a Bezier, or a Lua
 * error is raised. Set and Lerp instead fetch self through GetNetObjectSelf after a fixed
 * argument-count check.
 */
using System;
using LuaInterface;
using UnityEngine;

public class BezierWrap {
    public BezierWrap() {
    }

    /// <summary>
    /// Cached once so GetClassType can push the same Type object on every call.
    /// </summary>
    private static Type classType = typeof(Bezier);

    public static void Register(IntPtr L) {
        // Each Lua-visible name maps to its callback; "New" is bound to _CreateBezier, so Lua
        // calls Bezier.New(...) to construct.
        LuaMethod[] methods = new LuaMethod[]{new LuaMethod("Set", new LuaCSFunction(Set)), new LuaMethod("Lerp", new LuaCSFunction(Lerp)), new LuaMethod("New", new LuaCSFunction(_CreateBezier)), new LuaMethod("GetClassType", new LuaCSFunction(GetClassType))};
        // Each field pairs a getter and a setter; ti is the only one read and written as a number
        // rather than a Vector3.
        LuaField[] fields = new LuaField[]{new LuaField("p0", new LuaCSFunction(get_p0), new LuaCSFunction(set_p0)), new LuaField("p1", new LuaCSFunction(get_p1), new LuaCSFunction(set_p1)), new LuaField("p2", new LuaCSFunction(get_p2), new LuaCSFunction(set_p2)), new LuaField("p3", new LuaCSFunction(get_p3), new LuaCSFunction(set_p3)), new LuaField("ti", new LuaCSFunction(get_ti), new LuaCSFunction(set_ti))};
        // Registers with object as the base type, so no other wrapped type is named as the parent.
        LuaScriptMgr.RegisterLib(L, "Bezier", typeof(Bezier), methods, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateBezier(IntPtr L) {
        // The argument count decides the overload; only exactly four Vector3 arguments are
        // accepted.
        int count = LuaDLL.lua_gettop(L);
        if (count == 4) {
            Vector3 point0 = LuaScriptMgr.GetVector3(L, 1);
            Vector3 point1 = LuaScriptMgr.GetVector3(L, 2);
            Vector3 point2 = LuaScriptMgr.GetVector3(L, 3);
            Vector3 point3 = LuaScriptMgr.GetVector3(L, 4);
            Bezier bezier = new Bezier(point0, point1, point2, point3);
            // The new Bezier is pushed as a Lua object, and the returned 1 tells Lua there is one
            // result.
            LuaScriptMgr.PushObject(L, bezier);
            return 1;
        } else {
            // Any other count, such as zero or five arguments, raises a Lua error naming
            // Bezier.New.
            LuaDLL.luaL_error(L, "invalid arguments to method: Bezier.New");
        }

        // Reached only on the error path; zero means nothing was pushed.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_p0(IntPtr L) {
        // Index 1 holds the object being indexed; the lookup result is cast straight to Bezier.
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        // A null result gets one of two messages: a Lua table means the member name was looked up
        // on something that is not a Bezier, and any other type is reported as indexing nil.
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name p0");
            } else {
                LuaDLL.luaL_error(L, "attempt to index p0 on a nil value");
            }
        }

        // The current p0 Vector3 is pushed back as the single return value.
        LuaScriptMgr.Push(L, bezier.p0);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_p1(IntPtr L) {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name p1");
            } else {
                LuaDLL.luaL_error(L, "attempt to index p1 on a nil value");
            }
        }

        LuaScriptMgr.Push(L, bezier.p1);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_p2(IntPtr L) {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name p2");
            } else {
                LuaDLL.luaL_error(L, "attempt to index p2 on a nil value");
            }
        }

        LuaScriptMgr.Push(L, bezier.p2);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_p3(IntPtr L) {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name p3");
            } else {
                LuaDLL.luaL_error(L, "attempt to index p3 on a nil value");
            }
        }

        LuaScriptMgr.Push(L, bezier.p3);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ti(IntPtr L) {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name ti");
            } else {
                LuaDLL.luaL_error(L, "attempt to index ti on a nil value");
            }
        }

        // ti is pushed as a number, unlike the Vector3 getters.
        LuaScriptMgr.Push(L, bezier.ti);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_p0(IntPtr L) {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name p0");
            } else {
                LuaDLL.luaL_error(L, "attempt to index p0 on a nil value");
            }
        }

        // Setter stack layout is object, key, value, so the new Vector3 comes from index 3 and
        // index 2 is skipped.
        bezier.p0 = LuaScriptMgr.GetVector3(L, 3);
        // Setters push nothing, so they return 0.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_p1(IntPtr L) {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name p1");
            } else {
                LuaDLL.luaL_error(L, "attempt to index p1 on a nil value");
            }
        }

        bezier.p1 = LuaScriptMgr.GetVector3(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_p2(IntPtr L) {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name p2");
            } else {
                LuaDLL.luaL_error(L, "attempt to index p2 on a nil value");
            }
        }

        bezier.p2 = LuaScriptMgr.GetVector3(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_p3(IntPtr L) {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name p3");
            } else {
                LuaDLL.luaL_error(L, "attempt to index p3 on a nil value");
            }
        }

        bezier.p3 = LuaScriptMgr.GetVector3(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ti(IntPtr L) {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        Bezier bezier = (Bezier) obj;
        if (bezier == null) {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name ti");
            } else {
                LuaDLL.luaL_error(L, "attempt to index ti on a nil value");
            }
        }

        // Lua numbers arrive as doubles and are narrowed to float, so a value like 0.1 is stored
        // only to float precision.
        bezier.ti = (float) LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Set(IntPtr L) {
        // Requires self plus four points, five stack slots in all; any other count is rejected
        // before anything is read.
        LuaScriptMgr.CheckArgsCount(L, 5);
        // GetNetObjectSelf resolves index 1 as the Bezier instance, using "Bezier" as the type
        // name for that lookup.
        Bezier bezier = (Bezier) LuaScriptMgr.GetNetObjectSelf(L, 1, "Bezier");
        Vector3 point0 = LuaScriptMgr.GetVector3(L, 2);
        Vector3 point1 = LuaScriptMgr.GetVector3(L, 3);
        Vector3 point2 = LuaScriptMgr.GetVector3(L, 4);
        Vector3 point3 = LuaScriptMgr.GetVector3(L, 5);
        // Replaces all four control points in one call, instead of four separate field
        // assignments.
        bezier.Set(point0, point1, point2, point3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Lerp(IntPtr L) {
        // Takes self and one parameter, so Lua calls it with method syntax such as b:Lerp(t).
        LuaScriptMgr.CheckArgsCount(L, 2);
        Bezier bezier = (Bezier) LuaScriptMgr.GetNetObjectSelf(L, 1, "Bezier");
        // The parameter is narrowed from a Lua double to float before it reaches Bezier.Lerp; for
        // example 0.5 passes through unchanged.
        float t = (float) LuaScriptMgr.GetNumber(L, 2);
        Vector3 position = bezier.Lerp(t);
        // The computed Vector3 is the one value handed back to Lua.
        LuaScriptMgr.Push(L, position);
        return 1;
    }
}
