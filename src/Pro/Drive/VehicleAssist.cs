/*
 * Each physics step, this code applies assist forces and torques to a vehicle's rigidbody and then
 * runs recovery checks. The assists cover drift yaw, drive push, an off-path slowdown, downforce
 * with simulated gravity, and landing damping. The recovery checks handle toppling, spinning out,
 * leaving the track and getting stuck, and the step ends with a landing sound. Initialization
 * first waits on the Vehicle component, then caches the rigidbody and the sound source and records
 * the starting angular drag. Per-step state is shared through fields. Grounded factor and air time
 * are set first, and the previous grounded flag is stored last, so the landing sound compares this
 * step's grounding against the last step's.
 */
using CYBEVIK.App;
using CYBEVIK.Math;
using CYBEVIK.Struct.Base;
using CYBEVIK.Util.Curcy;
using Pro.Level;
using Pro.Masters;
using UnityEngine;

namespace Pro.Drive
{
    /// <summary>
    /// 车辆辅助控制器
    /// </summary>
    public class VehicleAssist : CYBEVIK_Behaviour
    {
        /// <summary>
        /// In the code shown, ToppleRecover only tells None apart from the other values, so Auto
        /// and Steer behave the same here.
        /// </summary>
        public enum RecoverMethod
        {
            None,
            Auto,
            Steer
        }

        #region Component
        private Rigidbody m_rigidbody;

        private TextMesh m_forceShow;
        #endregion

        protected Vehicle m_vehicle;
        [System.NonSerialized, Tooltip("车轮撞击声音音源")]
        protected AudioSource m_impactSnd;
        [System.NonSerialized, Tooltip("着地系数，车轮全部在空中时为1，否则为着地轮数目占全部轮数目的百分比，用于减轻下压稳定力在轮子逐个着地过程中产生的扭矩带来的不稳定影响")]
        protected float m_groundedFactor;
        [System.NonSerialized, Tooltip("上一次按键的方向")]
        public int m_steerSign;
        [System.NonSerialized, Tooltip("连续向一个方向按键的持续时间")]
        public float m_steelTime;
        [System.NonSerialized, Tooltip("被卡住的时间计数")]
        public float m_stuckedTime;
        [System.NonSerialized, Tooltip("倒退的时间计数")]
        public float m_reversedTime;
        [System.NonSerialized, Tooltip("是否已经倾倒")]
        public bool m_toppled;
        [System.NonSerialized, Tooltip("已经倾倒持续时间")]
        public float m_toppledTime;

        [Header("腾空参数")]
        [Tooltip("初始的角速度阻尼系数")]
        protected float m_initialAngularDrag;
        [Tooltip("在从地面腾空后的时间计数")]
        protected float m_angDragTick;
        [System.NonSerialized, Tooltip("之前是否已经着地")]
        protected bool m_groundedPre;
        [System.NonSerialized, Tooltip("浮空持续时间")]
        protected float m_airTime;
        /// <summary>
        /// Zero means no spin correction is running, and any positive value is the running
        /// correction timer. LostDirctionRecover uses this as its on/off state.
        /// </summary>
        private float m_lostDirTime;

        [Header("漂移参数")]
        [System.NonSerialized, Tooltip("漂移时最小的甩尾偏差角，即速度方向与车头方向之间最大偏差角度，由于最终角度平衡，实际甩尾角度一般取中间值")]
        protected float m_minDriftAngle = 10;
        [System.NonSerialized, Tooltip("漂移时最大的甩尾偏差角，即速度方向与车头方向之间最大偏差角度，由于最终角度平衡，实际甩尾角度一般取中间值")]
        protected float m_maxDriftAngle = 60;
        [System.NonSerialized, Tooltip("持续向一个方向按键漂移超越此时间，才可以获得最大偏转角度，当小于此时间时，偏转速度减半")]
        protected float m_steelContinuous = 0.5f;
        [System.NonSerialized, Tooltip("径直辅助校正系数"), Range(0, 10)]
        protected float m_straightExtent = 1;
        [System.NonSerialized, Tooltip("漂移时进入漂移平衡角的速度，此值越大，进入速度越快")]
        protected float m_driftBalanceSpeed = 3;


