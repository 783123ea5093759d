/*
 * Drives a tracking ammo that flies to a vehicle, clings to it after a hit, and then shakes and
 * slows that vehicle for a limited time, along with the wing objects that flap on its body.
 * resetAmmo prepares the visuals and fixes the work duration, and setFire turns on the trail and
 * fast flapping. setHitTarget either starts the interference phase or drops the target. While the
 * ammo is attached, OnUpdate pins it to the target, pushes the target's rigidbody sideways and
 * backward, and clears its nitro. A per-target counter is raised on a successful hit and lowered
 * on recycle, and it shortens the time that later hits on the same vehicle last.
 */
using System;
using UnityEngine;
using System.Collections;
using CYBEVIK.App;
using CYBEVIK.Data;
using CYBEVIK.Math;
using CYBEVIK.Struct.Base;
using Pro.Datas;
using Pro.Drive;
using Pro.Masters;

namespace Pro.Prop
{
    /// <summary>
    /// 嗡嗡虫弹药物体
    /// </summary>
    public class FlyBugAmmo : TrackAmmo, ProcessWorker
    {
        [NonSerialized]
        [Tooltip( "身体节点" )]
        protected Transform m_bodyTransform;

        [NonSerialized]
        [Tooltip( "翅膀" )]
        protected Wing[] m_wings;

        [NonSerialized]
        [Tooltip( "尾流特效" )]
        protected Transform m_trailFlow;

        [NonSerialized]
        [Tooltip( "尾流双线特效" )]
        protected Transform m_trailFlowLines;

        [NonSerialized]
        [Tooltip( "电子干扰" )]
        protected Transform m_EMI;

        /// <summary>
        /// Default duration of the interference. setData overwrites it from FlyBugData, and
        /// resetAmmo copies it into m_workTimeSpan only while that field is still negative.
        /// </summary>
        [Tooltip( "预先设定的电磁干扰作用的持续时间，单位：秒" )]
        [Header( "攻击相关" )]
        [SerializeField]
        protected float m_EmiTimeSpan = 3.0f;

        /// <summary>
        /// Used as sin(hitTime * PI * frequency), so one full bump cycle takes 2 / frequency
        /// seconds: at 20 that is 0.1 s, or ten shakes a second.
        /// </summary>
        [SerializeField]
        [Range( 0, 1000 )]
        [Tooltip( "电磁干扰作用造成的颠簸频率" )]
        protected float m_EmiBumpFrequecen = 20.0f;

        /// <summary>
        /// Peak sideways acceleration applied along the target's own right axis.
        /// </summary>
        [Range( 0, 1000 )]
        [Tooltip( "电磁干扰作用造成的颠簸力量" )]
        [SerializeField]
        protected float m_EmiBumpForce = 500.0f;

        /// <summary>
        /// Backward acceleration per unit of speed percent above m_EmiMaxVel.
        /// </summary>
        [Range( 0, 1000 )]
        [SerializeField]
        [Tooltip( "电磁干扰作用造成的减速力量" )]
        protected float m_EmiBackForce = 100.0f;

        /// <summary>
        /// Speed-percent threshold of the target, overwritten by setData. Below it, OnUpdate
        /// applies no force at all.
        /// </summary>
        [SerializeField]
        [Tooltip( "电磁干扰作用下允许的最大速度百分比" )]
        [Range( 0, 1.0f )]
        protected float m_EmiMaxVel = 0.5f;

        /// <summary>
        /// Full turns the body makes over the whole hover time. With 5.5, the body ends at 1980
        /// degrees of yaw.
        /// </summary>
        [Tooltip( "悬停时需要旋转的圈数" )]
        [Range( 0, 10 )]
        [SerializeField]
        protected float m_hoverCircle = 5.5f;

