namespace CYBEVIK.Util
{
    /// <summary>
    /// 优化等级: a higher value means stronger optimisation (CYBEVIK_Optimize caps the frame rate
    /// at 56 - level*4).
    /// </summary>
    public enum OptimizeLevel
    {
        Middle = 0,
        High = 1,
        Deep = 2,
    }
}