        [System.NonSerialized, Header("当前状态"), Tooltip("倾倒后所使用的恢复方法")]
        public RecoverMethod m_toppleRecover = RecoverMethod.Steer;
        [System.NonSerialized, Tooltip("倾倒后恢复所使用的力量系数，恢复力量=力量系数*车身质量")]
        protected float m_recoverForce = 80;
        [Tooltip("用于检测是否倾倒的的射线长度，会从左面、右面、上面三个方向进行射线检测")]
        protected float m_toppleCheckDistance = 1;
        [System.NonSerialized, Tooltip("进行倾倒检测的最大速度，超过此速度不再检测倾倒")]
        protected float m_toppleCheckMaxSpeed = 150;
        [System.NonSerialized, Tooltip("进行自旋检测的最大角速度，低于此角速度不再检测自旋")]
        protected float m_lostDirCheckMaxSpeed = 4.1887903f;
        [System.NonSerialized, Tooltip("退出自旋校正的最小角速度，低于此角速度不再校正自旋")]
        protected float m_lostDirCheckMinSpeed = 0.17453292f;

        Vector3 m_ShowForce = new Vector3();
        protected override System.Collections.IEnumerator OnInitSelf()
        {
            // Calling MoveNext once runs the base coroutine only up to its first yield.
            base.OnInitSelf().MoveNext();
            m_vehicle = GetComponent<Vehicle>();
            AddWaitingInit(m_vehicle, CYBEVIK_InitState.AllInited);
            yield return null;
        }

        protected override System.Collections.IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            m_rigidbody = GetComponent<Rigidbody>();
            m_forceShow = this.m_transform.GetComponentInChildren<TextMesh>();

            if (m_rigidbody != null)
            {
                // Built-in gravity is turned off because ApplyDownforce adds gravity along the
                // vehicle's own gravity direction every step.
                m_rigidbody.useGravity = false;
            }

            m_impactSnd = CYBEVIK_NodeUtil.MatchComponent<AudioSource>("sounds/wheels", m_vehicle.m_transform);
            AudioMaster.Inst.registerAudioSource(m_impactSnd);

            // This is captured once, so updateAngularDrag can restore it after temporarily raising
            // drag in the air.
            m_initialAngularDrag = m_rigidbody.angularDrag;
            yield return null;
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnFixedUpdate()
        {
            updateParams();

            // Order matters: updateParams must run first, because the assists below read
            // m_groundedFactor.
            updateAngularDrag();
            ApplySpinAssist();
            ApplyDrivePush();
            AppyEnvDampForce();
            ApplyDownforce();
            ApplySoftLand();

            ToppleRecover();
            // This reads m_reversedTime before StuckedRecover updates it, so it sees the previous
            // step's reverse timer.
            LostDirctionRecover();
            OutOfTrackRecover();
            StuckedRecover();

            // This runs before m_airTime is cleared and before m_groundedPre is overwritten. That
            // way, the landing step still sees the full air time and the old grounded state.
            DealImpactSound();

            if (m_vehicle.m_allWheelsAtGround)
            {
                m_airTime = 0;
            }
            m_groundedPre = m_vehicle.m_atGround;
        }

        /// <summary>
        /// 更新参数
        /// </summary>
        private void updateParams()
        {
            // Air time resets only when every wheel touches, after the impact sound has read it.
            // With partial contact it keeps counting.
            m_airTime = m_vehicle.m_allWheelsAtGround ? m_airTime : m_airTime + CYBEVIK_App.fixedDeltaTime;

            // The factor is 1 when airborne, and otherwise the grounded share of the wheels. For
            // example, 3 of 4 wheels grounded gives 0.75. The wheel count is a float so the
            // division is not truncated.
            m_groundedFactor = 1;
            if (m_vehicle.m_atGround)
            {
                float wheels = m_vehicle.m_wheels.Length;
                m_groundedFactor = m_vehicle.m_groundedWheels / wheels;
            }
        }

        /// <summary>
        /// 更新角速度辅助系数
        /// </summary>
        private void updateAngularDrag()
        {
            if (m_vehicle.m_atGround)
            {
                m_rigidbody.angularDrag = m_initialAngularDrag;
                // Touching ground re-arms a 20-unit window. It shrinks by Time.timeScale each
                // fixed step, so at normal time scale it lasts 20 steps after takeoff.
                m_angDragTick = 20;
            }
            else
            {
                m_angDragTick = Mathf.Max(0, m_angDragTick - Time.timeScale);
                // Heavy drag of 10 is used only early in the airtime and while the body is still
                // fairly upright (upDot above 0.5). This damps tumbling right after leaving the
                // ground. A tilted or long-airborne car gets its original drag back.
                if (m_angDragTick > 0 && m_vehicle.m_upDot > 0.5f)
                {
                    m_rigidbody.angularDrag = 10;
                }
                else
                {
                    m_rigidbody.angularDrag = m_initialAngularDrag;
                }
            }
        }