        /// <summary>
        /// A value of -1 means not yet set. resetAmmo fills it from m_EmiTimeSpan, setWorkTime and
        /// addWorkTime change it, and OnRecycle sets it back to -1.
        /// </summary>
        [NonSerialized]
        [Tooltip( "实际使用的电磁干扰作用的持续时间，单位：秒" )]
        protected float m_workTimeSpan = -1;

        public FlyBugAmmo()
        {
        }

        #region 初始化阶段

        /// <summary>
        /// MoveNext runs only the base coroutine's first step. After that, child nodes are found by
        /// path, and later methods use these references without null checks.
        /// </summary>
        protected override IEnumerator OnInitSelf()
        {
            base.OnInitSelf().MoveNext();

            m_bodyTransform = CYBEVIK_NodeUtil.Find( "Body", m_transform );
            // Only wings under the Body node are collected, and every later wing call loops over
            // this array.
            m_wings = m_bodyTransform.GetComponentsInChildren<Wing>();

            m_EMI = CYBEVIK_NodeUtil.Find( "Effects/EMI", m_transform );

            m_trailFlow = CYBEVIK_NodeUtil.Find( "Effects/TrailFlow", m_transform );
            // The double-line trail is searched under the TrailFlow node, so TrailFlow must be
            // found first.
            m_trailFlowLines = CYBEVIK_NodeUtil.Find( "Lines", m_trailFlow );

            yield return null;
        }

        /// <summary>
        /// Casts the data to FlyBugData. Only the duration and the speed threshold come from data;
        /// the bump and back forces keep their inspector values.
        /// </summary>
        public override void setData( CYBEVIK_Data data )
        {
            base.setData( data );
            FlyBugData dd = data as FlyBugData;
            m_EmiTimeSpan = dd.m_EmiTimeSpan.Value;
            m_EmiMaxVel = dd.m_EmiMaxVel.Value;
        }

        #endregion

        #region 攻击阶段

        /// <summary>
        /// During hover, the body yaw is hoverTimeTick * m_hoverCircle * 360 / hoverTime degrees.
        /// For example, halfway through the hover with 5.5 circles, the yaw is 990 degrees.
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();

            // 当轮子离开地面或者是已经命中对象的时候，收起翅膀

            bool enable = m_weaponSys.m_vehicle.m_motor.getDriveState() != Motor.DriveState.Drifting && !m_hasHitTarget;

            // Wings stop flapping while the owner's motor is drifting or once the ammo has hit.
            // setEnableFlap returns early when the flag is unchanged, so this call runs every
            // frame without side effects.
            foreach ( Wing wing in m_wings )
                wing.setEnableFlap( enable );

            // 悬停的时候，要旋转

            if ( m_trackState == TrackState.hover && m_hoverTime > 0 )
                setBodyRoateY( m_hoverTimeTick * m_hoverCircle * 360 / m_hoverTime );

            // 贴身攻击，保持速度与巡航目标一致

            if ( m_hasHitTarget && m_attackTarget != null )
            {
                Vehicle target = m_attackTarget.m_vehicle;
                // The ammo is snapped to the target every frame, so it rides along with the
                // vehicle.
                m_transform.position = target.m_position;

                Rigidbody body = target.m_rigidBody;

                // p swings between -1 and 1. With frequency 20 and hitTime 0.025 s, p = sin(0.5
                // PI) = 1.
                float p = Mathf.Sin( m_hitTime * Mathf.PI * m_EmiBumpFrequecen );
                float force = p * m_EmiBumpForce;

                // AddRelativeForce later interprets this right vector in the target body's local
                // space.
                Vector3 hForce = force * CYBEVIK_TransformUtil.Vector3_right;

                // 计算向后的减速力量

                float targetVelP = target.getSpeedPercent();

                // Neither force is applied unless the target is above the threshold. Trace: speed
                // 0.8 and cap 0.5 give dtp 0.3, then df = 100 * 0.3 = 30, and with p = 1 the
                // backward push is 30.
                if ( targetVelP > m_EmiMaxVel )
                {
                    float dtp = Mathf.Clamp01( targetVelP - m_EmiMaxVel );
                    float df = m_EmiBackForce * dtp;
                    // Taking the absolute value keeps the slowing push pointed backward even when
                    // p is negative, so it pulses in step with the shake.
                    float bdf = Mathf.Abs( p * df );
                    Vector3 vForce = bdf * CYBEVIK_TransformUtil.Vector3_back;

                    Vector3 forceTotal = 1.0f * ( hForce + vForce );

                    // Acceleration mode ignores the target's mass, so the shake has the same
                    // strength on every vehicle.
                    body.AddRelativeForce( forceTotal, ForceMode.Acceleration );
                }

                // 清空氮气条
                target.m_motor.m_nitroBar.clearAllNitro();
            }
        }

