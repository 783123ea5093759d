// Stand-in for LuaBehaviour (LuaFramework): ties a UI panel to its Lua table (RotateControl.GetUIPrefab).
using LuaInterface;
using UnityEngine;

public class LuaBehaviour : MonoBehaviour
{
    LuaTable table;

    /// <summary>Keeps the panel's Lua table for the object's lifetime.</summary>
    public void Init(LuaTable tb)
    {
        table = tb;
    }

    void OnDestroy()
    {
        if (table != null) table.Dispose();
        table = null;
    }
}
