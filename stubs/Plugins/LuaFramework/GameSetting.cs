// Stand-in for GameSetting (LuaFramework game settings): the development-mode switch RotateControl reads.
public static class GameSetting
{
    public static bool DevelopMode = false;
}
