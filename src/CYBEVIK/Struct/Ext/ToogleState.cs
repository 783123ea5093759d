namespace CYBEVIK.Struct.Ext
{
    /// <summary>
    /// State of a CYBEVIK_Toogle; Off is 0, so a new toogle starts off.
    /// </summary>
    public enum ToogleState
    {
        Off = 0,
        On = 1,
    }
}
