/*
 * Four NBS stages with explicit numbers, Increasing 0 through GivePrize 3.
 */
namespace Pro.Drive
{
    public enum NBS
    {
        Increasing=0,
        Full=1,
        Moving=2,
        GivePrize=3
    }
}
