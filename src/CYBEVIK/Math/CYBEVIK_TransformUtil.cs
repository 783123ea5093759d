/*
 * Caches a rotation and its inverse so directions can be moved between local and world space
 * without a Transform, and serves rotations about Y by whole degrees from a table built on first
 * use. UpdateDirection must run before the direction methods, since they read the rotation it
 * stores. The public static vectors are plain fields, so assigning one changes it for every user.
 */
using System;
using UnityEngine;

namespace CYBEVIK.Math
{
    /// <summary>
    /// TransformUtil变换基本信息（heading attitude）:
    /// 1. 位置 heading
    /// 2. 朝向 attitude
    /// 
    /// 注：该工具类没有区分左右手坐标系，使用时注意。
    /// 大部分使用左手坐标系
    /// </summary>
    public class CYBEVIK_TransformUtil
    {
        public Vector3 m_forward;

        public static Vector3 Vector3_up = Vector3.up;
        public static Vector3 Vector3_down = Vector3.down;
        public static Vector3 Vector3_left = Vector3.left;
        public static Vector3 Vector3_right = Vector3.right;
        public static Vector3 Vector3_forward = Vector3.forward;
        public static Vector3 Vector3_back = Vector3.back;
        public static Vector3 Vector3_one = Vector3.one;
        public static Vector3 Vector3_zero = Vector3.zero;
        public static Vector2 Vector2_zero = Vector2.zero;
        public static Quaternion Quaternion_zero = Quaternion.identity;

        protected Quaternion m_rotation;
        protected Quaternion m_inverseRotation;

        // 通过取模的方式来获取 默认[-360,360]角度的四元数
        private static Quaternion[] QY_360;
        /// <summary>
        /// Negative angles get enough whole turns added to become non-negative before the modulo:
        /// -30 gets 360 and maps to 330, and -720 gets 1080 and maps to 0. On first use the table
        /// is filled in one-degree steps about the up axis.
        /// </summary>
        public static Quaternion GetQ_Y(int angleDegree)
        {
            if (angleDegree < 0)
                angleDegree += (1+-angleDegree/360)*360;

            angleDegree %= 360;

            if (QY_360==null)
            {
                QY_360 = new Quaternion[360];

                for (int i = 0; i < QY_360.Length; ++i)
                {
                    QY_360[i] = Quaternion.AngleAxis(i, CYBEVIK_TransformUtil.Vector3_up);
                }
            }
            return QY_360[angleDegree];
        }

        public void UpdateDirection(ref Quaternion rotation)
        {
            this.m_rotation = rotation;
            this.m_inverseRotation = Quaternion.Inverse(rotation);
            // m_forward is the local forward axis expressed in world space under the stored
            // rotation.
            this.m_forward = rotation * CYBEVIK_TransformUtil.Vector3_forward;
        }

        private static Vector3 M_Temp = new Vector3();
        public Vector3 TransformDirection(float x, float y, float z)
        {
            // M_Temp is one static scratch vector shared by all instances; each call overwrites it
            // before use, and the product returned is a separate value.
            CYBEVIK_TransformUtil.M_Temp.x = x;
            CYBEVIK_TransformUtil.M_Temp.y = y;
            CYBEVIK_TransformUtil.M_Temp.z = z;
            return this.m_rotation * CYBEVIK_TransformUtil.M_Temp;
        }

        public Vector3 TransformDirection(Vector3 localDirection)
        {
            return this.m_rotation * localDirection;
        }


        public Vector3 InverseTransformDirection(float x, float y, float z)
        {
            CYBEVIK_TransformUtil.M_Temp.x = x;
            CYBEVIK_TransformUtil.M_Temp.y = y;
            CYBEVIK_TransformUtil.M_Temp.z = z;
            return this.InverseTransformDirection(M_Temp);
        }

        public Vector3 InverseTransformDirection(Vector3 worldDirection)
        {
            return this.m_inverseRotation * worldDirection;
        }
    }
}
