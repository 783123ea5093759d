/// <summary>
/// 标题颜色 of a DailyTask, in the order TaskTitleBGWrap registers them.
/// </summary>
public enum TaskTitleBG
{
    Red,
    Blue,
    Yellow,
}
