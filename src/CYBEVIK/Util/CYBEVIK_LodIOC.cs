/*
 * Decides whether an entity should be marked Occluded by casting up to five rays from the camera
 * toward it. The base LOD update runs first; unless that leaves the state Nearby, checkOccluded
 * aims one ray at the object's centre and four more at points on its bounding sphere, set at right
 * angles to the line of sight. A ray counts as seeing the object only when its nearest hit is a
 * collider registered through addCollider. An object with no registered colliders is therefore
 * reported occluded whenever it is not Nearby. All instances share one static hit buffer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CYBEVIK.Util
	{
	/// <summary>
	/// Lod for 实体对象，使用射线检测的cpu伤耗版本。
	/// </summary>
	public class CYBEVIK_LodIOC : CYBEVIK_Lod
		{
        /// <summary>
        /// 当前对象位置
        /// </summary>
        [System.NonSerialized]
        [UnityEngine.Tooltip("当前对象位置")]
        public Vector3 m_currentPos;
        /// <summary>
        /// 当前对象所对应的包围球半径
        /// </summary>
        [UnityEngine.Range(0, 1000)]
        [SerializeField]
        [UnityEngine.Tooltip("当前对象所对应的包围球半径")]
        public float m_sphereRadius = 2.5f;

        /// <summary>
        /// 所有属于当前对象的碰撞体的集合
        /// </summary>
        [System.NonSerialized]
        [UnityEngine.Tooltip("所有属于当前对象的碰撞体的集合")]
        private System.Collections.Generic.Dictionary<Collider, Transform> m_colliders = new Dictionary<Collider, Transform>();

        /// <summary>
        /// 全局共享的测试撞击点缓冲
        /// </summary>
        [System.NonSerialized]
        [UnityEngine.Tooltip("全局共享的测试撞击点缓冲")]
        public static RaycastHit[] HitsBuffer = new RaycastHit[50];
		
		//================================================================================
		//业务函数
		//================================================================================
        /// <summary>
        /// 实时检查本对象的LOD状态
        /// </summary>
        protected override void updateLodState()
            {
            // The base update sets m_lodState first; the code below can only change a non-Nearby
            // result to Occluded.
            base.updateLodState();
            
            //如果是Near状态时，Occlusion State无效
            if (m_lodState != CYBEVIK_LodState.Nearby)
                {
                //检查是否遮挡
                Vector3 startPos = CYBEVIK_Lod.M_CameraTransform.position;
                // The camera's far clip plane limits each ray, so an object beyond it gets no hits
                // and counts as occluded.
                bool occluded = checkOccluded(startPos, m_position, CYBEVIK_Lod.M_Camera.farClipPlane);
                if (occluded)
                    {
                    m_lodState = CYBEVIK_LodState.Occluded;
                    }
                }
            }
        /// <summary>
        /// 为当前对象添加一组新的碰撞体
        /// </summary>
        /// <param name="colliders"></param>
        public void addCollider(params Collider[] colliders)
            {
            foreach (Collider collider in colliders)
                {
                // Null entries and colliders that are already registered are skipped, so calling
                // again with the same collider adds nothing.
                if (collider != null && !m_colliders.ContainsKey(collider))
                    {
                    m_colliders.Add(collider, collider.transform);
                    }
                }
            }
        /// <summary>
        /// 相机点到本对象的碰撞点列表里是否存在属于本对象的碰撞点
        /// </summary>
        /// <param name="startPos">相机点</param>
        /// <param name="currentPos">对象位置</param>
        /// <param name="maxDis">射线检测最大长度</param>
        /// <returns></returns>
        public bool checkOccluded(Vector3 startPos, Vector3 currentPos, float maxDis)
            {           
            // This is stored first because the two-argument overload builds all of its target
            // points from m_currentPos rather than from a parameter.
            m_currentPos = currentPos;
            var result = checkOccluded(startPos, maxDis);
            return result;
            }
        /// <summary>
        /// 相机点到当前位置点的碰撞点列表里是否存在属于本对象的碰撞点
        /// </summary>
        /// <param name="startPos">相机点</param>
        /// <param name="maxDis">射线检测最大长度</param>
        /// <returns></returns>
        public bool checkOccluded(Vector3 startPos, float maxDis)
            {
            // This rotation's forward axis points from the object to the camera, so rotating up,
            // down, left and right by it gives offsets at right angles to the line of sight.
            // Example: a camera at the origin, an object at (0,0,10) and a radius of 2.5 give
            // targets (0,2.5,10), (0,-2.5,10), (2.5,0,10) and (-2.5,0,10).
            Quaternion q = Quaternion.LookRotation(startPos - m_currentPos);
            bool result = false;
            //用中心射线和四条射线计测
            //中心射线
            Vector3 targetPos = m_currentPos;
            // Each later ray is cast only while no earlier ray has reached the object, so the
            // first visible point ends the test.
            result = hitTest(startPos, targetPos, maxDis);
            //四条射线
            if (!result)
                {
                targetPos = q * (Vector3.up * m_sphereRadius) + m_currentPos;
                result = hitTest(startPos, targetPos, maxDis);
                }
            if (!result)
                {
                targetPos = q * (Vector3.down * m_sphereRadius) + m_currentPos;
                result = hitTest(startPos, targetPos, maxDis);
                }
            if (!result)
                {
                targetPos = q * (Vector3.left * m_sphereRadius) + m_currentPos;
                result = hitTest(startPos, targetPos, maxDis);
                }
            if (!result)
                {
                targetPos = q * (Vector3.right * m_sphereRadius) + m_currentPos;
                result = hitTest(startPos, targetPos, maxDis);
                }
            // result is true when some ray saw the object, so it is inverted and true here means
            // occluded.
            return !result;
            }
        /// <summary>
        /// 相机点到指定点的碰撞点列表里是否存在属于本对象的碰撞点
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="targetPos"></param>
        /// <param name="maxDis">射线检测最大长度</param>
        protected virtual bool hitTest(Vector3 startPos, Vector3 targetPos, float maxDis)
            {
            Vector3 dir = (targetPos - startPos).normalized;
            Collider col = null;
            // Trigger colliders are ignored and only layers in the mask can be hit. At most 50
            // hits fit in the buffer, and every call from any instance overwrites it.
            int len = Physics.RaycastNonAlloc(startPos, dir, HitsBuffer, maxDis, 0x00FFFFFF, QueryTriggerInteraction.Ignore);
            if (len > 0)
                {
                //寻找最近的碰撞点
                float dis = float.MaxValue;
                // RaycastNonAlloc returns hits in no guaranteed order, so the loop picks the
                // smallest distance; only that nearest collider decides the result.
                int index = -1;
                for (int i = 0; i < len; i++)
                    {
                    float tempDis = HitsBuffer[i].distance;
                    if (tempDis < dis)
                        {
                        dis = tempDis;
                        index = i;
                        }
                    }
                if (index >= 0)
                    {
                    col = HitsBuffer[index].collider;
                    }
                }
            //检查是否命中本对象
            if (col != null && m_colliders.ContainsKey(col))
                {
                // Only the dictionary keys are checked; the stored Transform values play no part
                // in this test.
                return true;
                }
            return false;
            }
		}
	}
