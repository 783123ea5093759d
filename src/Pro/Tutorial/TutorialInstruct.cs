/*
 * Runs one tutorial step and returns how far the owning TutorialPiece should move. A negative
 * value means the step is not finished, and it is called again next time. A positive value
 * advances that many rows. Zero means the piece has already moved its own index (SkipToFlag).
 * Steps pause or resume the app, show dialogs, highlight buttons, wait for time, button presses,
 * distance or race finish, compare the race rank, and give weapons. The fields are parameters
 * whose meaning depends on m_instructType.
 */
using System;
using UnityEngine;
using CYBEVIK.App;
using Pro.Prop;
using Pro.Masters;
using Pro.Level;

namespace Pro.Tutorial
{
    /// <summary>
    /// 教学指令
    /// </summary>
    [System.Serializable]
    public class TutorialInstruct
    {
        [Tooltip("指令类型")]
        [SerializeField]
        public InstructType m_instructType;
        [Tooltip("指令描述")]
        [SerializeField]
        public string m_instructDetail;
        [Tooltip("浮点参数")]
        [SerializeField]
        public float m_param_f = -1f;
        [Tooltip("整形参数")]
        [SerializeField]
        public int m_param_i;
        [Tooltip("字符参数")]
        [SerializeField]
        public string m_param_s = string.Empty;
        [Tooltip("对话框类型参数")]
        [SerializeField]
        public DialogType m_param_dt;
        [Tooltip("位置类型参数")]
        [SerializeField]
        public Vector2 m_param_v2;
        [Tooltip("布尔类型参数")]
        [SerializeField]
        public bool m_param_b;
        [Tooltip("用于比较的内容类型")]
        [SerializeField]
        private CompareContent m_compareContent;
        
        [Tooltip("用于比较所用的比较方法")]
        [SerializeField]
        private CompareType m_checkCompare;
        [Tooltip("箭头朝向")]
        [SerializeField]
        public ArrowDirection m_arrow_dir;
        [Tooltip("出场人物")]
        [SerializeField]
        public TutorialIcon m_tutorial_icon;

        InstructType m_last;

        /// <summary>
        /// -1 means no wait is running. Otherwise it holds the start time in real seconds, which
        /// keep counting while the app is paused.
        /// </summary>
        private float m_waitTimeBegin = -1;

