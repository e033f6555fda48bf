/*
 * Checks, through Lua scripts, that the registered MeleeWeaponTrail wrap reads and writes colours,
 * sets the write-only Emit and Use, compares and prints trails, and turns wrong calls into Lua
 * errors that DoFile throws as exceptions. xUnit builds a new WrapTests for each test, so each
 * test gets its own LuaState with the wrap registered and the global trail bound to this class's
 * component. Each script is written to a file and then run from it.
 */
using System.Reflection;
using Xunit;

public class WrapTests
{
    readonly LuaInterface.LuaState state = new LuaInterface.LuaState();
    readonly MeleeWeaponTrail trail = new MeleeWeaponTrail();

    public WrapTests()
    {
        MeleeWeaponTrailWrap.Register(state);
        state["trail"] = trail;
    }

    void Run(string lua)
    {
        System.IO.File.WriteAllText("test.lua", lua);
        state.DoFile("test.lua");
    }

    string Error(string lua)
    {
        return Assert.ThrowsAny<System.Exception>(() => Run(lua)).Message;
    }

    bool Field(string name)
    {
        // Emit and Use have only setters, so the test reads their private backing fields by
        // reflection to see what Lua set.
        return (bool)typeof(MeleeWeaponTrail).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(trail);
    }

    [Fact]
    public void Colours()
    {
        Run(@"trail:setTrailColor({r = 1, g = 0, b = 0, a = 1}, {r = 0, g = 0, b = 1, a = 0.5})
            assert(trail.startColor.r == 1 and trail.endColor.b == 1 and trail.endColor.a == 0.5)");
        Assert.Equal(new UnityEngine.Color(1, 0, 0, 1), trail.startColor);
        Assert.Equal(new UnityEngine.Color(0, 0, 1, 0.5f), trail.endColor);
        Run("trail.endColor = {r = 0, g = 1, b = 0, a = 1}");
        Assert.Equal(new UnityEngine.Color(0, 1, 0, 1), trail.endColor);
    }

    [Fact]
    public void EmitAndUse()
    {
        // Reading a property that has only a setter gives nil in Lua rather than an error, so the
        // last assert holds.
        Run("trail.Emit = true trail.Use = true assert(trail.Emit == nil)");
        Assert.True(Field("_emit") && Field("_use"));
        // A number is refused by the boolean check, and that error reaches C# as the thrown
        // exception's message.
        Assert.Contains("boolean expected", Error("trail.Emit = 1"));
    }

    [Fact]
    public void Equality()
    {
        MeleeWeaponTrail other = new MeleeWeaponTrail();
        state["same"] = trail;
        state["other"] = other;
        Run("assert(trail == same and trail ~= other)");
        // Once both components are destroyed, Lua equality on the two different userdata must
        // follow the engine rule that destroyed objects compare equal.
        UnityEngine.Object.Destroy(trail);
        UnityEngine.Object.Destroy(other);
        Run("assert(trail == other)");
    }

    [Fact]
    public void ToStringOfATrail()
    {
        Run($"assert(tostring(trail) == '{trail}')");
    }

    [Fact]
    public void WrongCallsRaiseLuaErrors()
    {
        Assert.Contains("wrong number of arguments", Error("trail:setTrailColor({})"));
        // A plain table with the class table as its metatable has no C# object behind it, and the
        // test expects this error from reading a field on it.
        Assert.Contains("attempt to index startColor on a nil value", Error("local c = setmetatable({}, MeleeWeaponTrail).startColor"));
    }
}
