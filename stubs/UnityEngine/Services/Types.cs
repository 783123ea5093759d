// Stand-in for UnityEngine.Types (Unity engine): type lookup by assembly name among loaded assemblies.
using System;

namespace UnityEngine
{
    public static class Types
    {
        public static Type GetType(string typeName, string assemblyName)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.FullName == assemblyName || a.GetName().Name == assemblyName)
                {
                    var t = a.GetType(typeName);
                    if (t != null) return t;
                }
            return null;
        }
    }
}
