/*
 * Empty is 0. The rest count up implicitly, from Missle 1 to Mine 8.
 */
namespace Pro
{
    /// <summary>
    /// 武器类型
    /// </summary>
    public enum WeaponType
    {
        Empty = 0,
        Missle,
        SuperRush,
        Hood,
        FlyBug,
        Ballastic,
        Diamond,
        Tornado,
        Mine,
    }
}