        /// <summary>
        /// Does nothing until initialization has finished, because the body, effects and wings are
        /// used below.
        /// </summary>
        public override void resetAmmo()
        {
            if ( !IsAllInited )
                return;

            base.resetAmmo();

            // A duration set through setWorkTime before reset survives here, because only a
            // negative value is replaced.
            if ( m_workTimeSpan < 0 )
                m_workTimeSpan = m_EmiTimeSpan;

            m_bodyTransform.gameObject.SetActive( true );
            setBodyRoateY( 0 );

            // Flying sound; setHitTarget swaps it for the interference sound on a successful hit.
            m_audios[0].clip = AudioMaster.M_Inst.bugFly;

            m_trailFlow.gameObject.SetActive( false );
            m_EMI.gameObject.SetActive( false );

            // Returns each wing to zero angle, low flap speed and flapping enabled.
            foreach ( Wing wing in m_wings )
                wing.reset();
        }

        public override void setFire()
        {
            // After the base fire step, the trail appears and the wings switch to fast flapping.
            base.setFire();

            m_trailFlow.gameObject.SetActive( true );

            foreach ( Wing wing in m_wings )
                wing.setHighFlapVel();
        }

        public override bool isAttackingFinished()
        {
            // The attack ends when the fire time runs out, or after 5 s with no target. After a
            // hit, it ends once the hit time reaches the work span or the target is lost.
            if ( this.m_firedTime > this.m_fireTimeMax )
                return true;

            if ( m_firedTime > 5.0f && m_attackTarget == null )
                return true;

            if ( m_hasHitTarget )
            {
                if ( m_hitTime >= m_workTimeSpan )
                    return true;

                if ( m_attackTarget == null )
                    return true;
            }

            return false;
        }

        protected override void setHitTarget()
        {
            base.setHitTarget();

            // The body and trail are hidden on contact, whether or not the attack below succeeds.
            m_bodyTransform.gameObject.SetActive( false );
            m_trailFlow.gameObject.SetActive( false );

            Vector3 upDir = Vector3.up;

            // tryAttack receives the target's path up direction, or world up when there is no
            // target.
            if ( m_attackTarget != null )
                upDir = m_attackTarget.m_vehicle.m_PathUpDir;

            if ( m_attackTarget != null && m_attackTarget.tryAttack( m_weaponSys.m_weaponType, upDir ) )
            {
                // 如果已经被干扰过，则等效延长时间
                int n = m_attackTarget.m_attackedTimeByFlyBug;

                // Earlier hits on the same vehicle start the clock partway through. With a span of
                // 3 s, the first bug lasts 3 s, the second starts at 1.5 s and lasts 1.5 s, and
                // the third lasts 0.75 s.
                if ( n > 0 )
                    m_hitTime = m_workTimeSpan * ( 1 - Mathf.Pow( 0.5f, n ) );

                // The counter is raised only on this success path, and OnRecycle lowers it while a
                // target is still held.
                ++m_attackTarget.m_attackedTimeByFlyBug;

                // 命中目标的回调

                m_weaponSys.successUsed();

                m_attackTarget.onAttacked( m_weaponSys.m_weaponType );

                m_audios[0].clip = AudioMaster.M_Inst.bugEmi;
                setAudio( true );

                m_EMI.gameObject.SetActive( true );
            }
            else
            {
                // Clearing the target lets the null-target checks in isAttackingFinished end the
                // attack. It also keeps OnRecycle from lowering a counter that was never raised.
                m_attackTarget = null;
            }
        }

