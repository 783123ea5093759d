/*
 * Weapon that puts the vehicle into the motor's Ballastic drive state and spins a visible body
 * while it runs. checkInitWeaponSys finds the body, effect and sound nodes, and OnReady shows the
 * idle body. OnFired starts the run, and each frame OnUpdate spins the body, ramps speed, sparks
 * and sound, and moves the path cross target. Hits push enemies sideways with an impulse and fire
 * the owner's OnGoBallastic passives, and OnRecycle hides everything and restores the rigid state.
 */
using System;
using UnityEngine;
using CYBEVIK.Struct.Base;
using CYBEVIK.Data;
using Pro.Masters;
using Pro.Datas;
using Pro.Drive;
using CYBEVIK.Audio;
using CYBEVIK.App;
using CYBEVIK.Math;
using CYBEVIK.Effects;
using Pro.Level;

namespace Pro.Prop
{
    /// <summary>
    /// 弯道陀螺
    /// </summary>
    public class Ballastic : NaviPathAssister
    {
        /// <summary>
        /// 待发状态身体旋转速度，单位：度/秒
        /// </summary>
        [SerializeField, Tooltip("待发状态身体旋转速度，单位：度/秒")]
        protected float m_angularV_idle = 360;
        /// <summary>
        /// 运行状态身体最大旋转速度，单位：度/秒
        /// </summary>
        [SerializeField, Tooltip("运行状态身体最大旋转速度，单位：度/秒")]
        protected float m_angularV_run = 1440f;

        /// <summary>
        /// 待发状态身体
        /// </summary>
        [NonSerialized, Tooltip("待发状态身体")]
        protected Transform m_body_idle;
        /// <summary>
        /// 运行状态身体
        /// </summary>
        [NonSerialized, Tooltip("运行状态身体")]  
        protected Transform m_body_run;
        /// <summary>
        /// 运行状态身体
        /// </summary>
        [NonSerialized, Tooltip("运行状态身体")]
        protected Transform m_body_run_view;

        /// <summary>
        /// 待发状态身体角度计数
        /// </summary>
        [NonSerialized, Tooltip("待发状态身体角度计数")]
        protected float m_angular_idle;

        /// <summary>
        /// 运行状态身体角度计数
        /// </summary>
        [NonSerialized, Tooltip("运行状态身体角度计数")]
        protected float m_angular_run;

        /// <summary>
        /// 特效单元
        /// </summary>
        [NonSerialized, Tooltip("特效单元")]
        protected Transform m_effects;

        /// <summary>
        /// 旋转音源
        /// </summary>
        [NonSerialized, Tooltip("旋转音源")]
        protected AudioSource m_rotateAudio;
        /// <summary>
        /// 撞击音源
        /// </summary>
        [NonSerialized, Tooltip("撞击音源")]
        protected AudioSource m_crashAudio;

        /// <summary>
        /// 启动运行后，加速到最高旋转速度需要花费的时间【配合音效】
        /// </summary>
        [SerializeField, Tooltip("启动运行后，加速到最高旋转速度需要花费的时间【配合音效】")]
        protected float m_audioAccTime = 3.589f;

        /// <summary>
        /// 旋转音效总长度
        /// </summary>
        [NonSerialized, Tooltip("旋转音效总长度")]
        protected float m_audioTotalTime;

        /// <summary>
        /// 火花效果控制
        /// </summary>
        [NonSerialized, Tooltip("火花效果控制")]
        protected CYBEVIK_ParticleSystemMultiplier[] m_sparks;

        /// <summary>
        /// 导引目标沿着截面的区域，半宽度
        /// </summary>
        [SerializeField, Range(0f, 1f), Tooltip("导引目标沿着截面的区域，半宽度")]
        protected float m_targetCrossFRegion = 0.12f;
        /// <summary>
        /// 导引目标沿着截面的变化速度
        /// </summary>
        [SerializeField, Range(0f,1f),Tooltip("导引目标沿着截面的变化速度")]
        protected float m_targetCrossFChangeSpeed = 0.02f;

