/*
 * Tracks a vehicle's drift-generated nitro and drives the effects tied to it: a small-boost tank
 * that fills while drifting and burns during a boost, a large-boost meter that fills alongside it
 * and pays out a SuperRush weapon, and the fire colours of trails and tire marks. NitroBar runs
 * two state machines, both stepped from OnUpdate: one cycles the large-boost meter from filling to
 * full, through a short bar animation, to granting the prize; the other grades the drift fire from
 * none to blue to red from the fuel generated so far. Every fire-state change pushes the state's
 * integer into the UI bar and into each TireMarkCreate, which indexes it into its colour array.
 * TireMarkCreate moves a trail renderer under a wheel while the car slides on the ground and holds
 * it in place for a second after the slide ends. TireScreech plays a looping audio source while
 * the player's car reports a positive side value.
 */
using UnityEngine;
using CYBEVIK.Math;
using CYBEVIK.Effects;
using System.Collections;
using Pro.Masters;
using CYBEVIK.App;
using Pro.UI;
using Pro.Prop;
using CYBEVIK.Struct.Base;
using CYBEVIK.Struct.Alg.FSM;

namespace Pro.Drive
{
    /// <summary>
    /// 管理车台的氮气槽极其应用。有两种氮气槽：小喷顾名思义，是容积较少的燃料槽，用于实现普通的加速；另一个当然就是大喷。
    /// 大喷氮气是由一段且只有一段的奖励的，但是这段奖励可以延时，通过漂移产生，不断白吃可能有点过分的。
    /// </summary>
    public class NitroBar : CYBEVIK_Behaviour
    {
        //当前赛车
        [System.NonSerialized, TooltipAttribute("当前赛车")]
        private Vehicle m_vehicle;
        //轮胎痕迹
        [System.NonSerialized, TooltipAttribute("轮胎痕迹")]
        private TireMarkCreate[] m_tireMarks;

        protected override void OnPreInit()
        {
            base.OnPreInit();

            // The parent transform must carry a Vehicle; every later handler reads m_vehicle
            // without re-checking it here.
            m_vehicle = m_transform.parent.GetComponent<Vehicle>();

            // Only a player vehicle gets the bar view, so for AI cars m_nitro_barUI stays null and
            // every UI call below is guarded by a null check.
            if (!m_vehicle.m_isAI)
            {
                m_nitro_barUI = UIPages.M_Inst.m_playingUI.m_nitroBarView;
            }

            // These tuning values from PhysicsMaster replace the field initialisers, and they are
            // read here so they are set before OnInitSelf builds the state machines that compare
            // against them.
            m_nitroFuelThreshold = PhysicsMaster.Inst.m_nitroFuelThreshold;
            m_nitroBurnRate = PhysicsMaster.Inst.m_nitroBurnRate;
            m_nitroFuelBaseFull = PhysicsMaster.Inst.m_nitroFuelBaseFull;
            m_rushFuelFull = PhysicsMaster.Inst.m_rushFuelFull;
        }
        protected override System.Collections.IEnumerator OnInitSelf()
        {
            // The particle controls are searched under the parent transform by path, and may come
            // back null; setBurstColor, checkTrailFlow and resetTrailFlow each skip their work in
            // that case.
            m_burstTrailColor = CYBEVIK_NodeUtil.MatchComponent<CYBEVIK_ParticleSystemMultiplier>(Def.Path_EffectsTailFlameBurstOuter, m_transform.parent);
            m_driftTrailFlow = CYBEVIK_NodeUtil.MatchComponent<CYBEVIK_ParticleSystemMultiplier>(Def.Path_EffectsTailFlameOverFlow, m_transform.parent);

            // Each init method ends by setting its machine's start state, so both machines are
            // live once this coroutine finishes.
            initRushCtrl();
            initFireCtrl();

            yield return null;
        }
        /// <summary>
        /// The empty override means nothing the base class does in FixedUpdate runs for this
        /// component; all per-frame work happens in OnUpdate instead.
        /// </summary>
        protected override void FixedUpdate() 
        { 
        }
        protected override void OnFixedUpdate()
        {
        }
        //-----------------------------------------------------------------------------------
        //大喷氮气槽
        //-----------------------------------------------------------------------------------
        //大喷氮气状态机
        [System.NonSerialized, TooltipAttribute("大喷氮气状态机")]
        private CYBEVIK.Struct.Alg.FSM.CYBEVIK_FSM<NBS> m_rushFuelState = new CYBEVIK_FSM<NBS>();
        //消减氮气槽后的移动时间
        [TooltipAttribute("消减氮气槽后的移动时间")]
        [SerializeField]
        public float m_prizeMoveTime = 0.5f;
        //消减氮气槽后的移动时间计数
        [System.NonSerialized, TooltipAttribute("消减氮气槽后的移动时间计数")]
        public float m_prizeMoveTick = 0;
        //大喷氮气槽容积，按时间计算
        [System.NonSerialized, TooltipAttribute("大喷氮气槽容积，按时间计算")]
        public float m_rushFuelFull = 20;
        //当前生成的大喷氮气积攒量
        [System.NonSerialized, TooltipAttribute("当前生成的大喷氮气积攒量")]
        public float m_rushFuelGened = 0;
        //氮气UI条游戏对象
        [System.NonSerialized, TooltipAttribute("氮气UI条游戏对象")]
        private NitroBarView m_nitro_barUI = null;

