// Stand-in for CaltavelJsonUtil, the field and type hook of the project's customised fastJSON (fastJSON).
using System;
using System.Reflection;

namespace fastJSON
{
    /// <summary>
    /// The one registered instance tells JSON which fields of a type to write and read and how a type
    /// name is turned back into a type (CYBEVIK_IOUtil overrides both).
    /// </summary>
    public class CaltavelJsonUtil
    {
        private static CaltavelJsonUtil s_instance;

        protected CaltavelJsonUtil()
        {
        }

        public static void SetInstance(CaltavelJsonUtil instance)
        {
            s_instance = instance;
        }

        /// <summary>The registered instance, or a default one (public instance fields, Type.GetType).</summary>
        internal static CaltavelJsonUtil Instance
        {
            get { return s_instance ?? (s_instance = new CaltavelJsonUtil()); }
        }

        public virtual FieldInfo[] GetCustomFields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        public virtual Type GetCustomType(string typename)
        {
            return Type.GetType(typename, false);
        }
    }
}
