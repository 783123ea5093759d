/*
 * Defines the per-level data for limiting AI speed. It holds one overall multiplier and a table
 * with one item per AI number, indexed from 0. Each item maps how far an AI is ahead of the player
 * to a speed cap. LevelConfig.getAIDesiredInput reads the item by AI number and scales its cap by
 * the multiplier.
 */
using System;
using UnityEngine;
using CYBEVIK.Struct;
namespace Pro.Level
{
    /// <summary>
    /// 编辑器特有的一些结构
    /// </summary>
    public class AIAdjustment : CYBEVIK_StructHolder<AIAdjustmentData>
    {
    }

    /// <summary>
    /// AI难度修正配置
    /// </summary>
    [Serializable]
    public class AIAdjustmentData
    {
        /// <summary>
        /// Multiplies every item's interpolated cap, so at 0 any positive current speed is above
        /// the cap.
        /// </summary>
        [Tooltip("当前关卡AI整体调节参数"), Range(0, 1), SerializeField]
        public float m_aiTotalAdjust = 1;

        /// <summary>
        /// Index is the AI number. The first two entries are unlimited. Each later distance band
        /// starts 50 lower, except the last, which starts 100 lower, and its caps drop by 0.05.
        /// </summary>
        [Tooltip("对应不同AI编号的限制条目列表"), SerializeField]
        public AIAdjustmentItem[] m_items = new AIAdjustmentItem[]{
            new AIAdjustmentItem(300, 400, 1, 0.95f, true),
            new AIAdjustmentItem(250, 350, 0.95f, 0.9f, true),
            new AIAdjustmentItem(200, 300, 0.9f, 0.85f, false),
            new AIAdjustmentItem(150, 250, 0.85f, 0.8f, false),
            new AIAdjustmentItem(100, 200, 0.8f, 0.75f, false),
            new AIAdjustmentItem(50, 150, 0.75f, 0.7f, false),
            new AIAdjustmentItem(0, 100, 0.7f, 0.65f, false),
            new AIAdjustmentItem(-100, 0, 0.65f, 0.6f, false)};
    }

    /// <summary>
    /// AI难度修正明细
    /// </summary>
    [Serializable]
    public class AIAdjustmentItem
    {
        /// <summary>
        /// When true, getAIDesiredInput returns 1 for this AI at any distance.
        /// </summary>
        [Tooltip("不进行速度限制,用于最好的AI"), SerializeField]
        public bool m_notLimit;

        [Tooltip("领先玩家后开始控制速度的最远距离"), SerializeField]
        public float m_limitDisFar = 300;

        [Tooltip("领先玩家后开始控制速度的最近距离"), SerializeField]
        public float m_limitDisNear = -100;

        [Tooltip("领先玩家后开始控制的速度百分比，对应最远处"), Range(0, 1), SerializeField]
        public float m_limitSpeedFar = 1.0f;

        [Tooltip("领先玩家后开始控制的速度百分比，对应最近处"), Range(0, 1), SerializeField]
        public float m_limitSpeedNear = 1.0f;

        /// <summary>
        /// Arguments come near-first, so (300, 400, 1, 0.95f, true) means near 300, far 400, near
        /// speed 1 and far speed 0.95.
        /// </summary>
        public AIAdjustmentItem(float disNear, float disFar, float speedNear, float speedFar, bool notLimit)
        {
            m_limitDisNear = disNear;
            m_limitDisFar = disFar;
            m_limitSpeedNear = speedNear;
            m_limitSpeedFar = speedFar;

            m_notLimit = notLimit;
        }
    }
}
