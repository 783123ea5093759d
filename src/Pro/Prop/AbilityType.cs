namespace Pro.Prop
{
    /// <summary>
    /// Numbers run 0 to 11 with no gaps. Append new abilities from 12 and keep the existing
    /// numbers, because an unset field already reads as BurstDrive (0).
    /// </summary>
    public enum AbilityType
    {
        /// <summary>
        /// 立即给防御车冲刺状态
        /// </summary>
        BurstDrive=0,
        /// <summary>
        /// 可增加各种属性
        /// </summary>
        AddProperty=1,
        /// <summary>
        /// 增加最大速度
        /// </summary>
        AddMaxSpeed=2,
        /// <summary>
        /// 获得一定概率的武器
        /// </summary>
        GotWeapon=3,
        /// <summary>
        /// 提升冲刺中油量消耗速度
        /// </summary>
        AdvanceBurstBurnRate=4,
        /// <summary>
        /// 立即给防御车加满油
        /// </summary>
        AdvanceBurstFuelFull=5,
        /// <summary>
        /// 提升武器效果
        /// </summary>
        AdvanceWeapon=6,
        /// <summary>
        /// 拾取金币
        /// </summary>
        GotCoin=7,
        /// <summary>
        /// 提升金币拾取倍率
        /// </summary>
        AddCoinRate=8,
        /// <summary>
        /// 增加持续效果的道具的持续时间（对设定时间的也生效，如冲刺、武器等）
        /// </summary>
        AddPropWorkTime = 9,
        /// <summary>
        /// 瞬移到最前端
        /// </summary>
        Teleport = 10,
        /// <summary>
        /// 防御，抵消一次伤害效果
        /// </summary>
        Shield = 11,
    }
}
