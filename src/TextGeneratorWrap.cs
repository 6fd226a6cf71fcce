/*
 * Exposes Unity's TextGenerator to Lua scripts. Register gives LuaScriptMgr.RegisterLib two tables
 * under "UnityEngine.TextGenerator": one maps names to method callbacks, the other maps names to
 * read-only property getters. Each static callback takes the Lua state, reads its arguments from
 * stack slots starting at 1 and calls the matching TextGenerator member. It then returns the count
 * of values it pushed back. Instance calls expect the generator in slot 1, which Lua's colon
 * syntax supplies. The only shared state is the cached classType, which GetClassType reads.
 */
using System;
using UnityEngine;
using LuaInterface;

public class TextGeneratorWrap
{
    /// <summary>
    /// Each LuaMethod pairs the name scripts use with its C# callback, so editing a string here
    /// renames the Lua-side API without touching the callback itself.
    /// </summary>
    public static void Register(IntPtr L)
    {
        // "New" is bound to _CreateTextGenerator, so scripts construct generators with
        // UnityEngine.TextGenerator.New rather than a C# constructor call.
        LuaMethod[] methods = new LuaMethod[]
        {
			new LuaMethod("Invalidate", Invalidate),
			new LuaMethod("GetCharacters", GetCharacters),
			new LuaMethod("GetLines", GetLines),
			new LuaMethod("GetVertices", GetVertices),
			new LuaMethod("GetPreferredWidth", GetPreferredWidth),
			new LuaMethod("GetPreferredHeight", GetPreferredHeight),
			new LuaMethod("Populate", Populate),
			new LuaMethod("GetVerticesArray", GetVerticesArray),
			new LuaMethod("GetCharactersArray", GetCharactersArray),
			new LuaMethod("GetLinesArray", GetLinesArray),
			new LuaMethod("New", _CreateTextGenerator),
			new LuaMethod("GetClassType", GetClassType),
		};

        // Every LuaField has a getter and a null setter, so all nine properties are exposed to Lua
        // for reading only.
        LuaField[] fields = new LuaField[]
        {
			new LuaField("verts", get_verts, null),
			new LuaField("characters", get_characters, null),
			new LuaField("lines", get_lines, null),
			new LuaField("rectExtents", get_rectExtents, null),
			new LuaField("vertexCount", get_vertexCount, null),
			new LuaField("characterCount", get_characterCount, null),
			new LuaField("characterCountVisible", get_characterCountVisible, null),
			new LuaField("lineCount", get_lineCount, null),
			new LuaField("fontSizeUsedForBestFit", get_fontSizeUsedForBestFit, null),
		};

        // The final typeof(object) argument registers object as the base type of this library.
        LuaScriptMgr.RegisterLib(L, "UnityEngine.TextGenerator", typeof(TextGenerator), methods, fields, typeof(object));
    }

    /// <summary>
    /// Cached Type handed back by GetClassType, so each call pushes this same object instead of
    /// evaluating typeof again.
    /// </summary>
    static Type classType = typeof(TextGenerator);