        /// <summary>
        /// 漂移
        /// </summary>
        private void ApplySpinAssist()
        {
            // Drift torque is applied only with at least one wheel grounded and outside free
            // motion.
            if (!m_vehicle.m_atGround || m_vehicle.m_freeMotion)
            {
                return;
            }


            int inputSign = 0;
            float inputPower = 0;
            if (m_vehicle.m_steerInput != 0)
            {
                inputSign = m_vehicle.m_steerInput.Sign();
                inputPower = Mathf.Abs(m_vehicle.m_steerInput);
            }

            // This tracks how long the steer direction has stayed the same. Any sign change,
            // including releasing the input to 0, restarts the count.
            if (m_steerSign == inputSign)
            {
                m_steelTime += CYBEVIK_App.fixedDeltaTime;
                m_steelTime = Mathf.Clamp(m_steelTime, 0, m_steelContinuous);
            }
            else
            {
                m_steelTime = 0;
                m_steerSign = inputSign;
            }


            // The target slip angle grows with steer strength. For example, full input gives 60
            // and half input gives 35.
            float driftAngle = Mathf.Lerp(m_minDriftAngle, m_maxDriftAngle, inputPower);

            Vector3 localVel = m_vehicle.m_localVelocity;

            float spinCampTorque = 0;
            // The balance direction is placed on the side opposite the steer sign. Full right
            // steer (+1) gives -60°, so B is about (-0.866, 0, 0.5), while A is the horizontal
            // direction of local velocity.
            float driftBalanceAngle = -inputSign * driftAngle;
            var A = new Vector3(localVel.x, 0, localVel.z).normalized;
            var B = new Vector3(Mathf.Sin(driftBalanceAngle * Mathf.Deg2Rad), 0, Mathf.Cos(driftBalanceAngle * Mathf.Deg2Rad)).normalized;

            var dirDif = A - B;
            // This is the chord length between the two unit vectors, from 0 to 2, not an angle.
            float angleDif = dirDif.magnitude;

            // With no steering, inputSign is 0, so only the yaw damping below acts. Worked
            // example: full right steer while moving straight ahead makes dirDif (0.866, 0, 0.5),
            // with magnitude 1. That gives a driftAmount of 1 × 3 × 1 × 1 = 3.
            float driftAmount = angleDif * m_driftBalanceSpeed * inputSign * (dirDif.z).Sign();

            // This opposes the current yaw rate, weighted by how closely the velocity matches the
            // balance direction. In the example above, the dot is 0.5, so fixAmount equals the yaw
            // rate.
            float fixAmount = m_vehicle.m_localAngularVel.y * Mathf.Clamp01(Vector3.Dot(A, B)) * 2;


            spinCampTorque = driftAmount - fixAmount;

            // Fewer grounded wheels weaken the torque, so it does not twist the car while wheels
            // land one by one.
            spinCampTorque *= m_groundedFactor;

            showSideForce(spinCampTorque);

            // Acceleration mode ignores mass, so the value is a direct yaw acceleration.
            m_rigidbody.AddRelativeTorque(new Vector3(0, spinCampTorque, 0), ForceMode.Acceleration);
        }



        /// <summary>
        /// 径向校正
        /// </summary>
        private void ApplyStraightenAssist()
        {
            if (m_vehicle.m_freeMotion)
            {
                return;
            }

            if (m_vehicle.m_steerInput != 0)
            {
                return;
            }

            // This skips near-stationary cars, with squared speed 5 or less, meaning speed under
            // about 2.24.
            if (m_vehicle.m_sqrVelMagnitude <= 5)
            {
                return;
            }

            if (m_vehicle.m_motor.getDriveState() != Motor.DriveState.Driving)
            {
                return;
            }

            // The right axis is almost perpendicular to the path direction when the car points
            // along the path, so this dot is small then.
            float dirDif = Vector3.Dot(m_vehicle.m_rightDir, m_vehicle.m_PathForwardDir);

            // Only small heading errors are straightened. Larger deviations are left to the
            // driver.
            if (Mathf.Abs(dirDif) >= 0.1f)
            {
                return;
            }

            // Worked example: a dot of 0.05 while moving forward with extent 1 gives a yaw
            // acceleration of 1. Moving backward flips the sign.
            float countforceSize = dirDif * 20 * m_vehicle.m_localVelocity.z.Sign() * m_straightExtent;
            m_rigidbody.AddRelativeTorque(new Vector3(0, countforceSize, 0), ForceMode.Acceleration);
        }


