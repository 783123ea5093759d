namespace Pro.Tutorial
{
    /// <summary>
    /// 可改变的状态
    /// </summary>
    public enum TC_State
    {
        /// <summary>
        /// 改变游戏进度
        /// </summary>
        BiggerThan=0,
        /// <summary>
        /// 关卡进度向游戏靠近一定程度时改变
        /// </summary>
        EqualsProcess=1,
    }
}
