/*
 * Builds a racing car at load time and then tracks its physical and race state every fixed step.
 * loadVehicle runs once and in a fixed order: it swaps the player's chosen parts, looks up child
 * components, installs player or AI control, combines meshes, sets up materials, audio, colliders,
 * effects and the see-through "virtual" state, and only then reports itself initialised through
 * IsWaitingInitsFinished. Each fixed step then caches the rigidbody's motion, locates the car on
 * the race path (segment, lap, distance, gravity, out-of-track), counts grounded wheels and ticks
 * the virtual-state and free-motion timers. Other components read these cached public fields and
 * call the input, reset and force methods. Collisions between a player car and an AI car push the
 * lighter one aside according to the two motor weights.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


using CYBEVIK.App;
using CYBEVIK.CrossPlatformInput;
using CYBEVIK.Asset;
using CYBEVIK.Data;
using CYBEVIK.Math;
using CYBEVIK.Physical;
using CYBEVIK.Struct.Base;
using CYBEVIK.Struct.Ext;
using CYBEVIK.Util;
using CYBEVIK.Util.Curcy;
using CYBEVIK.Audio;

using Pro.Datas;
using Pro.Prop;
using Pro.Level;
using Pro.Masters;
using Pro.UI;
using Pro.Effects;

namespace Pro.Drive
{
    /// <summary>
    /// 载具
    /// </summary>
	[RequireComponent(typeof(Rigidbody))]
    public class Vehicle : CYBEVIK_Behaviour
    {
        #region 变量属性
        #region 表现属性
        /// <summary>
        /// 道具武器操作者
        /// </summary>
        [NonSerialized]
        [Tooltip("道具武器操作者")]
        public WeaponOperator m_weaponOperator;
        /// <summary>
        /// 技能操作者
        /// </summary>
        [NonSerialized]
        [Tooltip("技能操作者")]
        public AbilityOperator m_abilityOperator;

        /// <summary>
        /// 赛车刚体对象
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车刚体对象")]
        public Rigidbody m_rigidBody;
        /// <summary>
        /// 身体节点
        /// </summary>
        [NonSerialized]
        [Tooltip("身体节点")]
        public Transform m_trans_body;
        /// <summary>
        /// 赛车引擎控制器
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车引擎控制器")]
        public Motor m_motor;   
        /// <summary>
        /// 赛车变速箱对象
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车变速箱对象")]
        public Transmission m_transmission;
        /// <summary>
        /// 悬挂节点
        /// </summary>
        [NonSerialized]
        [Tooltip("悬挂节点")]
        public Transform m_trans_suspensions;
        /// <summary>
        /// 轮胎节点列表
        /// </summary>
        [NonSerialized]
        [Tooltip("轮胎节点")]
        public Transform[] m_trans_tires;
        /// <summary>
        /// 声音节点
        /// </summary>
        [NonSerialized]
        [Tooltip("声音节点")]
        public Transform m_trans_sounds;
        /// <summary>
        /// 车体碰撞音源
        /// </summary>
        [NonSerialized]
        [Tooltip("车体碰撞音源")]
        protected AudioSource m_crashSnd;
        /// <summary>
        /// 碰撞体节点
        /// </summary>
        [NonSerialized]
        [Tooltip("碰撞体节点")]
        public Transform m_trans_colliders;
        /// <summary>
        /// 质心偏移
        /// </summary>
        [Tooltip("质心偏移")]
        [SerializeField]
        public Vector3 centerOfMassOffset;
        /// <summary>
        /// 车体碰撞火花
        /// </summary>
        [Tooltip("车体碰撞火花")]
        [SerializeField]
        public ParticleSystem m_sparks;
        /// <summary>
        /// 赛车车轮对象列表
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车车轮对象列表")]
        public GroundWheel[] m_wheels;
        /// <summary>
        /// 赛车刚体所附带的所有碰撞体
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车刚体所附带的所有碰撞体")]
        public Collider[] m_bodyColliders;
        /// <summary>
        /// 赛车刚体的前碰撞体
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车刚体的前、中、后碰撞体")]
        public Collider m_frontCollider;
        /// <summary>
        /// 赛车刚体的中碰撞体
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车刚体的前、中、后碰撞体")]
        public Collider m_midCollider;
        /// <summary>
        /// 赛车刚体的后碰撞体
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车刚体的前、中、后碰撞体")]
        public Collider m_rearCollider;

        /// <summary>
        /// 加速输入，取值范围[-1,1]
        /// </summary>
        [NonSerialized]
        [Tooltip("加速输入，取值范围[-1,1]")]
        public float m_accelInput;
        /// <summary>
        /// 转向输入，取值范围[-1,1]
        /// </summary>
        [NonSerialized]
        [Tooltip("转向输入，取值范围[-1,1]")]
        public float m_steerInput;

        /// <summary>
        /// 赛车在空中时的俯仰输入(绕X轴旋转)
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车在空中时的俯仰输入(绕X轴旋转)")]
        public float m_pitchInput;
        /// <summary>
        /// 赛车在空中时的偏航输入(绕Y轴旋转)
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车在空中时的偏航输入(绕Y轴旋转)")]
        public float m_yawInput;
        /// <summary>
        /// 赛车在空中时的翻滚输入(绕Z轴旋转)
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车在空中时的翻滚输入(绕Z轴旋转)")]
        public float m_rollInput;

        /// <summary>
        /// 世界坐标下的当前位置
        /// </summary>
        [NonSerialized]
        [Tooltip("世界坐标下的当前位置")]
        public Vector3 m_position;
        /// <summary>
        /// 世界坐标下的旋转量
        /// </summary>
        [NonSerialized]
        [Tooltip("世界坐标下的旋转量")]
        public Quaternion m_rotation;
        /// <summary>
        /// 世界坐标下的当前速度其方向
        /// </summary>
        [NonSerialized]
        [Tooltip("世界坐标下的当前速度方向")]
        public Vector3 m_velocityDir = Vector3.forward;
        /// <summary>
        /// 世界坐标下的当前速度
        /// </summary>
        [NonSerialized]
        [Tooltip("世界坐标下的当前速度")]
        public Vector3 m_velocity;
        /// <summary>
        /// 世界坐标下的当前角速度
        /// </summary>
        [NonSerialized]
        [Tooltip("世界坐标下的当前角速度")]
        public Vector3 m_angularVelocity;
        /// <summary>
        /// 局部坐标系下的速度(如果有碰撞的刚体，则为相对于此刚体的相对速度)??
        /// </summary>
        [NonSerialized]
        [Tooltip("局部坐标系下的速度(如果有碰撞的刚体，则为相对于此刚体的相对速度)??")]
        public Vector3 m_localVelocity;
        /// <summary>
        /// 局部坐标系下的角速度
        /// </summary>
        [NonSerialized]
        [Tooltip("局部坐标系下的角速度")]
        public Vector3 m_localAngularVel;
        /// <summary>
        /// 赛车前方矢量
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车前方矢量")]
        public Vector3 m_forwardDir;
        /// <summary>
        /// 赛车右方矢量
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车右方矢量")]
        public Vector3 m_rightDir;
        /// <summary>
        /// 赛车左方矢量
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车左方矢量")]
        public Vector3 m_leftDir;
        /// <summary>
        /// 赛车上方矢量
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车上方矢量")]
        public Vector3 m_upDir;
        /// <summary>
        /// 赛车下方矢量
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车上方矢量")]
        public Vector3 m_downDir;
        /// <summary>
        /// 赛车当前重力反向
        /// </summary>
        [NonSerialized]
        [Tooltip("当前赛车重力反向")]
        public Vector3 m_gravityUp = Vector3.up;
        /// <summary>
        /// 赛车当前重力方向
        /// </summary>
        [NonSerialized]
        [Tooltip("当前赛车重力方向")]
        public Vector3 m_gravityDown = Vector3.down;
        /// <summary>
        /// 所有轮子与地面接触点的平均法线方向
        /// </summary>
        [NonSerialized]
        [Tooltip("所有轮子与地面接触点的平均法线方向")]
        public Vector3 wheelNormalAverage = CYBEVIK_TransformUtil.Vector3_up;
        /// <summary>
        /// 赛车前方矢量和重力反方向矢量{m_gravityUp}之间的点积
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车前方矢量和重力反方向矢量{m_gravityUp}之间的点积")]
        public float m_forwardDot;
        /// <summary>
        /// 赛车右方矢量和重力反方向矢量{m_gravityUp}之间的点积
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车右方矢量和重力反方向矢量{m_gravityUp}之间的点积")]
        public float m_rightDot;
        /// <summary>
        /// 赛车上方矢量和重力反方向矢量{m_gravityUp}之间的点积
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车上方矢量和重力反方向矢量{m_gravityUp}之间的点积")]
        public float m_upDot;
        /// <summary>
        /// 距离地面高度，从地面以下4开始计算
        /// </summary>
        [NonSerialized]
        [Tooltip("距离地面高度，从地面以下4开始计算")]
        public float m_height;
        /// <summary>
        /// 当前位置对应的曲线路径的顶点，即路面中心点
        /// </summary>
        [NonSerialized]
        [Tooltip("当前位置对应的曲线路径的顶点，即路面中心点")]
        public Vector3 m_atPathPos = new Vector3();
        /// <summary>
        /// 赛车位置相对道路中心在左右方向上的位置,左负右正
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车位置相对道路中心在左右方向上的位置,左负右正")]
        public float m_relToPathCenter;
        /// <summary>
        /// 赛车位置距离道路中心在左右方向上的距离，非负数
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车位置距离道路中心在左右方向上的距离，非负数")]
        public float m_farFromPathCenter;
        /// <summary>
        /// 赛车位置对应的赛道地点的世界上方向矢量，与归一化的重力方向恰好相反
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车位置对应的赛道地点的世界上方向矢量，与归一化的重力方向恰好相反")]
        public Vector3 m_PathUpDir = Vector3.up;
        /// <summary>
        /// 赛车位置对应的赛道顶点的世界前方向矢量
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车位置对应的赛道顶点的世界前方向矢量")]
        public Vector3 m_PathForwardDir = Vector3.forward;
        /// <summary>
        /// 赛车位置对应的赛道顶点的世界右方向矢量
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车位置对应的赛道顶点的世界右方向矢量")]
        public Vector3 m_PathRightDir = Vector3.right;
        /// <summary>
        /// 标志当前赛车沿着赛道的运动方向，1：前进，-1：后退，0:未判断
        /// </summary>
        [NonSerialized]
        [Tooltip("标志当前赛车沿着赛道的运动方向，1：前进，-1：后退，0:未判断")]
        public int m_moveDirByTrack = 1;
        /// <summary>
        /// 标志当前赛车沿着赛道的面向方向，1：前方，-1：后方，0:未判断
        /// </summary>
        [NonSerialized]
        [Tooltip("标志当前赛车沿着赛道的面向方向，1：前方，-1：后方，0:未判断")]
        public float m_faceDirByTrack = 1f;
        /// <summary>
        /// 当前位置对应的曲线路径段落ID
        /// </summary>
        [NonSerialized]
        [Tooltip("当前位置对应的曲线路径段落ID")]
        public int m_atSegID = -1;
        /// <summary>
        /// 当前位置对应的曲线上距离最近的顶点ID(位于所在段落下的子ID)
        /// </summary>
        [NonSerialized]
        [Tooltip("当前位置对应的曲线上距离最近的顶点ID(位于所在段落下的子ID)")]
        public int m_atSegPointID = -1;
        /// <summary>
        /// 当前赛车所在的圈数,从1开始,0表示还未到达起点线
        /// </summary>
        [NonSerialized]
        [Tooltip("当前赛车所在的圈数,从1开始,0表示还未到达起点线")]
        public int m_atLoop = -1;
        /// <summary>
        /// 前一次位于当前位置对应的当前圈内的曲线上距离
        /// </summary>
        [NonSerialized]
        [Tooltip("前一次位于当前位置对应的当前圈内的曲线上距离")]
        public float m_pathDisPre;
        /// <summary>
        /// 位于当前位置对应的曲线上距离，计算所有圈数
        /// </summary>
        [NonSerialized]
        [Tooltip("位于当前位置对应的曲线上距离，计算所有圈数")]
        public float m_pathDisTotal;
        /// <summary>
        /// 当前圈内，位于当前位置对应的曲线上距离
        /// </summary>
        [NonSerialized]
        [Tooltip("当前圈内，位于当前位置对应的曲线上距离")]
        public float m_pathDis;
        /// <summary>
        /// 刹车对输出转速变化快慢(转速插值)的基本影响因子
        /// </summary>
        [NonSerialized]
        [Tooltip("刹车对输出转速变化快慢(转速插值)的基本影响因子")]
        protected float m_brakeFactorBase = 0.5f;
        /// <summary>
        /// 本帧是否需要刷新路径点位置
        /// </summary>
        [NonSerialized]
        [Tooltip("本帧是否需要刷新路径点位置")]
        protected bool m_refreshPathPos;
        /// <summary>
        /// 当前路径段落下的相机滚角度
        /// </summary>
        [NonSerialized]
        [Tooltip("当前路径段落下的相机滚角度")]
        public float m_cameraRollDegree;
        #endregion

        #region 非表现属性 Gameplay
        /// <summary>
        /// 无敌状态计数
        /// </summary>
        [NonSerialized]
        [Tooltip("无敌状态计数")]
        public CYBEVIK_Tick m_invincibleTick = new CYBEVIK_Tick();
        /// <summary>
        /// 忽略物理形态计数,此时刚体休眠，不允许重置
        /// </summary>
        [NonSerialized]
        [Tooltip("忽略物理形态计数,此时刚体休眠，不允许重置")]
        public CYBEVIK_Tick m_ignorePhysicsTick = new CYBEVIK_Tick();
        /// <summary>
        /// 是否正在重置
        /// </summary>
        [NonSerialized]
        [Tooltip("是否正在重置")]
        public bool m_isResetting;
        /// <summary>
        /// 是否已经脱离赛道
        /// </summary>
        [NonSerialized]
        [Tooltip("是否已经脱离赛道")]
        public bool m_outOfTrack;
        /// <summary>
        /// 是否到达终点
        /// </summary>
        [NonSerialized]
        [Tooltip("是否到达终点")]
        public bool m_reachEnd;
        /// <summary>
        /// 是否是AI控制
        /// </summary>
        [SerializeField]
        [Tooltip("是否是AI控制")]
        public bool m_isAI;
        /// <summary>
        /// 赛车ID
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车ID")]
        public int m_ID;
        /// <summary>
        /// 模型名称
        /// </summary>
        [NonSerialized]
        [Tooltip("模型名称")]
        public string m_modelName;
        /// <summary>
        /// 实时赛车速度大小，单位:米/秒
        /// </summary>
        [NonSerialized]
        [Tooltip("实时赛车速度大小，单位:米/秒")]
        public float m_velSize;
        /// <summary>
        /// 实时赛车速度大小，单位:千米/小时
        /// </summary>
        [NonSerialized]
        [Tooltip("实时赛车速度大小，单位:千米/小时")]
        public float m_velSizeKPH;
        /// <summary>
        /// 世界坐标下的当前角速度大小，单位：度/秒
        /// </summary>
        [NonSerialized]
        [Tooltip("世界坐标下的当前角速度大小，单位：度/秒")]
        public float m_angularVelMagnitude;
        /// <summary>
        /// 用于显示的实时赛车速度大小，单位:米/秒
        /// </summary>
        [NonSerialized]
        [Tooltip("用于显示的实时赛车速度大小，单位:米/秒")]
        protected float m_showVelocity;
        /// <summary>
        /// 实时赛车速度大小的平方
        /// </summary>
        [NonSerialized]
        [Tooltip("实时赛车速度大小的平方")]
        public float m_sqrVelMagnitude;
        /// <summary>
        /// 赛车本帧经过的距离，单位:米
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车本帧经过的距离，单位:米")]
        public float m_passedDistance;
        /// <summary>
        /// AI当前的跟随路径编号
        /// </summary>
        [NonSerialized]
        [Tooltip("AI当前的跟随路径编号")]
        [Range(0, 10)]
        public int m_aiPathNumber;
        /// <summary>
        /// 头像图标ID
        /// </summary>
        [NonSerialized]
        [Tooltip("头像图标ID")]
        public int m_PortraitID;
        /// <summary>
        /// 相机跟踪优先权，优先权越高越容易被相聚跟踪
        /// </summary>
        [NonSerialized]
        [Tooltip("相机跟踪优先权，优先权越高越容易被相聚跟踪")]
        public float m_cameraFocusPriority;
        /// <summary>
        /// 当前是否正处于车身碰撞状态
        /// </summary>
        [NonSerialized]
        [Tooltip("标记当前是否正处于车身碰撞状态")]
        public bool m_inBodyCrashing;

        /// <summary>
        /// 当前关卡配置
        /// </summary>
        [NonSerialized]
        [Tooltip("当前关卡配置")]
        public LevelConfig m_lvCfg;

        /// <summary>
        /// 刚体状态参数
        /// </summary>
        [NonSerialized]
        [Tooltip("刚体状态参数")]
        public CYBEVIK_RigidbodyState m_rigidState;
        /// <summary>
        /// 是否让刚体自由运动，即不进行任何的旋转和速度校正
        /// </summary>
        [NonSerialized]
        [Tooltip("是否让刚体自由运动，即不进行任何的旋转和速度校正")]
        public bool m_freeMotion;
        /// <summary>
        /// 刚体自由旋转时间计数
        /// </summary>
        [NonSerialized]
        [Tooltip("刚体自由旋转时间计数")]
        public float m_freeMotionTick;
        /// <summary>
        /// 是否全部车轮位于地
        /// </summary>
        [NonSerialized]
        [Tooltip("当前赛车是否全部车轮位于地面")]
        public bool m_allWheelsAtGround;
        /// <summary>
        /// 当前着地的轮子数目
        /// </summary>
        [NonSerialized]
        [Tooltip("当前着地的轮子数目")]
        public int m_groundedWheels;
        /// <summary>
        /// 之前赛车是否位于地面
        /// </summary>
        [NonSerialized]
        [Tooltip("之前赛车是否位于空中")]
        public bool m_atGroundBefore;
        /// <summary>
        /// 当前赛车是否位于地面，只要有一个车轮着地就算位于地面
        /// </summary>
        [NonSerialized]
        [Tooltip("当前赛车是否位于地面，只要有一个车轮着地就算位于地面")]
        public bool m_atGround;
        /// <summary>
        /// 侧向打滑程度，如果没有漂移，则为0
        /// </summary>
        [NonSerialized]
        [Tooltip("侧向打滑程度，如果没有漂移，则为0")]
        public float m_sideScape;
        /// <summary>
        /// 赛车当前是否在侧向漂移
        /// </summary>
        [NonSerialized]
        [Tooltip("赛车当前是否在侧向漂移")]
        public bool m_sideSlipping;
        /// <summary>
        /// 当前所在的可行驶碰撞体
        /// </summary>
        [NonSerialized]
        [Tooltip("当前所在的可行驶碰撞体")]
        public Collider m_driveColliderAt;
        /// <summary>
        /// 当前所在的可行驶碰撞体所在的层
        /// </summary>
        [NonSerialized]
        [Tooltip("当前所在的可行驶碰撞体所在的层")]
        public int m_driveColliderAtLayer;
        /// <summary>
        /// 是否某个车轮所位于的碰撞体发生了变化
        /// </summary>
        [NonSerialized]
        [Tooltip("是否某个车轮所位于的碰撞体发生了变化")]
        public bool m_wheelColliderChanged;
        /// <summary>
        /// 当前所进入的赛道外空间次数总计
        /// </summary>
        [NonSerialized]
        [Tooltip("当前所进入的赛道外空间次数总计")]
        public float m_externalSpaceTick;

        /// <summary>
        /// 虚状态透明材质
        /// </summary>
        [SerializeField]
        [Tooltip("虚状态时身体使用的材质")]
        public Material m_virtualMaterial;
        /// <summary>
        /// 显示材质管理器
        /// </summary>
        [NonSerialized]
        [Tooltip("显示材质管理器")]
        public CYBEVIK_MaterialHandler m_materialHandler;
        /// <summary>
        /// 原始材质显示器
        /// </summary>
        [NonSerialized]
        [Tooltip("原始材质显示器")]
        public CYBEVIK_MaterialView m_orgView;
        /// <summary>
        /// 虚状态材质显示器
        /// </summary>
        [NonSerialized]
        [Tooltip("虚状态材质显示器")]
        public CYBEVIK_MaterialView m_virtualView;
        /// <summary>
        /// 虚状态开关
        /// </summary>
        [NonSerialized]
        [Tooltip("虚状态开关")]
        protected CYBEVIK_Toogle m_virualState = new CYBEVIK_Toogle();
        /// <summary>
        /// 虚状态持续时长
        /// </summary>
        [NonSerialized]
        [Tooltip("虚状态持续时长")]
        public float m_virtualTimeMax = 3f;
        /// <summary>
        /// 虚状态倒计时
        /// </summary>
        [NonSerialized]
        [Tooltip("虚状态倒计时")]
        protected float m_virtualCountDown;

        /// <summary>
        /// 当前使用的环境特效触发器
        /// </summary>
        [NonSerialized]
        [Tooltip("当前使用的环境特效触发器")]
        public EnvEffectTrigger m_envEffectTrigger;
        /// <summary>
        /// 特效节点
        /// </summary>
        [NonSerialized]
        [Tooltip("特效节点")]
        protected Transform m_trans_effects;
        /// <summary>
        /// 风速特效节点
        /// </summary>
        [NonSerialized]
        [Tooltip("风速特效节点")]
        public Transform m_trans_winds;
        /// <summary>
        /// 尾焰节点
        /// </summary>
        [NonSerialized]
        [Tooltip("尾焰节点")]
        public Transform m_trans_TailFlame;
        /// <summary>
        /// 风速环装特效节点
        /// </summary>
        [NonSerialized]
        [Tooltip("风速环装特效节点")]
        public Transform m_trans_windRings;
        /// <summary>
        /// 风速特效开关
        /// </summary>
        [NonSerialized]
        [Tooltip("风速特效开关")]
        public CYBEVIK_Toogle m_toogle_winds = new CYBEVIK_Toogle();
        /// <summary>
        /// 环境特效节点
        /// </summary>
        [NonSerialized]
        [Tooltip("环境特效节点")]
        protected GameObject[] m_objs_enviroEffects;

        /// <summary>
        /// 速度线控制器
        /// </summary>
        [NonSerialized]
        [Tooltip("速度线控制器")]
        protected SpeedLineControler m_speedLineControler;

        /// <summary>
        /// 遮挡测试器
        /// </summary>
        [NonSerialized]
        [Tooltip("遮挡测试器")]
        public CYBEVIK_Lod m_lod;

        /// <summary>
        /// 车身替代变换对象
        /// </summary>
        [NonSerialized]
        [Tooltip("车身替代变换对象")]
        public CYBEVIK_TransformUtil m_normalOrien = new CYBEVIK_TransformUtil();
        
        /// <summary>
        /// Raised at the very end of ResetPosition, after the car has been moved, its velocity set
        /// and its state flags cleared, so handlers see the reset state.
        /// </summary>
        public event Action OnResetPosition;
        /// <summary>
        /// Raised from setOutOfTrack only when m_outOfTrack changes from false to true, so it fires
        /// once per departure until ResetPosition clears the flag.
        /// </summary>
        public event Action OnOutOfTrack;

        /// <summary>
        /// Receives the new segment ID and point ID whenever UpdateRoad finds a segment different
        /// from the one found in the previous fixed step.
        /// </summary>
        protected event Action<int, int> OnSegmentChanged;
        /// <summary>
        /// A new handler is called at once with the current segment and point IDs and only then
        /// subscribed, so it starts with the present state. Before the first UpdateRoad both IDs
        /// are -1. A null handler is ignored.
        /// </summary>
        public void AddEvent_OnSegmentChanged(Action<int, int> _event)
        {
            if (_event != null)
            {
                _event(m_atSegID, m_atSegPointID);
                OnSegmentChanged += _event;
            }
        }

        /// <summary>
        /// 合并网格过程中产生的资源
        /// </summary>
        [NonSerialized]
        [Tooltip("合并网格过程中产生的资源")]
        private List<UnityEngine.Object> m_assetsCreated = new List<UnityEngine.Object>();

        #endregion
        #endregion
        #region 流程

        /// <summary>
        /// The base behaviour waits on this flag, which loadVehicle sets only after every loading
        /// step has finished.
        /// </summary>
        protected override bool IsWaitingInitsFinished()
        {
            return m_isAllInited;
        }

        /// <summary>
        /// The loading order matters. Part swapping comes first so that component and node lookups
        /// see the replaced parts. Components must exist before the controller, the colliders and
        /// the abilities use m_motor and m_weaponOperator. Materials and the virtual view need the
        /// combined model and the colliders.
        /// </summary>
        public void loadVehicle(VehicleConfig config)
        {
            m_isAI = config.m_isAI;
            m_modelName = config.m_modelName;
            m_aiPathNumber = config.m_aiPathNumber;

            // Cached here because UpdateRoad compares the car's height against this config's
            // m_groundH on every step.
            m_lvCfg = LevelMaster.M_Inst.CurrentLevelConfig;

            // Parts are replaced with DestroyImmediate before loadComponenets, so the
            // GetComponentsInChildren calls in loadComponenets only find the new parts.
            loadUserVehicleParts();
            loadComponenets();
            reloadController(config);

            // The player's body is combined in place, while AI cars of an already-seen model clone
            // a cached combined mesh. See loadCombinedModel.
            loadCombinedModel();
            // Runs after the combine, so the original material view is built from the gameObject
            // as it looks once combining is done.
            loadMaterials();
            loadAudios();
            // loadColliders ends with SetRigidBody, which reads m_motor.m_suspensionDistance, so
            // it must follow loadComponenets.
            loadColliders();
            loadEffects();

            // The virtual-state callbacks use m_virtualView from loadMaterials and m_bodyColliders
            // from loadColliders, so the virtual state only works after both have run.
            loadVirtalView();

            // Players only. The operator is added to m_weaponOperator's GameObject, so that lookup
            // must already have succeeded.
            loadActiveAbilities();

            VehicleMaster.M_Inst.registColliders(this);

            // Every vehicle that loads sets itself as the focus, so the last one loaded keeps
            // focus until something else changes it.
            VehicleMaster.Inst.FocusVehicle = this;

            // Seeds m_position, the velocities and the direction vectors before the first fixed
            // step. m_velSize is still 0 here, so no passed distance is computed.
            UpdateParams();
            m_isAllInited = true;
        }

        protected void loadComponenets()
        {
            // Each single lookup takes the first match in this object or its descendants. m_wheels
            // collects every GroundWheel, in hierarchy order.
            m_motor = transform.GetComponentInChildren<Motor>();
            m_transmission = transform.GetComponentInChildren<Transmission>();
            // The transmission is given the same motor that this vehicle uses.
            if (m_transmission != null) m_transmission.m_motor = m_motor;
            m_weaponOperator = transform.GetComponentInChildren<WeaponOperator>();
            m_wheels = transform.GetComponentsInChildren<GroundWheel>();

            m_trans_body = CYBEVIK_NodeUtil.Find("body", transform);
            m_trans_suspensions = CYBEVIK_NodeUtil.Find("suspensions", transform);
            // AI cars use the CYBEVIK_LodIOC variant. loadColliders checks for this type before it
            // hands the body colliders to the LOD.
            if (m_isAI)
            {
                m_lod = transform.GetComponent<CYBEVIK_LodIOC>();
            }
            else
            {
                m_lod = transform.GetComponent<CYBEVIK_Lod>();
            }
                
            // m_trans_tires lines up with m_wheels index by index. Each entry is the "tire" child
            // of the wheel at the same index, and markIgnorPhysics toggles them.
            m_trans_tires = new Transform[m_wheels.Length];
            for (int i = 0; i < m_wheels.Length; i++)
            {
                m_trans_tires[i] = CYBEVIK_NodeUtil.Find("tire", m_wheels[i].transform);
            }
        }

        /// <summary>
        /// Makes sure exactly one control scheme is attached. AI gets an AIController plus a
        /// Navigator, and any PlayerInput is removed. A player gets PlayerInput, and any AI
        /// components are removed.
        /// </summary>
        protected void reloadController(VehicleConfig config)
        {
            GameObject go_this = gameObject;
            if (m_isAI)
            {
                CYBEVIK_NodeUtil.DestroyComponent<PlayerInput>(go_this);
                CYBEVIK_NodeUtil.CreateComponent<AIController>(go_this);
                // The navigator's look-ahead distance comes straight from the vehicle config.
                CYBEVIK_NodeUtil.CreateComponent<CYBEVIK.Util.Curcy.Navigator>(go_this).setLookAhead(config.m_lookAhead);

                // AI cars get focus priority 1 and players get 10, so the camera prefers the
                // player car.
                m_cameraFocusPriority = 1f;
                m_PortraitID = config.m_PortraitID;
            }
            else
            {
                CYBEVIK_NodeUtil.DestroyComponent<AIController>(go_this);
                CYBEVIK_NodeUtil.DestroyComponent<CYBEVIK.Util.Curcy.Navigator>(go_this);
                CYBEVIK_NodeUtil.CreateComponent<PlayerInput>(go_this);
                m_cameraFocusPriority = 10f;

                RootData root = DataRoot.M_Inst.m_data;
                // The player's portrait comes from saved pack data, stored minus one. AI portraits
                // come from the config unchanged.
                m_PortraitID = root.m_PackData.m_PortraitID - 1;
            }
        }

        /// <summary>
        /// Player cars only. Entry 4 of the saved part array selects the base vehicle, entry 0 the
        /// front part and entry 1 the rear part.
        /// </summary>
        protected void loadUserVehicleParts()
        {
            if (m_isAI)
            {
                return;
            }
            GameObject go_this = gameObject;
            int[] parts = DataRoot.M_Inst.m_data.m_PackData.m_usingVehicleParts;
            int selectIndex = parts[4];
            AllVehicleParts parts_all = DataRoot.M_Inst.m_data.m_allVehicleParts;
            string curModel = parts_all.getVehicleName(selectIndex).m_ShortEnName;
            //-- 加载用户选定的前机甲
            int modelIndexFront = parts[0];
            CYBEVIK_Data datasFront = parts_all.getData(new string[] { "Front" });
            string partName_Front = datasFront.getData(modelIndexFront).m_name;
            // A part is replaced only when its name differs from the base model's short name. Both
            // the top-level node and its copy under "body" are replaced.
            if (!curModel.Equals(partName_Front))
            {
                reloadVehiclePart(go_this, "front", partName_Front);
                reloadVehiclePart(go_this, "body/front", partName_Front);
            }
            CYBEVIK_Data datasRear = parts_all.getData(new string[] { "Rear" });
            int modelIndexRear = parts[1];
            string partName_Rear = datasRear.getData(modelIndexRear).m_name;
            if (!curModel.Equals(partName_Rear))
            {
                reloadVehiclePart(go_this, "rear", partName_Rear);
                reloadVehiclePart(go_this, "body/rear", partName_Rear);
            }
        }

        /// <summary>
        /// Loads the prefab named after the part, clones its child at the same path, and puts the
        /// clone where the old node was: same parent, local pose, name, layer and sibling order.
        /// Then it destroys the old node and the loaded prefab instance. If the prefab has no such
        /// child, the method returns and leaves the existing node untouched.
        /// </summary>
        protected void reloadVehiclePart(GameObject userVehicle, string partType, string partName)
        {
            Transform targetPart = userVehicle.transform.FindChild(partType);
            GameObject sourcePart = targetPart.gameObject;
            string loadPath = Def.STR_Vehicles + "/" + "vehicle_" + partName;
            GameObject sourceVehicle = CYBEVIK_Resource.LoadGameObject(loadPath);
            Transform sourceTrans = sourceVehicle.transform.FindChild(partType);
            if (sourceTrans == null)
            {
                return;
            }
            GameObject createPart = UnityEngine.Object.Instantiate(sourceTrans.gameObject) as GameObject;
            Transform trans_createPart = createPart.transform;
            trans_createPart.SetParent(targetPart.parent);
            trans_createPart.localPosition = targetPart.localPosition;
            trans_createPart.localRotation = targetPart.localRotation;
            // Keeping the old name keeps path lookups such as "front" or "body/front" working
            // after the swap.
            trans_createPart.name = targetPart.name;
            createPart.layer = sourcePart.layer;
            trans_createPart.SetSiblingIndex(targetPart.GetSiblingIndex());
            // DestroyImmediate removes the node within this call, so later lookups in the same
            // frame cannot find the old part.
            UnityEngine.Object.DestroyImmediate(sourcePart);
            UnityEngine.Object.DestroyImmediate(sourceVehicle);
        }

        /// <summary>
        /// Runs once, guarded by m_trans_sounds. The sounds holder is instantiated as a child at
        /// the vehicle's current pose, and its crash source is registered with the audio master.
        /// </summary>
        protected virtual void loadAudios()
        {
            Transform parent = transform;
            Vector3 position = parent.position;
            Quaternion quaternion = parent.rotation;
            if (m_trans_sounds == null)
            {
                string path = Def.STR_Vehicles + "/" + Def.STR_sounds;
                GameObject sndHolder = CYBEVIK_Resource.LoadGameObject(path, parent, ResourceMode.Auto, Def.STR_sounds, position, quaternion);
                m_trans_sounds = sndHolder.transform;
                m_crashSnd = CYBEVIK_NodeUtil.MatchComponent<AudioSource>(Def.STR_crash, m_trans_sounds);
                AudioMaster.Inst.registerAudioSource(m_crashSnd);
            }
        }

        protected virtual void loadColliders()
        {
            Transform parent = transform;
            Vector3 position = parent.position;
            Quaternion quaternion = parent.rotation;

            // Runs once, guarded by m_trans_colliders. The front, middle and rear colliders are
            // matched by their Def paths from the vehicle root.
            if (m_trans_colliders == null)
            {
                string path = Def.STR_Vehicles + "/" + Def.STR_colliders;
                GameObject colliderHolder = CYBEVIK_Resource.LoadGameObject(path, parent, ResourceMode.Auto, Def.STR_colliders, position, quaternion);
                m_trans_colliders = colliderHolder.transform;
                m_frontCollider = CYBEVIK_NodeUtil.MatchComponent<Collider>(Def.Path_frontcollider, transform);
                m_midCollider = CYBEVIK_NodeUtil.MatchComponent<Collider>(Def.Path_midcollider, transform);
                m_rearCollider = CYBEVIK_NodeUtil.MatchComponent<Collider>(Def.Path_rearcollider, transform);
                // Collects every collider under the vehicle at this moment. showVitualView moves
                // each of them to a different layer.
                m_bodyColliders = transform.GetComponentsInChildren<Collider>();
                if (m_lod is CYBEVIK_LodIOC)
                {
                    ((CYBEVIK_LodIOC)m_lod).addCollider(m_bodyColliders);
                }
                // Called only after the collider holder exists, so the rigidbody is configured
                // with its colliders in place.
                SetRigidBody();
            }
        }

        /// <summary>
        /// A static cache shared by every Vehicle instance. It maps an AI model name to the first
        /// combined mesh object made for that model, so later AI cars of the same model clone it
        /// instead of combining again.
        /// </summary>
        private static Dictionary<string, GameObject> combinedVehicleMeshes = new Dictionary<string, GameObject>();

        /// <summary>
        /// Only empties the table. The cached GameObjects themselves are not destroyed here.
        /// </summary>
        public static void ClearCombinedTable()
        {
            combinedVehicleMeshes.Clear();
        }

        /// <summary>
        /// Takes one of three paths. A player combines the "body" node in place with textures
        /// capped at 512. The first AI car of a model combines its whole object into one mesh and
        /// caches the result. Later AI cars of that model strip their mesh components and clone the
        /// cached object.
        /// </summary>
        protected void loadCombinedModel()
        {
            GameObject target = null;
            GameObject newObj = null;
            CYBEVIK_CombineMeshes cm = null;
            if (!m_isAI)
            {
                Transform trans_body = CYBEVIK_NodeUtil.Find("body", transform);
                target = trans_body.gameObject;
                CYBEVIK_CombineObjects combineObj = target.AddComponent<CYBEVIK_CombineObjects>();
                combineObj.m_combineToNewGO = false;
                combineObj.m_combineColliders = false;
                combineObj.m_recursiveCleanInvisible = false;
                combineObj.m_maxTextureSize = 512;
                cm = combineObj;
            }
            else
            {
                if (!combinedVehicleMeshes.ContainsKey(m_modelName))
                {
                    target = gameObject;
                    CYBEVIK_CombineMeshes cem = target.AddComponent<CYBEVIK_CombineMeshes>();
                    cm = cem;
                    // The motor and battery views are replaced before the combine, so they become
                    // part of the single merged mesh.
                    reloadAIModelAndMaterial(target);
                    cem.m_allInOneMesh = true;
                }
                else
                {
                    // The mesh components are cleared before the cached clone is attached, so the
                    // car shows only the clone.
                    CYBEVIK_CombineMeshes.ClearMeshComponenets(gameObject);
                    GameObject go = combinedVehicleMeshes[m_modelName];
                    Transform trans_go = go.transform;
                    // The clone is parented to this vehicle and copies the cached object's local
                    // position and rotation.
                    newObj = go = CYBEVIK_NodeUtil.CloneGameObject(go);
                    Transform trans_new = go.transform;
                    trans_new.SetParent(transform);
                    trans_new.localPosition = trans_go.localPosition;
                    trans_new.localRotation = trans_go.localRotation;
                }
            }
            if (cm != null)
            {
                cm.m_removeCombinededMeshFilter = true;
                cm.m_removeCombinededMeshFilter = true;
                // Assets created while combining are appended to m_assetsCreated, and releaseRes
                // destroys them later.
                newObj = cm.Combine(m_assetsCreated);
                if (m_isAI)
                {
                    // Reached only when the model name was absent from the table, so Add does not
                    // meet a duplicate key.
                    combinedVehicleMeshes.Add(m_modelName, newObj);
                }
            }
            // For AI cars, the combined renderers are registered as high-detail renderers with the
            // LOD, and the car is marked visible from far away.
            if (m_isAI)
            {
                Renderer[] renders = newObj.GetComponentsInChildren<Renderer>();
                m_lod.addHighLevelRenders(renders);
                m_lod.m_visibleFaraway = true;
            }
            // The combine component is no longer needed after Combine has run.
            UnityEngine.Object.Destroy(cm);
        }

        /// <summary>
        /// A static cache shared by every instance, so the motor and battery prefab is loaded at
        /// most once, on the first successful load.
        /// </summary>
        private static GameObject m_battery_motor;

        /// <summary>
        /// Copies the "motor" and "battery" views from that prefab into "body/motor" and
        /// "body/battery" of the target. If the prefab cannot be loaded, the model is left as it
        /// is.
        /// </summary>
        private void reloadAIModelAndMaterial(GameObject target)
        {
            if (m_battery_motor == null)
            {
                m_battery_motor = CYBEVIK_Resource.loadAsset<GameObject>("vehicles/motor_battery");
            }
            GameObject obj = m_battery_motor;
            if (obj == null)
            {
                return;
            }
            CYBEVIK_ModelProcessor.ReplaceView(obj, "motor", target, "body/motor");
            CYBEVIK_ModelProcessor.ReplaceView(obj, "battery", target, "body/battery");
        }

        /// <summary>
        /// Runs once, guarded by m_materialHandler. It builds one view holding the object's current
        /// materials and one using the serialized m_virtualMaterial, and showVitualView switches
        /// between them.
        /// </summary>
        protected void loadMaterials()
        {
            if (m_materialHandler != null)
            {
                return;
            }
            m_materialHandler = new CYBEVIK_MaterialHandler();
            m_orgView = m_materialHandler.createOrgView(gameObject);
            m_virtualView = m_materialHandler.createView(m_virtualMaterial);
        }

        /// <summary>
        /// Player cars only, and only once. initAbilities is called right after the component is
        /// added.
        /// </summary>
        protected void loadActiveAbilities()
        {
            if (m_isAI)
            {
                return;
            }
            if (m_abilityOperator == null)
            {
                m_abilityOperator = m_weaponOperator.gameObject.AddComponent<AbilityOperator>();
                m_abilityOperator.initAbilities();
            }
        }

        /// <summary>
        /// Only visual effects run per frame. All physics and race state are refreshed in
        /// OnFixedUpdate.
        /// </summary>
        protected override void OnUpdate()
        {
            EffectControl();
        }

        /// <summary>
        /// UpdateParams runs first so that UpdateRoad sees this step's position and direction.
        /// GetGroundedWheels runs after both, so the wheel normal and m_atGround used by
        /// UpdateParams always come from the previous fixed step.
        /// </summary>
        protected override void OnFixedUpdate()
        {
            UpdateParams();

            UpdateRoad();

            GetGroundedWheels();

            UpdateCollision();
        }

        /// <summary>
        /// 更新参数
        /// </summary>
        private void UpdateParams()
        {
            // m_velSize and m_position still hold the previous step's values here. The distance is
            // measured from the old position, and when the previous speed was 0, m_passedDistance
            // keeps its old value.
            if (m_velSize > 0f)
            {
                m_passedDistance = (transform.position - m_position).magnitude;
            }
            m_position = transform.position;

            m_velocity = m_rigidBody.velocity;
            m_velocityDir = m_velocity.normalized;
            m_velSize = m_velocity.magnitude;
            m_velSizeKPH = m_velSize * CYBEVIK_Math.MPS2KPH;
            m_localVelocity = transform.InverseTransformDirection(m_velocity);

            m_angularVelocity = m_rigidBody.angularVelocity;
            // Converts rad/s to deg/s. For example, an angular speed of 3.14159 rad/s gives 180.
            m_angularVelMagnitude = m_angularVelocity.magnitude * Mathf.Rad2Deg;
            m_localAngularVel = transform.InverseTransformDirection(m_angularVelocity);

            m_sqrVelMagnitude = m_velocity.sqrMagnitude;

            m_rotation = transform.rotation;
            m_forwardDir = m_rotation * CYBEVIK_TransformUtil.Vector3_forward;
            m_rightDir = m_rotation * CYBEVIK_TransformUtil.Vector3_right;
            m_leftDir = -m_rightDir;
            m_upDir = m_rotation * CYBEVIK_TransformUtil.Vector3_up;
            m_downDir = -m_upDir;
            // Each dot product is the cosine between a body axis and the current up direction of
            // gravity. For example, m_upDot is 1 when upright, 0 when on the side and -1 when
            // upside down.
            m_forwardDot = Vector3.Dot(m_forwardDir, m_gravityUp);
            m_rightDot = Vector3.Dot(m_rightDir, m_gravityUp);
            m_upDot = Vector3.Dot(m_upDir, m_gravityUp);
            // On the ground, the reference orientation uses the averaged wheel contact normal. In
            // the air it uses the body's own up.
            Quaternion qt = CYBEVIK_Math.LookRotation(((m_atGround) ? wheelNormalAverage : m_upDir), m_forwardDir);
            m_normalOrien.UpdateDirection(ref qt);

            // Cleared on every step. ResetPosition sets it true after its own UpdateParams call,
            // so it reads true until the next fixed step.
            m_isResetting = false;
            // While physics is ignored, the body is put back to sleep on every step and the
            // displayed speed is left unchanged.
            if (m_ignorePhysicsTick.Value != 0)
            {
                m_rigidBody.Sleep();
            }
            else
            {
                m_showVelocity = m_velSize;
                m_rigidBody.WakeUp();
            }
        }

        /// <summary>
        /// 更新路径位置
        /// </summary>
        private void UpdateRoad()
        {
            // Lets the wheels' shared contact collider update m_driveColliderAt before the path
            // checks below use its layer.
            updateRoadAt();
            if (LevelMaster.Inst.m_mainPath != null)
            {
                // Once off the track, path tracking stops. The height check below still runs
                // against the last known path point.
                if (m_outOfTrack == false)
                {
                    Vector3 pos = m_position;
                    int pre_segId = m_atSegID;

                    CYBEVIK_CurvyUtil curPath = LevelMaster.M_Inst.CurvyPath;
                    // RefreshPathPos makes the next query start with both IDs at -1, the same
                    // values they hold before the first query.
                    if (m_refreshPathPos)
                    {
                        m_refreshPathPos = false;
                        m_atSegID = -1;
                        m_atSegPointID = -1;
                    }
                    curPath.GetNearestPointTF(pos, ref m_atSegID, ref m_atSegPointID, ref m_atPathPos, ref m_moveDirByTrack);
                    m_pathDis = curPath.getDistance(m_atSegID, m_atSegPointID);

                    // Only the first query infers the lap. A car in the second half of the path is
                    // taken to be behind the start line. For example, with path length 1000 (half
                    // 500), a distance of 950 gives lap 0 and a distance of 20 gives lap 1.
                    if (m_atLoop < 0)
                    {
                        if (m_pathDis > curPath.m_pathLenHalf)
                        {
                            m_atLoop = 0;
                        }
                        else
                        {
                            m_atLoop = 1;
                        }
                    }
                    else
                    {
                        // -1 means no lap event this step. A value of 0 or more is passed to the
                        // passive abilities.
                        float leftLoopCountForEvent = -1;

                        int loopCount = LevelMaster.M_Inst.CurrentLevelConfig.m_loopCount;
                        // A segment id lower than the previous one, with the distance dropping by
                        // more than half the path, means the car has wrapped past the start line.
                        // Once m_reachEnd is set, laps are no longer counted.
                        if (m_atSegID < pre_segId && (m_pathDisPre - m_pathDis) > curPath.m_pathLenHalf && (!m_reachEnd))
                        {
                            // Trace with loopCount 3. Wrapping while in lap 2 moves to lap 3 and,
                            // for the player, shows the finish line. Wrapping while in lap 3 sets
                            // m_reachEnd, leaves m_atLoop at 3 and records the finish.
                            m_pathDis = 0f;
                            m_reachEnd = (m_atLoop + 1 > loopCount);
                            if (!m_reachEnd)
                            {
                                m_atLoop++;
                                if (!m_isAI && (m_atLoop + 1) > loopCount)
                                {
                                    LevelMaster.M_Inst.showFinishLine(true);
                                }
                                if (m_abilityOperator != null)
                                {
                                    m_abilityOperator.checkPassiveAbilities(AbilityWorkCondition.OnLoopNew, m_atLoop);
                                }
                            }
                            else
                            {
                                VehicleMaster.M_Inst.genFinishedRecord(this);
                            }
                            // Laps still left after the wrap. For example, entering lap 2 of 3
                            // gives 1, and finishing gives 0.
                            leftLoopCountForEvent = loopCount - m_atLoop;
                        }
                        // Passing the half-way mark adds half a lap. For example, in lap 2 of 3,
                        // passing distance 500 on a path of 1000 gives 1.5.
                        if (m_pathDis >= curPath.m_pathLenHalf & m_pathDisPre < curPath.m_pathLenHalf)
                        {
                            leftLoopCountForEvent = loopCount - m_atLoop + 0.5f;
                        }
                        if (leftLoopCountForEvent >= 0 && m_abilityOperator != null)
                        {
                            m_abilityOperator.checkPassiveAbilities(AbilityWorkCondition.OnLoopLeft, leftLoopCountForEvent);
                        }
                    }
                    // Laps below zero count as zero. For example, lap 2 with a path of 1000 and an
                    // in-lap distance of 300 gives 2300, and lap 0 gives just the in-lap distance.
                    m_pathDisTotal = Math.Max(0, m_atLoop) * LevelMaster.Inst.CurvyPath.m_pathLen + m_pathDis;
                    // Kept for the next step's wrap and half-way checks.
                    m_pathDisPre = m_pathDis;

                    CYBEVIK_CurvyCacheUnit unit = curPath.getUnit(m_atSegID, m_atSegPointID);
                    CYBEVIK_PathConfigData pathCfg = curPath.getPathConfig(m_atSegID);

                    m_PathUpDir = unit.m_upward;
                    // Each segment's path config decides the gravity direction from the cached
                    // point's down and forward vectors. m_gravityUp, its negation, feeds the dot
                    // products and the height below.
                    m_gravityDown = pathCfg.getGravity(unit.m_downward, unit.m_forward);
                    m_gravityUp = -m_gravityDown;
                    m_PathForwardDir = unit.m_forward;

                    // +1 when the car faces along the path's forward direction and -1 when it
                    // faces against it.
                    m_faceDirByTrack = CYBEVIK_Math.Sign(Vector3.Dot(m_PathForwardDir, m_forwardDir));
                    // In Unity's left-handed frame, Cross(up, forward) points to the road's right.
                    // A car 3 units right of the centre gets +3, and one 3 units left gets -3.
                    Vector3 dirRight = Vector3.Cross(m_PathUpDir, m_PathForwardDir);
                    Vector3 vehToPath = m_position - m_atPathPos;
                    m_relToPathCenter = Vector3.Dot(vehToPath, dirRight);
                    m_farFromPathCenter = Mathf.Abs(m_relToPathCenter);
                    // The side-distance check is skipped while physics is ignored. It marks the
                    // car out of track only beyond half the road width plus the margin, and not
                    // while on the shortcut layer or while m_externalSpaceTick is above zero.
                    if (m_ignorePhysicsTick.Value == 0)
                    {
                        float space = pathCfg.m_driveSpace_BeyondRoad;
                        space = 10f;
                        if (m_farFromPathCenter > PhysicsMaster.M_Inst.HalfRoadWidth + space)
                        {
                            bool outOfTrack = true;
                            if (m_driveColliderAtLayer == PhysicsMaster.M_Inst.m_layer_shortcut)
                            {
                                outOfTrack = false;
                            }
                            if (m_externalSpaceTick > 0)
                            {
                                outOfTrack = false;
                            }
                            if (outOfTrack)
                            {
                                setOutOfTrack();
                            }
                        }
                    }
                    // Fired after every path field for this step has been updated, so handlers can
                    // read them.
                    if (pre_segId != m_atSegID && OnSegmentChanged != null)
                    {
                        OnSegmentChanged(m_atSegID, m_atSegPointID);
                    }
                }
                // Height is measured along gravity-up from a point 4 units below the path centre.
                // A car 1 unit above the path point gets a height of 5. Anything below the level's
                // m_groundH counts as out of track.
                Vector3 posGround = m_atPathPos + m_gravityDown * 4f;
                Vector3 vecFromGround = m_position - posGround;
                m_height = Vector3.Dot(vecFromGround, m_gravityUp);
                if (m_height < m_lvCfg.m_groundH)
                {
                    setOutOfTrack();
                }
            }
            else
            {
                // Without a main path, up is the opposite of physics gravity, or world up when
                // gravity is zero. The path point is the car's position flattened to y = 0, and
                // the height is 0.
                m_PathUpDir = (Physics.gravity.sqrMagnitude == 0f) ? Vector3.up : -Physics.gravity.normalized;
                m_PathForwardDir = m_forwardDir;
                m_atPathPos = m_position;
                m_height = 0f;
                m_atPathPos.y = 0f;
            }
            // Recomputed in both branches so that it always matches the current up and forward
            // directions.
            m_PathRightDir = Vector3.Cross(m_PathUpDir, m_PathForwardDir);
            // Called by every vehicle on every fixed step. The InRacing check guards the finish
            // sequence.
            checkGameEnd();
        }

        /// <summary>
        /// 检查游戏是否终止
        /// </summary>
        protected void checkGameEnd()
        {
            // Ends the race either when the player car reaches the end or when the "GameEnd" input
            // button is pressed, whichever car's step notices it first.
            bool gameOver = CrossPlatformInputManager.OnButtonDown("GameEnd");
            if (m_reachEnd && !m_isAI || gameOver)
            {
                if (RacingMasters.InRacing)
                {
                    RacingMasters.SetState(RacingState.Finished);
                    VehicleMaster.M_Inst.generateAllRecord();

                    RaceRecord userRecord = VehicleMaster.M_Inst.getUserRecord();
                    // Ranks 1 to 3 open the win page, and any rank above 3 opens the fail page.
                    if(userRecord.m_rank > 3)
                    {
                        UIPages.M_Inst.m_GameFail.Open();
                    }
                    else
                    {
                        UIPages.M_Inst.m_GameWin.Open();
                    }
                }
            }
        }

        /// <summary>
        /// 刷新赛车当前位置参数
        /// </summary>
        protected void updateRoadAt()
        {
            // Skipped while physics is ignored. m_wheelColliderChanged stays set, so the check
            // runs on the first step after physics resumes.
            if(m_ignorePhysicsTick.Value != 0)
            {
                return;
            }
            if (m_wheelColliderChanged)
            {
                Collider col = null;
                bool hasSearchIsFinished = false;
                // Takes the first wheel that has a contact collider. Every wheel after it must
                // touch that same collider. For example, [null, A, A, A] gives A, while [A, null,
                // A, A] or [A, B, A, A] fails.
                foreach (GroundWheel wheel in m_wheels)
                {
                    if (hasSearchIsFinished)
                    {
                        if (!col.Equals(wheel.m_contactPoint.m_collider))
                        {
                            hasSearchIsFinished = false;
                            break;
                        }
                    }
                    else
                    {
                        col = wheel.m_contactPoint.m_collider;
                        if (col != null)
                        {
                            hasSearchIsFinished = true;
                        }
                    }
                }
                if (hasSearchIsFinished)
                {
                    // Acts only when the agreed collider differs from the current one. A non-road
                    // collider marks the car out of track and keeps the previous
                    // m_driveColliderAt, so the layer then still comes from the previous collider.
                    if (m_driveColliderAt == null || !m_driveColliderAt.Equals(col))
                    {
                        bool isRoadCollider = LevelMaster.M_Inst.isRoadCollider(col);
                        if (!isRoadCollider)
                        {
                            setOutOfTrack();
                        }
                        else
                        {
                            m_driveColliderAt = col;
                        }
                        if(m_driveColliderAt == null)
                        {
                            m_driveColliderAtLayer = -1;
                        }
                        else
                        {
                            m_driveColliderAtLayer = m_driveColliderAt.gameObject.layer;
                        }
                    }
                }
                // Cleared even when the wheels did not agree, so nothing is checked again until a
                // wheel reports another change.
                m_wheelColliderChanged = false;
            }
        }

        /// <summary>
        /// 获取四轮悬挂系统的目标切线过渡因子
        /// </summary>
        /// <param name="limit"></param>
        /// <returns></returns>
        public float getCrossF(float limit = -1)
        {
            // Maps the signed side offset onto the cross-section path. Negative offsets wrap by
            // adding its length, and the result is clamped to [0, length]. For example, with
            // length 20 an offset of -3 becomes 17 and an offset of 25 becomes 20.
            CYBEVIK_CurvyUtil crossPath = LevelMaster.M_Inst.CurvyCross;
            float farFromPathCenter = m_relToPathCenter;
            if (farFromPathCenter < 0)
            {
                farFromPathCenter += crossPath.m_pathLen;
            }
            farFromPathCenter = Mathf.Clamp(farFromPathCenter, 0, crossPath.m_pathLen);
            float tf = crossPath.getTF(farFromPathCenter);
            // Only a limit within [0, 1] changes the result. The default of -1 returns the path
            // parameter unchanged.
            if (limit >= 0 && limit <= 1f)
            {
                float tf2 = tf;
                if (tf > 0.5f)
                {
                    tf = 1f - Mathf.Clamp(0f, limit, 1f - tf);
                }
                else
                {
                    tf = Mathf.Clamp(0f, limit, 1f - tf);
                }
            }
            return tf;
        }

        /// <summary>
        /// 标记已经脱离赛道
        /// </summary>
        protected void setOutOfTrack()
        {
            // Ignored while physics is ignored. After the first call, later calls do nothing until
            // ResetPosition clears m_outOfTrack.
            if(m_ignorePhysicsTick.Value != 0)
            {
                return;
            }
            if (m_outOfTrack == false)
            {
                m_outOfTrack = true;
                if (OnOutOfTrack != null)
                {
                    OnOutOfTrack();
                }
                // For the player only, leaving the track also reduces shell durability, when
                // player data exists, and cuts the driving prize.
                if (!m_isAI)
                {
                    if (m_motor.m_playerData != null)
                    {
                        m_motor.m_playerData.cutShellDuarability();
                    }
                    LevelResult.Inst.cutPrize_Drive();
                }
            }
        }

        public bool isFoucedByCamera()
        {
            return CameraControl.Inst.m_target == transform;
        }

        /// <summary>
        /// 设置用于显示的实时速度值
        /// </summary>
        /// <param name="showVelocity"></param>
        public void setShowVelocity(float showVelocity)
        {
            // Overrides the displayed speed. UpdateParams overwrites it with the real speed on
            // every step in which physics is active.
            m_showVelocity = showVelocity;
        }
        /// <summary>
        /// 获取用于显示的实时速度值
        /// </summary>
        /// <returns></returns>
        public float getShowVelocity()
        {
            return m_showVelocity;
        }

        #region UI
        public int getPortraitID()
        {
            return m_PortraitID;
        }
        /// <summary>
        /// The player shows the saved nickname. AI cars show the Chinese name looked up by model
        /// name.
        /// </summary>
        public string getNickName()
        {
            RootData root = DataRoot.M_Inst.m_data;
            if (!m_isAI)
            {
                return root.m_PackData.m_NickName;
            }
            return root.m_allVehicleParts.getChineseName(m_modelName);
        }
        #endregion

        /// <summary>
        /// 获取工作是否已经完成，当准备工作完成后，此属性值设置为false，当整个工作完成后(即比赛完毕后),此属性值设置为true
        /// </summary>
        public bool isWorkFinished
        {
            get
            {
                // A player is finished once the whole race is in the Finished state. An AI car is
                // finished once it reaches the end.
                if (!m_isAI)
                {
                    return RacingMasters.AtState(RacingState.Finished);
                }
                return m_reachEnd;
            }
        }

        /// <summary>
        /// 最外层工作是否开始，例如比赛还没有开始,引擎就不工作。但是准备工作已经开始
        /// </summary>
        public bool isWorking
        {
            get
            {
                if (!m_isAI)
                {
                    // A player works while a level exists, the race is running and the battery is
                    // not empty. An AI car works from the race start until it reaches the end.
                    return (LevelMaster.M_Inst != null && RacingMasters.InRacing && !m_motor.isBatteryEmpty());
                }
                return RacingMasters.RacingStarted() && !m_reachEnd;
            }
        }

        public bool Invincible
        {
            get
            {
                // A counter rather than a flag. Each entry into the virtual state adds one and
                // each exit removes one.
                return m_invincibleTick.Value > 0;
            }
        }

        /// <summary>
        /// 获取玩家输入加速量
        /// </summary>
        /// <returns></returns>
        public float getPlayerAccel()
        {
            return m_accelInput;
        }

        /// <summary>
        /// 设置引擎输出量
        /// </summary>
        /// <param name="f"></param>
        public void SetAccel(float f)
        {
            // Player and AI input values are clamped to [-1, 1]. DoBrake writes m_accelInput
            // directly and bypasses this clamp.
            f = Mathf.Clamp(f, -1f, 1f);
            m_accelInput = f;
        }

        /// <summary>
        /// 施加刹车力
        /// </summary>
        public void DoBrake()
        {
            // Sets acceleration against the forward local velocity, with a size of min(|vz|, 1) ×
            // 5. For example, vz = 0.4 gives -2, vz = 12 gives -5 and vz = -3 gives +5.
            // getBrakeFactor clamps these values back into [-1, 1].
            float forward = m_localVelocity.z;
            float absoluteAccel = Mathf.Clamp(forward, -1f, 1f);
            m_accelInput = -Mathf.Abs(absoluteAccel) * CYBEVIK_Math.Sign(forward) * 5f;
        }

        /// <summary>
        /// 设置转向输出
        /// </summary>
        /// <param name="f"></param>
        public void SetSteer(float f)
        {
            f = Mathf.Clamp(f, -1f, 1f);
            m_steerInput = f;
        }

        /// <summary>
        /// Air-control inputs are clamped the same way as accelerate and steer.
        /// </summary>
        public void SetPitch(float f)
        {
            f = Mathf.Clamp(f, -1f, 1f);
            m_pitchInput = f;
        }

        public void SetYaw(float f)
        {
            f = Mathf.Clamp(f, -1f, 1f);
            m_yawInput = f;
        }

        public void SetRoll(float f)
        {
            f = Mathf.Clamp(f, -1f, 1f);
            m_rollInput = f;
        }

        /// <summary>
        /// 设置刚体参数
        /// </summary>
        protected void SetRigidBody()
        {
            // The rigidbody is looked up once and reused.
            if (m_rigidBody == null)
            {
                m_rigidBody = GetComponent<Rigidbody>();
            }
            // Lowers the centre of mass by the motor's suspension distance. For example, an offset
            // of (0, 0.2, 0) with a suspension distance of 0.5 gives (0, -0.3, 0).
            m_rigidBody.centerOfMass = centerOfMassOffset + new Vector3(0, -m_motor.m_suspensionDistance, 0);
            // 125.66371 is 40π rad/s, that is 7200 degrees per second. The current limit is raised
            // to this value but never lowered.
            float maxAngularVelocity = 125.66371f;
            if (m_rigidBody.maxAngularVelocity < maxAngularVelocity)
            {
                m_rigidBody.maxAngularVelocity = maxAngularVelocity;
            }

            // The state object is created on the first call and re-captured from the rigidbody on
            // later calls. recoverParams restores it when the car lands.
            if (m_rigidState == null)
            {
                m_rigidState = new CYBEVIK_RigidbodyState(m_rigidBody);
            }
            else
            {
                m_rigidState.setInitialParams(m_rigidBody);
            }
        }

        /// <summary>
        /// Sums the contact normals of the grounded wheels and normalises the sum. For example,
        /// (0,1,0) plus (0,0.8,0.6) gives about (0, 0.949, 0.316). With no wheel grounded the sum
        /// stays zero, and UpdateParams then uses the body's up instead.
        /// </summary>
        protected void GetGroundedWheels()
        {
            m_groundedWheels = 0;

            wheelNormalAverage = CYBEVIK_TransformUtil.Vector3_zero;
            int wheelLen = m_wheels.Length;
            for (int i = 0; i < wheelLen; i++)
            {
                GroundWheel wheel = m_wheels[i];
                if (wheel.m_grounded)
                {
                    wheelNormalAverage.x += wheel.m_contactPoint.m_normal.x;
                    wheelNormalAverage.y += wheel.m_contactPoint.m_normal.y;
                    wheelNormalAverage.z += wheel.m_contactPoint.m_normal.z;
                    m_groundedWheels++;
                }
            }
            wheelNormalAverage.Normalize();

            m_atGroundBefore = m_atGround;
            m_atGround = m_groundedWheels > 0;
            // True only when exactly four wheels are grounded.
            m_allWheelsAtGround = (m_groundedWheels == 4);

            // On the step the car lands, free motion ends and the saved rigidbody parameters are
            // restored.
            if (m_atGround && !m_atGroundBefore)
            {
                stopFreeMotion();
                m_rigidState.recoverParams();
            }
        }

        /// <summary>
        /// 判断赛车是否在正向前进
        /// </summary>
        /// <returns></returns>
        public bool isPositiveAdancing()
        {
            return m_moveDirByTrack > 0 && m_faceDirByTrack > 0;
        }

        /// <summary>
        /// Moving forward, only negative input counts. With a base of 0.5, input -1 gives 0.5 and
        /// input 0.6 gives 0. Stopped or reversing, only positive input counts, so input 0.6 gives
        /// 0.3.
        /// </summary>
        public float getBrakeFactor()
        {
            float zAxis = m_localVelocity.z;
            float iBrakeFactor = 0f;
            if (zAxis > 0f)
            {
                iBrakeFactor = -m_brakeFactorBase * Mathf.Clamp(m_accelInput, -1f, 0f);
            }
            else if (zAxis <= 0f)
            {
                iBrakeFactor = m_brakeFactorBase * Mathf.Clamp(m_accelInput, 0f, 1f);
            }
            return iBrakeFactor;
        }

        /// <summary>
        /// Enters free motion for recoverTime and keeps only (1 - lostVelocity) of the cached
        /// velocity, with lostVelocity clamped to [0, 1]. For example, 0.3 at 20 m/s leaves 14. It
        /// then adds the force and torque as mass-independent accelerations in local space.
        /// </summary>
        public void applyExternRelForce(Vector3 force, Vector3 torque, float recoverTime, float lostVelocity)
        {
            startFreeMotion(recoverTime);

            if (lostVelocity > 0)
            {
                lostVelocity = Mathf.Clamp01(lostVelocity);
                m_rigidBody.velocity = m_velocity * (1f - lostVelocity);
            }
            m_rigidBody.AddRelativeForce(force, ForceMode.Acceleration);
            m_rigidBody.AddRelativeTorque(torque, ForceMode.Acceleration);
        }

        /// <summary>
        /// 进入自由运动状态
        /// </summary>
        public void startFreeMotion(float timeSpan)
        {
            if (!m_freeMotion)
            {
                m_freeMotion = true;
            }
            // Keeps the longer of the remaining time and the requested time. For example, 0.5 s
            // left and a request of 0.2 s keeps 0.5 s.
            m_freeMotionTick = Mathf.Max(m_freeMotionTick, timeSpan);
        }

        /// <summary>
        /// 停止自由运动状态
        /// </summary>
        /// <returns></returns>
        public void stopFreeMotion()
        {
            if (m_freeMotion)
            {
                m_freeMotionTick = 0;
                m_freeMotion = false;
            }
        }

        /// <summary>
        /// 获取车速百分比[0, 1] 
        /// </summary>
        /// <returns></returns>
        public float getSpeedPercent()
        {
            // Not clamped, so it exceeds 1 when the car goes faster than the motor's maximum
            // speed.
            return m_velSize / m_motor.m_MaxSpeed;
        }

        /// <summary>
        /// 标记忽略物理形态
        /// </summary>
        public void markIgnorPhysics(bool ignorePhysics, bool hideView = false)
        {
            // Keeps a counter, so every call with true needs a matching call with false. The view
            // is hidden only when hideView is set and the counter stays above zero. A call with
            // hideView false shows the view again even while the counter is still above zero.
            if (ignorePhysics)
            {
                m_ignorePhysicsTick.Increase();
            }
            else
            {
                m_ignorePhysicsTick.Decrease();
            }
            bool activeObj = true;
            if (hideView && (m_ignorePhysicsTick.Value > 0))
            {
                activeObj = false;
            }
            if (m_ignorePhysicsTick.Value == 0)
            {
                activeObj = true;
            }
            m_trans_body.gameObject.SetActive(activeObj);
            m_trans_sounds.gameObject.SetActive(activeObj);
            m_trans_colliders.gameObject.SetActive(activeObj);
            foreach (Transform t in m_trans_tires)
            {
                t.gameObject.SetActive(activeObj);
            }

            // Sleeps or wakes the body according to this call's argument. UpdateParams keeps it
            // asleep anyway while the counter is above zero.
            if (ignorePhysics)
            {
                m_rigidBody.Sleep();
            }
            else
            {
                m_rigidBody.WakeUp();
            }
        }

        /// <summary>
        /// 幻形车轮共享车轮材质
        /// </summary>
        public void shareWheelMaterials()
        {
            // Eight fixed tire paths. makeWheelMaterial skips any path that does not exist or has
            // no MeshRenderer.
            string[] path_tires = { "front/suspensionFL/wheel/tire/tireView",
                                  "front/suspensionFR/wheel/tire/tireView",
                                  "front/TopWheels/wheelFL/tire/tireView",
                                  "front/TopWheels/wheelFR/tire/tireView",
                                  "rear/suspensionRL/wheel/tire/tireView",
                                  "rear/suspensionRR/wheel/tire/tireView",
                                  "rear/TopWheels/wheelRL/tire/tireView",
                                  "rear/TopWheels/wheelRR/tire/tireView"};
            foreach (string path in path_tires)
            {
                makeWheelMaterial(path);
            }
        }

        public void makeWheelMaterial(string path)
        {
            Transform tWheel = m_transform.Find(path);
            if (tWheel != null)
            {
                MeshRenderer mWheel = tWheel.GetComponent<MeshRenderer>();
                if (mWheel != null)
                {
                    mWheel.material = mWheel.sharedMaterial;
                }
            }
        }

        /// <summary>
        /// 统一悬挂器的前后置距离
        /// </summary>
        protected void unitSuspensionDistance()
        {
            // Reads z from "front/suspensionFL" and "rear/suspensionRL", sets both front
            // suspensions to +half and both rear suspensions to -half of their distance, and
            // shifts the body by the amount the front moved. For example, 1.6 and -1.2 give ±1.4
            // and a body shift of -0.2.
            Transform tFr = m_transform.Find("front/suspensionFL");
            Transform tRr = m_transform.Find("front/suspensionFR");
            Transform tFl = m_transform.Find("rear/suspensionRL");
            Transform tRl = m_transform.Find("rear/suspensionRR");
            float disFr = tFr.localPosition.z;
            float disRr = tFl.localPosition.z;
            float disAxis = Mathf.Abs(disFr - disRr);
            float disAxisHalf = disAxis * 0.5f;
            setPosZ(tFr, disAxisHalf);
            setPosZ(tRr, disAxisHalf);
            setPosZ(tFl, -disAxisHalf);
            setPosZ(tRl, -disAxisHalf);


            float carBodyChangedZ = disAxisHalf - disFr;
            Transform tBody = m_transform.Find("body");
            setPosZ(tBody, carBodyChangedZ + tBody.localPosition.z);
        }

        /// <summary>
        /// 设置节点的z轴坐标
        /// </summary>
        /// <param name="_trans"></param>
        /// <param name="z"></param>
        protected void setPosZ(Transform _trans, float z)
        {
            Vector3 tPos = _trans.localPosition;
            tPos.z = z;
            _trans.localPosition = tPos;
        }

        /// <summary>
        /// 统一悬挂器的高度
        /// </summary>
        protected void unitSuspensionHeight()
        {
            // Includes inactive suspensions. Every suspension is raised to the highest local y
            // found, and -100 only marks that nothing has been read yet. For example, 0.3 and 0.35
            // both become 0.35.
            Suspension[] susps = m_transform.GetComponentsInChildren<Suspension>(true);
            if (susps.Length == 0)
            {
                return;
            }
            float highSusp = -100f;
            foreach (Suspension susp in susps)
            {
                if (highSusp == -100f)
                {
                    highSusp = susp.transform.localPosition.y;
                }
                highSusp = Mathf.Max(highSusp, susp.transform.localPosition.y);
            }
            foreach (Suspension susp in susps)
            {
                Vector3 pos = susp.transform.localPosition;
                pos.y = highSusp;
                susp.transform.localPosition = pos;
            }
        }

        public void ResetPosition()
        {
            // Places the car 3 units above the path centre along gravity-up, facing the path's
            // forward direction with the path's up.
            m_position = m_atPathPos + m_gravityUp * 3f;
            
            CYBEVIK_CurvyCacheUnit unit = LevelMaster.M_Inst.CurvyPath.getUnit(m_atSegID, m_atSegPointID);
            m_forwardDir = unit.m_forward;
            m_rotation = CYBEVIK_Math.LookRotation(m_PathForwardDir, m_PathUpDir);
            
            m_transform.rotation = m_rotation;
            m_transform.position = m_position;
            m_rigidBody.angularVelocity = CYBEVIK_TransformUtil.Vector3_zero;
            // Restarts the car at half the motor's maximum speed along the path. For example, a
            // maximum of 40 gives 20.
            m_rigidBody.velocity = m_PathForwardDir * 0.5f * m_motor.m_MaxSpeed;

            // The virtual state makes the car invincible and moves its body colliders to the
            // cloaked layer while the timer runs.
            startVirualTime();

            // m_position already holds the new spot, so any passed distance computed here is 0.
            // The cached velocity is taken from the value just set on the rigidbody.
            UpdateParams();

            m_outOfTrack = false;
            // Set after UpdateParams has cleared it, so it stays true until the next fixed step.
            m_isResetting = true;
            stopFreeMotion();
            m_motor.resetDriveState();

            if(OnResetPosition != null)
            {
                OnResetPosition();
            }
        }


        /// <summary>
        /// The flag is consumed by the next UpdateRoad, which then queries the path with both IDs
        /// at -1.
        /// </summary>
        public void RefreshPathPos()
        {
            m_refreshPathPos = true;
        }

        /// <summary>
        /// Updates the rigidbody and the main cached velocity fields at once, so callers in the
        /// same step see the new value. The km/h and squared-speed caches wait for the next
        /// UpdateParams.
        /// </summary>
        public void setVelocity(Vector3 velocity)
        {
            m_velocity = velocity;
            m_velocityDir = m_velocity.normalized; ;
            m_velSize = m_velocity.magnitude;
            m_rigidBody.velocity = m_velocity;
            m_localVelocity = transform.InverseTransformDirection(m_velocity);
        }

        public void gotMaxVelocity()
        {
            // Sets the motor's full maximum speed along the current path direction.
            setVelocity(m_PathForwardDir * m_motor.m_MaxSpeed);
        }

        /// <summary>
        /// Runs once, guarded by m_trans_effects. The effects holder is instantiated as a child at
        /// the vehicle's pose.
        /// </summary>
        protected virtual void loadEffects()
        {
            Transform parent = transform;
            Vector3 position = parent.position;
            Quaternion quaternion = parent.rotation;

            if (m_trans_effects == null)
            {
                string path_effect = Def.STR_Vehicles + "/" + Def.STR_effects;
                GameObject effectsHolder = CYBEVIK_Resource.LoadGameObject(path_effect, transform, ResourceMode.Auto, Def.STR_effects, position, quaternion);
                m_trans_effects = effectsHolder.transform;

                // Needs m_trans_effects, which was assigned just above.
                loadWindEffects();
                if (!m_isAI)
                {
                    // Only player cars get a speed-line controller. EffectControl and ClearEffects
                    // skip it when it is null.
                    m_speedLineControler = m_trans_effects.GetComponentInChildren<SpeedLineControler>();
                    m_speedLineControler.DoInit();
                }
                //--尾焰
                m_trans_TailFlame = m_trans_effects.Find("TailFlame");
                // The tail flame takes its local position from a marker node on the car's rear,
                // when both nodes exist.
                Transform tEffectPos = transform.Find("rear/effects_pos/TailFlame");
                if (m_trans_TailFlame != null && tEffectPos != null)
                {
                    m_trans_TailFlame.localPosition = tEffectPos.localPosition;
                }
                if (!m_isAI)
                {
                    // The player's shadow projector copies its position, aspect ratio and size
                    // from the ShadowParams on the car's marker node.
                    Transform tShadow = m_trans_effects.Find("Shadow");
                    Transform tShadowPos = transform.Find("rear/effects_pos/Shadow");
                    if (tShadow != null && tShadowPos != null)
                    {
                        tShadow.localPosition = tShadowPos.localPosition;
                        Projector projector = tShadow.GetComponent<Projector>();
                        ShadowParams projectorParams = tShadowPos.GetComponent<ShadowParams>();
                        if (projector != null && projectorParams != null)
                        {
                            projector.aspectRatio = projectorParams.m_aspectRatio;
                            projector.orthographicSize = projectorParams.m_orthographicSize;
                        }
                    }
                }
                if (m_isAI)
                {
                    // AI cars keep only the particle systems named Def.STR_Outer in the tail flame
                    // and lose the shadow.
                    Transform tTailFlame = CYBEVIK_NodeUtil.Find(Def.STR_TailFlame, m_trans_effects);
                    if (tTailFlame != null)
                    {
                        ParticleSystem[] pss = tTailFlame.GetComponentsInChildren<ParticleSystem>();
                        foreach (ParticleSystem ps in pss)
                        {
                            GameObject go = ps.gameObject;
                            if (go.name != Def.STR_Outer)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                    Transform tShadow = CYBEVIK_NodeUtil.Find(Def.STR_Shadow, m_trans_effects);
                    if (tShadow != null)
                    {
                        tShadow.gameObject.SetActive(false);
                    }
                }
                // Every car starts with the wind node off. For players, the wind toggle turns it
                // on and off.
                Transform tWinds = CYBEVIK_NodeUtil.Find(Def.STR_Winds, m_trans_effects);
                if (tWinds != null)
                {
                    tWinds.gameObject.SetActive(false);
                }

                Transform trans_enviroHolder = CYBEVIK_NodeUtil.Find(Def.STR_Enviro, m_trans_effects);

                // Every transform that ListChildren returns under the environment holder is
                // stored, and the same holder drives the environment effect trigger.
                Transform[] enviroEffects = CYBEVIK_NodeUtil.ListChildren(trans_enviroHolder, true).ToArray();
                m_objs_enviroEffects = new GameObject[enviroEffects.Length];
                for (int i = 0; i < m_objs_enviroEffects.Length; i++)
                {
                    m_objs_enviroEffects[i] = enviroEffects[i].gameObject;
                }
                m_envEffectTrigger = new EnvEffectTrigger(trans_enviroHolder);


                //- 胎痕
                loadTireMark(m_transform.Find("rear/suspensionRL/wheel"));
                // Tire marks go on the two rear wheels, and a missing wheel node is skipped.
                loadTireMark(m_transform.Find("rear/suspensionRR/wheel"));
            }
        }

        private void loadTireMark(Transform _loadTo)
        {
            if (_loadTo == null)
            {
                return;
            }
            // The mark object is created under a holder that VehicleMaster returns for this
            // vehicle's name, not under the vehicle itself.
            Transform parents = VehicleMaster.M_Inst.getVehicleAdherent(name);
            GameObject prefabObj =  CYBEVIK_Resource.LoadGameObject("vehicles/tireMark", parents);
            TireMarkCreate tmc = prefabObj.GetComponent<TireMarkCreate>();
            tmc.Init(_loadTo);
        }

        /// <summary>
        /// 特效控制
        /// </summary>
        public virtual void EffectControl()
        {
            // The speed-line type depends on the drive state: rushing shows rush lines, anything
            // else shows common lines. Only player cars have a controller, so the empty type is
            // effectively unused.
            if (m_speedLineControler != null)
            {
                SpeedLineControler.LineType lineType = SpeedLineControler.LineType.empty;
                if (!m_isAI)
                {
                    if (m_motor.getDriveState() == Motor.DriveState.Rushing)
                    {
                        lineType = SpeedLineControler.LineType.rush;
                    }
                    else
                    {
                        lineType = SpeedLineControler.LineType.common;
                    }
                }
                m_speedLineControler.setSpeedLine(m_velSize, lineType);
            }
        }

        /// <summary>
        /// 清除特效
        /// </summary>
        public virtual void ClearEffects()
        {
            if (m_speedLineControler != null)
            {
                m_speedLineControler.setSpeedLine(0f);
            }
        }

        /// <summary>
        /// 加载风速特效
        /// </summary>
        protected void loadWindEffects()
        {
            if (!m_isAI)
            {
                m_trans_winds = CYBEVIK_NodeUtil.Find(Def.STR_Winds, m_trans_effects);
                m_trans_windRings = CYBEVIK_NodeUtil.Find(Def.STR_WindRings, m_trans_winds);

                // Turning the winds on shows the node, switches the camera to view 3 and plays the
                // rush-start sound. Turning them off hides the node, switches to view 0 and plays
                // the nitro-stop sound.
                m_toogle_winds.OnToogle = (bool toogle) =>
                {
                    if (m_trans_winds == null)
                    {
                        return;
                    }
                    GameObject go = m_trans_winds.gameObject;
                    if (go.activeSelf != toogle)
                    {
                        go.SetActive(toogle);
                    }
                    CameraControl ccInst = CameraControl.M_Inst;
                    if (toogle)
                    {
                        ccInst.setCameraView(3);
                        m_motor.playRushStartSnd();
                    }
                    else
                    {
                        ccInst.setCameraView(0);
                        m_motor.playNitroStopSnd();
                    }
                };
                // Called once at load to apply the off state, which also sets camera view 0 and
                // plays the stop sound.
                m_toogle_winds.OnToogle(false);

            }
        }

        /// <summary>
        /// 环境特效
        /// 切换环境特效开关
        /// </summary>
        public void toogleEnvEffect(EnvEffectTriggerType triggerType, bool onOrOff)
        {
            // Does nothing until loadEffects has created the trigger.
            if (m_envEffectTrigger != null)
            {
                m_envEffectTrigger.toogle(triggerType, onOrOff);
            }
        }


        /// <summary>
        /// 加载假像视图
        /// </summary>
        private void loadVirtalView()
        {
            // Each on callback adds one to the invincibility counter and each off callback removes
            // one, then the materials and collider layers are switched.
            m_virualState.OnToogle =
                (bool toogle) =>
                {
                    if (toogle)
                    {
                        m_invincibleTick.Increase();
                    }
                    else
                    {
                        m_invincibleTick.Decrease();
                    }
                    showVitualView(toogle);
                };

            // Leaving the virtual state is allowed only when a box of half-extents
            // M_physicSizeHalf around the car overlaps no collider on the m_allColliders layers,
            // with triggers ignored.
            m_virualState.CouldClose = () =>
            {
                int layerFlag = PhysicsMaster.M_Inst.m_allColliders;
                int colNum = Physics.OverlapBoxNonAlloc(m_position, M_physicSizeHalf, M_colliders, m_rotation, layerFlag, QueryTriggerInteraction.Ignore);
                return colNum == 0;
            };
        }

        /// <summary>
        /// A one-slot buffer is enough because only whether the count is zero matters.
        /// </summary>
        private static UnityEngine.Collider[] M_colliders = new UnityEngine.Collider[1];
        private static Vector3 M_physicSize = new Vector3(2.6f, 1.2f, 4.2f);
        /// <summary>
        /// Half-extents for OverlapBoxNonAlloc, which describe a box of 2.6 × 1.2 × 4.2.
        /// </summary>
        private static Vector3 M_physicSizeHalf = new Vector3(1.3f, 0.6f, 2.1f);

        /// <summary>
        /// 标记进入虚状态
        /// </summary>
        /// <param name="inVirtual"></param>
        public void markInVirtual(bool inVirtual)
        {
            if (inVirtual)
            {
                m_virualState.MarkOn();
            }
            else
            {
                m_virualState.MarkOff();
            }
        }

        /// <summary>
        /// 开始虚状态计时
        /// </summary>
        public void startVirualTime()
        {
            // Marks the state on only when the timer has run out. While it is still counting, the
            // call just refills the timer to m_virtualTimeMax.
            if (m_virtualCountDown <= 0)
            {
                markInVirtual(true);
            }
            m_virtualCountDown = m_virtualTimeMax;
        }
        /// <summary>
        /// 虚状态计时更新
        /// </summary>
        private void updateVirtualTime()
        {
            // The timer counts down by the fixed step. For example, 3 s at 0.02 s per step takes
            // 150 steps. The off request is made when it drops below zero, and CheckClose is
            // called on every step regardless.
            float deltaTime = CYBEVIK_App.fixedDeltaTime;
            if (m_virtualCountDown > 0)
            {
                m_virtualCountDown -= deltaTime;
                if (m_virtualCountDown < 0)
                {
                    markInVirtual(false);
                }
            }
            m_virualState.CheckClose();
        }

        /// <summary>
        /// 显示虚状态
        /// </summary>
        private void showVitualView(bool show)
        {
            if (show)
            {
                m_virtualView.show();
            }
            else
            {
                m_orgView.show();
            }
            // Every collider collected in m_bodyColliders moves to the cloaked-vehicles layer
            // while shown, and back to the vehicles layer otherwise.
            int layer = show ? PhysicsMaster.M_Inst.m_layer_cloakedVehicles : PhysicsMaster.M_Inst.m_layer_vehicles;
            foreach (Collider bodyCollider in m_bodyColliders)
            {
                bodyCollider.gameObject.layer = layer;
            }
        }

        /// <summary>
        /// 车身碰撞更新
        /// </summary>
        protected void UpdateCollision()
        {
            // Ticks the virtual-state timer first, then counts free motion down and ends it once
            // the time reaches zero.
            updateVirtualTime();
            if (m_freeMotion)
            {
                float fDelteTime = CYBEVIK_App.fixedDeltaTime;
                m_freeMotionTick -= fDelteTime;
                if (m_freeMotionTick <= 0f)
                {
                    stopFreeMotion();
                }
            }
        }

        /// <summary>
        /// 赛车身体碰撞进入时调用
        /// </summary>
        /// <param name="col"></param>
        private void OnCollisionEnter(Collision col)
        {
            // Set on any collision and cleared on any exit, so the first exit clears it even if
            // another contact remains.
            m_inBodyCrashing = true;
            Vehicle crashTo = VehicleMaster.M_Inst.getVehicle(col.rigidbody);
            if (crashTo != null)
            {
                Vector3 relativeVelocity = col.relativeVelocity;
                float collisionVelocity = relativeVelocity.magnitude;
                bool isprocessCrash = false;
                // The crash sound is skipped only at optimisation level High or above when both
                // cars are under the same kind of control. Otherwise the volume is 0.2 × relative
                // speed, so 5 m/s gives 1.0, and playCrashSound caps it at 1.5.
                if (CYBEVIK_App.Optimize_Level >= OptimizeLevel.High && (crashTo.m_isAI == m_isAI))
                {
                    isprocessCrash = true;
                }
                if (!isprocessCrash)
                {
                    playCrashSound(collisionVelocity * 0.2f);
                }
                // Weight effects apply only between a player car and an AI car, and only when this
                // car's weight is positive and differs from the other's.
                if (crashTo.m_isAI != m_isAI)
                {
                    float weightSelf = m_motor.m_weight;
                    float weightCollided = crashTo.m_motor.m_weight;
                    if (weightSelf > 0 && weightSelf != weightCollided)
                    {
                        // The lighter car is pushed sideways. The push is clamp01(heavier/lighter
                        // - 1) × clamp01(speed / m_crashVelocity) × m_crashForce. For example,
                        // weights 1000 and 1500 give 0.5, and 10 m/s against a crash velocity of
                        // 20 gives 0.5, so the velocity change is 0.25 × m_crashForce.
                        if (weightSelf < weightCollided)
                        {
                            float rightVelocity = Vector3.Dot(relativeVelocity, m_rightDir);
                            Vector3 defRightDir;
                            if (rightVelocity >= 0)
                            {
                                defRightDir = m_rightDir;
                            }
                            else
                            {
                                defRightDir = m_leftDir;
                            }
                            // Averages the chosen side direction with the direction of the
                            // relative velocity.
                            defRightDir = (defRightDir + relativeVelocity.normalized) * 0.5f;
                            float enduranceWeightPercent = Mathf.Clamp01(weightCollided / weightSelf - 1f);
                            float collisionSizePercent = Mathf.Clamp01(collisionVelocity / PhysicsMaster.M_Inst.m_crashVelocity);
                            float shockForce = enduranceWeightPercent * collisionSizePercent * PhysicsMaster.M_Inst.m_crashForce;
                            Vector3 forceDir = defRightDir * shockForce;
                            m_rigidBody.AddForce(forceDir, ForceMode.VelocityChange);
                            if (m_motor.m_playerData != null)
                            {
                                m_motor.m_playerData.cutShellDuarability();
                            }
                        }
                        else
                        {
                            // The heavier car restores its pre-collision direction, using the
                            // larger of its current and cached speed, and its cached angular
                            // velocity, which cancels the turn from the impact.
                            float powerDir = Mathf.Max(m_rigidBody.velocity.magnitude, m_velSize);
                            Vector3 powVelocity = m_velocityDir * powerDir;
                            m_rigidBody.velocity = powVelocity;

                            m_rigidBody.angularVelocity = m_angularVelocity;
                        }
                    }
                }
            }
            else
            {
                // Other hits count only on the ground or wall layers. They play a full-volume
                // sound for players and clear all nitro on any car that has a nitro bar.
                int lay = col.gameObject.layer;
                if (lay == PhysicsMaster.M_Inst.m_layer_ground || lay == PhysicsMaster.M_Inst.m_layer_wall)
                {
                    if (!m_isAI)
                    {
                        playCrashSound(1f);
                    }
                    if (m_motor != null && m_motor.m_nitroBar != null)
                    {
                        m_motor.m_nitroBar.clearAllNitro();
                    }
                }
            }
        }

        /// <summary>
        /// 赛车身体碰撞保持状态更新
        /// </summary>
        /// <param name="col"></param>
        private void OnCollisionStay(Collision col)
        {
        }

        private void OnCollisionExit(Collision col)
        {
            m_inBodyCrashing = false;
        }

        /// <summary>
        /// 碰撞音效
        /// </summary>
        public void playCrashSound(float soundSize, int soundID)
        {
            // Cars whose LOD state is farther than Nearby stay silent.
            if (m_lod.m_lodState > CYBEVIK_LodState.Nearby)
            {
                return;
            }
            int maxID = AudioMaster.M_Inst.crashClips.Length;
            if (soundID < 0 || soundID >= maxID)
            {
                // Any out-of-range ID, such as the -1 from the single-argument overload, picks a
                // random clip. Random.Range with ints excludes the maximum, so the index stays in
                // 0 to maxID-1.
                soundID = Mathf.RoundToInt(UnityEngine.Random.Range(0, maxID));
            }
            CYBEVIK_AudioManager.PlayOneShot(m_crashSnd, AudioMaster.M_Inst.crashClips[soundID], Mathf.Clamp(soundSize, 0.2f, 1.5f));
        }

        /// <summary>
        /// 播放碰撞音效
        /// </summary>
        /// <param name="soundSize"></param>
        public void playCrashSound(float soundSize)
        {
            playCrashSound(soundSize, -1);
        }

        /// <summary>
        /// 获取阻力因子
        /// </summary>
        /// <param name="cutPercent"></param>
        /// <returns></returns>
        public float getDecForcePercent(float cutPercent)
        {
            // Returns how far the car's speed percentage is above the reduced speed cap, scaled by
            // the cut. For example, cut 0.4 and resistance 0.25 give a cap of 0.7, and a speed of
            // 0.9 gives 0.2 / 0.4 = 0.5. It returns 0 without player data or when the car is at or
            // below the cap.
            if (cutPercent <= 0 || m_motor == null || m_motor.m_playerData == null)
            {
                return 0f;
            }
            float sandResistance = m_motor.m_playerData.getDesertResistance();
            float cutSpeedPci = 1f - cutPercent * (1f - sandResistance);
            float myselfSpeedPci = getSpeedPercent();
            float remain = myselfSpeedPci - cutSpeedPci;
            if (remain <= 0)
            {
                return 0f;
            }
            return Mathf.Clamp01(remain / cutPercent);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public virtual void releaseRes()
        {
            // Destroys every asset that the mesh combine recorded in m_assetsCreated. Combined
            // objects that other AI cars cloned from the static cache are not touched here.
            if (m_assetsCreated != null)
            {
                for (int i = 0; i < m_assetsCreated.Count; i++)
                {
                    UnityEngine.Object o = m_assetsCreated[i];
                    GameObject.DestroyImmediate(o);
                }
            }
        }

        #endregion
    }
}
