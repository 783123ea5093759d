/*
 * Shows or hides environment effect objects by counting trigger switches. The static
 * m_triggerEffectsCast table maps each trigger type to an effect type. toggle ignores a repeat of
 * the current switch state and otherwise moves that effect's count by one. updateEffectGameObject
 * then activates the object while the count is above zero and hides it at zero, adjusting
 * m_activedCount only when an activation really changes. Effect objects are the children of the
 * given transform, indexed by effect type id.
 */
using System;
using UnityEngine;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;

namespace Pro.Effects
{
	/// <summary>
	/// 环境特效触发类，这里实际上是均等计数机制的实现。
	/// 如果特效A可被A1和A2触发，则只有A1和A2同时未触发时，A才会消失。
	/// 如果A1和A2有其一触发，那么A就会显示
	/// </summary>
    public class EnvEffectTrigger
    {
		//环境特效触发的开关状态记录，每一项对应一个特效，为true的项对应着特效已经触发
        [NonSerialized]
        [Tooltip("环境特效触发开关状态列表")]
        bool[] m_triggersToogleState;

		//记录每个环境特效被触发的次数
		[NonSerialized]
		[Tooltip("环境特效触发次数列表，代表每个特效被触发次数")]
		int[] m_effectsActivedTime;

		//环境特效对象列表
        [NonSerialized]
        [Tooltip("环境特效对象列表")]
        GameObject[] m_objs_enviroEffects;

		//当前激活总特效数统计
		[NonSerialized]
		[Tooltip("所有当前激活的环境特效的个数")]
		int m_activedCount;

        public EnvEffectTrigger(Transform trans_enviroEffects){
            // These sizes set the accepted ranges: trigger ids 0 and 1, and effect id 0.
            m_triggersToogleState = new bool[2];
            m_effectsActivedTime = new int[1];

            // Effect object i is the i-th transform returned by ListChildren, so child order
            // decides which object each effect id controls.
            var transforms = CYBEVIK_NodeUtil.ListChildren(trans_enviroEffects, true).ToArray();

			//创建环境特效列表
			m_objs_enviroEffects = new GameObject[transforms.Length];
            for (int i = 0; i < m_objs_enviroEffects.Length; i++) {
				m_objs_enviroEffects[i] = transforms[i].gameObject;
            }
        }

		//枚举，代表触发开关所对应的特效类型
        [NonSerialized]
        [Tooltip("环境特效触发开关所对应的环境特效")]
        static EnvEffectType[] m_triggerEffectsCast = new EnvEffectType[2];

		//切换触发开关
        public void toogle(EnvEffectTriggerType triggerType, bool onOrOff){
            int keyIndex = (int)triggerType;

            //数组越界保护
            if (m_triggerEffectsCast == null || keyIndex < 0 || keyIndex >= m_triggerEffectsCast.Length) {
                return;
            }
            if (m_triggersToogleState == null || keyIndex < 0 || keyIndex >= m_triggersToogleState.Length) {
                return;
            }

            //如果开关状态没变化，则啥都不做
            if (m_triggersToogleState[keyIndex] == onOrOff) {
                // This early return keeps the counts balanced; switching the same trigger on twice
                // adds only 1.
                return;
            }

            //记录当前开关状态
            m_triggersToogleState[keyIndex] = onOrOff;

			// For example, if triggers 0 and 1 both map to effect 0, turning both on gives count
			// 2. Turning one off leaves 1, so the effect stays visible.
			int effectTypeID = (int)m_triggerEffectsCast[keyIndex];

            //对应的特效计数随之改变
			m_effectsActivedTime[effectTypeID] += onOrOff ? 1 : -1;

            //匹配特效状态变了则更新
            updateEffectGameObject(effectTypeID);
        }

		//总计当前激活着的所有环境特效的个数
        public int activedCount{
            get{
                return m_activedCount;
            }
        }

		//判断指定类型的特效是否处于激活状态
		public bool isEffectOn(EnvEffectType effectType){
			int effectTypeID = (int)effectType;

			//数组越界保护
			if (m_effectsActivedTime == null || effectTypeID < 0 || effectTypeID >= m_effectsActivedTime.Length) {
				// An out-of-range effect type reads as off.
				return false;
			}

			//大于0说明至少被触发了一次，即激活状态，否则为关闭状态
			return m_effectsActivedTime[effectTypeID] > 0;
		}

		//更新指定的特效状态
        protected void updateEffectGameObject(int effectTypeID){
            //数组越界保护
            if (m_effectsActivedTime == null || effectTypeID < 0 || effectTypeID >= m_effectsActivedTime.Length) {
                return;
            }

            //数组越界保护
            if (m_objs_enviroEffects == null || effectTypeID < 0 || effectTypeID >= m_objs_enviroEffects.Length) {
                return;
            }

            //计数大于0则显示特效，否则隐藏
            bool nowState = m_effectsActivedTime[effectTypeID] > 0;
            // m_activedCount changes only when activeSelf actually flips, so repeated updates at
            // the same count do not drift it.
            if (nowState != m_objs_enviroEffects[effectTypeID].activeSelf){
                m_objs_enviroEffects[effectTypeID].SetActive(nowState);

                //仅计数激活
                m_activedCount += nowState ? 1 : -1;
            }
        }
    }
}
