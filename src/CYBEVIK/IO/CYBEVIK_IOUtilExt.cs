using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace CYBEVIK.IO
{
    /// <summary>
    /// Extension forms of the CYBEVIK_IOUtil helpers that the reflactor calls on their first argument.
    /// </summary>
    public static class CYBEVIK_IOUtilExt
    {
        public static int ReadInt(this BinaryReader reader) { return CYBEVIK_IOUtil.ReadInt(reader); }

        public static void WriteInt(this BinaryWriter writer, int data) { CYBEVIK_IOUtil.WriteInt(writer, data); }

        public static void WriteString(this BinaryWriter writer, string data) { CYBEVIK_IOUtil.WriteString(writer, data); }

        public static Type LoadCustomType(this string typeName) { return CYBEVIK_IOUtil.LoadCustomType(typeName); }

        public static string GetFullAssemblyName(this Type type) { return CYBEVIK_IOUtil.GetFullAssemblyName(type); }

        public static List<FieldInfo> GetAllSerializeField(this object obj) { return CYBEVIK_IOUtil.GetAllSerializeField(obj); }
    }
}
