namespace UnityStandardAssets.Water
{
    // moved from WaterBase.cs as otherwise
    // fails under typesafe linux build
    // (https://fogbugz.unity3d.com/default.asp?-1#736632_gndekfvcm43kc00a)
    public enum WaterQuality
    {
        /// <summary>
        /// Higher quality has the larger number, so levels compare numerically: High (2) beats Low
        /// (0).
        /// </summary>
        High = 2,
        Medium = 1,
        Low = 0,
    }
}
