/*
 * Captures one serialized field of a MonoBehaviour as a link record and later turns that record
 * back into a value for the same field. readIn sorts the value into a LinkType: objects under the
 * same root transform as the host (InnerPrefab) or another root (OuterPrefab) are kept as a
 * hierarchy path, other Unity objects as an asset reference, arrays as child links, and plain
 * objects as fastJSON text. writeOut finds the field by name on the host's type chain and rebuilds
 * the value per LinkType. The binary readIn/writeOut pair persists the same fields in a fixed
 * order, so both must change together.
 */
using System;
using UnityEngine;
using System.Reflection;
using System.IO;
using CYBEVIK.Util.Debuger;
using CYBEVIK.IO;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.Asset.reflactor
{
    /// <summary>
    /// A record of one field's link: field name and type name, link kind, asset and sub-path
    /// strings, JSON for user objects, and child links for arrays.
    /// </summary>
    public class CYBEVIK_Link
    {
        public string m_fieldName;
        public string m_fieldType;
        public LinkType m_linkType;
        public string m_assetUrl;
        public string m_subUrl;
        public string m_userJsonData;

        //array definition
        protected CYBEVIK_Link[] m_linkArray; 
        
        public enum LinkType
        {
            InnerPrefab,             
            OuterPrefab,
            Asset,
            Array,
            UserDefine,
            Null,
        }
        public CYBEVIK_Link()
        {

        }

        /// <summary>
        /// Null host or field marks the link Null so later steps skip it; otherwise the field's
        /// declared type name is kept, not the runtime type of its value.
        /// </summary>
        public void readIn(MonoBehaviour hostScript, FieldInfo field)
        {
            if (hostScript == null || field==null)
            {
                m_linkType = LinkType.Null;
                return;
            }
            m_fieldName = field.Name;
            object targetValue = field.GetValue(hostScript);
            m_fieldType = field.FieldType.FullName;
            this.readIn(targetValue, hostScript.transform);
        }

        protected void readIn(object targetValue, Transform _transform)
        {
            if (targetValue == null)
            {
                m_linkType = LinkType.Null;
                return;
            }
            // A value whose text form is "null" is treated the same as a real null.
            if (targetValue.ToString().Equals("null"))
            {
                m_linkType = LinkType.Null;
                return;
            }
            if (m_fieldName == null)
            {
                m_fieldName = string.Empty;
            }
            // Array elements arrive here with no type name, so each element link takes the runtime
            // type of its own value.
            if (m_fieldType == null)
            {
                m_fieldType = targetValue.GetType().FullName;
            }

            // Strips every trailing "[]", e.g. "Foo[][]" becomes "Foo", so for arrays m_fieldType
            // names the element type used by CreateInstance in writeOut.
            while (m_fieldType.EndsWith("[]"))
            {
                m_fieldType = m_fieldType.Substring(0, m_fieldType.Length - 2);
            }
            UnityEngine.Object linkObject = targetValue as UnityEngine.Object;
            GameObject lymGameObject=null;
            Array lymArray = null;

            if (targetValue is System.Array )
            {
                lymArray=targetValue as System.Array ;
            }
            // Components, GameObjects and Transforms are all reduced to their GameObject so that
            // hierarchy links can be stored as paths.
            if(linkObject!=null)
            if (linkObject is Component)
            {
                lymGameObject = (linkObject as Component).gameObject;
            }
            else if (linkObject is GameObject)
            {
                lymGameObject = linkObject as GameObject;
            }
            else if (linkObject is Transform)
            {
                lymGameObject = (linkObject as Transform).gameObject;
            }

            
            if (lymArray != null)
            {
                m_linkType = LinkType.Array;
                if (lymArray != null)
                {
                    m_linkArray = new CYBEVIK_Link[lymArray.Length];
                    for (int i = 0; i < m_linkArray.Length; i++)
                    {
                        m_linkArray[i] = new CYBEVIK_Link();
                        // Each element is read recursively with the same host transform, so nested
                        // arrays and mixed element kinds each get their own LinkType.
                        m_linkArray[i].readIn(lymArray.GetValue(i), _transform);
                    }
                }
            }
            else if (lymGameObject != null)
            {
                //link gameObject

                Transform targetTF = lymGameObject.transform.TopParent();
                Transform hostTF = _transform.TopParent();

                // Comparing the top-level parents decides whether the target lives in the host's
                // own hierarchy (InnerPrefab, no asset url) or in another one (OuterPrefab).
                if (targetTF == hostTF)
                {
                    m_linkType = LinkType.InnerPrefab;
                    m_assetUrl = null;
                }
                else
                {
                    m_linkType = LinkType.OuterPrefab;
                }
                // The full hierarchy path is stored for both prefab kinds; writeOut resolves it
                // from a top parent with FindFromParent.
                m_subUrl = lymGameObject.transform.FullHieraychyPath();
            }//link asset
            else if (linkObject != null)
            {
                m_linkType = LinkType.Asset;
            }
            else
            {
                m_linkType = LinkType.UserDefine;
                //user define object 
                try
                {
                    // Values that are not Unity objects or arrays are stored as fastJSON text; if
                    // serialization throws, the link falls back to Null and is dropped by the
                    // caller.
                    m_userJsonData = fastJSON.JSON.ToJSON(targetValue);
                }
                catch (Exception e)
                {
                    CYBEVIK_Debug.LogError(e.Message);
                    m_linkType = LinkType.Null;
                    m_userJsonData = null;
                } 
            }

            // The string fields are normalized to empty rather than null, which showLink relies on
            // when it reads .Length.
            if (m_subUrl == null)
            {
                m_subUrl = string.Empty;
            }

            if (m_assetUrl == null)
            {
                m_assetUrl = string.Empty;
            }
            if (m_userJsonData == null)
            {
                m_userJsonData = string.Empty;
            }

        }

        /// <summary>
        /// Resolves the stored value and assigns it to the field named m_fieldName; a missing field
        /// is only logged and a null resolved value leaves the field unchanged.
        /// </summary>
        public void writeOut(MonoBehaviour hostScript)
        {
            if (hostScript == null)
            {
                return;
            }

            Type hostType = hostScript.GetType();
            FieldInfo field = getFiledInforRecursive(hostType, m_fieldName);
            if (field == null)
            {
                CYBEVIK_Debug.LogWarning("can't find fieldName [" + m_fieldName + "] at " + hostType.FullName);
                return;
            }
            string fieldType = field.FieldType.FullName;
            // The live field's declared type name is passed in, not the stored m_fieldType, so the
            // host's current declaration decides the target type.
            object targetValue = this.writeOut(fieldType , hostScript.transform);

            if (targetValue != null)
            {
                try
                {
                    field.SetValue(hostScript, targetValue);
                }
                catch (Exception e)
                {
                    // Logs both assembly-qualified type names so a mismatch between the resolved
                    // value and the field type can be identified.
                    CYBEVIK_Debug.LogError(e.Message + "\n" + targetValue.GetType().GetFullAssemblyName() + "--------->" + field.FieldType.GetFullAssemblyName());

                }
            }

        }

        /// <summary>
        /// Walks from the type up through BaseType, because reflection with Instance binding does
        /// not return private fields declared on base classes.
        /// </summary>
        protected FieldInfo getFiledInforRecursive(Type type, string fieldName)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = getFiledInfor(t, fieldName);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// Public fields are tried first, then non-public ones, on this exact type only.
        /// </summary>
        protected FieldInfo getFiledInfor(Type type, string fieldName)
        {
            FieldInfo field = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Instance);
            if (field == null)
            {
                field = type.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
            }
            return field;
        }

        /// <summary>
        /// Returns null whenever the target type cannot be resolved, the path finds nothing, or the
        /// target type is neither Component nor GameObject.
        /// </summary>
        protected object writeOut(string targetTypeName, Transform _transform)
        {
            Type targetType = targetTypeName.LoadCustomType();
            if (targetType == null)
            {
                return null;
            }
            Transform targetObject = null;
            UnityEngine.Object targetAsset = null;
            object json_object = null;
            Array targetArray = null;
            System.Type cpPType = typeof(UnityEngine.Component);
            System.Type gObjPType = typeof(UnityEngine.GameObject);

            object result = null;

            if (m_linkType == LinkType.InnerPrefab || m_linkType == LinkType.OuterPrefab)
            {
                //find target from parent trnasform
                if (m_linkType == LinkType.InnerPrefab)
                {
                    Transform topParent = _transform.TopParent();
                    // An inner link is found from the host's own root, so it points to the
                    // matching object in whatever copy of the hierarchy is being written.
                    targetObject = m_subUrl.FindFromParent(topParent);
                }
                else if (m_linkType == LinkType.OuterPrefab)
                {
                    //load the asset
                    GameObject prefab = CYBEVIK_Resource.LoadGameObject(m_assetUrl, _transform);
                    // Loads the referenced prefab via CYBEVIK_Resource and searches the stored
                    // path beneath it.
                    targetObject = m_subUrl.FindFromParent(prefab.transform);
                }

                //get target object from related transform
                if (targetObject != null)
                {
                    // Component targets are looked up on the found transform by type name;
                    // GameObject targets take the transform's gameObject.
                    if (targetType == cpPType || targetType.IsSubclassOf(cpPType))
                    {
                        Component targetComponent = CYBEVIK_NodeUtil.GetComponent(targetObject, targetTypeName);
                        if (targetComponent != null)
                        {
                            result = targetComponent;
                        }
                    }
                    else if (targetType == gObjPType || targetType.IsSubclassOf(gObjPType))
                    {
                        GameObject targetGobject = targetObject.gameObject;
                        if (targetGobject != null)
                        {
                            result = targetGobject;
                        }
                    }
                }
            }
            else if (m_linkType == LinkType.Asset)
            {
                string url = m_assetUrl;
                if (m_subUrl != null && m_subUrl.Length > 0)
                {
                    // The sub-path is joined with "&", e.g. asset "ui/icons" and sub "star" load
                    // "ui/icons&star"; with an empty sub-path the asset url is used alone.
                    url = url + "&" + m_subUrl;
                }
                // Fields recorded as Sprite are loaded through the Sprite overload, and all other
                // assets through UnityEngine.Object.
                if (m_fieldType.Equals(typeof(Sprite).FullName))
                {
                    targetAsset = CYBEVIK_Resource.loadAsset<Sprite>(url);
                }
                else
                {
                    targetAsset = CYBEVIK_Resource.loadAsset<UnityEngine.Object>(url);
                }
                result = targetAsset;
            }
            else if (m_linkType == LinkType.Array)
            {
                if (m_linkArray != null)
                {
                    Type elementType = CYBEVIK_IOUtil.LoadCustomType(m_fieldType);
                    // The array is created with m_fieldType's element type; slots whose child
                    // resolves to null keep the default value, and a failed SetValue is logged and
                    // skipped.
                    targetArray = Array.CreateInstance(elementType, m_linkArray.Length);
                    for (int i = 0; i < m_linkArray.Length; i++)
                    {

                        CYBEVIK_Link temp = m_linkArray[i];
                        if (temp != null)
                        {
                            string tempTypeName = temp.m_fieldType;
                            object obj = temp.writeOut(tempTypeName, _transform);
                            if (obj != null)
                            {
                                try
                                {
                                    targetArray.SetValue(obj, i);
                                }
                                catch (Exception e)
                                {
                                    Debug.LogError(e);
                                }
                            }
                        }
                    }
                    result = targetArray;
                }
            }
            else if (m_linkType == LinkType.UserDefine)
            {
                #region 

                try
                {
                    // A failed deserialization is logged and yields null, so the field keeps its
                    // current value.
                    json_object = fastJSON.JSON.ToObject(m_userJsonData, targetType);
                }
                catch (Exception e)
                {
                   CYBEVIK_Debug.LogError(e.Message + "-->" + targetType);
                }


                result = json_object;

                #endregion
            }

            return result;
        }

        /// <summary>
        /// Reads the layout written by writeOut(BinaryWriter): an int LinkType, then for non-Null
        /// links five strings, then for arrays an int length and one flag per element.
        /// </summary>
        public void readIn(BinaryReader reader)
        {
            m_linkType = (LinkType)(reader.ReadInt());
            if (m_linkType == LinkType.Null)
            {
                return;
            }
            m_fieldName = CYBEVIK_IOUtil.ReadString(reader);
            m_fieldType = CYBEVIK_IOUtil.ReadString(reader);
            m_assetUrl = CYBEVIK_IOUtil.ReadString(reader);
            m_subUrl = CYBEVIK_IOUtil.ReadString(reader);
            m_userJsonData = CYBEVIK_IOUtil.ReadString(reader);
            if (m_linkType == LinkType.Array)
            {
                //read array
                int length = reader.ReadInt();
                // A negative length is the marker for a null array and leaves m_linkArray unset.
                if (length >= 0)
                {
                    m_linkArray = new CYBEVIK_Link[length];
                }

                if (m_linkArray != null)
                {
                    for (int i = 0; i < m_linkArray.Length; i++)
                    {
                        // The flag is true when the element was null; only when it is false does a
                        // nested link follow in the stream.
                        bool hasValue = CYBEVIK_IOUtil.ReadBool(reader);
                        if (!hasValue)
                        {
                            m_linkArray[i] = new CYBEVIK_Link();
                            m_linkArray[i].readIn(reader);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Writes only the type for Null links; every other link writes all five strings, and
        /// arrays append their elements.
        /// </summary>
        public void writeOut(BinaryWriter writer)
        {
            writer.WriteInt((int)m_linkType);
            if (m_linkType == LinkType.Null)
            {
                return;
            }
            writer.WriteString(m_fieldName);
            writer.WriteString(m_fieldType);
            writer.WriteString(m_assetUrl);
            writer.WriteString(m_subUrl);
            writer.WriteString(m_userJsonData);
            if (m_linkType == LinkType.Array)
            {
                //write array,first write length
                short length = -1;
                if (m_linkArray != null)
                {
                    length = (short)m_linkArray.Length;
                }
                writer.WriteInt(length);
                //second write element info
                if (m_linkArray != null)
                {
                    for (int i = 0; i < m_linkArray.Length; i++)
                    {
                        // True means the element is null, matching the reader's check; a nested
                        // link is written only for non-null elements.
                        bool hasValue = m_linkArray[i] == null;
                        CYBEVIK_IOUtil.WriteBool(writer, hasValue);
                        if (!hasValue)
                        {
                            m_linkArray[i].writeOut(writer);
                        }

                    }
                }
            }

        }

        public void showLink()
        {
            // Logs "SELF" when there is no asset url, i.e. for links into the host's own
            // hierarchy.
            CYBEVIK_Debug.Log((m_assetUrl.Length > 0 ? m_assetUrl : "SELF") + (m_subUrl.Length>0? "---->" + m_subUrl:string.Empty));
        }

    }
}
