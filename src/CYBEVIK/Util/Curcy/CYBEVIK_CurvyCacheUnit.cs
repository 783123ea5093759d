using UnityEngine;

namespace CYBEVIK.Util.Curcy
{
    /// <summary>
    /// 顶点缓冲单元: one approximation point of the path, cached by CYBEVIK_CurvyUtil. A struct, so
    /// the cache array's elements are written in place.
    /// </summary>
    public struct CYBEVIK_CurvyCacheUnit
    {
        public int m_segmentID;
        public int m_segPointID;
        public Vector3 m_position;
        public Vector3 m_forward;
        public Vector3 m_upward;
        public Vector3 m_downward;
        public Vector3 m_toNext;
        public float m_segmentDistance;
        public float m_localDistance;
        public float m_globalDistance;
    }
}
