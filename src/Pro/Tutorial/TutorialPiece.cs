/*
 * Holds an ordered list of TutorialInstruct rows and runs them as a small program. checkTriggered
 * compares the page, the level progress and the level id with m_condition. On a match it sets the
 * index to 0, which starts the piece. excute then runs rows in order until one returns a negative
 * value; it returns true and goes idle when the index passes the end. SkipToFlag rows move the
 * index through stepToNextFlag.
 */
using System.Collections;
using UnityEngine;
using CYBEVIK.Struct.Base;

namespace Pro.Tutorial
{
    [ExecuteInEditMode]
    /// <summary>
    /// 教程片段
    /// </summary>
    public class TutorialPiece : CYBEVIK_BehaviourBase
    {
        [Tooltip("进入本教学的条件")]
        [SerializeField]
        public TutorialCondition m_condition;

        [Tooltip("指令集合")]
        [SerializeField]
        public TutorialInstruct[] m_instucts = new TutorialInstruct[1];

        /// <summary>
        /// -1 means idle. Otherwise it is the index of the next row to run.
        /// </summary>
        int m_excuteID = -1;
        protected override IEnumerator OnInitSelf()
        {
            // Advances the base initialisation by only its first step, then yields once.
            base.OnInitSelf().MoveNext();
            yield return null;
        }

        protected override void OnUpdate()
        {
        }

        public virtual bool checkTriggered(TC_ChangePage page, int levelParam,int levelID)
        {
            // A piece that is already running cannot be triggered again until it finishes or reset
            // is called.
            if (m_excuteID >= 0)
                return false;
            if (m_condition.m_onPage != page)
                return false;
            bool isTriggered = false;
            switch (m_condition.m_onState)
            {
                case TC_State.BiggerThan:
                    // Despite the BiggerThan name, the check is greater-or-equal. For example,
                    // progress 3 against m_stateParam 3 triggers.
                    if (levelParam >= m_condition.m_stateParam && levelID == m_condition.m_levelParam)
                    {
                        isTriggered = true;
                    }
                    break;
                case TC_State.EqualsProcess:
                    if (levelParam==m_condition.m_stateParam && levelID == m_condition.m_levelParam)
                    {
                        isTriggered = true;
                    }
                    break;
            }
            if (isTriggered)
            {
                m_excuteID = 0;
            }
            return isTriggered;
        }

        public void stepToNextFlag(string flag)
        {
            // The search starts after the current row (the SkipToFlag row itself). It stops just
            // past the matching Flag. With no match the index ends at the array length, which
            // finishes the piece.
            m_excuteID++;
            while (m_excuteID < m_instucts.Length)
            {
                var inst = m_instucts[m_excuteID];
                // A null row stops the scan with the index left on that row.
                if (inst == null)
                    return;
                if (inst.m_instructType==InstructType.Flag && inst.m_param_s.Equals(flag))
                {
                    m_excuteID++;
                    break;
                }
                m_excuteID++;
            }
        }

        public virtual bool excute()
        {
            bool ret = doExcute();
            if (ret)
            {
                // Going back to idle lets checkTriggered start this piece again later.
                m_excuteID = -1;
            }
            return ret;
        }
        protected bool doExcute()
        {
            // An idle piece reports itself as finished.
            if (m_excuteID < 0 || m_instucts==null)
                return true;
            if (m_instucts == null || m_instucts.Length == 0)
            {
                return true;
            }

            // Runs as many rows as it can in one call, stopping only at a row that returns a
            // negative value.
            while(m_excuteID < m_instucts.Length)
            {
                var inst = m_instucts[m_excuteID];
                if (inst == null)
                    return false;
                // A row's return value is added to the index, so it can also skip rows. Zero
                // relies on that row having moved the index itself.
                int excuteState = inst.excute(this);
                if (excuteState < 0)
                    return false;
                else
                    m_excuteID += excuteState;
            }
            return true;
        }

        /// <summary>
        /// Stops the piece mid-run, so the next excute reports it as finished and it can be
        /// triggered again.
        /// </summary>
        public void reset()
        {
            m_excuteID = -1;
        }
    }
}