        /// <summary>
        /// 下压稳定力
        /// </summary>
        private void ApplyDownforce()
        {
            //加载当前赛道段的配置数据
            CYBEVIK_PathConfigData data = LevelMaster.M_Inst.CurvyPath.getPathConfig(m_vehicle.m_atSegID);

            // The extra downward and forward pushes come from the current track segment's config,
            // and they act only when grounded and not in free motion.
            if (m_vehicle.m_atGround && !m_vehicle.m_freeMotion)
            {
                if (data.m_extForce_down > 0)
                {
                    Vector3 ext = CYBEVIK_TransformUtil.Vector3_down;

                    float disForce = data.m_extForce_down;
                    ext.y *= disForce;

                    m_rigidbody.AddRelativeForce(ext, ForceMode.Acceleration);
                }

                if (data.m_extForce_forward > 0)
                {
                    Vector3 ext = CYBEVIK_TransformUtil.Vector3_forward;

                    float disForce = data.m_extForce_forward;
                    ext.z *= disForce;

                    m_rigidbody.AddRelativeForce(ext, ForceMode.Acceleration);
                }

            }

            //模拟重力
            float size = data.m_gravitySize;
            // Gravity is added every step, grounded or not. It acts in world space along the
            // vehicle's gravity direction, with a magnitude set per track segment.
            Vector3 gravityDir = m_vehicle.m_gravityDown;


            // This scales each component, which is the same as multiplying the vector by size.
            gravityDir.x *= size;
            gravityDir.y *= size;
            gravityDir.z *= size;

            m_rigidbody.AddForce(gravityDir, ForceMode.Acceleration);
        }

        /// <summary>
        ///缓冲力，在下落过程中模拟车轮缓冲
        /// </summary>
        public void ApplySoftLand()
        {
            if (m_vehicle.m_atGround)
            {
                return;
            }

            float maxHeight = PhysicsMaster.M_Inst.m_landDampHeightMax;
            float minHeight = PhysicsMaster.M_Inst.m_landDampHeightMin;
            // Damping acts only while airborne and within the configured height band above ground.
            if (m_vehicle.m_height > maxHeight || m_vehicle.m_height < minHeight)
            {
                return;
            }

            // This is positive when moving along the gravity direction, meaning falling.
            float downVel = Vector3.Dot(m_vehicle.m_velocity, m_vehicle.m_gravityDown);

            if (downVel < PhysicsMaster.M_Inst.m_landVelocity_Min)
            {
                return;
            }
            float absVel = Mathf.Abs(downVel);
            // The velocity factor goes from 0 at the minimum landing speed to 1 at the maximum.
            float downVelControl = Mathf.InverseLerp(PhysicsMaster.M_Inst.m_landVelocity_Min, PhysicsMaster.M_Inst.m_landVelocity_Max, absVel);
            float downHeightControl = Mathf.InverseLerp(minHeight, maxHeight, m_vehicle.m_height);

            // The height factor is remapped so the lower half of the band gives full strength, and
            // the upper half fades to 0. For example, an InverseLerp of 0.75 gives 2 − 1.5 = 0.5.
            downHeightControl = Mathf.Clamp01(2 - 2 * downHeightControl);
            float dampSize = downVelControl * downHeightControl * PhysicsMaster.M_Inst.m_landDampForce;
            if (dampSize > 0)
            {
                // The force points along gravityUp, against the fall.
                Vector3 dampVel = m_vehicle.m_gravityUp * dampSize;
                m_rigidbody.AddForce(dampVel, ForceMode.Acceleration);
            }

        }

        public void showSideForce(float force)
        {
            if (m_forceShow != null)
            {
                // The cast truncates toward zero, so -2.7 is shown as -2.
                m_forceShow.text = string.Empty + (int)force;
            }
        }

