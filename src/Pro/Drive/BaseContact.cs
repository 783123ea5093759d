/*
 * Holds what a wheel's ground probe hit: the collider, the surface normal and the distance.
 * WheelContact.SaveParams overwrites all three from a RaycastHit and reports whether the collider
 * differs from the one stored before. clearParams resets the contact for steps with no hit:
 * distance float.MaxValue, a caller-given normal, and no collider.
 */
using UnityEngine;
using CYBEVIK;
using CYBEVIK.Data;
using CYBEVIK.Struct;
using CYBEVIK.App;
using CYBEVIK.Math;
using CYBEVIK.Effects;

using Pro;
using Pro.Masters;

namespace Pro.Drive {
	/// <summary>
	/// 物体与其他物体碰撞后，碰撞点相关信息
	/// </summary>
    public class BaseContact
    {
		//碰撞到的碰撞体
        public Collider m_collider;

		//碰撞到的碰撞点法线
        public Vector3 m_normal;

		//碰撞点距离
        public float m_distance;

		public BaseContact(){
            
        }
    }

	/// <summary>
	/// 车轮上触发的碰撞体信息
	/// </summary>
    public class WheelContact : BaseContact
    {
        public WheelContact()
        {
        }

		public bool SaveParams(ref RaycastHit hit, float realDis, Vector3 pointOffset, Vector3 relativeVel){
            m_distance = realDis;
            m_normal = hit.normal;

            Collider lastCollider = m_collider;
            m_collider = hit.collider;

            // This is a reference comparison with the collider saved before. The first hit after a
            // clear also returns true, because null differs from any hit collider.
            if (m_collider != lastCollider)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 清除参数
        /// </summary>
        void clearParams(float defDistance, Vector3 defNormal){
            m_distance = defDistance;
            m_normal = defNormal;
            this.m_collider = null;
        }

        /// <summary>
        /// 清除参数（仅供GroundWheel.SaveContactPoint()方法中调用）
        /// </summary>
        public void clearParams(Vector3 defNormal){
            // Distance is set to float.MaxValue so it compares larger than any real hit distance.
            this.clearParams(float.MaxValue, defNormal);
        }
    }
}
