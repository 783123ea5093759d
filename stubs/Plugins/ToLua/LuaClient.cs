// Stand-in for LuaClient (tolua): the MonoBehaviour that owns the main Lua state.
using System.IO;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Awake creates the main LuaState, registers the wraps (LuaBinder.Bind) and runs the main chunk:
/// LuaClient.MainChunk when a host or test has set it, otherwise Application.dataPath/Lua/main.lua
/// when that file exists (the game's Lua scripts are not part of this tree). OnDestroy disposes the state.
/// </summary>
public class LuaClient : MonoBehaviour
{
    public static LuaClient Instance { get; protected set; }
    public static string MainChunk;
    protected LuaState luaState;

    public static LuaState GetMainState()
    {
        return Instance != null ? Instance.luaState : null;
    }

    protected virtual void Awake()
    {
        Instance = this;
        luaState = new LuaState();
        LuaBinder.Bind(luaState);
        string file = Path.Combine(Application.dataPath, "Lua", "main.lua");
        if (MainChunk != null) luaState.DoString(MainChunk, "main");
        else if (File.Exists(file)) luaState.DoFile(file);
    }

    protected virtual void LateUpdate()
    {
        if (luaState != null) luaState.Collect();
    }

    protected virtual void OnDestroy()
    {
        if (luaState != null) luaState.Dispose();
        luaState = null;
        if (ReferenceEquals(Instance, this)) Instance = null;
    }
}
