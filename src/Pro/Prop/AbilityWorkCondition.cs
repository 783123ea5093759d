namespace Pro.Prop
{
    /// <summary>
    /// Every member carries an explicit number. Add new conditions after OnMineBombed (14) rather
    /// than renumbering, since an unset field already reads as OnRacingStart (0).
    /// </summary>
    public enum AbilityWorkCondition
    {
        /// <summary>
        /// 游戏开始
        /// </summary>
        OnRacingStart = 0,
        /// <summary>
        /// 重置
        /// </summary>
        OnVehilceReset = 1,
          /// <summary>
        /// 开始
        /// </summary>
        OnVehilceLoaded =2,
        /// <summary>
        /// 每一圈起到效果是：只有排名处于最后几名中的一名时才满足条件，例如5人比赛，处于3,4,5的时候满足条件
        /// </summary>
        OnRankNotAt= 3,
        /// <summary>
        /// 圈数 倒数第几圈满足条件
        /// </summary>
        OnLoopLeft=4,
        /// <summary>
        /// 每到新的一圈，满足一次条件
        /// </summary>
        OnLoopNew= 5,
        /// <summary>
        /// 比赛进行5秒后
        /// </summary>
        OnPassedTime=6,
        /// <summary>
        /// 道具拾取
        /// </summary>
        OnGotCoin = 7,
        OnGotPropBox = 8,
        OnGoBallastic = 9,
         OnOwnWeapon = 10,
        OnRankForward=11,
        OnUsingWeapon=12,
        OnTornadoHit=13,
        OnMineBombed=14,
    }
}