        /// <summary>
        /// 推进力
        /// </summary>
        private void ApplyDrivePush()
        {
            Vector3 localVel = m_vehicle.m_localVelocity;
            float sideForceSize = 0;

            if (m_vehicle.m_atGround)
            {
                // velZ holds the local x (sideways) velocity.
                float velZ = localVel.x;

                float maxVelZ = 0.1f;

                // This is the sideways speed divided by 0.01. For example, a sideways speed of
                // 0.05 gives a ratio of 5.
                float ratioVelZR = Mathf.Abs(velZ) / (maxVelZ * maxVelZ);
                float powerFactor = 1;


                if (m_vehicle.m_envEffectTrigger.isEffectOn(EnvEffectType.SandDust))
                {
                    // On sand, both drift thresholds are scaled, which changes when sliding
                    // begins.
                    powerFactor = PhysicsMaster.M_Inst.m_staleFactor_Sand;

                }


                float ratioVelZRC, driftForceRegionMax, driftForceRegionMin;

                driftForceRegionMax = m_vehicle.m_motor.m_driftForceRegion.m_max * powerFactor;
                driftForceRegionMin = m_vehicle.m_motor.m_driftForceRegion.m_min * powerFactor;

                // Below the region maximum the car counts as gripping. The ratio itself becomes a
                // side force that opposes the slide.
                if (ratioVelZR < driftForceRegionMax)
                {
                    sideForceSize = 0;
                    ratioVelZRC = ratioVelZR;

                    if (m_vehicle.m_steerInput == 0 && m_vehicle.m_atGround && m_vehicle.m_height < 5 &&
                        m_vehicle.m_velSize > 0 && !m_vehicle.m_freeMotion)
                    {
                        // With no steering and a sideways speed above 0.1, 40% of the velocity
                        // component perpendicular to the forward axis is removed directly, and the
                        // side force is zeroed. Otherwise the heading is straightened instead.
                        if (Mathf.Abs(velZ) > 0.1f)
                        {
                            ratioVelZRC = 0;


                            //应用单边阻力

                            Vector3 nowVel = m_vehicle.m_velocity;

                            Vector3 forwardDir = m_vehicle.m_forwardDir;
                            float forwardVel = Vector3.Dot(nowVel, forwardDir);

                            Vector3 forwardVector = forwardDir * (forwardVel);//正向速度
                            Vector3 backVelA = nowVel - forwardVector;//横向速度

                            m_vehicle.m_rigidBody.velocity = nowVel - backVelA * 0.4f;
                        }
                        else
                        {
                            ApplyStraightenAssist();
                        }
                    }


                }
                else
                {
                    // Above the maximum the car slides. For example, with a max of 10 and a ratio
                    // of 15, the slip is 0.5, and the side force is the midpoint of the min..max
                    // region. Slip is capped at 0.8.
                    sideForceSize = Mathf.Clamp(ratioVelZR / driftForceRegionMax - 1f, 0, 0.8f);
                    ratioVelZRC = Mathf.Lerp(driftForceRegionMin, driftForceRegionMax, sideForceSize);
                }

                // The side force always points against the sideways velocity.
                float forceDir = -(localVel.x).Sign();

                ratioVelZRC *= forceDir;

                float motorForceDampRate = 1;
                // Drive force is cut once the gear RPM rate reaches 1.
                if (m_vehicle.m_transmission.m_gearRPMRate >= 1)
                {
                    motorForceDampRate = 0;
                }
                Vector3 relativeForce = new Vector3()
                {
                    z = motorForceDampRate * m_vehicle.m_motor.m_forwardForce * m_vehicle.m_accelInput,
                    y = 0,//放弃上方助力，改为由稳定力接管
                    x = ratioVelZRC
                };

                m_rigidbody.AddRelativeForce(relativeForce, ForceMode.Acceleration);
            }

            //应用滑动特效
            m_vehicle.m_sideScape = sideForceSize;
            m_vehicle.m_sideSlipping = sideForceSize > 0;
        }


