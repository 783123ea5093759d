/*
 * Static strings naming the UI button GameObjects the tutorial refers to, grouped by screen. A
 * serializable condition that decides when a TutorialPiece starts. TutorialPiece.checkTriggered
 * compares m_onPage with the current page. m_stateParam is compared with the tutorial progress, by
 * equality or by greater-or-equal depending on m_onState. m_levelParam must equal the level id.
 * All three must match.
 */
using UnityEngine;
namespace Pro.Tutorial
{
    /// <summary>
    /// The fields are static but not readonly or const, so other code can reassign them at run
    /// time.
    /// </summary>
    public class Tutorial_Def
    {
        /// <summary>
        /// 向左转向，按钮gameobject名称
        /// </summary>
        public static string Btn_Left = "btn_left";
        /// <summary>
        /// 向右转向，按钮gameobject名称
        /// </summary>
        public static string Btn_Right = "btn_right";
        /// <summary>
        /// 武器，按钮gameobject名称
        /// </summary>
        public static string Btn_Weapon = "btn_weapon";

        /// <summary>
        /// Named like the other button constants, with a skill button as its GameObject name.
        /// </summary>
        public static string Btn_Skill = "btn_skill";
        /// <summary>
        /// 氮气，按钮gameobject名称
        /// </summary>
        public static string Btn_Nitro = "btn_nitro";

        //////////////////////////////////////////////主界面

        /// <summary>
        /// 比赛，gameobject名称
        /// </summary>
        public static string Btn_MainRace = "btn_main_race";

        ////////////////////////////////////////////////选择界面


        /// <summary>
        /// 开始游戏，按钮gameobject名称
        /// </summary>
        public static string Btn_StartGame = "btn_start_game";

        /// <summary>
        ///  ，返回按钮gameobject名称
        /// </summary>
        public static string Btn_RaceBack = "btn_race_back";
        /// <summary>
        /// 车辆升级，按钮gameobject名称
        /// </summary>
        public static string Btn_CarUpgrade = "btn_car_upgrade";
        /// <summary>
        /// 部件升级，gameobject名称
        /// </summary>
        public static string Btn_PartUpgrade = "btn_part_upgrade";
        /// <summary>
        /// 电池按钮gameobject名称
        /// </summary>
        public static string Btn_Battery = "btn_battery";
        /// <summary>
        /// 补给，按钮gameobject名称
        /// </summary>
        public static string Btn_Charge = "btn_charge";

        /// <summary>
        /// 技能信息按钮
        /// </summary>
        public static string Btn_SkillInfo = "btn_skill_info";
        ///升级技能按钮
        public static string Btn_SkillUp = "btn_skill_up";
        ///关闭技能界面按钮 
        public static string Btn_SkillClose = "btn_skill_close";

        ///查看主线任务按钮
        public static string Btn_MianTask = "btn_main_task";
        /// 查看新手任务按钮
        public static string Btn_NewTask = "btn_new_task";
        /// 领取任务按钮1
        public static string Btn_TaskLingqu1 = "btn_task_lingqu1";
        /// 领取任务按钮2
        public static string Btn_TaskLingqu2 = "btn_task_lingqu2";
        /// 领取任务按钮3
        public static string Btn_TaskLingqu3 = "btn_task_lingqu3";
        /// 确定领取按钮
        public static string Btn_SureLingqu = "btn_sure_lingqu";
        /// 关闭任务界面
        public static string Btn_CloseTask = "btn_close_task";

        ///设计按钮
        public static string Btn_Design = "btn_design";
        ///前部配件按钮
        public static string Btn_Front2 = "btn_front2";
        ///后部配件按钮
        public static string Btn_Rear2 = "btn_rear2";
        ///尾包按钮
        public static string Btn_RearBag = "btn_rearbag";
        ///返回设计界面
        public static string Btn_DesignBack = "btn_design_back";
        ///套装选项卡按钮
        public static string Btn_Suit = "btn_suit";

    }

    /// <summary>
    /// 教程片段
    /// </summary>
    [System.Serializable]
    public class TutorialCondition
    {
        /// <summary>
        /// 界面条件
        /// </summary>
        [Tooltip("界面条件")]
        [SerializeField]
        public TC_ChangePage m_onPage;

        /// <summary>
        /// 状态条件
        /// </summary>
        [Tooltip("状态条件")]
        [SerializeField]
        public TC_State m_onState;
        /// <summary>
        /// 教程进度
        /// </summary>
        [Tooltip("教程进度")]
        [SerializeField]
        public int m_stateParam;
        /// <summary>
        /// Must be exactly equal to the level id passed to checkTriggered, whichever state check is
        /// used.
        /// </summary>
        [Tooltip("关卡id")]
        [SerializeField]
        public int m_levelParam;
    }
}
