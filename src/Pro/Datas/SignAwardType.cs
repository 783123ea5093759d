namespace Pro.Datas
{
    public enum SignAwardType
    {
        /// <summary>
        /// Starts at 1, so an unset 0 matches no award type.
        /// </summary>
        gold = 1,//金币
        diamond = 2,//钻石
        frontWheel = 3,//车头
        rearWheel = 4,//车尾
        energy = 5,//油量
        drive = 6,//车驱动改装件
        wholeCar = 7,//整车
        discount = 8,//折扣券
        skillpoint=9,//技能碎片
    }
}
