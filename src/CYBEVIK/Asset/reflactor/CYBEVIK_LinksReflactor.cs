/*
 * Collects the link records for every link-eligible serialized field of one MonoBehaviour, applies
 * them back to a script, and stores them in binary as a count followed by each link.
 * GetAllLinksField filters the serialized fields with IsLink and adds each accepted type name to a
 * static list shared by all instances, which showLinkedTypes logs and then clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using CYBEVIK.Util.Debuger;
using System.IO;
using CYBEVIK.IO;



namespace CYBEVIK.Asset.reflactor
{

    public class CYBEVIK_LinksReflactor
    {
        List<CYBEVIK_Link> m_links = new List<CYBEVIK_Link>();

        public CYBEVIK_LinksReflactor()
        {

        }
         /// <summary>
         /// Static, so type names gathered from every scanned script build up until showLinkedTypes
         /// clears them.
         /// </summary>
         static List<string> LinkedTypes = new List<string>();

        /// <summary>
        /// Each eligible field becomes a link; with onlyPrefabLink only OuterPrefab links are kept,
        /// and Null links are never kept.
        /// </summary>
        public void readIn(MonoBehaviour hostScript, bool onlyPrefabLink = false)
        {
            List<FieldInfo> fields = GetAllLinksField(hostScript);
            foreach (FieldInfo field in fields)
            {
                CYBEVIK_Link link = new CYBEVIK_Link();
                link.readIn(hostScript, field);
                if (onlyPrefabLink)
                {
                    if (link.m_linkType != CYBEVIK_Link.LinkType.OuterPrefab)
                    {
                        continue;
                    }
                }
                if (link.m_linkType != CYBEVIK_Link.LinkType.Null)
                {
                    m_links.Add(link);
                }
                else
                {
                    string path = CYBEVIK_Resource.GetAssetFullPath(hostScript);
                }
            }
        }

        public  void writeOut(MonoBehaviour hostScript)
        {
            foreach (CYBEVIK_Link link in m_links)
            {
                link.writeOut(hostScript);
            }
        }


        /// <summary>
        /// Clears the current links first, so reading replaces the list rather than adding to it.
        /// </summary>
        public void readIn(BinaryReader reader)
        {
            int length = reader.ReadInt();
            m_links.Clear();
            for (int i = 0; i < length; i++)
            {
                CYBEVIK_Link link = new CYBEVIK_Link();
                link.readIn(reader);
                m_links.Add(link);
            }
        }
        public void writeOut(BinaryWriter writer)
        {
            writer.WriteInt(m_links.Count);
            foreach (CYBEVIK_Link link in m_links)
            {
                link.writeOut(writer);
            }
        }
        public void showLinks()
        {
            foreach (CYBEVIK_Link link in m_links)
            {
                link.showLink();
            }

        }

        /// <summary>
        /// Filters the list in place, stepping the index back after each RemoveAt so the next field
        /// is not skipped.
        /// </summary>
        public static List<FieldInfo> GetAllLinksField(object obj)
        {
            List<FieldInfo> allFields = obj.GetAllSerializeField();
            for (int i = 0; i < allFields.Count; i++)
            {
                FieldInfo field = allFields[i];
                Type fieldType = field.FieldType;
                if (!IsLink(fieldType))
                {
                    allFields.RemoveAt(i);
                    i--;
                }
                else
                {
                    string fieldTypeName = fieldType.FullName;
                    if (!LinkedTypes.Contains(fieldTypeName))
                    {
                        LinkedTypes.Add(fieldTypeName);
                    }
                }
            }
            return allFields;
        }

        public static void showLinkedTypes()
        {
                 string info = "------------- linked system object type ------------\n";

                foreach (string name in LinkedTypes)
                {
                    info += name + "\n";
                }

                info += "----------------------------------------------------\n";

                CYBEVIK_Debug.Log(info);

                LinkedTypes.Clear();
        }


        /// <summary>
        /// Abstract, generic (e.g. List&lt;T&gt;) and pointer types are rejected first; value
        /// types, string, Unity objects, third-party library types and types whose TypeCode is
        /// Object are accepted.
        /// </summary>
        public static bool IsLink(Type fieldType)
        {
            Type unityObjectPType = typeof(UnityEngine.Object);
            Type arrayPType = typeof(Array);
            if (fieldType.IsAbstract)
            {
                return false;
            }
            if (fieldType.IsGenericType)
            {
                return false;
            }
            if (fieldType.IsPointer)
            {
                return false;
            }
            if (fieldType.IsValueType)
            {
                return true;
            }
            if (fieldType.Equals(typeof(string)) || fieldType.Equals(typeof(string)))
            {
                //定义程normal link,save in class definition file
                return true;
            }
            if (fieldType.Equals(unityObjectPType) || fieldType.IsSubclassOf(unityObjectPType))
            {
                return true;
            }
            if (fieldType == arrayPType || fieldType.IsSubclassOf(arrayPType))
            {
                //serialize as array,element type including <normal,unity nameProxy,defined>
                Type elementType = fieldType.GetElementType();
                // Arrays are decided by their element type, recursively, e.g. int[][] becomes
                // int[], then int, which is accepted as a value type.
                return IsLink(elementType);
            }
            if (CYBEVIK_Resource.isThirdPartyLibType(fieldType))
            {
                return true;
            }
            else if (IsSysObject(fieldType))
            {
               
                return true;
            }

            return false;
        }


        /// <summary>
        /// True for any type whose TypeCode is Object, that is, not a primitive, string, decimal,
        /// DateTime or DBNull.
        /// </summary>
        public static bool IsSysObject(Type targetType)
        {
            return Type.GetTypeCode(targetType) == TypeCode.Object;
        }


    }

}