        //大喷氮气的状态机初始化
        protected void initRushCtrl()
        {
            // Entering Increasing starts a new cycle: the move timer is reset and updateUIBar(0)
            // zeroes the large-boost meter, which is how the meter empties after each prize.
            m_rushFuelState[NBS.Increasing].OnOpen += delegate()
            {
                m_prizeMoveTick = 0;
                updateUIBar(0);
            };
            m_rushFuelState[NBS.Increasing].OnUpdate += delegate()
            {
                // m_rushFuelGened is raised only in addGendFuel and capped there at
                // m_rushFuelFull, so this test becomes true exactly when the cap is reached.
                if (m_rushFuelGened >= m_rushFuelFull)
                {
                    m_rushFuelState.SetState(NBS.Full);
                }
            };

            m_rushFuelState[NBS.Full].OnOpen += delegate()
            {
                if (m_nitro_barUI != null)
                {
                    m_nitro_barUI.toogleIcon(true);
                }
            };
            m_rushFuelState[NBS.Full].OnUpdate += delegate()
            {
                // Full waits as long as needed until the weapon operator can take a weapon, then
                // locks receiving so the slot stays free during the bar animation.
                if (m_vehicle.m_weaponOperator.couldReceiveWeapon())
                {
                    m_vehicle.m_weaponOperator.ReceivingLocked = true;
                    m_rushFuelState.SetState(NBS.Moving);
                }
            };

            m_rushFuelState[NBS.Moving].OnOpen += delegate()
            {
                if (m_nitro_barUI != null)
                {
                    m_nitro_barUI.toogleIcon(false);
                    m_nitro_barUI.UpdateMovePercent(0);
                }
            };
            m_rushFuelState[NBS.Moving].OnUpdate += delegate()
            {
                // The timer is clamped to m_prizeMoveTime, so with the default 0.5 s and a 0.02 s
                // frame it reaches the end after 25 frames, and at 0.25 s the raw fraction passed
                // to FadeOut is 0.5.
                m_prizeMoveTick += CYBEVIK_App.deltaTime;
                m_prizeMoveTick = Mathf.Clamp(m_prizeMoveTick, 0, m_prizeMoveTime);

                // 氮气条移动
                if (m_prizeMoveTick >= m_prizeMoveTime)
                {
                    // When the timer ends the prize state is entered without a final UI update;
                    // GivePrize resets the move percent itself.
                    m_rushFuelState.SetState(NBS.GivePrize);
                }
                else if (m_nitro_barUI != null)
                {
                    float moveTimePercent = m_prizeMoveTick / m_prizeMoveTime;
                    moveTimePercent = CYBEVIK_Math.FadeOut(moveTimePercent, 1f);
                    m_nitro_barUI.UpdateMovePercent(moveTimePercent);
                }
            };

            m_rushFuelState[NBS.GivePrize].OnOpen += delegate()
            {
                // 消减氮气奖励
                if (m_nitro_barUI != null)
                {
                    m_nitro_barUI.UpdateMovePercent(0);
                }
                // The lock taken in the Full state is released before ReceiveWeapon is called, and
                // the machine then returns to Increasing, which clears the meter for the next
                // cycle.
                m_vehicle.m_weaponOperator.ReceivingLocked = false;
                m_vehicle.m_weaponOperator.ReceiveWeapon(WeaponType.SuperRush, WeaponSource.OptPrize, -1);
                m_rushFuelState.SetState(NBS.Increasing);
            };

            //初始状态
            m_rushFuelState.SetState(NBS.Increasing);
        }

