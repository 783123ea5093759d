namespace CYBEVIK.Math
{
    /// <summary>
    /// Extension forms of CYBEVIK_Math helpers.
    /// </summary>
    public static class CYBEVIK_MathExt
    {
        /// <summary>
        /// -1, 0 or 1, as CYBEVIK_Math.Sign (0 for zero).
        /// </summary>
        public static int Sign(this float f)
        {
            return CYBEVIK_Math.Sign(f);
        }
    }
}
