namespace Pro
{
    /// <summary>
    /// 车辆属性
    /// </summary>
    public enum Property
    {
        /// <summary>
        /// 最大速度
        /// </summary>
        Straight=0,
        /// <summary>
        /// 转向（摩擦）
        /// </summary>
        Curve=1,
        /// <summary>
        /// 爬坡
        /// </summary>
        Ramp=2,
        /// <summary>
        /// 沙漠环境系数
        /// </summary>
        DesertResistance =3,
        /// <summary>
        /// 车重（撞击力影响）
        /// </summary>
        Weight=4
    }
}
