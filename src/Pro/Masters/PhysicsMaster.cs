/*
 * Holds the shared physics tuning values for racing and the layer indices and masks resolved from
 * layer names, all reached through a static instance. SharedMasters loads this component during
 * its contact initialisation and assigns M_Inst directly; the Inst getter only searches the node
 * tree when M_Inst is still null. OnInitSelf creates the shared hit buffer once, turns layer names
 * into indices and bitmasks, and stops the screen from sleeping. Other masters read the public
 * fields directly; for example, RacingMasters reads m_startBurstTime when a race begins.
 */
using CYBEVIK.App;
using CYBEVIK.Struct.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pro.Masters
{
    /// <summary>
    /// 物理管理器
    /// </summary>
    public class PhysicsMaster : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// Assigned directly by SharedMasters after loading; the Inst getter also fills it. Code
        /// that reads M_Inst instead of Inst gets null until one of these has happened.
        /// </summary>
        public static PhysicsMaster M_Inst;
        /// <summary>
        /// Shared by every user, and created only while null. Its length is fixed by the
        /// m_hitsBufferSize of the first instance to initialise, and later changes to that value
        /// never resize it.
        /// </summary>
        public static RaycastHit[] HitsBuffer;

        public static PhysicsMaster Inst
        {
            get
            {
                // The lookup runs only while nothing is cached. Once a component is found, later
                // calls return it without searching.
                if (M_Inst == null)
                {
                    // The search path is the masters node name joined to the physics master name
                    // with "/".
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<PhysicsMaster>(Def.STR_Masters + "/" + Def.STR_PhysicsMaster);
                }
                return M_Inst;
            }
        }

        /// <summary>
        /// NonSerialized, so the inspector never keeps a value here; it stays 0 until OnInitSelf
        /// builds it from the Road, Shortcut and Ground layers.
        /// </summary>
        [NonSerialized]
        [Header("层标记设置")]
        [Tooltip("层掩码--赛车可以行使的路面，包括路面、捷径、地面")]
        public int m_canDriveMaskFlag;

        /// <summary>
        /// Same layers as m_canDriveMaskFlag plus Wall; it is also computed at runtime.
        /// </summary>
        [NonSerialized]
        [Tooltip("层掩码--路面、捷径、地面和墙壁层，环境中所有不可碰撞的层")]
        public int m_allEnvColliders;

        /// <summary>
        /// Adds Vehicles to m_allEnvColliders. CloakedVehicles is left out, so vehicles on that
        /// layer are not hit by queries that use this mask.
        /// </summary>
        [NonSerialized]
        [Tooltip("层掩码--路面、捷径、地面、墙壁层、赛车层，所有不可碰撞的层，不包含虚状态赛车层")]
        public int m_allColliders;

        /// <summary>
        /// Set from LayerMask.NameToLayer, which returns -1 when the project does not define a
        /// layer with that name. The value is 0 until OnInitSelf runs.
        /// </summary>
        [NonSerialized]
        [Tooltip("层标记--路面层")]
        public int m_layer_road;
        [NonSerialized]
        [Tooltip("层标记--捷径层")]
        public int m_layer_shortcut;
        [NonSerialized]
        [Tooltip("层标记--地面层")]
        public int m_layer_ground;
        [NonSerialized]
        [Tooltip("层标记--车辆层")]
        public int m_layer_vehicles;
        [NonSerialized]
        [Tooltip("层标记--隐身车辆层")]
        public int m_layer_cloakedVehicles;
        [NonSerialized]
        [Tooltip("层标记--墙壁层")]
        public int m_layer_wall;
        [NonSerialized]
        [Tooltip("层标记--赛道外部空间层")]
        public int m_layer_ExternalSpace;

        /// <summary>
        /// Nothing in this class assigns it, and because it is NonSerialized it starts at 0.
        /// </summary>
        [NonSerialized]
        [Range(0, 100)]
        [Tooltip("路面宽度的一半，根据截面进行计算")]
        public float HalfRoadWidth;

        [SerializeField]
        [Tooltip("轻碰撞物理材质")]
        public PhysicMaterial m_tightCollider;
        /// <summary>
        /// With m_landVelocity_Max this sets the allowed vertical landing speed range, 20 to 30 by
        /// default.
        /// </summary>
        [SerializeField]
        [Tooltip("允许着陆垂直速度的区间小值")]
        [Range(0, 100)]
        [Header("软着陆物理参数设置")]
        public float m_landVelocity_Min = 20.0f;
        [SerializeField]
        [Tooltip("允许着陆垂直速度的区间大值")]
        [Range(0, 100)]
        public float m_landVelocity_Max = 30.0f;
        /// <summary>
        /// Damping applies between this height (10) and m_landDampHeightMin (4), so the max must
        /// stay above the min.
        /// </summary>
        [SerializeField]
        [Range(0, 100)]
        [Tooltip("开始软着陆调节的高度")]
        public float m_landDampHeightMax = 10;
        [SerializeField]
        [Range(0, 100)]
        [Tooltip("结束软着陆调节的高度")]
        public float m_landDampHeightMin = 4;
        [SerializeField]
        [Tooltip("为了让赛车软着陆，设置粘滞力量，阻止其过快着陆")]
        [Range(0, 10000)]
        public float m_landDampForce = 500;
        [SerializeField]
        [Tooltip("悬挂的最大支撑弹力")]
        [Header("悬挂物理参数设置")]
        public float m_suspensionSpringForce = 8.0f;
        [SerializeField]
        [Tooltip("悬挂的硬接触弹力，即当悬挂压缩到最底部时，需要额外增加的最大力量")]
        public float m_suspensionSpringHardForce = 200;
        [SerializeField]
        [Tooltip("悬挂被压缩到底部之后，发挥出最大硬接触弹力所需要的时长")]
        public float m_hardContactTimeMax = 0.5f;
        [SerializeField]
        [Header("通用规则参数设置")]
        [Tooltip("所有赛车启动加速持续时间")]
        public float m_startBurstTime = 3;
        [SerializeField]
        [Tooltip("赛车速度小于此值时，认为已经被卡住，单位：米/秒")]
        public float m_stuckedVelocity = 1.0f;
        [SerializeField]
        [Tooltip("赛车被卡住若干秒后，将自行恢复")]
        public float m_maxStuckTime = 0.1f;
        [SerializeField]
        [Tooltip("赛车被反向若干秒后，将自行恢复")]
        public float m_maxReverseTime = 0.1f;
        [SerializeField]
        [Tooltip("赛车被倾倒若干秒后，将自行恢复")]
        public float m_maxToppledTime = 0.01f;
        [Range(0, 1)]
        [SerializeField]
        [Tooltip("沙地的稳定系数，即摩擦力降低为正常状态的百分比")]
        public float m_staleFactor_Sand = 0.1f;
        [SerializeField]
        [Tooltip("赛车失去方向自旋若干秒后，将自行恢复")]
        public float m_maxLostDirTime = 0.2f;
        [SerializeField]
        [Tooltip("赛车失去方向后恢复所使用的正向扭矩")]
        public float m_lostDirRecoverPositive = 80.0f;
        [SerializeField]
        [Tooltip("赛车失去方向后恢复所使用的逆向扭矩")]
        public float m_lostDirRecoverNagative = 800f;
        [SerializeField]
        [Header("氮气规则参数")]
        [Tooltip("可以引发小喷氮气喷射，大喷氮气积攒的最小漂移时间")]
        public float m_nitroFuelThreshold = 1f;
        [SerializeField]
        [Tooltip("小喷氮气的燃烧速度，即每秒钟燃烧量")]
        public float m_nitroBurnRate = 2f;
        [SerializeField]
        [Tooltip("小喷氮气燃料的一阶段容量(按时间计算)")]
        public float m_nitroFuelBaseFull = 2f;
        [SerializeField]
        [Tooltip("小喷氮气无火阶段收集速度(按时间倍率计算)")]
        public float m_nitroFuelGenRate_0 = 0.5f;
        [SerializeField]
        [Tooltip("小喷氮气蓝火阶段收集速度(按时间倍率计算)")]
        public float m_nitroFuelGenRate_1 = 2f;
        [SerializeField]
        [Tooltip("小喷氮气红火阶段收集速度(按时间倍率计算)")]
        public float m_nitroFuelGenRate_2 = 3f;
        [SerializeField]
        [Tooltip("大喷氮气槽容积，按时间计算")]
        public float m_rushFuelFull = 15;
        [SerializeField]
        [Header("碰撞检测参数")]
        [Range(0.01f, 100)]
        [Tooltip("所有赛车的保卫球半径")]
        public float m_vehicleSphereRadius = 1.0f;
        /// <summary>
        /// Read only once, when HitsBuffer is first created.
        /// </summary>
        [SerializeField]
        [Range(1, 100)]
        [Tooltip("碰撞点缓冲大小")]
        public int m_hitsBufferSize = 10;
        [SerializeField]
        [Tooltip("转向扭矩")]
        [Range(0, 400)]
        [Header("赛车性能参数即其影响因子")]
        public float m_DriftTorque = 50.0f;
        [SerializeField]
        [Tooltip("标准驱动加速力区间值")]
        public CYBEVIK.Math.CYBEVIK_Region m_StdAccForceRegion = new CYBEVIK.Math.CYBEVIK_Region(5.0f, 10.0f);
        [SerializeField]
        [Tooltip("标准漂移稳定拉力区间[20,40]")]
        public CYBEVIK.Math.CYBEVIK_Region m_StdDriftForceRegion = new CYBEVIK.Math.CYBEVIK_Region(20.0f, 40.0f);
        [SerializeField]
        [Tooltip("随着玩家转向能力升级，漂移稳定拉力的提升空间")]
        [Range(0, 50)]
        public float m_DriftForceUpgrade = 20;
        [SerializeField]
        [Tooltip("加速性能参数参考值")]
        public CYBEVIK.Math.CYBEVIK_Region m_AccStd = new CYBEVIK.Math.CYBEVIK_Region(150, 350);
        [SerializeField]
        [Tooltip("转向性能参数参考值")]
        public CYBEVIK.Math.CYBEVIK_Region m_CurveStd = new CYBEVIK.Math.CYBEVIK_Region(150f, 350.0f);
        [SerializeField]
        [Tooltip("直线性能影响限制")]
        [Range(0, 1)]
        public float m_StaightPerformanceLimit = 0.1f;
        [SerializeField]
        [Tooltip("转弯性能影响限制")]
        [Range(0, 1)]
        public float m_CurvePerformanceLimit = 0.1f;
        [SerializeField]
        [Tooltip("爬坡性能影响限制")]
        [Range(0, 1)]
        public float m_RampPerformanceLimit = 0.1f;
        [SerializeField]
        [Tooltip("直线、弯道、爬坡性能最大缺失空间")]
        [Range(0, 20)]
        public float m_PerformanceLostMax = 10;
        [SerializeField]
        [Tooltip("直线、弯道、爬坡性能最大溢出空间")]
        [Range(0, 100)]
        public float m_PerformanceExceedMax = 30;
        [SerializeField]
        [Tooltip("当性能表现低于此百分比时显示警告")]
        [Range(0, 1)]
        public float m_performanceWarnLevel = 1f;
        [SerializeField]
        [Tooltip("当电池电量低于此百分比时，进行不足提醒")]
        [Range(0, 1)]
        public float m_batteryLow = 0.33f;
        /// <summary>
        /// NonSerialized, so any inspector edit is lost and the value starts at 0.05 on each run.
        /// </summary>
        [NonSerialized]
        [Tooltip("当电池电量低于此百分比时，进行已空提醒，根据当前消耗速度动态计算")]
        [Range(0, 1)]
        public float m_batteryVeryLow = 0.05f;
        [SerializeField]
        [Tooltip("赛车碰撞时，施加最大撞击力量时需要达到的相对运动速度，单位米/秒")]
        [Range(0, 100)]
        public float m_crashVelocity = 10.0f;
        [SerializeField]
        [Tooltip("赛车碰撞时，比较轻的一方受到的最大附加撞击力量")]
        [Range(0, 400)]
        public float m_crashForce = 50f;
        [SerializeField]
        [Tooltip("赛车碰撞时，比较轻的一方受到的耐久度损失数值")]
        [Range(0, 400)]
        public float m_ShellDuarabilityCost = 5f;

        protected override IEnumerator OnInitSelf()
        {
            // MoveNext advances the base coroutine by only its first step, synchronously; the base
            // initialisation is not yielded through here.
            base.OnInitSelf().MoveNext();

            if (HitsBuffer == null)
            {
                // The null check keeps the buffer from being replaced when another PhysicsMaster
                // initialises.
                HitsBuffer = new RaycastHit[m_hitsBufferSize];
            }
            m_layer_road = LayerMask.NameToLayer("Road");
            m_layer_shortcut = LayerMask.NameToLayer("Shortcut");
            m_layer_ground = LayerMask.NameToLayer("Ground");

            m_layer_vehicles = LayerMask.NameToLayer("Vehicles");
            m_layer_cloakedVehicles = LayerMask.NameToLayer("CloakedVehicles");
            // GetMask ORs the bits of the named layers into one mask. Names the project does not
            // define add no bits.
            m_canDriveMaskFlag = LayerMask.GetMask("Road", "Shortcut", "Ground");
            m_allEnvColliders = LayerMask.GetMask("Road", "Shortcut", "Ground", "Wall");
            m_allColliders = LayerMask.GetMask("Road", "Shortcut", "Ground", "Wall", "Vehicles");
            m_layer_wall = LayerMask.NameToLayer("Wall");
            m_layer_ExternalSpace = LayerMask.NameToLayer("ExternalSpace");

            // Keeps the device screen from dimming or locking while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Ends initialisation after one frame.
            yield return null;
        }

        protected override void OnUpdate()
        {

        }
    }
}
