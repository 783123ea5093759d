/*
 * Holds one task's display data and progress counters, with three entry points that move it
 * towards completion. Each one adds to m_condition and sets m_hasFinish once the total reaches
 * parammarray[0]. None of these methods clears m_hasFinish or m_condition, so a finished task
 * stays finished until other code resets it.
 */
using Entities;
using Pro.Configs;
using Pro.Datas;

public class DailyTask
{
    public string m_taskName;
    public TaskType m_taskType;
    public string m_taskTitle;
    public TaskTitleBG m_titleBg;
    public string m_taskContent;
    public int m_taskFlag;
    public bool m_hasFinish;//①是否完成(1条件达成2条件没达成)
    public bool m_hasReceive;//②已领奖
    public float m_condition;//条件累计计数,②是否超过条件计数决定是否完成
    public bool m_oneTime;//非每日任务①是否完成标识最后要释放内存②是否显示原每日任务无此标识
    public float m_process;//特殊需求进度超出100%时

    /// <summary>
    /// Starts as two empty slots; each element stays null until something assigns it.
    /// </summary>
    public SignAward[] m_price = new SignAward[2];

    /// <summary>
    /// 非默认每日任务,自定义每日任务
    /// </summary>
    public void CheckTaskFinish(int taskId, int triggerId,float[] parammarray)
    {
        // An unknown taskId logs an error and leaves all state unchanged.
        TaskT task = TaskCFG.Instance.GetTaskT(taskId);
        if (task == null)
        {
            Debuger.LogError("====>没有找到传递任务Id所对应的任务，任务触发失败" + taskId);
            return;
        }
        if (task.triggerId.Equals(triggerId))
        {
            // Progress grows by the configured plot per matching trigger; with plot 1 and
            // parammarray[0] 3, the third matching call finishes the task.
            m_condition += task.plot;
            // An empty parammarray throws here, because the first element is always read.
            if (m_condition >= parammarray[0])
            {
                m_hasFinish = true;
            }
        }
    }

    /// <summary>
    /// 默认每日任务
    /// </summary>
    public void CheckDailyTaskFinish(int triggerId, float[] parammarray)
    {
        switch(triggerId)
        {
            // These triggers finish the task on their first call and need no threshold. Triggers 8
            // and 11 count one per call, and any other trigger id is ignored.
            case 7:
            case 9:
            case 10:
            case 12:
                m_hasFinish = true;
                break;
            case 8:
            case 11:
                m_condition++;
                if (m_condition >= parammarray[0])
                {
                    m_hasFinish = true;
                }

                break;
        }
    }

    /// <summary>
    /// 挑战赛
    /// </summary>
    public void CheckDureTaskFinish(int taskId, float[] parammarray)
    {
        switch (taskId)
        {
            // Only taskId 0 makes progress; any other id leaves the task unchanged.
            case 0:
                m_condition++;
                if (m_condition >= parammarray[0])
                {
                    m_hasFinish = true;
                }

                break;
        }
    }
}