        //-----------------------------------------------------------------------------------
        //燃烧火焰
        //-----------------------------------------------------------------------------------
        //燃烧火焰状态机
        [System.NonSerialized, TooltipAttribute("燃烧火焰当状态机")]
        private CYBEVIK_FSM<FireState> m_fireState = new CYBEVIK_FSM<FireState>();

        //燃烧火焰的状态机初始化
        protected void initFireCtrl()
        {
            // Fire grading starts once the car is sliding sideways while on the ground.
            m_fireState.StateOf(FireState.NoFire).OnUpdate += delegate()
            {
                if (m_vehicle != null && m_vehicle.m_sideSlipping && m_vehicle.m_atGround)
                {
                    m_fireState.SetState(FireState.Drifting);
                }
            };

            m_fireState.StateOf(FireState.Drifting).OnUpdate += delegate()
            {
                // Drifting reads the fuel through the motor's nitro bar, and while that motor or
                // bar is null it neither advances nor falls back.
                if (m_vehicle.m_motor != null && m_vehicle.m_motor.m_nitroBar != null)
                {
                    if (m_vehicle.m_motor.m_nitroBar.gendEnough())
                    {
                        // Reaching the threshold has priority over losing the drift in the same
                        // frame, so the car can move to BlueFire even on the frame its slide ends.
                        m_fireState.SetState(FireState.BlueFire);
                    }
                    else if (!m_vehicle.m_sideSlipping || !m_vehicle.m_atGround)
                    {
                        m_fireState.SetState(FireState.NoFire);
                    }
                }
            };

            m_fireState.StateOf(FireState.BlueFire).OnUpdate += delegate()
            {
                // Blue and red fire end only when side-slipping stops; unlike Drifting, leaving
                // the ground alone does not drop them.
                if (!m_vehicle.m_sideSlipping)
                {
                    m_fireState.SetState(FireState.NoFire);
                }
                else if (!m_vehicle.m_motor.m_nitroBar.gendEnough())
                {
                    m_fireState.SetState(FireState.Drifting);
                }
                else if (m_vehicle.m_motor.m_nitroBar.gendFull())
                {
                    // For example, with a threshold of 1 and a base capacity of 2, generated fuel
                    // of 1.5 gives blue and 2 or more gives red.
                    m_fireState.SetState(FireState.RedFire);
                }
            };

            m_fireState.StateOf(FireState.RedFire).OnUpdate += delegate()
            {
                if (!m_vehicle.m_sideSlipping)
                {
                    m_fireState.SetState(FireState.NoFire);
                }
                else if (!m_vehicle.m_motor.m_nitroBar.gendEnough())
                {
                    m_fireState.SetState(FireState.Drifting);
                }
                else if (!m_vehicle.m_motor.m_nitroBar.gendFull())
                {
                    m_fireState.SetState(FireState.BlueFire);
                }
            };

            // The new state's integer value is used as a colour index by both the UI bar and each
            // tire mark, so the order of the FireState values must match the order of
            // m_fireColors.
            m_fireState.OnChangeState += delegate(FireState oldState, FireState newState)
            {
                if (m_nitro_barUI != null)
                {
                    m_nitro_barUI.setColorState((int)newState);
                }
                if (m_vehicle != null && !m_vehicle.m_isAI)
                {
                    // The tire marks are looked up lazily on the first change for a player car,
                    // from the vehicle's adherent transform found by name; AI cars never colour
                    // their marks.
                    if (m_tireMarks == null || m_tireMarks.Length == 0)
                    {
                        Transform adherent = VehicleMaster.M_Inst.getVehicleAdherent(m_vehicle.name);
                        m_tireMarks = adherent.GetComponentsInChildren<TireMarkCreate>();
                    }
                    if (m_tireMarks != null)
                    {
                        foreach (TireMarkCreate tireMark in m_tireMarks)
                        {
                            tireMark.setColorState((int)newState);
                        }
                    }
                }
            };

            //初始状态
            m_fireState.SetState(FireState.NoFire);
        }

