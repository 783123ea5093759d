// Stand-in for fastJSON.JSON (fastJSON), handing on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace fastJSON
{
    /// <summary>
    /// Objects are written field by field as CaltavelJsonUtil.GetCustomFields chooses (private ones too);
    /// a value whose type differs from the declared one carries "$type" with the type's assembly-qualified
    /// name, read back through CaltavelJsonUtil.GetCustomType.
    /// </summary>
    public static class JSON
    {
        public static string ToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings());
        }

        public static object ToObject(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, Settings());
        }

        private static JsonSerializerSettings Settings()
        {
            CaltavelJsonUtil util = CaltavelJsonUtil.Instance;
            return new JsonSerializerSettings
            {
                ContractResolver = new FieldResolver(util),
                SerializationBinder = new TypeBinder(util),
                TypeNameHandling = TypeNameHandling.Auto,
            };
        }

        private sealed class FieldResolver : DefaultContractResolver
        {
            private readonly CaltavelJsonUtil m_util;

            public FieldResolver(CaltavelJsonUtil util)
            {
                m_util = util;
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                List<JsonProperty> props = new List<JsonProperty>();
                FieldInfo[] fields = m_util.GetCustomFields(type);
                if (fields == null) return props;
                foreach (FieldInfo field in fields)
                {
                    JsonProperty prop = CreateProperty(field, memberSerialization);
                    prop.Readable = true;
                    prop.Writable = !field.IsInitOnly;
                    props.Add(prop);
                }
                return props;
            }
        }

        private sealed class TypeBinder : ISerializationBinder
        {
            private readonly CaltavelJsonUtil m_util;

            public TypeBinder(CaltavelJsonUtil util)
            {
                m_util = util;
            }

            public Type BindToType(string assemblyName, string typeName)
            {
                string name = assemblyName == null ? typeName : Assembly.CreateQualifiedName(assemblyName, typeName);
                Type type = m_util.GetCustomType(name);
                if (type == null) throw new JsonSerializationException("unknown type " + name);
                return type;
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = serializedType.Assembly.FullName;
                typeName = serializedType.FullName;
            }
        }
    }
}
