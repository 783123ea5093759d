/*
 * The five comparison operators, numbered 0 (BiggerThan) to 4 (LessThan).
 */
namespace Pro.Tutorial
{
    /// <summary>
    /// 比较类型
    /// </summary>
    public enum CompareType
    {
        BiggerThan=0,
        BiggerOrEquals=1,
        EqualsTo=2,
        LessOrEquals=3,
        LessThan=4
    }
}
