namespace Pro.Prop
{
    /// <summary>
    /// 地雷类型
    /// </summary>
    public enum MineState
    {
        /// <summary>
        /// 设置在第一台车上
        /// </summary>
        SetOnTop = 0,
        /// <summary>
        /// An unset field reads as SetOnTop, the 0 member.
        /// </summary>
        Dropping=1,
        Dropped= 2,
        Trigered=3,
        Bombed=4,
    }
}
