/*
 * Base for prop boxes. It holds the refresh time, spin speed and size settings; BoxInst reads the
 * refresh time and spin speed through its RandomBox parent. Its own update does nothing.
 */
namespace Pro.Prop
{
    using UnityEngine;
    using CYBEVIK;
    using CYBEVIK.Struct.Base;
    using CYBEVIK.Util.Debuger;
    using Datas;
    using Masters;
    using Drive;

    /// <summary>
    /// 道具箱父类
    /// </summary>
    public class PropBox : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// 刷新道具的时间间隔(秒)
        /// </summary>
        [SerializeField][Tooltip("刷新道具的时间间隔(秒)")] public float m_refreshTime = 10f;

        /// <summary>
        /// 旋转速度，每秒沿着Y轴旋转的角度
        /// </summary>
        [SerializeField][Tooltip("旋转速度，每秒沿着Y轴旋转的角度")] public float m_rotateSpeed = 180f;

        /// <summary>
        /// 物件大小
        /// </summary>
        [SerializeField][Tooltip("物件大小")] public Vector3 m_size = new Vector3(1, 1, 1);

        protected override void OnUpdate()
        {
        }
    }
}
