/*
 * Race stages in order, from NotReady 0 up to Finished 5.
 */
namespace Pro.Masters
{
    /// <summary>
    /// 比赛过程中的状态
    /// </summary>
    public enum RacingState
    {
        NotReady = 0,
        LevelLoaded=1,
        /// <summary>
        /// Implicit numbering continues from LevelLoaded 1: AllLoaded 2, BeginAccount 3, Racing 4,
        /// Finished 5.
        /// </summary>
        AllLoaded,
        BeginAccount,
        Racing,
        Finished
    }
}