        //-----------------------------------------------------------------------------------
        //通用
        //-----------------------------------------------------------------------------------
        protected override void OnUpdate()
        {
            // The meter machine steps before the fire machine each frame; they share no state
            // except the vehicle and the fuel fields.
            m_rushFuelState.Update();
            m_fireState.Update();
        }

        //-----------------------------------------------------------------------------------
        //小喷氮气槽
        //-----------------------------------------------------------------------------------
        //可以引发小喷氮气喷射，大喷氮气积攒的最小漂移时间
        [System.NonSerialized, TooltipAttribute("可以引发小喷氮气喷射，大喷氮气积攒的最小漂移时间")]
        public float m_nitroFuelThreshold = 1f;
        //小喷氮气的燃烧速度，即每秒钟燃烧量
        [System.NonSerialized, TooltipAttribute("小喷氮气的燃烧速度，即每秒钟燃烧量")]
        public float m_nitroBurnRate = 2;
        //小喷氮气加速时，添加的最大额外驱动力
        [TooltipAttribute("小喷氮气加速时，添加的最大额外驱动力")]
        [SerializeField]
        public float m_nitroBurstForce = 60f;
        //小喷氮气加速时，瞬间添加的最大额外驱动力
        [TooltipAttribute("小喷氮气加速时，瞬间添加的最大额外驱动力")]
        [SerializeField]
        public float m_nitroBurstForceInst = 100f;
        //氮气加速时，能到达的最大速度附加百分比
        [RangeAttribute(0f, 1f)]
        [TooltipAttribute("氮气加速时，能到达的最大速度附加百分比")]
        [SerializeField]
        public float m_nitroBurstVE = 0.1f;
        //小喷氮气燃料的二阶段额外存储值(按时间计算)
        [System.NonSerialized, TooltipAttribute("小喷氮气燃料的二阶段额外存储值(按时间计算)")]
        public float m_nitroFuelPart2Plus = 0;
        //小喷氮气燃料的一阶段最大存储值(按时间计算)
        [System.NonSerialized, TooltipAttribute("小喷氮气燃料的一阶段最大存储值(按时间计算)")]
        public float m_nitroFuelBaseFull = 2f;
        //小喷氮气燃料的燃烧效率提高性能，默认为1，越大时，每秒钟燃烧量越小
        [System.NonSerialized, TooltipAttribute("小喷氮气燃料的燃烧效率提高性能，默认为1，越大时，每秒钟燃烧量越小")]
        public float m_nitroBurnRateAdvance = 1;
        //一阶段小喷尾焰颜色
        [System.NonSerialized, TooltipAttribute("一阶段小喷尾焰颜色")]
        protected Color m_burstColor1 = CYBEVIK_Math.MakeColor(0x153FB4B1);
        //二阶段小喷尾焰颜色
        [System.NonSerialized, TooltipAttribute("二阶段小喷尾焰颜色")]
        protected Color m_burstColor2 = CYBEVIK_Math.MakeColor(0xFB0081FF);
        //用于消耗的小喷氮气存储量
        [System.NonSerialized, TooltipAttribute("用于消耗的小喷氮气存储量")]
        public float m_nitroFuelSaved = 0;
        //本次生成的小喷氮气积攒量
        [System.NonSerialized, TooltipAttribute("本次生成的小喷氮气积攒量")]
        public float m_nitroFuelGened = 0;
        //小喷尾焰颜色控制
        [System.NonSerialized, TooltipAttribute("小喷尾焰颜色控制")]
        protected CYBEVIK_ParticleSystemMultiplier m_burstTrailColor;

        //漂移尾焰起始颜色
        [System.NonSerialized, TooltipAttribute("漂移尾焰起始颜色")]
        protected Color m_driftTailColor = CYBEVIK_Math.MakeColor(0xBF530BFF);
        //漂移尾焰目标颜色
        [System.NonSerialized, TooltipAttribute("漂移尾焰目标颜色")]
        protected Color m_driftTailEndColor = CYBEVIK_Math.MakeColor(0x1A4DE1FF);
        //小喷氮气积满时尾焰外焰效果控制
        [System.NonSerialized, TooltipAttribute("小喷氮气积满时尾焰外焰效果控制")]
        protected CYBEVIK_ParticleSystemMultiplier m_driftTrailFlow;

