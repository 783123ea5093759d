/*
 * Collects one race's outcome and rewards in a single static instance. Init must run first: it
 * creates the instance, takes the current level config from LevelMaster and seeds the drive bonus.
 * During the race, callers record mistakes, weapon uses and gold and diamond pickups. After each
 * Init, generateRaceResult runs once and reads the player's race record, vehicle data and equipped
 * parts to fill in rank, win flag, reward totals and part state. printResult writes a summary to
 * the log.
 */
using System;
using System.Text;
using UnityEngine;
using Pro.Masters;
using Pro.Datas;
using CYBEVIK.Util.Debuger;
namespace Pro.Level
{
    /// <summary>
    /// Not a MonoBehaviour. The private constructor makes Init the only way to get an instance, so
    /// Inst is null before the first Init.
    /// </summary>
    public class LevelResult
    {
        /// <summary>
        /// 当前关卡总结
        /// </summary>
        [Tooltip("当前关卡总结")]
        [NonSerialized]
        private static LevelResult M_Inst;
        public static LevelResult Inst
        {
            get { return M_Inst; }
        }
        /// <summary>
        /// 名次奖励_金币
        /// </summary>
        [Tooltip("名次奖励_金币")]
        [NonSerialized]
        public int m_gold_rank;
        /// <summary>
        /// 驾驶技巧奖励_金币
        /// </summary>
        [Tooltip("驾驶技巧奖励_金币")]
        [NonSerialized]
        public int m_gold_drive;
        /// <summary>
        /// 道具使用奖励_金币
        /// </summary>
        [Tooltip("道具使用奖励_金币")]
        [NonSerialized]
        public int m_gold_prop;
        /// <summary>
        /// 车辆性能奖励_金币
        /// </summary>
        [Tooltip("车辆性能奖励_金币")]
        [NonSerialized]
        public int m_gold_perform;
        /// <summary>
        /// 拾取金币数目
        /// </summary>
        [Tooltip("拾取金币数目")]
        [NonSerialized]
        public int m_gold_pick;
        /// <summary>
        /// 拾取钻石数目
        /// </summary>
        [Tooltip("拾取钻石数目")]
        [NonSerialized]
        public int m_diamond_pick;
        /// <summary>
        /// 奖励总计_金币
        /// </summary>
        [Tooltip("奖励总计_金币")]
        [NonSerialized]
        public int m_gold_sum;
        /// <summary>
        /// 奖励总计_钻石
        /// </summary>
        [Tooltip("奖励总计_钻石")]
        [NonSerialized]
        public int m_diamond_sum;
        /// <summary>
        /// 奖励总计_金币倍率
        /// </summary>
        [Tooltip("奖励总计_金币倍率")]
        [NonSerialized]
        public float m_gold_rate = 1;
        /// <summary>
        /// 当前电池ID
        /// </summary>
        [Tooltip("当前电池ID")]
        [NonSerialized]
        public int m_BatteryID;
        /// <summary>
        /// 当前电池电量
        /// </summary>
        [Tooltip("当前电池电量")]
        [NonSerialized]
        public float m_BatteryPower;
        /// <summary>
        /// 当前车壳ID
        /// </summary>
        [Tooltip("当前车壳ID")]
        [NonSerialized]
        public int m_ShellID;
        /// <summary>
        /// 当前车壳的耐久度
        /// </summary>
        [Tooltip("当前车壳的耐久度")]
        [NonSerialized]
        public float m_ShellDuarability;
        /// <summary>
        /// 本局使用道具结果
        /// </summary>
        [Tooltip("本局使用道具结果")]
        [NonSerialized]
        public UseWeaponLog[] m_useWeaponLogs;
        /// <summary>
        /// 本局结果，true成功，false失败
        /// </summary>
        [Tooltip("本局结果，true成功，false失败")]
        [NonSerialized]
        public bool m_WinOrFail;
        /// <summary>
        /// 本回获得名次，从1开始，前三名为1-3，如果失败则为-1
        /// </summary>
        [Tooltip("本回获得名次，从1开始，前三名为1-3，如果失败则为-1")]
        [NonSerialized]
        public int m_RankID;
        /// <summary>
        /// 本次时间记录
        /// </summary>
        [Tooltip("本次时间记录")]
        [NonSerialized]
        public float m_timeRecord;
        /// <summary>
        /// 漂移次数
        /// </summary>
        [Tooltip("漂移次数")]
        [NonSerialized]
        public int m_timeDrift;
        /// <summary>
        /// 小喷次数
        /// </summary>
        [Tooltip("小喷次数")]
        [NonSerialized]
        public int m_timeBurst;
        /// <summary>
        /// 本局结果是否已经生成
        /// </summary>
        [Tooltip("本局结果是否已经生成")]
        [NonSerialized]
        private bool m_resultGenerated = false;
        /// <summary>
        /// 当前关卡加载设置
        /// </summary>
        [Tooltip("当前关卡加载设置")]
        [NonSerialized]
        public LevelConfig m_lvConfig;
        /// <summary>
        /// Builds one log per weapon type, where slot i holds type i+1. useWeapon and
        /// useWeaponSuccess index with (int)type - 1 to find the matching slot.
        /// </summary>
        private LevelResult()
        {
            m_useWeaponLogs = new UseWeaponLog[8];
            for (int i = 0; i < m_useWeaponLogs.Length; i++)
            {
                m_useWeaponLogs[i] = new UseWeaponLog();
                m_useWeaponLogs[i].m_type = (WeaponType)(i + 1);
            }
        }
        /// <summary>
        /// Replaces any earlier instance, so an earlier race's counters are dropped. LevelMaster
        /// must already have a current config, because the next lines read from it.
        /// </summary>
        public static void Init()
        {
            M_Inst = new LevelResult();
            M_Inst.m_lvConfig = LevelMaster.M_Inst.m_currentLevelConfig;
            M_Inst.m_gold_drive = M_Inst.m_lvConfig.m_gold_drive;
            M_Inst.m_resultGenerated = false;
        }

