namespace CYBEVIK.Util
{
    /// <summary>
    /// Alignment of a PicNumberGroup whose leading zeros are hidden. Right (0) keeps the digits
    /// where they are.
    /// </summary>
    public enum Align_Vertical
    {
        Right = 0,
        Left = 1,
        Center = 2,
    }
}
