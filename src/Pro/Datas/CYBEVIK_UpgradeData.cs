using CYBEVIK.Data;

namespace Pro.Datas
{
    /// <summary>
    /// 可以upgrade的数据
    /// </summary>
    public abstract class CYBEVIK_UpgradeData : CYBEVIK_Data
    {
        /// <summary>
        /// 根据数据提升
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public abstract void upgradeValue(int level);
    }
}
