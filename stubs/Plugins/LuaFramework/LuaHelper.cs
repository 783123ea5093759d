// Stand-in for LuaHelper (LuaFramework): what LuaHelperWrap gives Lua.
using UnityEngine;

public static class LuaHelper
{
    static NetworkManager netManager;

    /// <summary>The NetworkManager, made on a "NetworkManager" object the first time (and after it is destroyed).</summary>
    public static NetworkManager GetNetManager()
    {
        if (netManager == null) netManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
        return netManager;
    }
}
