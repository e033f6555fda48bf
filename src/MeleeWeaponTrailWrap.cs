/// <summary>
/// Exposes MeleeWeaponTrail to Lua through ToLua. Register builds the class table, and each static
/// callback reads its arguments from the Lua stack, acts on the C# object and pushes any result
/// back. Each callback returns the number of values it pushed, and any exception is turned into a
/// Lua error by toluaL_exception instead of escaping into native code. The colour properties can be
/// read and written, while Emit and Use can only be assigned from Lua.
/// </summary>
public class MeleeWeaponTrailWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        // Every RegFunction and RegVar call between BeginClass and EndClass attaches to this
        // class, so new bindings must be added before EndClass.
        L.BeginClass(typeof(MeleeWeaponTrail), typeof(UnityEngine.MonoBehaviour), null);
        L.RegFunction("setTrailColor", setTrailColor);
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        L.RegVar("startColor", get_startColor, set_startColor);
        L.RegVar("endColor", get_endColor, set_endColor);
        // Passing null as the getter binds assignment only, so Lua code can set Emit and Use but
        // cannot read them through this wrapper.
        L.RegVar("Emit", null, set_Emit);
        L.RegVar("Use", null, set_Use);
        L.EndClass();
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int setTrailColor(System.IntPtr L)
    {
        try
        {
            // A colon call such as trail:setTrailColor(a, b) puts the trail at index 1 and the two
            // colours at 2 and 3, so exactly three values are required.
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            MeleeWeaponTrail obj = (MeleeWeaponTrail)LuaInterface.ToLua.CheckObject(L, 1, typeof(MeleeWeaponTrail));
            UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
            UnityEngine.Color arg1 = LuaInterface.ToLua.ToColor(L, 3);
            obj.setTrailColor(arg0, arg1);
            // Zero tells Lua that nothing was pushed as a result.
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // An argument that is not a UnityEngine.Object fails this cast, and the catch turns
            // that into a Lua error.
            UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
            // The comparison uses UnityEngine.Object's overloaded ==, so a destroyed object
            // compares equal to nil, unlike a plain reference comparison.
            LuaInterface.LuaDLL.lua_pushboolean(L, arg0 == arg1);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_startColor(System.IntPtr L)
    {
        object o = null;

        try
        {
            // o stays null when ToObject yields null. The cast on the next line still succeeds,
            // and the property access then throws.
            o = LuaInterface.ToLua.ToObject(L, 1);
            MeleeWeaponTrail obj = (MeleeWeaponTrail)o;
            UnityEngine.Color ret = obj.startColor;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            // When o is null, the error reads like a Lua nil-index message rather than a
            // NullReferenceException. Otherwise the exception's own message is kept.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index startColor on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_endColor(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MeleeWeaponTrail obj = (MeleeWeaponTrail)o;
            UnityEngine.Color ret = obj.endColor;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index endColor on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_startColor(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MeleeWeaponTrail obj = (MeleeWeaponTrail)o;
            // The new value arrives at stack index 2, after the object being assigned to.
            UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
            obj.startColor = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index startColor on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_endColor(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MeleeWeaponTrail obj = (MeleeWeaponTrail)o;
            UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
            obj.endColor = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index endColor on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_Emit(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MeleeWeaponTrail obj = (MeleeWeaponTrail)o;
            // Emit takes only a boolean from index 2. The check sits inside the try, so a failure
            // is reported through the catch with the object already read.
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.Emit = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Emit on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_Use(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MeleeWeaponTrail obj = (MeleeWeaponTrail)o;
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            // Use is assigned just like Emit above, and the catch's message names Use.
            obj.Use = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Use on a nil value" : e.Message);
        }
    }
}
