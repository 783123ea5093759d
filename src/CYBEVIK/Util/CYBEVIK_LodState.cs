namespace CYBEVIK.Util
{
    /// <summary>
    /// LOD state of a CYBEVIK_Lod, from the closest view to the least visible.
    /// </summary>
    public enum CYBEVIK_LodState
    {
        Near = 0,
        Nearby = 1,
        FarAway = 2,
        OutOfView = 3,
        Occluded = 4,
    }
}