        /// <summary>
        /// 环境减速力
        /// </summary>
        private void AppyEnvDampForce()
        {
            Pro.Level.LevelConfig lvCfg = m_vehicle.m_lvCfg;

            float minPct = lvCfg.m_EvnDecVelPct;
            float minDis = lvCfg.m_EvnDecVelFar;

            // The slowdown applies only when the level sets a positive percentage and a
            // non-negative distance, and the car is at least that far from the path center,
            // grounded and lower than 6.
            if (minPct > 0 && minDis >= 0 &&
                m_vehicle.m_farFromPathCenter >= minDis && m_vehicle.m_atGround && m_vehicle.m_height < 6)
            {
                float avalicePct = m_vehicle.getDecForcePercent(minPct);
                // Only a positive percentage from the vehicle produces the backward local force.
                if (avalicePct > 0)
                {
                    float forceSize = lvCfg.m_EvnDecVelForce * avalicePct;
                    Vector3 v = forceSize * CYBEVIK_TransformUtil.Vector3_back;
                    m_rigidbody.AddRelativeForce(v, ForceMode.Acceleration);
                }

                // On sand levels, the sideways dust effect is switched on and off in step with the
                // slowdown condition.
                if (lvCfg.m_envEffectType == EnvEffectType.SandDust)
                {
                    m_vehicle.m_envEffectTrigger.toogle(EnvEffectTriggerType.SandDust_SideWay, true);
                }
            }
            else
            {
                if (lvCfg.m_envEffectType == EnvEffectType.SandDust)
                {
                    m_vehicle.m_envEffectTrigger.toogle(EnvEffectTriggerType.SandDust_SideWay, false);
                }
            }
        }

        /// <summary>
        /// 自旋方向校正
        /// </summary>
        private void LostDirctionRecover()
        {
            float upAngluarVelSize = m_vehicle.m_localAngularVel.y;
            float angularVelSize = Mathf.Abs(upAngluarVelSize);

            // Free motion or having no grounded wheel cancels any correction in progress.
            if (m_vehicle.m_freeMotion || m_vehicle.m_groundedWheels == 0)
            {
                m_lostDirTime = 0;
                return;
            }

            //尚未进入校正时，只有角速度超过上限且正在倒退才开始计时
            if (m_lostDirTime == 0 && !(angularVelSize > m_lostDirCheckMaxSpeed && m_reversedTime > 0))
            {
                return;
            }

            // Once started, the timer keeps running regardless of spin until the exit condition
            // below clears it.
            m_lostDirTime += CYBEVIK_App.fixedDeltaTime;

            // Torque is applied only after the spin has lasted longer than the configured time.
            if (m_lostDirTime < PhysicsMaster.M_Inst.m_maxLostDirTime)
            {
                return;
            }

            Vector3 wantDir = m_vehicle.m_PathForwardDir;

            //得到带符号的方向偏差，正负不一样即产生转动，0则是正向，1则是反向
            float dis = Vector3.Dot(m_vehicle.m_forwardDir, wantDir);

            //用中间值法则，先将dis从[0,1]映射到[1,0]，最大值表示与最终目标最近的方向
            if (dis > 0)
            {
                // Worked example: a dot of 0.8 gives 0.2. Being perpendicular or facing backward
                // gives the full value of 1.
                dis = 1 - dis;
            }
            else
            {
                dis = 1;
            }

            //根据方向偏差差值，直线插补得到最大负座位方向偏差的值，最大差值，最大角度
            float finalSpinForceD = Mathf.Abs(dis) * PhysicsMaster.M_Inst.m_lostDirRecoverPositive;

            //根据角速度现有值，插补得到最高角速度，以角速度绝对值与最大角速度的比从静止开始减速
            float p = Mathf.Clamp01(upAngluarVelSize / 20);
            float finalSpinForceN = -p * PhysicsMaster.M_Inst.m_lostDirRecoverNagative;
            //把两者的力以向量方式叠加得到最后的应用力矩
            float finalForce = finalSpinForceD + finalSpinForceN;

            //根据最终的目标方向左右偏差决定力的方向，
            float dis2 = Vector3.Dot(m_vehicle.m_rightDir, wantDir);
            // Mathf.Sign returns 1 for 0, so an exactly aligned or exactly reversed heading pushes
            // in the positive direction.
            var addForce = new Vector3(0, Mathf.Sign(dis2) * finalForce, 0);

            m_rigidbody.AddRelativeTorque(addForce, ForceMode.Acceleration);

            //最后结束校正，当角速度足够小，且方向正确时
            float dot = Vector3.Dot(m_vehicle.m_forwardDir, wantDir);
            // The correction ends only when the spin is slow enough and the car faces within about
            // 18° of the path.
            if (angularVelSize < m_lostDirCheckMinSpeed && dot > 0.95f)
            {
                m_lostDirTime = 0;
            }
        }