        /// <summary>
        /// Approach resets the body yaw that hover rotation may have left behind, and hover hides
        /// the double-line trail.
        /// </summary>
        protected override void setTrackState( TrackState state )
        {
            base.setTrackState( state );

            switch ( state )
            {
                case TrackState.approch:
                {
                    setBodyRoateY( 0.0f );
                    break;
                }

                case TrackState.hover:
                {
                    m_trailFlowLines.gameObject.SetActive( false );
                    break;
                }
            }
        }

        /// <summary>
        /// 设置身体的旋转值
        /// </summary>
        /// <param name="angle">旋转值，单位：度（Degree）</param>
        protected void setBodyRoateY( float angle )
        {
            // Rotation is about the local up axis and replaces the whole local rotation of the
            // body.
            Quaternion q = Quaternion.AngleAxis( angle, CYBEVIK_TransformUtil.Vector3_up );
            m_bodyTransform.localRotation = q;
        }

        /// <summary>
        /// 设置工作持续时间
        /// </summary>
        /// <param name="workTime">持续时间</param>
        public virtual void setWorkTime( float workTime )
        {
            // Zero or negative values are ignored.
            if ( workTime > 0 )
                m_workTimeSpan = workTime;
        }

        /// <summary>
        /// 添加工作持续时间
        /// </summary>
        /// <param name="workTime">持续时间</param>
        public virtual void addWorkTime( float workTime )
        {
            // Adds to the current span. If the span is still -1, adding 2 gives 1, which resetAmmo
            // then keeps because it is not negative.
            if ( workTime > 0 )
                m_workTimeSpan += workTime;
        }

        #endregion

        #region 其他方法

        /// <summary>
        /// 回收弹药
        /// </summary>
        public override void OnRecycle()
        {
            // 重设时间

            m_workTimeSpan = -1;

            // 其他回收方法

            base.OnRecycle();

            // Runs after base.OnRecycle and mirrors the increment done in setHitTarget on a
            // successful hit.
            if ( m_attackTarget != null )
                --m_attackTarget.m_attackedTimeByFlyBug;
        }

