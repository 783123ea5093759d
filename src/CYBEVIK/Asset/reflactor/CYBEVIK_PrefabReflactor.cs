/*
 * Records the links of a whole GameObject tree and restores them onto a matching tree, keyed by
 * each object's full hierarchy path. readIn walks the tree depth-first and stores a
 * CYBEVIK_GameObjectReflactor only for objects that yielded at least one entry. writeOut and
 * writeOutLinks walk a target tree the same way and apply the entry whose path matches. Binary
 * storage is a count followed by path and reflactor pairs.
 */
using CYBEVIK.IO;
using CYBEVIK.Struct.Base;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace CYBEVIK.Asset.reflactor
{

    public class CYBEVIK_PrefabReflactor
    {
        /// <summary>
        /// Maps each GameObject's full hierarchy path to its reflactor; objects without links have
        /// no entry.
        /// </summary>
        protected Dictionary<string, CYBEVIK_GameObjectReflactor> m_reflactorTable = new Dictionary<string, CYBEVIK_GameObjectReflactor>();

        public CYBEVIK_PrefabReflactor()
        {

        }
        public void readIn(GameObject gameObject,  bool onlyPrefabLink=false)
        {
            try
            {
                CYBEVIK_GameObjectReflactor gameObjectReflactor = new CYBEVIK_GameObjectReflactor();
                gameObjectReflactor.readIn(gameObject, onlyPrefabLink);
                if (gameObjectReflactor.Count > 0)
                {
                    string fullPath = gameObject.transform.FullHieraychyPath();
                    if (!m_reflactorTable.ContainsKey(fullPath))
                    {
                        // When two objects share a path only the first is kept and the repeat is
                        // logged, because the path is the sole key for writing back.
                        m_reflactorTable.Add(fullPath, gameObjectReflactor);
                    }
                    else
                    {
                        CYBEVIK_Resource.LogError("repeated GameObject:" + CYBEVIK_Resource.GetAssetFullPath(gameObject));
                    }

                }
                Transform childRoot = gameObject.transform;
                for (int length = gameObject.transform.childCount, i = 0; i < length; i++)
                {
                    Transform childT = childRoot.GetChild(i);
                    readIn(childT.gameObject, onlyPrefabLink);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Calls the reflactor's writeOut for every matching object in the tree; writeOutLinks is a
        /// separate pass, so a link can find components on other objects once this pass has added
        /// them.
        /// </summary>
        public void writeOut(GameObject gameObject)
        {
            //this key is the gameobject path inner current prefab asset.
            string key = gameObject.transform.FullHieraychyPath();
            if (m_reflactorTable.ContainsKey(key))
            {
                CYBEVIK_GameObjectReflactor gameObejctReflactor = m_reflactorTable[key];
                gameObejctReflactor.writeOut(gameObject);
            }
            Transform childRoot = gameObject.transform;
            for (int length = gameObject.transform.childCount, i = 0; i < length; i++)
            {
                Transform childT = childRoot.GetChild(i);
                writeOut(childT.gameObject);
            }
        }

        /// <summary>
        /// Second pass, run after writeOut over the same tree, that fills the fields of scripts
        /// already added to each object.
        /// </summary>
        public void writeOutLinks(GameObject gameObject)
        {
            //this key is the gameobject path inner current prefab asset.
            string key = gameObject.transform.FullHieraychyPath();
            if (m_reflactorTable.ContainsKey(key))
            {
                CYBEVIK_GameObjectReflactor gameObejctReflactor = m_reflactorTable[key];
                gameObejctReflactor.writeOutLinks(gameObject);
            }
            Transform childRoot = gameObject.transform;
            for (int length = gameObject.transform.childCount, i = 0; i < length; i++)
            {
                Transform childT = childRoot.GetChild(i);
                writeOutLinks(childT.gameObject);
            }
        }

        /// <summary>
        /// Clears the table first; Dictionary.Add throws if the stream holds the same path twice.
        /// </summary>
        public void readIn(BinaryReader reader)
        {
            m_reflactorTable.Clear();
            int length = reader.ReadInt();
            for (int i = 0; i < length; i++)
            {
                string gameObjectFullPathInPrefab = CYBEVIK_IOUtil.ReadString(reader);
                CYBEVIK_GameObjectReflactor gameObjectReflactor = new CYBEVIK_GameObjectReflactor();
                gameObjectReflactor.readIn(reader);
                m_reflactorTable.Add(gameObjectFullPathInPrefab, gameObjectReflactor);
            }
        }

        /// <summary>
        /// Writes entries in the dictionary's key order; readIn does not rely on any order.
        /// </summary>
        public void writeOut(BinaryWriter writer)
        {
            writer.WriteInt(m_reflactorTable.Count);
            foreach (string key in m_reflactorTable.Keys)
            {
                writer.WriteString(key);
                CYBEVIK_GameObjectReflactor gameObjectReflactor = m_reflactorTable[key];
                gameObjectReflactor.writeOut(writer);
            }
        }
    }

}
