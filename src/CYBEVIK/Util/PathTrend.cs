namespace CYBEVIK.Util
{
    /// <summary>
    /// 路段类型: the class of road a segment tests (VehicleData.getPerformance, Motor's speed caps,
    /// Page_Playing's icon, index = value - 1). LevelMaster.getTreandType derives it from the
    /// segment's road shape (CYBEVIK.Util.Curcy.PathTrend). Flat is the state before any segment.
    /// </summary>
    public enum PathTrend
    {
        Flat = 0,
        Straight = 1,
        Curve = 2,
        Ramp = 3,
    }
}
