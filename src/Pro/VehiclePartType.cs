namespace Pro
{
    /// <summary>
    /// 车辆改装件的类型
    /// </summary>
    public enum VehiclePartType
    {
        /// <summary>
        /// 车头
        /// </summary>
        Front = 0,
        /// <summary>
        /// 车尾
        /// </summary>
        Rear = 1,
        /// <summary>
        /// 电池
        /// </summary>
        Battery = 2,
        /// <summary>
        /// 电动机
        /// </summary>
        Motor = 3,
        /// <summary>
        /// 车壳
        /// </summary>
        Shell =4
    }
}