        //把本次生成的小喷氮气存储起来
        public void saveGenedNitro()
        {
            // Saving keeps the larger of the two amounts rather than adding them: with 1.5 saved
            // and 1.2 generated, 1.5 stays, and the generated amount is always reset to 0.
            if (m_nitroFuelGened > m_nitroFuelSaved)
            {
                m_nitroFuelSaved = m_nitroFuelGened;
            }
            m_nitroFuelGened = 0;
        }

        //清除所有小喷氮气
        public void clearAllNitro()
        {
            m_nitroFuelSaved = 0;
            m_nitroFuelGened = 0;
            // Passing -1 refreshes the large-boost bar without changing the large-boost meter.
            updateUIBar(-1);
        }

        //本次生成的小喷氮气是否足够喷射
        public bool gendEnough()
        {
            // This threshold gates both the blue fire and the extra trail flow in checkTrailFlow.
            return m_nitroFuelGened >= m_nitroFuelThreshold;
        }

        //本次生成的小喷氮气是否已满一阶段
        public bool gendFull()
        {
            return m_nitroFuelGened >= m_nitroFuelBaseFull;
        }

        //存储量是否超过一阶段容积
        public bool beyondBaseContainer()
        {
            return m_nitroFuelSaved > m_nitroFuelBaseFull;
        }

        //存储量是否已耗尽
        public bool isEmpty()
        {
            // The test is strictly below zero, so a tank that burns down to exactly 0 is not yet
            // empty; consumeFuel can push the value negative.
            return m_nitroFuelSaved < 0;
        }

        //本次生成量的百分比
        public float gendPercent
        {
            get
            {
                // Both percentages are measured against FullFuel, the first-stage capacity plus
                // any second-stage extra, and clamped to 0..1.
                float percent = m_nitroFuelGened / FullFuel;
                return Mathf.Clamp01(percent);
            }
        }

        //存储量的百分比
        public float savedPercent
        {
            get
            {
                float percent = m_nitroFuelSaved / FullFuel;
                return Mathf.Clamp01(percent);
            }
        }

        //消耗燃料，喷射氮气
        public void consumeFuel()
        {
            // Read before this step's burn, so "beyonded" tells whether the tank was above the
            // base capacity before it.
            bool beyonded = beyondBaseContainer();
            // With a burn rate of 2, an advance of 1 and a fixed step of 0.02 s, each call removes
            // 0.04; the step time is used whatever loop calls this.
            m_nitroFuelSaved -= getBurstBurnOut(CYBEVIK_App.fixedDeltaTime);

            // The burst colour reverts to the first-stage colour only on the step where the tank
            // crosses from above the base capacity to at or below it.
            if (m_nitroFuelPart2Plus > 0 && beyonded && m_nitroFuelSaved <= m_nitroFuelBaseFull)
            {
                setBurstColor(false);
            }
        }

        //更新大喷氮气UI条，gend不小于0时设置大喷氮气积攒量
        public void updateUIBar(float gend = -1)
        {
            if (gend >= 0)
            {
                // A negative argument means refresh only; any value of 0 or more overwrites the
                // large-boost meter first.
                m_rushFuelGened = gend;
            }
            if (m_nitro_barUI != null)
            {
                m_nitro_barUI.UpdateBarPercent(m_rushFuelGened / m_rushFuelFull);
            }
        }

        //指定时间内燃烧的小喷氮气量
        protected float getBurstBurnOut(float time)
        {
            // The divisor starts at 1 and can only grow, so a larger advance stretches the same
            // fuel over a longer burn.
            return m_nitroBurnRate * time / m_nitroBurnRateAdvance;
        }

        //提高小喷氮气的燃烧效率
        public void advanceBurstBurnRate(float burnRateAdvance)
        {
            // Negative inputs are clamped to 0, so this can never lower the advance below its
            // current value.
            burnRateAdvance = Mathf.Clamp(burnRateAdvance, 0, float.MaxValue);
            m_nitroBurnRateAdvance += burnRateAdvance;
        }

        //增加小喷氮气的二阶段容积
        public void advanceBurstFull(float plus)
        {
            if (plus > 0)
            {
                m_nitroFuelPart2Plus += plus;
            }
        }

