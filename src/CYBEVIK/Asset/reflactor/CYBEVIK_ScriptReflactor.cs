/*
 * Stores one MonoBehaviour as its type name plus its links and rebuilds it in two steps:
 * writeOut(GameObject) adds a component of the stored type, then writeOutLinks finds that
 * component and assigns its linked fields. The binary form is a format number, the type name and
 * the links.
 */
using CYBEVIK.IO;
using System;
using System.IO;
using UnityEngine;

namespace CYBEVIK.Asset.reflactor
{
    public class CYBEVIK_ScriptReflactor
    {
        protected string m_typeName;
        protected CYBEVIK_LinksReflactor m_linksReflactor;
 

        /// <summary>
        /// Written first in the binary stream and read back into this field by
        /// readIn(BinaryReader).
        /// </summary>
        public int m_formatVersion = 1000;

        public CYBEVIK_ScriptReflactor()
        {

        }

        public void readIn(MonoBehaviour mb, bool onlyPrefabLink = false)
        {
            m_typeName = mb.GetType().ToString();
            m_linksReflactor = new CYBEVIK_LinksReflactor();
            m_linksReflactor.readIn(mb, onlyPrefabLink);
        }

        /// <summary>
        /// Resolves the stored type name and adds it as a component; if the type is not found or
        /// AddComponent throws, nothing is added and no error is raised.
        /// </summary>
        public void writeOut(GameObject gameObject)
        {
            Type targetType = CYBEVIK_IOUtil.LoadCustomType(m_typeName);
            if (targetType != null)
            {
                MonoBehaviour mb = null;
                Component com = null;
                try
                {
                      com = gameObject.AddComponent(targetType);
                }
                catch (System.Exception)
                {
                }
                if (com != null)
                {
                    mb = com as MonoBehaviour;
                }
            } 
        }
        //after writeOut all component in gameObject,
        public void writeOutLinks(GameObject gameObject)
        {
            if (m_linksReflactor != null)
            {
                Type targetType = CYBEVIK_IOUtil.LoadCustomType(m_typeName);
                // The component must already exist from writeOut, since it is found with
                // GetComponent and not created here.
                MonoBehaviour mb = targetType != null ? gameObject.GetComponent(targetType) as MonoBehaviour : null;
                if (mb != null)
                {
                    // Notifies the script before its fields are set; DontRequireReceiver lets
                    // scripts without an onWriteOutLinks method pass without an error.
                    mb.SendMessage("onWriteOutLinks", SendMessageOptions.DontRequireReceiver);
                    m_linksReflactor.writeOut(mb);
                }

            }
        }

        public void readIn(BinaryReader reader)
        {
            // Field order here must match writeOut(BinaryWriter): format number, type name, then
            // the links.
            m_formatVersion = reader.ReadInt();
            m_typeName = CYBEVIK_IOUtil.ReadString(reader);
            m_linksReflactor = new CYBEVIK_LinksReflactor();
            m_linksReflactor.readIn(reader);
        }
        public void writeOut(BinaryWriter writer)
        {
            writer.WriteInt(m_formatVersion);
            writer.WriteString(m_typeName);
            if (m_linksReflactor != null)
            {
                m_linksReflactor.writeOut(writer);
            }
        }

    }

}
