/*
 * A plain data record: a Curvy CGVolume, its range given both in TF units and as absolute
 * distance, and an ID. Nothing here keeps the from, to and length fields consistent.
 */
using UnityEngine;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.Util.Curcy
{
    /// <summary>
    /// 基于体积的单元
    /// </summary>
    public class CYBEVIK_VolumeUnit {
        public FluffyUnderware.Curvy.Generator.CGVolume m_volume;

        public float m_fromTF;
        public float m_toTF;   //形成体积的范围,
        public float m_lenTF;  //TF模式下的长度
        public float m_fromDis;  //绝对距离,
        public float m_toDis;   //绝对距离
        public float m_lenDis;  //绝对长度

        public int m_ID;
    }
}