        //喷射出去的力量
        public float getForce()
        {
            float force = m_nitroBurstForce;
            if (m_nitroFuelPart2Plus > 0 && m_nitroFuelSaved > m_nitroFuelBaseFull)
            {
                // Above the base capacity the force grows linearly with the extra fuel: with a
                // force of 60, a base of 2, an extra of 2 and 3 saved, the force is 60 × 1.5 = 90;
                // with 4 saved it is 120.
                force *= 1 + (m_nitroFuelSaved - m_nitroFuelBaseFull) / m_nitroFuelPart2Plus;
            }
            return force;
        }

        /// <summary>获取尾焰颜色</summary>
        public Color getDriftTrailColor()
        {
            // The saved amount is used directly as the blend factor, and Color.Lerp clamps it to
            // 0..1, so with a base capacity of 2 any amount from 1 up gives the end colour and 0.5
            // gives the halfway colour.
            float ratio = Mathf.Clamp(m_nitroFuelSaved, 0, m_nitroFuelBaseFull);
            Color color = Color.Lerp(m_driftTailColor, m_driftTailEndColor, ratio);
            return color;
        }

        //在二阶段激活时，喷射尾焰颜色切换
        protected void setBurstColor(bool useAdvancedColor)
        {
            if (m_burstTrailColor == null)
            {
                return;
            }

            if (useAdvancedColor)
            {
                m_burstTrailColor.setStartColor(m_burstColor2);
            }
            else
            {
                m_burstTrailColor.setStartColor(m_burstColor1);
            }
        }

        //检测增多的尾气效果
        public void checkTrailFlow()
        {
            if (m_driftTrailFlow != null
                && gendEnough())
            {
                // The lifetime runs from 1 at the threshold to 2 at FullFuel: with a threshold of
                // 1, a FullFuel of 2 and 1.5 generated, it is 1.5.
                float ratio = 1 + Mathf.InverseLerp(m_nitroFuelThreshold, FullFuel, m_nitroFuelGened);
                m_driftTrailFlow.ValueParams.startLifetime = ratio;
                m_driftTrailFlow.applyOverlay();
            }
        }

        //重置拖尾效果
        public void resetTrailFlow()
        {
            if(m_driftTrailFlow != null)
            {
                // A lifetime of 0 turns the extra outer flame off until checkTrailFlow raises it
                // again.
                m_driftTrailFlow.ValueParams.startLifetime = 0;
                m_driftTrailFlow.applyOverlay();
            }
        }

        //全部燃料的值按时间计算
        public float FullFuel { get { return m_nitroFuelBaseFull + m_nitroFuelPart2Plus; } }

        //增加本次生成的小喷氮气，同时积攒大喷氮气
        public void addGendFuel(float time)
        {
            float fullFuel = FullFuel;
            // Positive time fills toward FullFuel and negative time drains toward 0; the clamp is
            // repeated outside the test so an out-of-range value is always pulled back into range.
            if ((time > 0 && m_nitroFuelGened < fullFuel) || (time < 0 && m_nitroFuelGened > 0))
            {
                m_nitroFuelGened += time;
                m_nitroFuelGened = Mathf.Clamp(m_nitroFuelGened, 0, fullFuel);
            }
            m_nitroFuelGened = Mathf.Clamp(m_nitroFuelGened, 0, fullFuel);

            if (time > 0)
            {
                // The large-boost rate is picked by the generated amount after this addition, and
                // the later test overrides the earlier one: rate 0 below the threshold, rate 1
                // from the threshold, rate 2 from the base capacity.
                float genRate = PhysicsMaster.M_Inst.m_nitroFuelGenRate_0;
                if (gendEnough())
                {
                    genRate = PhysicsMaster.M_Inst.m_nitroFuelGenRate_1;
                }
                if (gendFull())
                {
                    genRate = PhysicsMaster.M_Inst.m_nitroFuelGenRate_2;
                }
                // AI cars fill the large-boost meter at half rate.
                if (m_vehicle.m_isAI)
                {
                    genRate *= 0.5f;
                }
                // This runs for any positive time even when the small tank is already full, so
                // holding a full drift keeps filling the large-boost meter until it reaches the
                // cap.
                m_rushFuelGened += time * genRate;
                if (m_rushFuelGened >= m_rushFuelFull)
                {
                    m_rushFuelGened = m_rushFuelFull;
                }
                updateUIBar(-1);
            }
        }

