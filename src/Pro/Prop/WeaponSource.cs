/*
 * Weapon sources numbered explicitly: PropBox 0, Ability 1, PayPrize 2, OptPrize 3.
 */
namespace Pro.Prop
{
    /// <summary>
    /// 武器的来源
    /// </summary>
    public enum WeaponSource
    {
        PropBox = 0,
        Ability = 1,
        PayPrize = 2,
        OptPrize = 3,
    }
}
