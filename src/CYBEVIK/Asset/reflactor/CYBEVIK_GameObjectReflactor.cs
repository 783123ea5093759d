/*
 * Holds one CYBEVIK_ScriptReflactor per project script on a single GameObject, chosen by
 * CYBEVIK_Resource.GetNeedRefactorComps and read from either the live object or a binary stream.
 * The stored scripts are replayed onto a GameObject or written to a stream. Both readIn overloads
 * append, so reading twice into one instance accumulates entries.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using CYBEVIK.Struct.Base;
using CYBEVIK.IO;

namespace CYBEVIK.Asset.reflactor
{
    public class CYBEVIK_GameObjectReflactor
    {
        protected List<CYBEVIK_ScriptReflactor> m_scripts = new List<CYBEVIK_ScriptReflactor>();

        public CYBEVIK_GameObjectReflactor()
        {
            
        }

        /// <summary>
        /// onlyPrefabLink is passed unchanged to every script reader.
        /// </summary>
        public void readIn(GameObject gameObject,bool onlyPrefabLink = false)
        {
            MonoBehaviour[] Components = CYBEVIK_Resource.GetNeedRefactorComps(gameObject);

            foreach (MonoBehaviour component in Components)
            {
                CYBEVIK_ScriptReflactor reflactor = new CYBEVIK_ScriptReflactor();
                reflactor.readIn(component, onlyPrefabLink);
                m_scripts.Add(reflactor);
            }
        }

        public void writeOut(GameObject gameObject)
        {
            for (int i = 0; i < m_scripts.Count; i++)
            {
                CYBEVIK_ScriptReflactor reflactor = m_scripts[i];
                reflactor.writeOut(gameObject);
            }
        }

        /// <summary>
        /// Same order as writeOut, calling each script's writeOutLinks instead.
        /// </summary>
        public void writeOutLinks(GameObject gameObject)
        {
            for (int i = 0; i < m_scripts.Count; i++)
            {
                CYBEVIK_ScriptReflactor reflactor = m_scripts[i];
                reflactor.writeOutLinks(gameObject);
            }
        }

        /// <summary>
        /// Stream layout mirrors writeOut: an int count followed by that many script records in
        /// list order.
        /// </summary>
        public void readIn(BinaryReader reader)
        {
            int count = CYBEVIK_IOUtil.ReadInt(reader);
            for (int i = 0; i < count; i++)
            {

                CYBEVIK_ScriptReflactor reflactor = new CYBEVIK_ScriptReflactor();
                reflactor.readIn(reader);
                m_scripts.Add(reflactor);
            }
        }

        public void writeOut(BinaryWriter writer)
        {
            short count = (short)this.Count;
            CYBEVIK_IOUtil.WriteInt(writer, count);
            for (int i = 0; i < count; i++ )
            {
                CYBEVIK_ScriptReflactor reflactor = m_scripts[i];

                reflactor.writeOut(writer);
            }
        }

        public int Count{get{return m_scripts.Count;}}

    }


}