        /// <summary>
        /// Each mistake subtracts m_gold_drive_cut and clamps at 0. With 100 and a cut of 30, calls
        /// give 70, 40, 10, then 0.
        /// </summary>
        public void cutPrize_Drive()
        {
            if (m_gold_drive > 0)
            {
                m_gold_drive -= m_lvConfig.m_gold_drive_cut;
                if (m_gold_drive < 0)
                {
                    m_gold_drive = 0;
                }
            }
        }



        /// <summary>
        /// Counts an attempt. Types not above WeaponType.Empty are ignored, and (int)weaponType
        /// must be 1 through 8 to fit the log array.
        /// </summary>
        public void useWeapon(WeaponType weaponType)
        {
            if (weaponType > WeaponType.Empty)
            {
                UseWeaponLog log = m_useWeaponLogs[(int)weaponType - 1];
                log.usedTime++;
            }
        }
        /// <summary>
        /// Counts a hit and raises the prop reward. usedTime is raised only by useWeapon, so an
        /// attempt is recorded separately.
        /// </summary>
        public void useWeaponSuccess(WeaponType weaponType)
        {
            if (weaponType > WeaponType.Empty)
            {
                UseWeaponLog log = m_useWeaponLogs[(int)weaponType - 1];
                log.successTime++;

                addPrize_Prop();
            }
        }
        /// <summary>
        /// Adds m_gold_prop_add and clamps the last step to the cap. With max 100 and add 30, hits
        /// give 30, 60, 90, 100, then it stays at 100.
        /// </summary>
        protected void addPrize_Prop()
        {
            int max = m_lvConfig.m_gold_prop_max;
            if (m_gold_prop < max)
            {
                m_gold_prop += m_lvConfig.m_gold_prop_add;
                if (m_gold_prop > max)
                {
                    m_gold_prop = max;
                }
            }
        }
        /// <summary>
        /// Writes the running total at warning level on every call.
        /// </summary>
        public void addGold_Pick(int number)
        {
            m_gold_pick += number;
            Debug.LogWarning("Gold_Pick:" + m_gold_pick);
        }
        public void addDiamond_Pick(int number)
        {
            m_diamond_pick += number;
        }