        /// <summary>
        /// 相对旋转角度变化区间
        /// </summary>
        [SerializeField, Range(0f, 360f), Tooltip("相对旋转角度变化区间")]
        protected float m_relAngleRegion = 30f;
        /// <summary>
        /// 相对旋转角度变化速度，单位度/秒
        /// </summary>
        [SerializeField, Range(0f, 360f), Tooltip("相对旋转角度变化速度，单位度/秒")]
        protected float m_relAngleVelocity = 60f;

        /// <summary>
        /// Picks the local axis that rotateLocal spins a body around.
        /// </summary>
        private enum XYZ
        {
            X,
            Y,
            Z
        }

        /// <summary>
        /// Runs after base.checkInitWeaponSys, and every node is looked up under m_ammo. Effects
        /// stay hidden until fired. The rotate clip's length sets the loop point used in
        /// applyBodyRotation.
        /// </summary>
        protected override void checkInitWeaponSys()
        {
            base.checkInitWeaponSys();

            m_body_idle = CYBEVIK_NodeUtil.Find("Body/Idle", m_ammo, false);
            m_body_run = CYBEVIK_NodeUtil.Find("Body/run", m_ammo, false);
            m_body_run_view = CYBEVIK_NodeUtil.Find("view", m_body_run, false);

            m_effects = CYBEVIK_NodeUtil.Find("Effects", m_ammo, false);
            m_effects.gameObject.SetActive(false);

            m_rotateAudio = CYBEVIK_NodeUtil.MatchComponent<AudioSource>("Sounds/rotate", m_ammo, true);
            AudioMaster.Inst.registerAudioSource(m_rotateAudio);
            m_crashAudio = CYBEVIK_NodeUtil.MatchComponent<AudioSource>("Sounds/crash", m_ammo, true);
            AudioMaster.Inst.registerAudioSource(m_crashAudio);
            m_audioTotalTime = m_rotateAudio.clip.length;

            m_sparks = m_effects.GetComponentsInChildren<CYBEVIK_ParticleSystemMultiplier>();

            LevelConfig levelConfig = LevelMaster.M_Inst.CurrentLevelConfig;

            // The level's m_BallasticFar, taken as a fraction of the path length, replaces the
            // serialized half width; for example, 3 over 25 gives 0.12.
            m_targetCrossFRegion = levelConfig.m_BallasticFar / LevelMaster.M_Inst.CurvyCross.m_pathLen;

        }

        public override void setData(CYBEVIK_Data data)
        {
            base.setData(data);
            BallasiticData bdata = data as BallasiticData;
            m_attackR = bdata.m_attackR.Value;
            m_attackForce = bdata.m_attackForce.Value;
        }

        /// <summary>
        /// Relies on LaunchState ordering, so any state at or past fired counts. The attack ends
        /// once the motor leaves Ballastic drive or the work tick reaches the span.
        /// </summary>
        protected override bool isAttackingFinished()
        {
            return m_state >= WeaponSystem.LaunchState.fired && 
                (m_vehicle.m_motor.getDriveState() != Motor.DriveState.Ballastic || m_workTimeTick >= m_workTimeSpan);
        }

        protected override void OnReady()
        {
            base.OnReady();
            m_body_run.gameObject.SetActive(false);
            m_body_idle.gameObject.SetActive(true);
        }

        /// <summary>
        /// The motor runs its Ballastic state for the same span as this weapon. Audio restarts at
        /// zero so the acceleration part plays, and the side angle is reset.
        /// </summary>
        protected override void OnFired()
        {
            base.OnFired();
            m_vehicle.m_motor.startBallastic(this.m_workTimeSpan);
            m_effects.gameObject.SetActive(true);
            m_body_run.gameObject.SetActive(true);
            m_body_idle.gameObject.SetActive(false);
            m_rotateAudio.enabled = true;
            m_rotateAudio.time = 0f;
            m_relAngle = 0f;
        }