        /// <summary>
        /// 倒地自动恢复
        /// </summary>
        private void ToppleRecover()
        {
            if (m_toppleRecover == RecoverMethod.None)
            {
                return;
            }

            Vehicle vehicle = m_vehicle;

            bool willToppled = false;

            //计算是否已经無法正常著地，如果車輪無法着地并且車身已經明显傾倒并且开始进入几何体碰撞，则強制復位
            if ((!m_vehicle.m_freeMotion) && (!m_vehicle.m_atGround) &&
                (vehicle.m_upDot < 0.8f && vehicle.m_inBodyCrashing))
            {
                willToppled = true;
            }

            if (!m_toppled)
            {
                // The first detection only latches the state. Time then accumulates while latched.
                m_toppled = willToppled;
            }
            else
            {
                m_toppledTime += CYBEVIK_App.fixedDeltaTime;
                if (m_toppledTime > PhysicsMaster.M_Inst.m_maxToppledTime)
                {
                    // When the time limit passes, the car is reset only if it is still toppled at
                    // that moment. The latch and timer are cleared either way.
                    if(willToppled)
                    m_vehicle.ResetPosition();

                    m_toppledTime = 0;
                    m_toppled = false;
                }
            }
        }

        /// <summary>
        /// 无法摆脱卡住状态
        /// </summary>
        private void StuckedRecover()
        {
            // Free motion or a non-working vehicle clears both timers.
            if (m_vehicle.m_freeMotion || (!m_vehicle.isWorking))
            {
                m_reversedTime = 0;
                m_stuckedTime = 0;
                return;
            }

            bool isStucked = false;

            // Reverse time counts only while grounded and with the external tick at 0. Moving or
            // facing backward relative to the track both count.
            if (m_vehicle.m_atGround && m_vehicle.m_externalSpaceTick == 0)
            {
                if (m_vehicle.m_moveDirByTrack < 0 || m_vehicle.m_faceDirByTrack < 0)
                {
                    m_reversedTime += CYBEVIK_App.fixedDeltaTime;
                    if (m_reversedTime > PhysicsMaster.M_Inst.m_maxReverseTime)
                    {
                        isStucked = true;
                    }
                }
                else
                {
                    m_reversedTime = 0;
                }
            }
            else
            {
                m_reversedTime = 0;
            }
            //不能移动
            if (m_vehicle.m_velSize < PhysicsMaster.M_Inst.m_stuckedVelocity && m_vehicle.m_ignorePhysicsTick == 0)
            {
                m_stuckedTime += CYBEVIK_App.fixedDeltaTime;
                if (m_stuckedTime > PhysicsMaster.M_Inst.m_maxStuckTime) isStucked = true;
            }
            else
            {
                m_stuckedTime = 0;
            }

            // Either timer passing its limit resets the position and clears both timers.
            if (isStucked)
            {
                m_vehicle.ResetPosition();
                m_reversedTime = 0;
                m_stuckedTime = 0;
            }
        }
        protected void OutOfTrackRecover()
        {
            // This resets every step for as long as the flag stays set.
            if (m_vehicle != null && m_vehicle.m_outOfTrack)
            {
                m_vehicle.ResetPosition();
            }
        }

        protected void DealImpactSound()
        {
            if (m_vehicle.m_ignorePhysicsTick != 0)
            {
                return;
            }

            AudioClip[] clipArray = AudioMaster.M_Inst.tireHitClips;
            // A sound plays only on the first grounded step after a step spent off the ground.
            if (!m_groundedPre && m_vehicle.m_atGround && m_impactSnd != null)
            {
                //播放碰撞主地音源
                AudioClip clip = null;

                if (clipArray != null && clipArray.Length > 0)
                {
                    clip = clipArray[Random.Range(0, clipArray.Length)];
                    // Worked example: 0.5 s in the air gives volume 0.25, while 1 s or more gives
                    // full volume.
                    float volume = Mathf.Clamp01(m_airTime * m_airTime);
                    m_impactSnd.PlayOneShot(clip, volume);
                    // Pitch rises from 0.8 with air time, reaching the cap of 1 at 1 s. For
                    // example, 0.5 s gives 0.9.
                    m_impactSnd.pitch = Mathf.Clamp(m_airTime * 0.2f + 0.8f, 0.8f, 1f);

                }


            }
        }
    }
}