        /// <summary>
        /// Runs once per Init; later calls return at once, so pickups or weapon hits recorded after
        /// the first call never reach the totals.
        /// </summary>
        public void generateRaceResult()
        {
            if (m_resultGenerated)
            {
                return;
            }

            //名次相关
            RaceRecord record = VehicleMaster.M_Inst.getUserRecord();
            int rankID = record.m_rank;
            float timeRecord = record.m_time;

            // A win needs both reaching the end and a rank of 1-3. Otherwise m_RankID becomes -1,
            // but the raw rank is still used for the rank reward below.
            if (VehicleMaster.M_Inst.UserVehicle.m_reachEnd && rankID <= 3)
            {
                this.m_WinOrFail = true;
                this.m_RankID = rankID;
            }
            else
            {
                this.m_WinOrFail = false;
                this.m_RankID = -1;
            }
            this.m_timeRecord = timeRecord;

            // Turns the 1-based rank into an index, so rank 2 reads entry 1. A rank of 0 or below,
            // or past the array, earns 0. This uses the raw rank even when the race counts as a
            // fail.
            rankID--;

            if ((rankID) < this.m_lvConfig.m_gold_rank.Length && (rankID) >= 0)
            {
                this.m_gold_rank = this.m_lvConfig.m_gold_rank[rankID];
            }
            else
            {
                this.m_gold_rank = 0;
            }


            //车辆性能相关奖励
            VehicleData playerData = VehicleMaster.M_Inst.UserVehicle.m_motor.m_playerData;
            // An average of 0.6 with m_gold_perform of 100 gives 60; any value above 1 pays the
            // full amount.
            float avgPerformance = playerData.getAvgPerformance();
            this.m_gold_perform = (int)(Mathf.Clamp01(avgPerformance) * this.m_lvConfig.m_gold_perform);


            // Adds the five gold parts, multiplies by m_gold_rate and truncates. For example,
            // (50+70+30+60+15)*1.5 = 337.5, which becomes 337.
            this.m_gold_sum = (int)((m_gold_rank + m_gold_drive + this.m_gold_prop + this.m_gold_perform + this.m_gold_pick) * m_gold_rate);
            // Diamonds are just the picked count, with no multiplier.
            this.m_diamond_sum = this.m_diamond_pick;


            // Equipped part IDs come from pack data indexed by VehiclePartType, while their
            // current durability and power come from the player's vehicle data.
            PackData packData = DataRoot.M_Inst.m_data.m_PackData;

            this.m_ShellID = packData.m_usingVehicleParts[(int)VehiclePartType.Shell];
            this.m_ShellDuarability = playerData.m_ShellDuarability;

            this.m_BatteryID = packData.m_usingVehicleParts[(int)VehiclePartType.Battery];
            this.m_BatteryPower = playerData.m_BatteryPower;
            // Set last, so if any step above throws, the flag stays false and a later call
            // recomputes.
            m_resultGenerated = true;
        }

        /// <summary>
        /// Does not call generateRaceResult itself, so before that call the fields hold their
        /// defaults.
        /// </summary>
        public void printResult()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("=============level result=============");
            sb.AppendLine("m_WinOrFail:" + this.m_WinOrFail);
            sb.AppendLine("m_RankID:" + this.m_RankID);
            sb.AppendLine("m_timeRecord:" + this.m_timeRecord);

            sb.AppendLine("m_gold_sum:" + this.m_gold_sum);
            sb.AppendLine("m_diamond_sum:" + this.m_diamond_sum);

            sb.AppendLine("m_BatteryID:" + this.m_BatteryID);
            sb.AppendLine("m_BatteryPower:" + this.m_BatteryPower);

            sb.AppendLine("m_ShellID:" + m_ShellID);
            sb.AppendLine("m_ShellDuarability:" + this.m_ShellDuarability);

            sb.AppendLine("---used weapons log---");
            for (int i = 0; i < this.m_useWeaponLogs.Length; i++)
            {
                sb.AppendLine(m_useWeaponLogs[i].ToString());
            }
            CYBEVIK_Debug.Log(sb.ToString());
        }
    }

    /// <summary>
    /// Per-weapon counters for one race. ToString reports only the type, the successes and the
    /// total attempts.
    /// </summary>
    public class UseWeaponLog
    {
        public WeaponType m_type;

        public int usedTime;
        public int successTime;
        public int maxEffective;
        public int beAttakedTime;

        public override string ToString()
        {
            return " use weapon [" + m_type + "], success [" + successTime + "], total [" + usedTime + "]";
        }
    }
}
