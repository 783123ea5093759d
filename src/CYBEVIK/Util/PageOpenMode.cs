namespace CYBEVIK.Util
{
    /// <summary>
    /// How Page_Base.Open treats the page it was opened from.
    /// </summary>
    public enum PageOpenMode
    {
        /// <summary>
        /// The source page is hidden and shown again when this page closes.
        /// </summary>
        HideOrg = 0,
        /// <summary>
        /// The source page stays shown.
        /// </summary>
        KeepOrg = 1,
    }
}
