/*
 * Moves an object along a navigation path during a race. Self-init takes the Navigator on the same
 * object and sets its look-ahead from the speed, then registers a wait for that navigator; contact
 * setup then selects path m_naviPathID. Each update in the racing state resets the look-ahead if
 * the speed changed, navigates, turns and moves the transform toward the target raised by m_beginH
 * along its up, and then advances the path.
 */
namespace Pro.Prop
{
    using CYBEVIK.Struct.Base;
    using UnityEngine;
    using Masters;
    using CYBEVIK.Util.Curcy;
    using System.Collections;
    using CYBEVIK;

    /// <summary>
    /// 半星
    /// </summary>
    public class RoadRunner : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// 导航路径ID
        /// </summary>
        [SerializeField][Tooltip("导航路径ID")][Range(0, 10)] protected int m_naviPathID;

        /// <summary>
        /// 沿着路线的移动速度
        /// </summary>
        [SerializeField][Tooltip("沿着路线的移动速度")] protected float m_velocity = 1f;
        
        /// <summary>
        /// 改变速度前沿着路线的移动速度
        /// </summary>
        [System.NonSerialized][Tooltip("改变速度前沿着路线的移动速度")] protected float m_velocityOrg = 1f;

        /// <summary>
        /// 初始的距离地面高度
        /// </summary>
        [System.NonSerialized][Tooltip("初始的距离地面高度")] protected float m_beginH = 2f;

        /// <summary>
        /// 导航器
        /// </summary>
        [System.NonSerialized][Tooltip("导航器")]protected Navigator m_navigator;

        /// <summary>
        /// 转向速度，度/秒
        /// </summary>
        [SerializeField][Tooltip("转向速度，度/秒")] protected float m_rotateSpeed = 300;

        protected override IEnumerator OnInitSelf()
        {
            base.OnInitSelf().MoveNext();
            this.m_navigator = this.GetComponent<Navigator>();
            // Baseline that run compares against to detect a speed change.
            this.m_velocityOrg = this.m_velocity;
            this.m_navigator.setLookAheadDir(this.m_velocity);

            // Later init stages of this object wait until the navigator reaches AllInited, which
            // comes before contact setup sets its path.
            this.AddWaitingInit(this.m_navigator, CYBEVIK_InitState.AllInited);
            yield return null;
        }

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();
            this.m_navigator.setNaviPath(this.m_naviPathID);
            this.m_navigator.m_naviTarget.m_followPathCrossF = true;
            yield return null;
        }

        protected override void OnUpdate()
        {
            // Outside the Racing state the runner stands still.
            if(!RacingMasters.AtState(RacingState.Racing))
            {
                return;
            }

            this.run();
        }

        protected virtual void run()
        {
            if (this.m_navigator == null)
            {
                return;
            }

            //针对速度x2的计算调整
            if(this.m_velocity != this.m_velocityOrg)
            {
                // The new speed is stored before the call, so the look-ahead is only recomputed on
                // the frame the speed changes.
                this.m_velocityOrg = this.m_velocity;
                this.m_navigator.setLookAheadDir(this.m_velocity);
            }

            // m_beginH is passed by ref, so the navigator can change the hover height used when
            // positioning below.
            this.m_navigator.navigate(this.m_transform.position, ref this.m_beginH);

            NaviTarget target = this.m_navigator.m_naviTarget;
            this.m_navigator.approchTargetRotation(this.m_transform, target.m_forward, target.m_upward, this.m_rotateSpeed);
            // Abs lets a negative speed still move the object toward the target at its magnitude.
            this.m_navigator.approchTargetPosition(this.m_transform, target.m_position + target.m_upward * this.m_beginH, Mathf.Abs(this.m_velocity), false,false);
            // Path progress is updated from the position after this frame's move.
            this.m_navigator.updatePath(this.m_transform.position);
        }     
    }
}
