/*
 * Effect kinds. The first two use -1 for Empty and end with Number, which equals their count of
 * real members.
 */
namespace Pro
{
    public enum EnvEffectType
    {
        Empty = -1, 
        SandDust = 0, 
        /// <summary>
        /// Number is 1 here, one past SandDust.
        /// </summary>
        Number 
    }

    public enum EnvEffectTriggerType
    {
        Empty = -1, 
        SandDust_SideWay = 0, 
        SandDust_Region = 1,
        /// <summary>
        /// Number is 2 here, one past SandDust_Region.
        /// </summary>
        Number
    }

    public enum EffectType
    {
        Empty = 0,
        Explosion = 1,
    }
}