        public virtual int excute(TutorialPiece piece)
        {
            if (m_last != m_instructType)
            {
               m_last = m_instructType;
               
            }
            switch (m_instructType)
            {
                case InstructType.PauseGame:
                    CYBEVIK_App.Inst.setAppPaused(true);
                    break;
                case InstructType.ResumeGame:
                    CYBEVIK_App.Inst.setAppPaused(false);
                    break;
                case InstructType.WaitTime:
                    return waitTime(m_param_f) ? 1 : -1;
                
                case InstructType.DebugInfor:
                    Debug.Log(m_param_s);
                    break;

                case InstructType.ShowDialog:
                    // The dialog is opened only once. Later calls skip this and just poll
                    // m_typing_finish until it turns true.
                    if (!TutorialMaster.M_Inst.m_showing_dialog)
                    {
                        TutorialMaster.M_Inst.m_typing_finish = false;
                        TutorialMaster.M_Inst.m_showing_dialog = true;
                        TutorialMaster.M_Inst.showDialog(m_param_dt, m_param_v2,m_param_s, m_tutorial_icon, m_param_b);
                    }
                    if (TutorialMaster.M_Inst.m_typing_finish==false)
                    {
                        return -1;
                    }
                    // Clears the flag so the next ShowDialog row opens its own dialog.
                    TutorialMaster.M_Inst.m_showing_dialog = false;
                    break;
                case InstructType.CloseDialog:
                    TutorialMaster.M_Inst.closeDialogs();
                    break;
                case InstructType.HighLightBtn:
                    TutorialMaster.M_Inst.highLightButton(m_param_s, m_param_v2, m_param_b, m_arrow_dir);
                    break;
                case InstructType.ResetHighLightBtn:
                    TutorialMaster.M_Inst.resetHLBtn();
                    break;
                case InstructType.WaitBtn:
                    if (!TutorialMaster.M_Inst.isBtnPressed(m_param_s))
                    {
                        return -1;
                    }
                    break;
                case InstructType.WaitPassMeters:
                    if (!TutorialMaster.M_Inst.passedMeters(m_param_f))
                    {
                        return -1;
                    }
                    break;
                case InstructType.WaitHasWeapon:
                    if (!TutorialMaster.M_Inst.hasWeapon())
                    {
                        return -1;
                    }
                    break;
                case InstructType.IncreaseProcess:
                    TutorialMaster.M_Inst.increaseProcess();
                    break;
                case InstructType.WaitBtnByTime:
                    // Finishes on timeout or on a press, whichever comes first. A timeout returns
                    // before the timer is cleared, but waitTime has already reset it.
                    if (waitTime(m_param_f))
                    {
                        return 1;
                    }
                    else if (!TutorialMaster.M_Inst.isBtnPressed(m_param_s))
                    {
                        return -1;
                    }
                    // The press ended the wait first, so the running timer is cleared for the next
                    // timed step.
                    m_waitTimeBegin = -1;
                    break;
                case InstructType.SkipRows:
                    // At least 1, so this row can never return 0 and run again in the same loop.
                    return Mathf.Max(m_param_i, 1);
                case InstructType.Compare:
                    bool check = false;
                    switch (m_compareContent)
                    {
                        case CompareContent.LevelRank:
                            LevelResult.Inst.generateRaceResult();
                            int posNum = LevelResult.Inst.m_RankID;
                            // A rank of 0 or less counts as 10. For example, rank 0 with
                            // LessOrEquals and m_param_i 3 gives 10 <= 3, which is false, so 2 is
                            // returned and the next row is skipped.
                            posNum = posNum <= 0 ? 10 : posNum;
                            check = getCompareReslt(posNum, m_checkCompare, m_param_i);
                            break;
                    }
                    // True moves to the next row. False skips one row.
                    return check ? 1 : 2;
                case InstructType.Flag:
                    break;
                case InstructType.SkipToFlag:
                    piece.stepToNextFlag(m_param_s);
                    // stepToNextFlag has already set the piece's index, so adding 0 keeps it.
                    return 0;
                case InstructType.GiveProp://赠送道具
                    ///赠送指定道具
                    var weaponType = (WeaponType)(m_param_i+1);
                    var wpSrcType = WeaponSource.OptPrize;
                    VehicleMaster.M_Inst.UserVehicle.m_weaponOperator.ReceiveWeapon(weaponType, wpSrcType);
                    break;
                case InstructType.Raycast:
                    TutorialMaster.Inst.SetRaycast(m_param_b);
                    break;
                case InstructType.GameFinished:
                    if (!RacingMasters.AtState(RacingState.Finished))
                        return -1;
                    break;
            }
            return 1;
        }

        protected bool getCompareReslt(float number, CompareType ct, float target)
        {
            switch (ct)
            {
                case CompareType.BiggerThan://大于
                    return number > target;
                case CompareType.BiggerOrEquals://大于等于
                    return number >= target;
                case CompareType.EqualsTo://等于
                    return number == target;
                case CompareType.LessOrEquals://小于等于
                    return number <= target;
                case CompareType.LessThan://小于
                    return number < target;
            }
            // A comparison type not listed here never matches.
            return false;
        }

        /// <summary>
        /// The first call records the start time and returns false. Later calls return true once
        /// time has passed and clear the start. For example, time 2 started at 10.0 gives false at
        /// 11.5 and true at 12.0. A negative time returns true at once.
        /// </summary>
        protected bool waitTime(float time)
        {
            if (time >= 0)
            {
                if (m_waitTimeBegin > 0)
                {
                    float s = Time.realtimeSinceStartup - m_waitTimeBegin;
                    if (s >= time)
                    {
                        m_waitTimeBegin = -1;
                        return true;
                    }
                }
                else
                {
                    m_waitTimeBegin = Time.realtimeSinceStartup;
                }
                return false;
            }
            return true;
        }
    }
}
