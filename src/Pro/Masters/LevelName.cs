/*
 * Serializable value holding a map name, a Chinese display name and a config ID, all set together
 * by its constructor.
 */
using UnityEngine;
using System;
using Pro.Datas;
using CYBEVIK.Util.Debuger;

namespace Pro.Masters
{
    [Serializable]
    public struct LevelName
    {
        public string m_mapName;

        public  string m_chineseName;
		public int m_configID;

        public LevelName(string name,string chinese,int configID)
        {
            this.m_mapName = name;
            this.m_chineseName = chinese;
			this.m_configID = configID;
        }
    }
}