        //把时间转换为小喷氮气存储量
        public void turnTimeToFuel(float time)
        {
            // Time is turned into fuel at the same rate and advance that consumeFuel burns it, so
            // if those values do not change, fuel made from t seconds lasts t seconds of boosting:
            // 1.5 s at rate 2 and advance 1 adds 3, which burns at 2 per second.
            m_nitroFuelSaved += getBurstBurnOut(time);
            updateUIBar(-1);
        }

        //检测是否进入二阶段
        public void checkPart2()
        {
            if (m_nitroFuelPart2Plus > 0 && m_nitroFuelSaved > m_nitroFuelBaseFull)
            {
                // This only switches the colour to the second stage; consumeFuel switches it back
                // once the tank drops to the base capacity.
                setBurstColor(true);
            }
        }
    }

    /// <summary>
    /// 驾驶时，车轮尾迹生成器。<para></para>
    /// 要求：1.一次生成一个痕迹。2.生成痕迹的同时，存储生成的参数。<para></para>
    /// 3.在完成时，通过上一条参数，维持住痕迹几秒钟后，取消痕迹的效果。
    /// </summary>
    public class TireMarkCreate : MonoBehaviour
    {
        //机体变换组件
        protected Transform m_transform;
        //车辆控制
        protected Vehicle m_vehicle;
        //车轮刹车
        protected GroundWheel m_wheel;
        //是否正在产生轮胎痕迹
        protected bool m_creatingMark = false;
        /// <summary>
        /// After a mark ends, the trail is held at its end point for this long before it is
        /// cleared.
        /// </summary>
        [System.NonSerialized, TooltipAttribute("停留时长")]
        private float m_stayTime = 1f;
        [System.NonSerialized, TooltipAttribute("停留计时")]
        private float m_stayTick = 0;
        /// <summary>
        /// While the countdown runs, the emitter is parked at this point so the trail does not keep
        /// following the wheel.
        /// </summary>
        [System.NonSerialized, TooltipAttribute("上次结束的停留位置")]
        private Vector3 m_stayPosition = Vector3.zero;

        [System.NonSerialized, TooltipAttribute("痕迹的材质")]
        protected Material m_material;
        //痕迹材质的颜色ID
        [System.NonSerialized, TooltipAttribute("痕迹材质的颜色ID")]
        protected static int M_ColorID = Shader.PropertyToID("_SelfCol");
        /// <summary>
        /// Indexed by the fire state's integer value passed to setColorState, one colour per state.
        /// </summary>
        [SerializeField, TooltipAttribute("痕迹的颜色变化")]
        //痕迹的颜色变化
        protected Color[] m_fireColors = new Color[]
        {
            CYBEVIK_Math.MakeColor(0xFFFFFFFF),
            CYBEVIK_Math.MakeColor(0xFFFFFFFF),
            CYBEVIK_Math.MakeColor(0x00FFF8FF),
            CYBEVIK_Math.MakeColor(0xF93800D3),
        };
        //初始化
        protected bool m_inited = false;
        private TrailRenderer m_trailRenderer;

        /// <summary>初始化</summary>
        public void Init(Transform _attachTransform)
        {
            m_transform = base.transform;
            m_vehicle = _attachTransform.GetComponentInParent<Vehicle>();
            m_wheel = _attachTransform.GetComponentInParent<GroundWheel>();
            m_trailRenderer = GetComponent<TrailRenderer>();
            // Reading the renderer's material gives this trail its own material instance, so the
            // colour set later affects only this mark.
            m_material = m_trailRenderer.material;

            m_inited = true;
        }

        private void LateUpdate()
        {
            // Nothing runs until Init has been called, or at optimisation level 2 and above.
            if (!m_inited || (int)CYBEVIK_App.Optimize_Level >= 2)
            {
                return;
            }

            // A mark is drawn only while the car slides with all wheels grounded and no
            // environment effect triggers are active; when any condition fails an ongoing mark
            // ends.
            if (m_vehicle.m_sideSlipping && m_vehicle.m_allWheelsAtGround
                && m_vehicle.m_envEffectTrigger.activedCount == 0)
            {
                if (!m_creatingMark)
                {
                    StartMark();
                }
            }
            else if (m_creatingMark)
            {
                EndMark();
            }

            // Both run every frame: the first only while marking, the second only during the stay
            // countdown after a mark ends.
            updatePosition();
            clearByTime();
        }

