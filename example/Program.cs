// The host's part: what the game does before its Lua scripts use a trail.
LuaInterface.LuaState state = new LuaInterface.LuaState();
MeleeWeaponTrailWrap.Register(state);
state["trail"] = new MeleeWeaponTrail();
try
{
    state.DoFile(args[0]);
}
catch (System.Exception e)
{
    System.Console.Error.WriteLine(e.Message);
    return 1;
}
return 0;