        /// <summary>
        /// Body spin acts in the ready and fired states; side movement acts only once fired.
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();
            applyBodyRotation();
            applySideMovement();
        }

        /// <summary>
        /// Both bodies are hidden and the rotate audio is disabled, which also stops the loop
        /// handling in applyBodyRotation.
        /// </summary>
        protected override void OnRecycle()
        {
            base.OnRecycle();
            m_effects.gameObject.SetActive(false);
            m_body_run.gameObject.SetActive(false);
            m_body_idle.gameObject.SetActive(false);
            m_vehicle.m_rigidState.recoverParams();
            m_rotateAudio.enabled = false;
        }

        /// <summary>
        /// 设置自体旋转量
        /// </summary>
        protected void applyBodyRotation()
        {
            // In ready, the idle body spins about Y at m_angularV_idle degrees per second. Once
            // fired, the run body spins about X at a rate scaled by a 0..1 ramp.
            if(m_state == LaunchState.ready)
            {
                rotateLocal(m_body_idle, ref m_angular_idle, m_angularV_idle, XYZ.Y);
            }
            else if(m_state == LaunchState.fired)
            {
                // The ramp rises linearly over m_audioAccTime: at a tick of 1 s with 3.589 it is
                // about 0.279, giving about 401 degrees per second. Taking the max with the
                // current speed fraction stops the ramp from dropping below it.
                float value01 = Mathf.Clamp(this.m_workTimeTick, 0f, m_audioAccTime) / m_audioAccTime;
                value01 = Mathf.Max(value01, m_moveSpeedNow / m_moveSpeed);
                rotateLocal(m_body_run, ref m_angular_run, m_angularV_run * value01, XYZ.X);

                // The same ramp sets movement speed and shown velocity, so speed reaches
                // m_moveSpeed exactly when the spin reaches full rate.
                m_moveSpeedNow = m_moveSpeed * value01;
                m_vehicle.setShowVelocity(m_moveSpeedNow);

                if (m_rotateAudio.enabled)
                {
                    // About 0.08 s before the clip ends, playback jumps back to m_audioAccTime.
                    // The acceleration sound therefore plays once and only the steady part loops;
                    // with a 6 s clip it jumps from 5.92 to 3.589.
                    float timeNow = m_rotateAudio.time;
                    //到结尾了这个值就循环了
                    if (timeNow >= m_audioTotalTime-0.08f)
                    {
                        timeNow = m_audioAccTime;
                        m_rotateAudio.time = timeNow;
                    }
                }

                foreach(CYBEVIK_ParticleSystemMultiplier spark in m_sparks)
                {
                    // Sparks are reapplied only when the ramp changed, which avoids repeated
                    // applyOverlay calls once the ramp holds at 1.
                    if(spark.ValueParams.emissionRate != value01)
                    {
                        spark.ValueParams.emissionRate = value01;
                        spark.applyOverlay();
                    }
                }
            }
        }

