// Stand-in for the tolua# runtime, which no registry serves: the LuaInterface members that the wrap
// and the example call, on real Lua 5.4 through KeraLua.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface;

public delegate int LuaCSFunction(IntPtr L);

public class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

public class LuaState
{
    // Class tables stay in the registry under their types' full names. Lua's error() from a C#
    // callback aborts the process here, so each C# function runs in a Lua closure that raises
    // the message the callback kept. The chunk's two functions stay at stack indices 1 and 2, and
    // BeginClass leaves the class table above them until EndClass.
    const string Setup = @"
local takeError = ...
local registry, get, set, base = debug.getregistry(), {}, {}, {}
local function check(...)
    local message = takeError()
    if message then error(message, 0) end
    return ...
end
local function wrap(f) return f and function(...) return check(f(...)) end end
local function find(members, c, k)
    while c and not members[c][k] do c = base[c] end
    return c and members[c][k]
end
local function class(name)
    local c = registry[name]
    if not c then
        c = {}
        registry[name], get[c], set[c] = c, {}, {}
        function c.__index(o, k) local getter = find(get, c, k) return getter and getter(o) end
        function c.__newindex(o, k, v)
            (find(set, c, k) or error('field or property ' .. tostring(k) .. ' does not exist', 2))(o, v)
        end
    end
    return c
end
return function(name, baseName, global)
    local c = class(name)
    base[c], _G[global] = baseName and class(baseName), c
    return c
end, function(c, k, f, getter, setter)
    c[k], set[c][k] = wrap(f), wrap(setter)
    get[c][k] = f and function() return c[k] end or wrap(getter)
end";

    // Delegates handed to Lua, kept from the garbage collector.
    static readonly List<LuaFunction> Handed = new();

    readonly Lua lua = new Lua();

    public LuaState()
    {
        lua.LoadString(Setup);
        Push(LuaDLL.TakeError);
        lua.Call(1, 2);
    }

    public object this[string name]
    {
        set
        {
            ToLua.Push(lua.Handle, value);
            lua.SetGlobal(name);
        }
    }

    public void DoFile(string fileName)
    {
        if (lua.DoFile(fileName))
        {
            string message = lua.ToString(-1);
            lua.Pop(1);
            throw new Exception(message);
        }
    }

    public void BeginClass(Type t, Type baseType, string name)
    {
        lua.PushCopy(1);
        lua.PushString(t.FullName);
        lua.PushString(baseType?.FullName);
        lua.PushString(name ?? t.Name);
        lua.Call(3, 1);
    }

    public void RegFunction(string name, LuaCSFunction f)
    {
        Reg(name, f, null, null);
    }

    public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
    {
        Reg(name, null, get, set);
    }

    public void EndClass()
    {
        lua.Pop(1);
    }

    void Reg(string name, params LuaCSFunction[] functions)
    {
        lua.PushCopy(2);
        lua.PushCopy(-2);
        lua.PushString(name);
        foreach (LuaCSFunction f in functions)
        {
            Push(f);
        }
        lua.Call(5, 0);
    }

    void Push(LuaCSFunction f)
    {
        if (f == null)
        {
            lua.PushNil();
            return;
        }
        Handed.Add(new LuaFunction(f));
        lua.PushCFunction(Handed[Handed.Count - 1]);
    }
}

public static class ToLua
{
    // A pushed object's userdata holds its index here.
    static readonly List<object> Objects = new();

    public static int op_ToString(IntPtr L)
    {
        Lua.FromIntPtr(L).PushString(ToObject(L, 1)?.ToString());
        return 1;
    }

    public static void CheckArgsCount(IntPtr L, int count)
    {
        if (Lua.FromIntPtr(L).GetTop() != count)
        {
            throw new Exception($"wrong number of arguments, {count} expected");
        }
    }

    public static object ToObject(IntPtr L, int stackPos)
    {
        Lua lua = Lua.FromIntPtr(L);
        return lua.Type(stackPos) == LuaType.UserData ? Objects[Marshal.ReadInt32(lua.ToUserData(stackPos))] : null;
    }

    public static object CheckObject(IntPtr L, int stackPos, Type type)
    {
        object o = ToObject(L, stackPos);
        return type.IsInstanceOfType(o) ? o : throw new Exception($"{type.Name} expected");
    }

    public static UnityEngine.Color ToColor(IntPtr L, int stackPos)
    {
        Lua lua = Lua.FromIntPtr(L);
        if (!lua.IsTable(stackPos))
        {
            throw new Exception($"colour table expected, got {lua.TypeName(stackPos)}");
        }
        float Field(string key)
        {
            lua.GetField(stackPos, key);
            float value = (float)lua.ToNumber(-1);
            lua.Pop(1);
            return value;
        }
        return new UnityEngine.Color(Field("r"), Field("g"), Field("b"), Field("a"));
    }

    public static void Push(IntPtr L, UnityEngine.Color color)
    {
        Lua lua = Lua.FromIntPtr(L);
        lua.NewTable();
        float[] values = { color.r, color.g, color.b, color.a };
        for (int i = 0; i < 4; i++)
        {
            lua.PushNumber(values[i]);
            lua.SetField(-2, "rgba".Substring(i, 1));
        }
    }

    /// <summary>Gives the userdata the metatable of the nearest registered class of the object's type.</summary>
    public static void Push(IntPtr L, object o)
    {
        Lua lua = Lua.FromIntPtr(L);
        Marshal.WriteInt32(lua.NewUserData(sizeof(int)), Objects.Count);
        Objects.Add(o);
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            if (lua.GetMetaTable(t.FullName) == LuaType.Table)
            {
                lua.SetMetaTable(-2);
                return;
            }
            lua.Pop(1);
        }
    }
}

public static class LuaDLL
{
    static string error;

    public static void lua_pushboolean(IntPtr L, bool value)
    {
        Lua.FromIntPtr(L).PushBoolean(value);
    }

    public static bool luaL_checkboolean(IntPtr L, int stackPos)
    {
        Lua lua = Lua.FromIntPtr(L);
        return lua.IsBoolean(stackPos) ? lua.ToBoolean(stackPos) : throw new Exception($"boolean expected, got {lua.TypeName(stackPos)}");
    }

    /// <summary>
    /// This stub keeps the message and returns 0, where tolua# raises the Lua error at once; the
    /// closure that Setup wraps around each registered function raises the kept message after the
    /// callback returns.
    /// </summary>
    public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
    {
        error = msg ?? e.Message;
        return 0;
    }

    internal static int TakeError(IntPtr L)
    {
        if (error == null)
        {
            return 0;
        }
        Lua.FromIntPtr(L).PushString(error);
        error = null;
        return 1;
    }
}
