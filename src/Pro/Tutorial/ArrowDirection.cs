/*
 * Arrow directions numbered 0 to 3: Bottom, Top, Left, Right.
 */
namespace Pro.Tutorial
{
    /// <summary>
    /// 新手引导小箭头的方向
    /// </summary>
    public enum ArrowDirection
    {
        Bottom = 0,
        Top = 1,
        Left = 2,
        Right = 3
    }
}