        #endregion
    }

    /// <summary>
    /// Rocks one wing around its local Z axis between 0 and plus or minus m_flagAngle degrees, with
    /// the side chosen by m_flagVelDir. The owning ammo switches its speed and turns flapping on
    /// and off.
    /// </summary>
    public class Wing : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// Flap amplitude in degrees. Its sign comes from m_flagVelDir in reset.
        /// </summary>
        [Tooltip( "翅膀的扇动的角度" )]
        [SerializeField]
        protected float m_flagAngle;

        /// <summary>
        /// The sign of this velocity is flipped each time a limit is reached.
        /// </summary>
        [NonSerialized]
        [Tooltip( "当前翅膀的扇动速度，单位：度/秒" )]
        public float m_flagVelocity;

        [NonSerialized]
        [Tooltip( "翅膀的扇动的角度" )]
        protected float m_flapZ;

        /// <summary>
        /// Reused rotation buffer. It starts as the local rotation, but reset immediately
        /// overwrites it with zero Euler angles.
        /// </summary>
        [NonSerialized]
        [Tooltip( "当前旋转变换" )]
        private Quaternion m_quarternion;

        /// <summary>
        /// reset sets the limits to min(0, dir*angle) and max(0, dir*angle). With an angle of 40
        /// and the direction false, they are -40 and 0.
        /// </summary>
        [NonSerialized]
        [Tooltip( "当前翅膀的扇动能都到达的最小角度" )]
        public float m_flagAngle_min;

        [NonSerialized]
        [Tooltip( "当前翅膀的扇动能都到达的最大角度" )]
        public float m_flagAngle_max;

        [Tooltip( "翅膀的扇动方向" )]
        [SerializeField]
        public bool m_flagVelDir = true;

        [SerializeField]
        [Tooltip( "低速时翅膀的扇动速度，单位：度/秒" )]
        public float m_flagVel_Low = 30;

        [SerializeField]
        [Tooltip( "高速时翅膀的扇动速度，单位：度/秒" )]
        public float m_flagVel_High = 300;

        [NonSerialized]
        [Tooltip( "是否允许当前翅膀闪动" )]
        public bool m_enableFlag = true;

        public Wing()
        {
        }

        #region 初始化阶段

        protected override IEnumerator OnInitContacts()
        {
            // The base coroutine runs only to its first step. reset must follow, because it
            // returns early without m_transform.
            base.OnInitContacts().MoveNext();

            m_quarternion = m_transform.localRotation;
            reset();

            yield return null;
        }

        #endregion

        #region 扇动阶段

        /// <summary>
        /// The clamp and reversal happen before the step, so the angle may overshoot by one frame.
        /// With a max of 40, an angle of 39, a velocity of 300 and a frame of 0.02 s, it reaches
        /// 45, then the next frame clamps it to 40 and reverses.
        /// </summary>
        protected override void OnUpdate()
        {
            if ( m_enableFlag )
            {
                if ( m_flapZ >= m_flagAngle_max )
                {
                    m_flapZ = m_flagAngle_max;
                    m_flagVelocity = -m_flagVelocity;
                }

                if ( m_flapZ <= m_flagAngle_min )
                {
                    m_flapZ = m_flagAngle_min;
                    m_flagVelocity = -m_flagVelocity;
                }

                float a = m_flagVelocity * CYBEVIK_App.deltaTime;
                m_flapZ += a;

                // Only Z is set, so any X and Y tilt of the starting rotation is not kept while
                // flapping.
                m_quarternion.eulerAngles = new Vector3( 0, 0, m_flapZ );
                m_transform.localRotation = m_quarternion;
            }
        }

        #endregion

        #region 其他方法

        protected float getDir()
        {
            return m_flagVelDir ? 1 : -1;
        }

        /// <summary>
        /// 设置状态重置
        /// </summary>
        public void reset()
        {
            // Calls made before the transform is bound are skipped, such as a reset arriving
            // before initialization.
            if ( m_transform == null )
                return;

            m_flapZ = 0;

            m_quarternion.eulerAngles = CYBEVIK_TransformUtil.Vector3_zero;
            m_transform.localRotation = m_quarternion;

            // Starts at the low speed, signed toward the wing's open side.
            m_flagVelocity = m_flagVel_Low * getDir();
            m_flagAngle_min = Mathf.Min( 0, getDir() * m_flagAngle );
            m_flagAngle_max = Mathf.Max( 0, getDir() * m_flagAngle );

            m_enableFlag = true;
        }

        public void setHighFlapVel()
        {
            // The sign is taken from the direction setting, not from the current travel, so a wing
            // moving back toward 0 reverses.
            m_flagVelocity = m_flagVel_High * getDir();
        }

        public float getExpandAngle()
        {
            // Returns whichever limit is non-zero: 40 for an angle of 40 with direction true, and
            // -40 with direction false.
            return m_flagAngle_max == 0 ? m_flagAngle_min : m_flagAngle_max;
        }

        public void setEnableFlap( bool enable )
        {
            // Repeated calls with the same value do nothing, so callers may set this every frame.
            if ( enable == m_enableFlag )
                return;

            if ( !enable )
            {
                // Disabling freezes the wing fully open. Enabling later resumes the flap from that
                // angle.
                m_flapZ = getExpandAngle();

                m_quarternion.eulerAngles = new Vector3( 0, 0, m_flapZ );
                m_transform.localRotation = m_quarternion;
            }

            m_enableFlag = enable;
        }

        #endregion
    }
}
