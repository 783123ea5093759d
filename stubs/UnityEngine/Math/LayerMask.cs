// Stand-in for UnityEngine.LayerMask (Unity engine). The project's settings are not here: the
// built-in layers plus the ones the game asks for by name, in a fixed table.
using System;
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] Names = new string[32];
        static LayerMask()
        {
            string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
            builtIn.CopyTo(Names, 0);
            string[] game = { "Road", "Shortcut", "Ground", "Wall", "Vehicles", "CloakedVehicles", "ExternalSpace" };
            game.CopyTo(Names, 8);
        }
        public static int NameToLayer(string name) => name == null ? -1 : Array.IndexOf(Names, name);
        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }
}
