/*
 * Holds one level's tunable settings, which the inspector can edit, plus fields marked
 * NonSerialized that are filled only at runtime, such as the map name, config ID and AI adjustment
 * table. Its settings cover prop mode, music, roadside deceleration, performance needs, lap count,
 * rewards and battery drain. getAIDesiredInput uses the AI table to turn an AI's lead over the
 * player into a signed input. LevelResult copies and applies the reward fields when it builds a
 * race's payout.
 */
using UnityEngine;
using System;
using CYBEVIK.Struct;
namespace Pro.Level
{
    public class LevelConfigEx : CYBEVIK_StructHolder<LevelConfig>
    {
    }

    [Serializable]
    public class LevelConfig
    {
        #region 关卡配置参数

        /// <summary>
        /// 关卡加载设置
        /// </summary>
        [Header("关卡加载配置")]
        [Tooltip("道具模式"), SerializeField]
        public PropMode m_propMode;
        /// <summary>
        /// 道具模式
        /// </summary>
        public enum PropMode
        {
            /// <summary>
            /// 随机获得
            /// </summary>
            Random,
            /// <summary>
            /// 一路随机
            /// </summary>
            AllRush
        }
        [Tooltip("背景音乐ID"), SerializeField, Range(0, 10)]
        public int m_bgMusicID;
        /// <summary>
        /// Not saved with the config, so it stays null until code assigns it.
        /// </summary>
        [Tooltip("自身对应的地图名称"), NonSerialized]
        public String m_mapName;
        [Tooltip("自身对应的配置ID"), NonSerialized]
        public int m_configID;



        /// <summary>
        /// 减速相关
        /// </summary>
        [Header("道路两侧减速配置")]
        [Tooltip("减速百分比，即减速目标是是减掉当前赛车最大速度的百分比"), Range(0, 1), SerializeField]
        public float m_EvnDecVelPct = 0;


        /// <summary>
        /// 关卡难度配置
        /// </summary>
        [Header("关卡难度配置")]
        [Tooltip("AI调节参数"), NonSerialized]
        public AIAdjustmentData m_AIAdjustment;

        [Tooltip("圈数"), SerializeField, Range(0, 10)]
        public int m_loopCount = 3;



        /// <summary>
        /// 性能要求配置
        /// </summary>
        [Header("性能要求配置")]
        [Tooltip("直线性能要求"), SerializeField]
        public float m_StraightNeed = 10;

        [Tooltip("弯道性能要求"), SerializeField]
        public float m_CurveNeed = 10;

        [Tooltip("爬坡性能要求"), SerializeField]
        public float m_RampNeed = 10;

        [Tooltip("速度性能要求"), SerializeField]
        public float m_SpeedNeed = 240;


        [Tooltip("减速使用最大力量"), Range(0, 100), SerializeField]
        public float m_EvnDecVelForce = 50;

        /// <summary>
        /// Range only limits inspector editing, so the default of -1 stays until someone changes it
        /// there.
        /// </summary>
        [Tooltip("在截面上超越指定的距离开始减速"), SerializeField, Range(0, 100)]
        public float m_EvnDecVelFar = -1;

        [Tooltip("减速使用的环境特效类型"), SerializeField]
        public EnvEffectType m_envEffectType = EnvEffectType.Empty;
                

        [Header("其它关卡参数配置")]
        [Tooltip("黄金飞轮在截面上左右的活动距离"), Range(0, 100), SerializeField]
        public float m_BallasticFar = 20;

        /// <summary>
        /// Not serialized, so every loaded config starts with -5 here.
        /// </summary>
        [Tooltip("地面高度，当赛车相对路面的高度低于此高度值时，将会重置")]
        [NonSerialized]
        public float m_groundH = -5.0f;

        [Header("关卡内容描述")]
        [Tooltip("关卡名称"), SerializeField]
        public String m_levelName = "level name";

        [Tooltip("关卡描述"), SerializeField]
        public String m_introduction = "you are busted!";



        /// <summary>
        /// 获取指定AI在与玩家一定的距离时，应有的输入百分比（影响AI的当前最大速度）
        /// </summary>
        public float getAIDesiredInput(int aiNumber, float disToUser, float currentSpeedPct)
        {
            // With no AI table, or an AI number outside the items array, the AI is never held back
            // and the method returns 1.
            if (m_AIAdjustment == null || aiNumber < 0 || aiNumber >= m_AIAdjustment.m_items.Length)
            {
                return 1;
            }

            AIAdjustmentItem item = m_AIAdjustment.m_items[aiNumber];
            // Unlimited AIs, and those whose lead is below the item's near distance, also get 1.
            // For the last default item, that means only AIs more than 100 behind.
            if (item.m_notLimit || disToUser < item.m_limitDisNear)
            {
                return 1;
            }

            // InverseLerp places the lead in the band: 0 at the near distance, and 1 at the far
            // distance or beyond.
            float priority = Mathf.InverseLerp(item.m_limitDisNear, item.m_limitDisFar, disToUser);
            priority = Mathf.Clamp01(priority);

            // With the third default item and 250 ahead, priority is 0.5, so the cap is Lerp(0.9,
            // 0.85, 0.5) = 0.875, times m_aiTotalAdjust.
            float limitSpeedPct = Mathf.Lerp(item.m_limitSpeedNear, item.m_limitSpeedFar, priority) * m_AIAdjustment.m_aiTotalAdjust;
            // The result is only ever 1 or -1. It is -1 only when the AI already goes faster than
            // its cap; there is no fractional input.
            if (currentSpeedPct > limitSpeedPct)
            {
                return -1;
            }

            return 1;
        }

        #endregion
        #region 关卡奖励配置

        /// <summary>
        /// LevelResult.generateRaceResult indexes this with finishing rank minus one. The default
        /// three entries are 0, so ranks 1-3 earn nothing until they are set.
        /// </summary>
        [Header("关卡收入配置")]
        [Tooltip("关卡名次奖励_金币"), SerializeField]
        public int[] m_gold_rank = new int[3];
        /// <summary>
        /// LevelResult.Init copies this starting value, and each cutPrize_Drive lowers it by
        /// m_gold_drive_cut, never below 0.
        /// </summary>
        [Tooltip("关卡驾驶技巧奖励初值_金币"), SerializeField]
        public int m_gold_drive = 100;
        [Tooltip("每次失误造成关卡驾驶技巧奖励削减_金币"), SerializeField]
        public int m_gold_drive_cut = 10;
        /// <summary>
        /// Each successful weapon use adds m_gold_prop_add to the prop reward until it reaches this
        /// cap.
        /// </summary>
        [Tooltip("关卡道具使用奖励最大值_金币"), SerializeField]
        public int m_gold_prop_max = 100;
        [Tooltip("每次使用道具造成道具使用奖励增加_金币"), SerializeField]
        public int m_gold_prop_add = 10;
        /// <summary>
        /// Scaled by the vehicle's average performance, clamped to 0..1 and truncated.
        /// </summary>
        [Tooltip("关卡车辆性能奖励_金币"), SerializeField]
        public int m_gold_perform = 100;
        [Tooltip("每个大金币的价值_金币"), SerializeField]
        public int m_gold_big_coin = 20;
        #endregion


        #region 关卡消耗配置
        /// <summary>
        /// 关卡消耗配置
        /// </summary>
        [Header("关卡消耗配置")]
        [Tooltip("每秒钟消耗的电量"), SerializeField]
        public float m_BatteryCost = 0.1f;
        #endregion
    }
}