        //开始创建痕迹
        private void StartMark()
        {
            if (!m_inited || (int)CYBEVIK_App.Optimize_Level >= 2)
            {
                return;
            }

            // A mark starts only while the wheel has a contact point with a collider; otherwise
            // LateUpdate tries again next frame.
            if (m_wheel == null
                || m_wheel.m_contactPoint == null
                || m_wheel.m_contactPoint.m_collider == null)
            {
                return;
            }

            m_creatingMark = true;
            if (m_trailRenderer != null)
            {
                // Clearing first keeps a new mark from being joined to the end of the previous
                // one.
                m_trailRenderer.Clear();
                m_trailRenderer.enabled = true;
                updatePosition();
            }
        }

        //更新痕迹位置
        private void updatePosition()
        {
            if (!m_creatingMark)
            {
                return;
            }

            if (m_trailRenderer != null && m_wheel != null && m_vehicle != null)
            {
                // The emitter is moved from the tire position along the gravity direction by the
                // wheel radius minus 0.2, for example 0.3 units with a radius of 0.5.
                float fix = m_vehicle.m_motor.m_wheelRadius - 0.2f;
                Vector3 contactPoint = m_wheel.m_tirePosition + m_vehicle.m_gravityDown * fix;
                m_transform.position = contactPoint;
            }
        }

        //结束创建痕迹
        private void EndMark()
        {
            if (!m_creatingMark)
            {
                return;
            }

            m_creatingMark = false;
            // Ending a mark does not hide it; it starts the stay countdown and records where to
            // hold the emitter.
            m_stayTick = m_stayTime;
            m_stayPosition = m_transform.position;
        }

        /// <summary>清除痕迹</summary>
        public void clearByTime()
        {
            // If a new mark starts during the countdown, the countdown pauses because
            // m_creatingMark is true, and StartMark clears the trail anyway.
            if (!m_creatingMark && m_stayTick > 0)
            {
                m_stayTick -= CYBEVIK_App.deltaTime;
                if (m_stayTick <= 0)
                {
                    // When the countdown runs out, the trail is cleared and the renderer is
                    // disabled until the next StartMark enables it.
                    m_trailRenderer.Clear();
                    m_trailRenderer.enabled = false;
                }
                else
                {
                    m_transform.position = m_stayPosition;
                }
            }
        }

        /// <summary>设置不同颜色</summary>
        public void setColorState(int id)
        {
            // Ids at or beyond the array length are ignored, so a state without a colour leaves
            // the current colour in place.
            if (m_fireColors != null && m_fireColors.Length > id)
            {
                Color color = m_fireColors[id];
                if (m_material != null)
                {
                    m_material.SetColor(M_ColorID, color);
                }
            }
        }
    }

    /// <summary>
    /// 车胎抓地，撕扯地面的声音效果
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class TireScreech : MonoBehaviour
    {
        private AudioSource m_audioSource;
        Vehicle m_vehicle;
        GroundWheel[] wheels;

        private void Start()
        {
            m_audioSource = GetComponent<AudioSource>();
            // The source is registered with AudioMaster once, when the component starts.
            AudioMaster.Inst.registerAudioSource(m_audioSource);

            m_vehicle = GetComponentInParent<Vehicle>();
            wheels = m_vehicle.GetComponentsInChildren<GroundWheel>();
        }

        private void Update()
        {
            // The sound plays only when audio is switched on and only for the player's car.
            if (AudioMaster.M_Inst.ToogleAudio && !m_vehicle.m_isAI)
            {
                float value = m_vehicle.m_sideScape;

                float thechoice = value;

                if (thechoice > 0)
                {
                    if (!m_audioSource.isPlaying)
                    {
                        // Playback restarts at full volume each time the side value turns positive
                        // after the sound has stopped.
                        m_audioSource.Play();
                        m_audioSource.volume = 1;
                    }
                    else
                    {
                        // While playing, the pitch eases toward 1: with a 0.02 s frame each step
                        // closes 4% of the remaining gap.
                        m_audioSource.pitch = Mathf.Lerp(m_audioSource.pitch, 1, 2 * CYBEVIK_App.deltaTime);
                    }
                }
                else if (m_audioSource.isPlaying)
                {
                    // The volume is set to 0 before stopping, and the next Play call restores it
                    // to 1.
                    m_audioSource.volume = 0;
                    m_audioSource.Stop();
                }
            }
        }
    }
}
