namespace CYBEVIK.Struct.Base
{
    /// <summary>
    /// The init stage one behaviour waits for on another (see AddWaitingInit and checkInited).
    /// </summary>
    public enum CYBEVIK_InitState
    {
        SelfInited = 0,
        AllInited = 1,
    }
}
