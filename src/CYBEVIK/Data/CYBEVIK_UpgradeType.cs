namespace CYBEVIK.Data
{
    /// <summary>
    /// 运算方法 of an upgrade step (see CYBEVIK_UpgradeOpt.compute).
    /// </summary>
    public enum CYBEVIK_UpgradeType
    {
        AddValue,
        AddBasePercent,
        AddPrePercent,
        Custom,
    }
}
