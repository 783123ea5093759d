/*
 * Numbering starts at 1, so the default value 0 matches no named colour.
 */
namespace Pro.Datas
{
    /// <summary>
    /// 标题的颜色
    /// </summary>
    public enum TitleColor
    {
        purple=1,
        blue=2,
        green=3,
        grey=4
    }
}
