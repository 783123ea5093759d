/*
 * Fire states counting up from NoFire 0: Drifting 1, BlueFire 2, RedFire 3.
 */
namespace Pro.Drive
{
    public enum FireState
    {
        NoFire = 0,
        Drifting,
        BlueFire,
        RedFire
    }
}
