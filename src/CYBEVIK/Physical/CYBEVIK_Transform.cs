/*
 * Holds a position with forward, right and up vectors, deriving right from the other two. The
 * single-argument setForward assumes world up. Right is the normalized cross of up and forward, so
 * forward (0,0,1) with up (0,1,0) gives (1,0,0). Up is kept as given and not made perpendicular to
 * forward, and neither setter touches m_position.
 */
using UnityEngine;
using CYBEVIK.Math;

namespace CYBEVIK.Physical
{
    // 根据已知信息，求其他信息
    // 输入位置和朝向，求右和上   --> forward
    // 输入位置和上，求右和朝向   --> upward
    // 输入位置和右，求朝向和上   --> right
    [System.Serializable]
    public class CYBEVIK_Transform
    {
        public Vector3 m_position;
        public Vector3 m_forward;
        public Vector3 m_right;
        public Vector3 m_upward;

        public void setForward(Vector3 _forward)
        {
            this.m_forward = _forward;
            this.m_upward = CYBEVIK_TransformUtil.Vector3_up;
            this.refreshRight();
        }

        public void setForward(Vector3 _forward, Vector3 _upward)
        {
            this.m_forward = _forward;
            this.m_upward = _upward;
            this.refreshRight();
        }

        public void refreshRight()
        {
            this.m_right = Vector3.Cross(this.m_upward, this.m_forward).normalized;
        }
    }
}
