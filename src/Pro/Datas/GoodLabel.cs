namespace Pro.Datas
{
    /// <summary>
    /// 物品的标记
    /// </summary>
    public enum GoodLabel
    {
        /// <summary>
        /// none is 0, so a default-initialised item carries no label.
        /// </summary>
        none = 0,//无
        discount = 1,//打折
        hot = 2,//热销
        limt = 3,//限量
        recommend = 4,//推荐
        /// <summary>
        ///免费
        /// </summary>
        free = 5
    }
}