        protected void applySideMovement()
        {
            if (m_state != LaunchState.fired) { return; }
            float side = m_vehicle.m_steerInput;
            if (m_vehicle.m_isAI)
            {
                // AI vehicles keep the target at zero cross offset.
                m_targetCrossDis = 0;
            }
            else
            {
                float value = m_targetCrossDis;
                if (side != 0)
                {
                    // Only the sign of steering counts, moving the target
                    // m_targetCrossFChangeSpeed per second. With 0.02 and steering held for 3 s
                    // from zero, it reaches 0.06; the clamp keeps it within ±m_targetCrossFRegion.
                    value += CYBEVIK_Math.Sign(side) * m_targetCrossFChangeSpeed * CYBEVIK_App.deltaTime;
                }
                m_targetCrossDis = Mathf.Clamp(value, -m_targetCrossFRegion, m_targetCrossFRegion); //clamp.
            }

            float v = this.m_targetCrossDis;
            // Negative offsets wrap into the 0..1 range, so -0.04 becomes 0.96.
            if (v < 0)
            {
                //需要将-0.4变为0.6的坐标
                v += 1f;
            }
            this.m_crossFCurrent = v;

            // Steering turns m_relAngle toward that side at m_relAngleVelocity, and releasing it
            // moves the angle back toward zero at the same rate. The clamp keeps it within
            // ±m_relAngleRegion.
            if (side != 0)
            {
                m_relAngle += CYBEVIK_Math.Sign(side) * m_relAngleVelocity * CYBEVIK_App.deltaTime;
            }
            else
            {
                m_relAngle -= CYBEVIK_Math.Sign(m_relAngle) * m_relAngleVelocity * CYBEVIK_App.deltaTime;
            }
            m_relAngle = Mathf.Clamp(m_relAngle, -m_relAngleRegion, m_relAngleRegion);


        }

        /// <summary>
        /// 击中敌方车辆
        /// </summary>
        /// <param name="car"></param>
        /// <param name="vEnemyToMe"></param>
        protected override void hurtEnemy(Vehicle car, Vector3 vEnemyToMe)
        {

            // The sign of the dot with this vehicle's right direction picks the push side: right
            // when zero or positive, otherwise left.
            float fDot = Vector3.Dot(vEnemyToMe, m_vehicle.m_rightDir);
            Vector3 direction;
            if (fDot >= 0)
            {
                direction = m_vehicle.m_rightDir;
            }
            else
            {
                direction = m_vehicle.m_leftDir;
            }
            // Adding half of gravity-up lifts the push. With perpendicular vectors that is about
            // 26.6 degrees above the side direction, and the result is scaled to m_attackForce.
            Vector3 force = (direction + m_vehicle.m_gravityUp * 0.5f).normalized * m_attackForce;

            // The impulse is applied at this vehicle's position, not the enemy's.
            car.m_rigidBody.AddForceAtPosition(force, m_vehicle.m_position, ForceMode.Impulse);

            car.m_weaponOperator.onAttacked(m_weaponType);
            car.playCrashSound(1f, 2);

            // Passive checks and successUsed run only when this vehicle has an ability operator.
            if (m_vehicle.m_abilityOperator != null)
            {
                m_vehicle.m_abilityOperator.checkPassiveAbilities(AbilityWorkCondition.OnGoBallastic);
                successUsed();
            }
        }

        /// <summary>
        /// Extends the motor's Ballastic time by the same amount, so the drive state and this
        /// weapon's work time grow together.
        /// </summary>
        public override void addWorkTime(float workTimeAdded)
        {
            base.addWorkTime(workTimeAdded);
            m_vehicle.m_motor.addBallastic(workTimeAdded);
        }


        /// <summary>
        /// Accumulates the angle each frame and wraps it with %. It then sets a fresh single-axis
        /// localRotation, discarding any other rotation on the target.
        /// </summary>
        void rotateLocal(Transform target, ref float angular, float angularV, XYZ xyz)
        {
            angular += angularV * CYBEVIK_App.deltaTime;
            angular = angular % 360;

            Quaternion quat;
            if (XYZ.X == xyz)
            {
                quat = Quaternion.AngleAxis(angular, CYBEVIK_TransformUtil.Vector3_right);
            }
            else if (xyz == XYZ.Y)
            {
                quat = Quaternion.AngleAxis(angular, CYBEVIK_TransformUtil.Vector3_up);
            }
            else
            {
                quat = Quaternion.AngleAxis(angular, CYBEVIK_TransformUtil.Vector3_forward);
            }

            target.localRotation = quat;
        }

        protected override void playAttackAudio()
        {
            // Plays a one-shot from AudioMaster's crash clips through m_crashAudio.
            CYBEVIK_AudioManager.PlayOneShot(m_crashAudio, AudioMaster.M_Inst.crashClips, 10);
        }
    }
}
