/*
 * Tutorial instruction kinds. Each has an explicit number from 0 to 19, so reordering the members
 * keeps every name tied to its own number.
 */
namespace Pro.Tutorial
{
    /// <summary>
    /// 指令的类型（指令将引导玩家完成游戏教学流程）
    /// </summary>
    public enum InstructType
    {
        PauseGame=0,
        ResumeGame=1,
        WaitTime=2,
        DebugInfor=3,
        ShowDialog=4,
        CloseDialog=5,
        HighLightBtn=6,
        ResetHighLightBtn=7,
        WaitBtn=8,
        WaitPassMeters=9,
        WaitHasWeapon=10,
        IncreaseProcess=11,
        WaitBtnByTime=12,
        SkipRows=13,
        Compare=14,
        Flag=15,
        SkipToFlag=16,
        GiveProp=17,
        Raycast=18,
        GameFinished=19,
    }
}
