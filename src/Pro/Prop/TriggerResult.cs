/*
 * Trigger outcomes: three success variants, with Failed as 3.
 */
namespace Pro.Prop
{
    public enum TriggerResult
    {
        Success = 0,
        Success_GetIn = 1,
        Success_GetOut = 2,
        Failed = 3
    }
}