    /// <summary>
    /// The MonoPInvokeCallback attribute, repeated on every callback below, marks the static method
    /// as callable from native code. Ahead-of-time compiled Mono and IL2CPP builds need this for
    /// delegates handed to the Lua runtime.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateTextGenerator(IntPtr L)
    {
        // lua_gettop gives the number of arguments, and that count picks the constructor overload:
        // zero selects the parameterless constructor and one selects the capacity constructor.
        int count = LuaDLL.lua_gettop(L);

        if (count == 0)
        {
            // The parameterless constructor's generator is pushed as the single result.
            TextGenerator obj = new TextGenerator();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else if (count == 1)
        {
            // Slot 1 is read as a number and cast to int, which truncates a fraction toward zero,
            // so TextGenerator.New(12.9) builds a generator with initial capacity 12.
            int initialCapacity = (int)LuaScriptMgr.GetNumber(L, 1);
            TextGenerator obj = new TextGenerator(initialCapacity);
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else
        {
            // Two or more arguments raise a Lua error with this message instead of trying to
            // choose an overload.
            LuaDLL.luaL_error(L, "invalid arguments to method: TextGenerator.New");
        }

        // Keeps every C# path returning a value; in standard Lua luaL_error does not return
        // normally, so this zero-result return is not what scripts see on bad input.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        // Pushes the Type object itself as one result, letting scripts pass it wherever a
        // System.Type is expected.
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_verts(IntPtr L)
    {
        // Slot 1 holds the receiver of a property read such as gen.verts. The cast means a
        // non-null object of another type throws InvalidCastException rather than becoming null.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        TextGenerator obj = (TextGenerator)o;

        // A null receiver is reported by its Lua type: a table in slot 1 gets "unknown member
        // name", and anything else, nil included, gets the nil-index message. Every getter below
        // repeats this pattern with its own member name.
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name verts");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index verts on a nil value");
            }
        }

        // In standard Lua luaL_error does not return, so this property read is reached only with a
        // non-null generator.
        LuaScriptMgr.PushObject(L, obj.verts);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_characters(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        TextGenerator obj = (TextGenerator)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name characters");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index characters on a nil value");
            }
        }

        // The characters list is pushed the same way as verts, through PushObject.
        LuaScriptMgr.PushObject(L, obj.characters);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_lines(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        TextGenerator obj = (TextGenerator)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name lines");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index lines on a nil value");
            }
        }

        LuaScriptMgr.PushObject(L, obj.lines);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rectExtents(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        TextGenerator obj = (TextGenerator)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name rectExtents");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index rectExtents on a nil value");
            }
        }

        // rectExtents is a Rect struct, so it goes through PushValue, while the list-typed
        // properties above use PushObject.
        LuaScriptMgr.PushValue(L, obj.rectExtents);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_vertexCount(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        TextGenerator obj = (TextGenerator)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name vertexCount");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index vertexCount on a nil value");
            }
        }

        // vertexCount and the later counts are plain ints pushed with Push as a single result.
        LuaScriptMgr.Push(L, obj.vertexCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_characterCount(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        TextGenerator obj = (TextGenerator)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name characterCount");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index characterCount on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.characterCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_characterCountVisible(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        TextGenerator obj = (TextGenerator)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name characterCountVisible");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index characterCountVisible on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.characterCountVisible);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_lineCount(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        TextGenerator obj = (TextGenerator)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name lineCount");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index lineCount on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.lineCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_fontSizeUsedForBestFit(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        TextGenerator obj = (TextGenerator)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name fontSizeUsedForBestFit");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index fontSizeUsedForBestFit on a nil value");
            }
        }

        // The font size chosen by best fit is pushed like the counts above.
        LuaScriptMgr.Push(L, obj.fontSizeUsedForBestFit);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Invalidate(IntPtr L)
    {
        // CheckArgsCount includes the receiver, so 1 here means gen:Invalidate() with no further
        // arguments. GetNetObjectSelf then reads slot 1 as the TextGenerator.
        LuaScriptMgr.CheckArgsCount(L, 1);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        obj.Invalidate();
        // Zero results, since Invalidate gives nothing back to Lua.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetCharacters(IntPtr L)
    {
        // Two slots: the generator and a List<UICharInfo> supplied by the script. The result is
        // written into that list, so the callback pushes nothing. The script has to create the
        // list first and read it after the call.
        LuaScriptMgr.CheckArgsCount(L, 2);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        System.Collections.Generic.List<UICharInfo> arg0 = (System.Collections.Generic.List<UICharInfo>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<UICharInfo>));
        obj.GetCharacters(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetLines(IntPtr L)
    {
        // Same shape as GetCharacters, except slot 2 must be a List<UILineInfo> that receives the
        // line data.
        LuaScriptMgr.CheckArgsCount(L, 2);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        System.Collections.Generic.List<UILineInfo> arg0 = (System.Collections.Generic.List<UILineInfo>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<UILineInfo>));
        obj.GetLines(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetVertices(IntPtr L)
    {
        // Same shape again, filling a script-supplied List<UIVertex> and returning no Lua values.
        LuaScriptMgr.CheckArgsCount(L, 2);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        System.Collections.Generic.List<UIVertex> arg0 = (System.Collections.Generic.List<UIVertex>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<UIVertex>));
        obj.GetVertices(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetPreferredWidth(IntPtr L)
    {
        // Three slots: generator, text string and TextGenerationSettings. The settings struct
        // comes back from GetNetObject as object and is unboxed by the cast. The measured width is
        // pushed as the one result.
        LuaScriptMgr.CheckArgsCount(L, 3);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        string arg0 = LuaScriptMgr.GetLuaString(L, 2);
        TextGenerationSettings arg1 = (TextGenerationSettings)LuaScriptMgr.GetNetObject(L, 3, typeof(TextGenerationSettings));
        float o = obj.GetPreferredWidth(arg0, arg1);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetPreferredHeight(IntPtr L)
    {
        // Mirrors GetPreferredWidth with the same three slots, but pushes the preferred height.
        LuaScriptMgr.CheckArgsCount(L, 3);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        string arg0 = LuaScriptMgr.GetLuaString(L, 2);
        TextGenerationSettings arg1 = (TextGenerationSettings)LuaScriptMgr.GetNetObject(L, 3, typeof(TextGenerationSettings));
        float o = obj.GetPreferredHeight(arg0, arg1);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Populate(IntPtr L)
    {
        // Takes the same three slots as the preferred-size calls and pushes Populate's bool as the
        // one result.
        LuaScriptMgr.CheckArgsCount(L, 3);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        string arg0 = LuaScriptMgr.GetLuaString(L, 2);
        TextGenerationSettings arg1 = (TextGenerationSettings)LuaScriptMgr.GetNetObject(L, 3, typeof(TextGenerationSettings));
        bool o = obj.Populate(arg0, arg1);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetVerticesArray(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        // Unlike GetVertices, no list argument is needed. The array TextGenerator returns goes out
        // through PushArray as the single result.
        UIVertex[] o = obj.GetVerticesArray();
        LuaScriptMgr.PushArray(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetCharactersArray(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        // Array counterpart of GetCharacters, needing only the receiver.
        UICharInfo[] o = obj.GetCharactersArray();
        LuaScriptMgr.PushArray(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetLinesArray(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        TextGenerator obj = (TextGenerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "TextGenerator");
        // Array counterpart of GetLines, needing only the receiver.
        UILineInfo[] o = obj.GetLinesArray();
        LuaScriptMgr.PushArray(L, o);
        return 1;
    }
}
