namespace Pro.Tutorial
{
    /// <summary>
    /// 对话框图片的排列方式
    /// </summary>
    public enum DialogType
    {
        /// <summary>
        /// An unset field gives FaceRight, the 0 member.
        /// </summary>
        FaceRight =0,
        FaceLeft =1
    }
}
