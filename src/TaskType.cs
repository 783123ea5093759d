/// <summary>
/// 任务类型 of a DailyTask, in the order TaskTypeWrap registers them.
/// </summary>
public enum TaskType
{
    FinishAllTask,
    DailySign,
    Race,
    Rank,
    Upgrade,
    Prop,
    Charge,
    Newbie,
    Drift,
    Funny,
}
