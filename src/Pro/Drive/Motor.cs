/*
 * Runs a vehicle's drive state machine and speed limits: normal driving, drifting, nitro burst,
 * timed super rush and a timed ballistic state. Setup happens in two coroutine phases: OnInitSelf
 * finds the parent Vehicle, then OnInitContacts finds the gearbox, sets up sound sources, the tail
 * flame and the nitro bar, and for a non-AI car loads VehicleData and subscribes to track segment
 * changes. OnFixedUpdate first adjusts nitro progress, then steps the current state, adding boost
 * forces or braking above the speed cap. m_driveState is assigned only in setDriveState, which
 * carries every transition side effect. Max speed is reset per segment type through setMaxSpeed,
 * which also passes a rotor RPM to the gearbox.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIK.Struct.Base;
using CYBEVIK.Util;
using CYBEVIK.Util.Curcy;
using PathTrend = CYBEVIK.Util.PathTrend;
using CYBEVIK.Math;
using CYBEVIK.Struct;
using CYBEVIK.Audio;
using CYBEVIK.App;
using Pro.Datas;
using Pro.Masters;
using Pro.Effects;
using Pro.UI;
using CYBEVIK.Util.Debuger;
namespace Pro.Drive
{
    /// <summary>
    /// 电机
    /// 速度，牵制力，加速状态
    /// </summary>
    public class Motor : CYBEVIK_Behaviour
    {
        //--静态性能--
        /// <summary>
        /// 赛车最大速度，单位:千米/小时
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("赛车最大速度，单位:千米/小时")]
        [Header("赛车性能设置")]
        public float m_MaxSpeed_KPH = 260;

        /// <summary>
        /// 赛车最大速度附加值，单位:千米/小时
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("赛车最大速度附加值，单位:千米/小时")]
        public float m_MaxSpeed_KPH_Plus;
        
        /// <summary>
        /// 赛车最大速度，单位:米/秒
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("赛车最大速度，单位:米/秒")]
        public float m_MaxSpeed;          
        
        /// <summary>
        /// 径向推进力量
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("径向推进力量")]
        [Range(0, 20)] 
        public float m_forwardForce = 10;   
        
        /// <summary>
        /// 转向与漂移能力，漂移时，系统将自动把侧向速度调整到开始打滑速度和最大侧向速度
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("转向与漂移能力，漂移时，系统将自动把侧向速度调整到开始打滑速度和最大侧向速度")]
        [Range(0f,1f)]
        public float m_TurnPower = 0.5f;      
        
        /// <summary>
        /// 漂移稳定拉力区间[20,40]
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("漂移稳定拉力区间[20,40]")]
        public CYBEVIK_Region m_driftForceRegion;     
        
        /// <summary>
        /// 赛车重量
        /// </summary> 
        [System.NonSerializedAttribute()]
        [TooltipAttribute("赛车重量")]
        public float m_weight = 10;             
        
        //--悬挂性能--
        
        /// <summary>
        /// 赛车驱动轮半径
        /// </summary>
        [Header("车轮与悬挂设置")]
        [SerializeField]
        [TooltipAttribute("赛车驱动轮半径")]
        public float m_wheelRadius = 0.35f;
        
        /// <summary>
        /// 赛车驱动轮周长
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("赛车驱动轮周长")]
        public float m_circumstance; 
        
        /// <summary>
        /// 引擎转子额定最大转速(转/分)，正值
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("引擎转子额定最大转速(转/分)，正值")]
        public float m_rotorFullRpm; 
        
        /// <summary>
        /// 悬挂的弹性缓冲距离，是从悬挂位置开始，向下与地面保留的弹性距离，当与地面的接触距离小于此范围时，
        /// 将会产生相应的悬挂压力
        /// </summary>
        [SerializeField]
        [TooltipAttribute("悬挂的弹性缓冲距离，是从悬挂位置开始，向下与地面保留的弹性距离，当与地面的接触距离小于此范围时，")]
        public float m_suspensionDistance = 0.2f;   
        
        /// <summary>
        /// 发动机声音音源
        /// </summary>
        [TooltipAttribute("发动机声音音源")]
        [Header("发动机声音设置")]
        protected AudioSource m_engineSound;
        
        /// <summary>
        /// 当前的发动机音频八度插值因子
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("当前的发动机音频八度插值因子")]
        [Range(0,1)]
        public float m_sndPitchLerp = 0;      
        
        /// <summary>
        /// 空气阻力因子，由空气阻力引起的发动机音频八度变化
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("空气阻力因子，由空气阻力引起的发动机音频八度变化")]
        protected float m_airPitchFactor = 0; 
        
        /// <summary>
        /// 超级喷射释放循环声音音源
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("超级喷射释放循环声音音源")]
        protected AudioSource m_rushLoopSnd;  
        
        /// <summary>
        /// 超级喷射释放起始声音音源
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("超级喷射释放起始声音音源")]
        protected AudioSource m_rushStartSnd;  
        
        //---------------------------------
        //粒子控制器
        /// <summary>
        /// 尾焰控制器
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("尾焰控制器")]
        private TailFlameControler m_tfc;
        
        //----------超级喷射---------------
        /// <summary>
        /// 氮气条控制
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("氮气条控制")]
        public NitroBar m_nitroBar;
        
        /// <summary>
        /// 超级喷射加速时，持续添加的最大额外驱动力
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("超级喷射加速时，持续添加的最大额外驱动力")]
        [Header("氮气助推器")]
        public float m_superRushForce = 60;

        /// <summary>
        /// 超级喷射加速时，瞬间添加的最大额外驱动力
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("超级喷射加速时，瞬间添加的最大额外驱动力")]
        public float m_superRushForceInst = 1000;

        /// <summary>
        /// 超级喷射加速时，能到达的最大速度附加百分比
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("超级喷射加速时，能到达的最大速度附加百分比")]
        [Range(0,1)]
        public float m_superRushVE = 0.2f;

        /// <summary>
        /// 当前超级喷射持续时长
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("当前超级喷射持续时长")]
        public float m_superRushTime = 0;

        /// <summary>
        /// 当前暴走形态持续时长
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("当前暴走形态持续时长")]
        public float m_ballasticTime = 0;

        //------驾驶状态------
        /// <summary>
        /// 当前驾驶状态
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("当前驾驶状态")]
        protected DriveState m_driveState;

        /// <summary>
        /// 驾驶状态枚举
        /// </summary>
        public enum DriveState
        {
            /// <summary>
            /// 正常驱动状态
            /// </summary>
            Driving = 0,
            /// <summary>
            /// 漂移状态
            /// </summary>
            Drifting = 1,
            /// <summary>
            /// 喷射状态
            /// </summary>
            Bursting = 2,
            /// <summary>
            /// 超级喷射状态
            /// </summary>
            Rushing = 3,
            /// <summary>
            /// 倾跌状态
            /// </summary>
            Ballastic = 4,
        }
        
        /// <summary>
        /// 当前状态时间
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("当前状态时间")]
        protected float m_stateTime = 0;     
        
        /// <summary>
        /// 当前路段类型
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("当前路段类型")]
        protected PathTrend m_currentTreadType = PathTrend.Flat;
        
        ///-----物理-----------
        
        /// <summary>
        /// 车辆对象
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("车辆对象")]
        protected Vehicle m_vehicle;
        
        /// <summary>
        /// 当前的变速器
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("当前的变速器")]
        protected GearboxTransmission m_transmission;
        
        /// <summary>
        /// 当前赛车数据
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("当前赛车数据")]
        public VehicleData m_playerData;

        protected override System.Collections.IEnumerator OnInitSelf()
        {
            // Steps the base coroutine only up to its first yield, so base setup before that point
            // runs here synchronously.
            base.OnInitSelf().MoveNext();

            //获取车辆对象
            m_vehicle = GetComponentInParent<Vehicle>();

            // Registers the parent Vehicle with AllInited through AddWaitingInit; OnInitContacts
            // below reads m_vehicle members such as m_transform and m_isAI.
            AddWaitingInit(m_vehicle, CYBEVIK_InitState.AllInited);

            yield return null;
        }

        protected override System.Collections.IEnumerator OnInitContacts()
        {
            // Order matters below: m_transmission must be found before InitPhysicsParams, because
            // setMaxSpeed passes the rotor RPM only to a non-null transmission.
            base.OnInitContacts().MoveNext();

            //获取变速器
            m_transmission = transform.parent.GetComponentInChildren<GearboxTransmission>();

            //初始化物理参数
            InitPhysicsParams();

            //==初始化声音====
            m_engineSound = CYBEVIK_NodeUtil.MatchComponent<AudioSource>("sounds/engine",m_vehicle.m_transform);
            AudioMaster.Inst.registerAudioSource(m_engineSound);
            if (m_engineSound != null)
            {
                // Starts at 0.5, the bottom of the pitch range OnUpdate lerps through, so the
                // engine begins at idle pitch.
                m_engineSound.pitch = 0.5f;
            }

            //超级喷射信号
            m_rushLoopSnd = CYBEVIK_NodeUtil.MatchComponent<AudioSource>("sounds/boost", m_vehicle.m_transform);
            AudioMaster.Inst.registerAudioSource(m_rushLoopSnd);
            if (m_rushLoopSnd != null)
            {
                // The start sound is a clone of the boost loop source and keeps its settings. It
                // sits under the loop source at zero offset and is made non-looping so the
                // one-shot boostStart and boostEnd clips play once. m_rushStartSnd exists only
                // when m_rushLoopSnd does.
                GameObject newBoost = (GameObject.Instantiate(m_rushLoopSnd.gameObject));
                newBoost.name = "start";
                m_rushStartSnd = newBoost.GetComponent<AudioSource>();
                AudioMaster.Inst.registerAudioSource(m_rushStartSnd);
                m_rushStartSnd.transform.parent = m_rushLoopSnd.transform;
                m_rushStartSnd.transform.localPosition = Vector3.zero;
                m_rushStartSnd.transform.localRotation = Quaternion.identity;
                m_rushStartSnd.loop = false;
            }

            // May be null; every use of m_tfc below is null-checked.
            m_tfc = m_vehicle.
                GetComponentInChildren<TailFlameControler>();

            // The NitroBar component is added at runtime, and only when the vehicle has a
            // "nitro_bar" child.
            Transform nitro_barNode = m_vehicle.m_transform.FindChild("nitro_bar");
            if (nitro_barNode != null)
            {
                m_nitroBar = nitro_barNode.gameObject.AddComponent<NitroBar>();
            }
            // Only the player car gets VehicleData; for AI cars m_playerData stays null, so
            // OnUpdate skips battery work, changeMaxSpeed skips segment speeds and isBatteryEmpty
            // returns false.
            if (!m_vehicle.m_isAI)
            {
                initPlayerData();
            }
            //----------添加自己的事件-----------
            if (!m_vehicle.m_isAI)
            {
                // Per-segment speed caps and camera roll apply only to the player car, because
                // only it subscribes here.
                m_vehicle.AddEvent_OnSegmentChanged(OnSegmentChanged);
            }
            yield return null;
        }
        
        protected override void OnUpdate()
        {
            //-------声音-------------
            if (m_engineSound != null && m_engineSound.enabled
                && AudioMaster.M_Inst.ToogleAudio)
            {
                // Maps m_sndPitchLerp from 0..1 onto a pitch of 0.5..1.5; for example, 0.5 gives a
                // target of 1.0.
                float pt = Mathf.Lerp(0.5f, 1.5f, m_sndPitchLerp);

                // Smooths toward the target with t = 20·deltaTime, about a third of the gap per
                // frame at 60 fps. Mathf.Lerp clamps t, so at deltaTime ≥ 0.05 the pitch jumps
                // straight to the target.
                float pitch = Mathf.Lerp(m_engineSound.pitch, pt, 20 * CYBEVIK_App.deltaTime);
                m_engineSound.pitch = pitch;
                // Volume target runs from 0.3 at m_sndPitchLerp 0 to 1.0 at 1, with the same
                // smoothing.
                m_engineSound.volume = Mathf.Lerp(m_engineSound.volume, 0.3f + m_sndPitchLerp * 0.7f, 20 * CYBEVIK_App.deltaTime);
            }
                
            if (m_playerData != null)
            {
                m_playerData.OnUpdate();
                // Pushes the battery value to the playing UI every frame.
                UIPages.M_Inst.m_playingUI.showBattery(m_playerData.m_BatteryPerformance);

                // The isShown check keeps the empty-battery page from reopening each frame while
                // the battery stays empty during a race.
                if (isBatteryEmpty() && RacingMasters.InRacing && (!UIPages.Inst.m_BatteryEmpty.isShown()))
                {
                    UIPages.Inst.m_BatteryEmpty.Open();
                }
            }
			
        }

        protected override void OnFixedUpdate()
        {
            // Before the race starts, nothing happens: no nitro gain or drain, no state change, no
            // forces.
            if (!RacingMasters.RacingStarted())
                return;

            // Runs every tick before the state switch, so nitro progress changes even on a tick
            // where the state changes.
            driftGenerateNitro();//漂移产生氮气
            switch (m_driveState)
            {
                // Driving switches to Drifting as soon as the vehicle side-slips. Otherwise it
                // scales the tail flame and brakes any speed above the cap.
                case DriveState.Driving:
                    //判断是否漂移
                    if (m_vehicle.m_sideSlipping)
                        setDriveState(DriveState.Drifting);
                    else
                    {
                        //调整尾焰
                        if (m_tfc != null)
                        {
                            float vMax = m_vehicle.m_motor.m_MaxSpeed;
                            if (vMax > 0)
                            {
                                // Flame lifetime is 0.8 at rest and reaches 1.0 at max speed; at
                                // half of vMax it is 0.9, and above the cap it exceeds 1.0. The
                                // vMax > 0 check avoids dividing by zero.
                                float total = 0.8f + 0.2f * m_vehicle.m_velSize / vMax;
                                m_tfc.changeStartLifeTime(total);
                            }
                        }

                        //驱动状态下判断是否绝对速度大于赛车速度
                        applyDampForce(m_dampForce);
                    }
                        
                    break;
                case DriveState.Drifting:
                    // When the drift check has changed state, damping is skipped for this tick.
                    if(checkBurstWhenDrifting())
                        break;

                    applyDampForce(m_dampForce);
                    break;
                // Burst uses up nitro fuel each tick while the car moves forward. When the bar
                // empties, exitStateAndCheckBurst may start another burst at once from generated
                // nitro. Moving backward or stopping discards all nitro and drops to Driving.
                case Motor.DriveState.Bursting:
                    if(m_vehicle.isPositiveAdancing())
                    {
                        m_nitroBar.consumeFuel();
                        if (m_nitroBar.isEmpty())
                        {
                            exitStateAndCheckBurst();
                        }
                        else
                        {
                            applyExtendDriveForce(m_nitroBar.getForce(),m_nitroBar.m_nitroBurstVE);
                        }
                    }else
                    {
                        m_nitroBar.clearAllNitro();
                        setDriveState(DriveState.Driving);
                    }
                    break;
                case Motor.DriveState.Rushing:
                    // The rush timer counts down in fixed steps. Setting it to 0 on expiry lets a
                    // later startRush add onto zero rather than a negative remainder.
                    m_superRushTime -= CYBEVIK_App.fixedDeltaTime;
                    if (m_superRushTime < 0)
                    {
                        m_superRushTime = 0;
                        exitStateAndCheckBurst();
                    }
                    else
                    {
                        // The constant rush force is scaled down by speed in
                        // applyExtendDriveForce, so it fades as speed nears the raised cap.
                        applyExtendDriveForce(m_superRushForce,m_superRushVE);
                    }
                    break;
                case Motor.DriveState.Ballastic:
                    // Ballistic adds no forces and only counts down; leaving it through
                    // setDriveState restores vehicle physics.
                    m_ballasticTime -= CYBEVIK_App.fixedDeltaTime;

                    if (m_ballasticTime < 0)
                    {
                        m_ballasticTime = 0;
                        exitStateAndCheckBurst();
                    }
                    break;
            }
        }
        
        /// <summary>
        /// 退出特殊状态，并检测是否进入暴走状态
        /// </summary>
        private void exitStateAndCheckBurst()
        {
            // Leaving a boost state chains straight into Burst only when enough nitro has been
            // generated and the car is moving forward. Generated nitro is saved with
            // saveGenedNitro before the switch; otherwise the car returns to Driving.
            bool isAdvancing = m_vehicle.isPositiveAdancing();
            if(m_nitroBar.gendEnough() && isAdvancing)
            {
                m_nitroBar.saveGenedNitro();
                setDriveState(DriveState.Bursting);
            }else
                setDriveState(DriveState.Driving);
        }
        
        /// <summary>
        /// 在漂移中继续检测是否暴走
        /// </summary>
        /// <returns></returns>
        private bool checkBurstWhenDrifting()
        {
            // A drift ends when side-slipping stops. It also ends early when steering is released
            // while enough nitro is generated and the car moves forward. Returns true exactly when
            // the state was changed, so the caller skips damping that tick.
            bool positiveAdvance = m_vehicle.isPositiveAdancing();
            bool genEnough = m_nitroBar.gendEnough();
            if(m_vehicle.m_sideSlipping == false 
                    || (m_vehicle.m_steerInput == 0 && genEnough && positiveAdvance))
            {
                if(genEnough && positiveAdvance)
                {
                    m_nitroBar.saveGenedNitro();
                    setDriveState(DriveState.Bursting);
                }else
                    setDriveState(DriveState.Driving);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 应用额外推进力量
        /// </summary>
        /// <param name="force">额外推进力</param>
        /// <param name="velocityEx">额外的最大速度比例[0,1]</param>
        public void applyExtendDriveForce(float force, float velocityEx)
        {
            // Applied only when moving forward. The force is scaled by (1 + velocityEx − speed
            // percent): with VE 0.2 it is 0.6× at 60 % speed, zero at 120 % and negative above
            // that. In effect it holds speed near maxSpeed·(1+VE). It acts as a mass-independent
            // acceleration along the body's local axis.
            if (m_vehicle.isPositiveAdancing())
            {
                force *= (1 + velocityEx - m_vehicle.getSpeedPercent());
                var force_v = CYBEVIK_TransformUtil.Vector3_forward * force;
                m_vehicle.m_rigidBody.AddRelativeForce(force_v, ForceMode.Acceleration);
            }
        }

        /// <summary>
        /// 牵制力量，非加速状态时，如果速度超出最大速度，则使用牵制力量加以限制
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("牵制力量，非加速状态时，如果速度超出最大速度，则使用牵制力量加以限制")]
        public float m_dampForce = 100;

        /// <summary>
        /// 增加牵制力
        /// </summary>
        /// <param name="force"></param>
        public void applyDampForce(float force)
        {
            // Brakes only when moving forward above the speed cap, in proportion to the excess.
            // For example, at 110 % speed with force 100 the car gets 10 units of acceleration
            // against m_forwardDir. At or below the cap nothing is applied.
            if (m_vehicle.isPositiveAdancing())
            {
                float percent = m_vehicle.getSpeedPercent();
                if (percent > 1f)
                {
                    force *= (percent - 1);
                    Vector3 force_v = m_vehicle.m_forwardDir * (-force);
                    m_vehicle.m_rigidBody.AddForce(force_v, ForceMode.Acceleration);
                }
            }
        }

        /// <summary>
        /// 受到攻击
        /// </summary>
        /// <param name="type"></param>
        public void onAttacked(WeaponType type)
        {
            // Missile, fly bug, ballistic, tornado and mine hits all clear the nitro bar.
            if (type == WeaponType.Missle || type == WeaponType.FlyBug || type == WeaponType.Ballastic 
                || type == WeaponType.Tornado || type == WeaponType.Mine)
            {
                m_nitroBar.clearAllNitro();
            }

            // Missile, tornado and mine hits also cancel Burst or Drift back to Driving. Rush and
            // Ballistic are not interrupted.
            if (type == WeaponType.Missle || type == WeaponType.Tornado 
                || type == WeaponType.Mine)
            {
                if (m_driveState == DriveState.Bursting || m_driveState == DriveState.Drifting)
                {
                    setDriveState(DriveState.Driving);
                }
            }
        }

        /// <summary>
        /// 开始超级喷射
        /// </summary>
        /// <param name="rushTime"></param>
        public void startRush(float rushTime)
        {
            // A non-positive duration is ignored, with no sound and no state change.
            if (rushTime <= 0)
                return;

            // Time adds onto any remaining rush plus the SuperRush weapon bonus, so a repeat call
            // while rushing extends it. setDriveState then returns early, so the instant impulse
            // and velocity realignment happen only on first entry.
            m_superRushTime += rushTime + m_vehicle.m_weaponOperator.getWeaponAdvanced(WeaponType.SuperRush);
            playRushStartSnd();
            setDriveState(DriveState.Rushing);
        }

        /// <summary>
        /// 开始倾跌状态
        /// </summary>
        /// <param name="ballasticTime"></param>
        public void startBallastic(float ballasticTime)
        {
            if (ballasticTime <= 0)
                return;

            // Time accumulates like rush time; when already Ballistic, setDriveState does nothing
            // and only the timer grows.
            m_ballasticTime += ballasticTime;
            setDriveState(DriveState.Ballastic);
        }

        /// <summary>
        /// 增加倾跌时间，适用于多次打中
        /// </summary>
        /// <param name="ballasticAddTime"></param>
        public void addBallastic(float ballasticAddTime)
        {
            CYBEVIK_Debug.Log("addBallastic:"+ballasticAddTime);
            if (ballasticAddTime <= 0)
                return;

            // Changes the timer only, never the state. Time added outside Ballistic stays in
            // m_ballasticTime and is added to by the next startBallastic.
            if (m_ballasticTime < 0)
                return;

            m_ballasticTime += ballasticAddTime;
        }

        /// <summary>
        /// 开始暴走
        /// </summary>
        /// <param name="burstTime"></param>
        public void startBurst(float burstTime)
        {
            // No forward-motion check here; if the car is not advancing, the Bursting case in
            // OnFixedUpdate clears the nitro on the next tick.
            m_nitroBar.turnTimeToFuel(burstTime);
            setDriveState(DriveState.Bursting);
        }

        /// <summary>
        /// Side-slipping adds fixedDeltaTime of progress; otherwise progress drains. The exception
        /// is Rush with a bar already at the threshold, where progress is kept through the rush. In
        /// Ballistic, progress is frozen. While drifting, the flame colour follows the bar's drift
        /// colour.
        /// </summary>
        protected void driftGenerateNitro()
        {
            //非倾跌状态
            if (m_driveState != DriveState.Ballastic)
            {
                //漂移则生成进度，否则扣除进度
                if (m_vehicle.m_sideSlipping)
                    m_nitroBar.addGendFuel(CYBEVIK_App.fixedDeltaTime);
                else if (m_driveState != DriveState.Rushing || (!m_nitroBar.gendEnough()))//如果不是超级喷射状态或者未满
                    m_nitroBar.addGendFuel(-CYBEVIK_App.fixedDeltaTime);
            }

            //漂移状态下，尾焰转换为漂移颜色
            if (m_driveState == DriveState.Drifting)
            {
                if(m_tfc!=null)
                    m_tfc.setStartColor(m_nitroBar.getDriftTrailColor());
                m_nitroBar.checkTrailFlow();
            }
        }

        public virtual void resetDriveState()
        {
            // Clears nitro first, so a reset cannot chain into Burst.
            m_nitroBar.clearAllNitro();
            setDriveState(DriveState.Driving);
        }

        protected  void setDriveState(DriveState newState)
        {
            // Re-entering the current state does nothing, so impulses, effects and physics toggles
            // run only on real transitions.
            if (m_driveState == newState)
            {
                return;
            }

            DriveState oldState = m_driveState;
            m_driveState = newState;
            m_stateTime = 0;

            if (m_tfc != null)
            {
                // The flame variant is picked by the enum's integer value, 0 for Driving up to 4
                // for Ballistic.
                m_tfc.setActiveByID((int)m_driveState);
            }

            if (oldState == DriveState.Drifting || newState == DriveState.Drifting)
            {
                // Trail flow restarts on entering or leaving a drift.
                m_nitroBar.resetTrailFlow();
            }

            //处理进入爆发和超级喷射状态瞬间添加的力量
            if (newState == DriveState.Bursting || newState == DriveState.Rushing)
            {
                // Entering Burst or Rush adds a one-off impulse, scaled by the same speed formula
                // as the continuous force. For example, an instant force of 1000 at 50 % speed
                // with VE 0.2 gives 700.
                float force = 0, ffff = 0;
                if (newState == DriveState.Bursting)
                {
                    force = m_nitroBar.m_nitroBurstForceInst;
                    ffff = m_nitroBar.m_nitroBurstVE;
                }else
                {
                    force = m_superRushForceInst;
                    ffff = m_superRushVE;
                }
                
                applyExtendDriveForce(force, ffff);

                //在开始喷射时调整切线方向
                if (m_vehicle.m_atGround)
                {
                    // Only on the ground is the velocity realigned for the new boost.
                    Vector3 dir = m_vehicle.m_forwardDir;
                    Vector3 newVelocity = m_vehicle.m_velocity;

                    if (newState == DriveState.Rushing)
                    {
                        // For Rush, velocity becomes forward-direction × |forward component|,
                        // dropping sideways drift. A reverse component also turns forward: a
                        // velocity of 20 forward and 3 sideways becomes 20 straight ahead.
                        float dp = Vector3.Dot(m_vehicle.m_velocity, dir);
                        newVelocity = (dir) * Mathf.Abs(dp);//把侧面速度的速度位移生成绝对方向
                    }
                    if (newState == DriveState.Rushing && oldState != DriveState.Rushing)
                    {
                        // Removes the component along the path's up direction so the rush starts
                        // flush with the track, then writes the velocity back to the vehicle.
                        Vector3 up = m_vehicle.m_PathUpDir;
                        Vector3 vertSpeed =  up * Vector3.Dot(newVelocity, up);//垂直速度
                        newVelocity -= vertSpeed;//去掉垂直速度

                        m_vehicle.setVelocity(newVelocity);
                    }
                }
            }

            //退出喷射加速时，重新检测下当前是否具备进入喷射的条件，有则进入暴走
            if (newState == DriveState.Bursting)
            {
                m_nitroBar.checkPart2();
            }

            //-------增加是否响应狂风特效事件-------
            if (!m_vehicle.m_isAI)
            {
                // The wind effect is marked on or off only when moving between wind and non-wind
                // states, and only for the player. A Burst-to-Rush change leaves it on without
                // re-marking.
                if (needWindEffect(newState) && (!needWindEffect(oldState)))
                    m_vehicle.m_toogle_winds.MarkOn();

                if (!needWindEffect(newState) && needWindEffect(oldState))
                    m_vehicle.m_toogle_winds.MarkOff();

                //超级加速时的环形特效
                if (m_vehicle.m_trans_windRings != null)
                {
                    // Wind rings show only during Rush and hide on any other state.
                    bool inRushing = (newState == DriveState.Rushing);
                    m_vehicle.m_trans_windRings.gameObject.SetActive(inRushing);
                }
            }

            //现在状态为无敌时，屏蔽赛车物理检测
            if (oldState == DriveState.Ballastic)
            {
                // Leaving Ballistic restores physics checks and calls gotMaxVelocity. It sets the
                // audio listener velocity update to Fixed when the camera follows this car;
                // entering Ballistic ignores physics and switches it to Dynamic. The oldState test
                // comes first, so the else branch only ever handles entry.
                m_vehicle.markIgnorPhysics(false,false);
                m_vehicle.gotMaxVelocity();

                if (m_vehicle.isFoucedByCamera())
                {
                    CYBEVIK_AudioManager.setAudioListenerUpdateMode(UnityEngine.AudioVelocityUpdateMode.Fixed);
                }
            }else if (newState == DriveState.Ballastic)
            {
                m_vehicle.markIgnorPhysics(true,true);
                if (m_vehicle.isFoucedByCamera())
                {
                    CYBEVIK_AudioManager.setAudioListenerUpdateMode(UnityEngine.AudioVelocityUpdateMode.Dynamic);
                }
            }
        }

        public bool needWindEffect(DriveState state)
        {
            // Burst, Rush and Ballistic count as wind states; Driving and Drifting do not.
            return (state == DriveState.Bursting
                || state == DriveState.Rushing
                || state == DriveState.Ballastic);
        }

        //----------超级喷射--------------
        /// <summary>
        /// 超级喷射开始时播放音效
        /// </summary>
        public void playRushStartSnd()
        {
            // One guard covers both sources, because m_rushStartSnd is created only when
            // m_rushLoopSnd exists.
            if(m_rushStartSnd == null)
                return;

            // The start clip restarts unless boostStart is already playing, so repeated rush
            // triggers don't cut it off. The loop starts only if silent.
            if (m_rushStartSnd.clip != AudioMaster.Inst.boostStart || (!m_rushStartSnd.isPlaying))
            {
                m_rushStartSnd.clip = AudioMaster.Inst.boostStart;
                m_rushStartSnd.Play();
            }
            if (!m_rushLoopSnd.isPlaying)
            {
                m_rushLoopSnd.Play();
            }
        }

        /// <summary>
        /// 停止播放喷射声音
        /// </summary>
        public void playNitroStopSnd()
        {
            if(m_rushStartSnd == null)
                return;

            // The same one-shot source plays boostEnd, replacing any start clip still playing, and
            // the boost loop stops.
            m_rushStartSnd.clip = AudioMaster.Inst.boostEnd;
            m_rushStartSnd.Play();
            if (m_rushLoopSnd.isPlaying)
            {
                m_rushLoopSnd.Stop();
            }
        }

        /// <summary>
        /// 获取当前车辆的驾驶状态
        /// </summary>
        /// <returns></returns>
        public DriveState getDriveState()
        {
            return m_driveState;
        }

        /// <summary>
        /// 初始化物理参数
        /// </summary>
        protected void InitPhysicsParams()
        {
            //计算赛车轮子的周长
            m_circumstance = Mathf.PI * m_wheelRadius * 2;
            
            //动态或设置的性能，需要经常调整的部分在ReadyToStart函数中调整，
            //如GearboxTransmission就是被动的根据引擎的转速而动态的变化)
            setMaxSpeed(m_MaxSpeed_KPH);
        }

        /// <summary>
        /// 初始化角色数据
        /// </summary>
        public void initPlayerData()
        {
            //这里配置角色的数据
            if (m_playerData == null)
            {
                //初始化数据
                m_playerData = new VehicleData();
            }

            // Data must be initialized before its fields are pushed into the motor. setMaxSpeed
            // also adds the current m_MaxSpeed_KPH_Plus.
            m_playerData.initVehicleData();
            
            setForwardForce(m_playerData.m_AccelForce);
            setTurnPower(m_playerData.m_CurvePower);
            setMaxSpeed(m_playerData.SpeedMax_Straight);
            setWeight(m_playerData.m_Weight);
            
            CYBEVIK_Debug.LogWarning("== user car "+m_vehicle.m_modelName+" parameters ==" +
                               "\nturnPower:"+ m_TurnPower +
                               "\ndriftForce:[" + m_driftForceRegion.m_min+ "," +m_driftForceRegion.m_max+ "]"+
                               "\nMaxSpeed_Plat:"+ m_playerData.SpeedMax_Straight+
                               "\nMaxSpeed_Ramp:"+ m_playerData.SpeedMax_Ramp+
                               "\nMaxSpeed_Curve:"+ m_playerData.SpeedMax_Curve+
                               "\nAccelForce:" + m_playerData.m_AccelForce+
                               "\nSpeed:" + m_playerData.m_SpeedBase+
                               "\nSpeedPerformance:" + m_playerData.m_SpeedPerformance+
                               "\nStraight:" + m_playerData.m_Straight+
                               "\nStaightPerformance:" + m_playerData.m_StaightPerformance+
                               "\nCurve:" + m_playerData.m_Curve+
                               "\nCurvePerformance:" + m_playerData.m_CurvePerformance+
                               "\nRamp:" + m_playerData.m_Ramp+
                               "\nRampPerformance:" + m_playerData.m_RampPerformance+
                               "\nBatteryPower:" + m_playerData.m_BatteryPower+
                               "\nWeight:" + m_playerData.m_Weight
                               +"\n\n\n\n\n");
        }

        /// <summary>
        /// 设置前进力
        /// </summary>
        /// <param name="forwardForce"></param>
        public void setForwardForce(float forwardForce)
        {
            m_forwardForce = forwardForce;
        }

        /// <summary>
        /// 设置漂移控制性能
        /// </summary>
        /// <param name="turnPower"></param>
        public void setTurnPower(float turnPower)
        {
            // Turn power widens only the top of the drift force region. For example, with a
            // standard region of [20,40], an upgrade of 10 and turnPower 0.5, m_max becomes 45
            // while m_min stays 20.
            m_TurnPower = turnPower;
            m_driftForceRegion = Pro.Masters.PhysicsMaster.M_Inst.m_StdDriftForceRegion;
            float add =  m_TurnPower * Pro.Masters.PhysicsMaster.M_Inst.m_DriftForceUpgrade;
       		m_driftForceRegion.m_max += add;
        }
        
        /// <summary>
        /// 设置最大速度，如果有自行车升级项，那么升级项的处理应该在此设置下
        /// </summary>
        /// <param name="maxSpeed_KPH"></param>
        public void setMaxSpeed(float maxSpeed_KPH)
        {
            // The bonus from addMaxSpeed is added to every base speed set here. RPM = speed in m/s
            // × 60 / wheel circumference, so m_circumstance must already be set by
            // InitPhysicsParams and be non-zero. For example, 72.2 m/s on a 0.35 m wheel
            // (circumference 2.199 m) gives about 1970 rpm. The gearbox gets the new RPM only if
            // it exists.
            m_MaxSpeed_KPH = maxSpeed_KPH + m_MaxSpeed_KPH_Plus;
            //首先计算最大速度的引擎转子额定值
            m_rotorFullRpm = (m_MaxSpeed_KPH* CYBEVIK_Math.KPH2MPS  * 60) / m_circumstance;
            //转换速度为米/秒
            m_MaxSpeed = m_MaxSpeed_KPH * CYBEVIK_Math.KPH2MPS;

            //转换后的速度需要想变速系统传递
            if (m_transmission != null)
                m_transmission.CalculateRpmRanges(m_rotorFullRpm);
        }

        /// <summary>
        /// 设置车辆重量
        /// </summary>
        /// <param name="weight"></param>
        public void setWeight(float weight)
        {
            m_weight = weight;
        }
        
        /// <summary>
        /// 部分段发生了变化
        /// </summary>
        /// <param name="segID"></param>
        /// <param name="segPointID"></param>
        protected void OnSegmentChanged(int segID,int segPointID)
        {
            //调整车辆最大速度
            changeMaxSpeed(segID);

            // After updating the speed cap, the segment's path config sets the camera roll.
            CYBEVIK_PathConfigData cfgData = LevelMaster.M_Inst.getPathConfig(segID);
            m_vehicle.m_cameraRollDegree = cfgData.m_cameraRollDegree;
        }

        /// <summary>
        /// 赛车进入路段变化效果
        /// </summary>
        /// <param name="segID"></param>
        protected void changeMaxSpeed(int segID)
        {
            // Negative segment IDs are ignored.
            if (segID < 0)
                return;
            
            if (m_playerData != null)
            {
                // The segment's trend type picks the speed cap, and its performance value is shown
                // on the playing UI.
                PathTrend treadType = LevelMaster.M_Inst.getTreandType(segID);
                changeMaxSpeed(treadType);
                //在性能文本框显示
                float performance = m_playerData.getPerformance(treadType);
                // The UI is skipped until the playing page is fully initialized, so early segment
                // events don't touch it.
                if (UIPages.Inst != null && UIPages.Inst.m_playingUI != null && UIPages.Inst.m_playingUI.IsAllInited)
                {
                    UIPages.M_Inst.m_playingUI.showPerformance(treadType, performance);
                }
            }
        }

        /// <summary>
        /// 根据赛道类型调整赛车性能属性
        /// </summary>
        /// <param name="trendType"></param>
        protected void changeMaxSpeed(PathTrend trendType)
        {
            // Stored so addMaxSpeed can reapply the cap for the current segment. Curve and Ramp
            // have their own caps; every other type, Flat included, uses the straight cap.
            m_currentTreadType = trendType;
            if(trendType == PathTrend.Curve)
            {
                setMaxSpeed(m_playerData.SpeedMax_Curve);
            }else if(trendType == PathTrend.Ramp)
            {
                setMaxSpeed(m_playerData.SpeedMax_Ramp);
            }else
            {
                setMaxSpeed(m_playerData.SpeedMax_Straight);
            }
        }

        /// <summary>
        /// 增加最大速度，此为战术加速实现
        /// </summary>
        /// <param name="maxSpeedPlus"></param>
        public void addMaxSpeed(float maxSpeedPlus = 0)
        {
            // The bonus accumulates across calls and is reapplied at once to the current segment's
            // cap.
            m_MaxSpeed_KPH_Plus += maxSpeedPlus;
            
            changeMaxSpeed(m_currentTreadType);
        }
        
        /// <summary>
        /// 是否处于漂移状态中
        /// </summary>
        /// <returns></returns>
        public bool isDrifting()
        {
            return m_driveState == DriveState.Drifting;
        }

        public bool isRushing()
        {
            return m_driveState == DriveState.Rushing;
        }

        public bool isBatteryEmpty()
        {
            // Cars without player data, such as AI, never count as empty.
            return (m_playerData != null && (m_playerData.m_BatteryPerformance <= 0));
        }
    }
}
