/*
 * Command states, in order: Empty 0, Trigered 1 and Processed 2.
 */
namespace Pro.Prop
{
    public enum CMD_State
    {
        Empty = 0,
        Trigered = 1,
        Processed = 2,
    }
}
