/*
 * Tracks daily and long-term tasks held as DailyTask entries and reports progress to a Lua
 * function named send_task_finish. RandomTask picks one daily task per TaskType into
 * m_randomTaskId, and only picked tasks advance when events arrive by name, by type and flag, or
 * from a level result. Each DailyTask keeps either the best single value or a running sum and
 * marks itself finished at its condition. When every picked task after slot 0 is finished, entry 0
 * of m_dailyTask is checked with no extra value. ResetDailyTask clears progress on both lists.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;
using System;
using System.Collections.Generic;
using CYBEVIK.Struct.Base;
using CYBEVIK;
using Pro.UI;

[Serializable]
public class DailyTask
{
    [Tooltip("任务名称")]
    public string m_taskName;

    [Tooltip("任务类型")]
    public TaskType m_taskType;

    [Tooltip("任务标题")]
    public string m_taskTitle;

    [Tooltip("标题颜色")]
    public TaskTitleBG m_titleBg;

    [Tooltip("任务内容")]
    public string m_taskContent;

    /// <summary>
    /// Together with m_taskType this identifies a task in the type-and-flag lookups, which use only
    /// the first match in a list.
    /// </summary>
    [Tooltip("区分同一系列任务的标识参数")]
    public int m_taskFlag;

    [Tooltip("任务是否完成")]
    [HideInInspector]
    public bool m_hasFinish;

    [Tooltip("奖励是否领取")]
    [HideInInspector]
    public bool m_hasReceive;

    /// <summary>
    /// Target for m_process; exactly 0 makes any check finish the task without needing an extra
    /// value.
    /// </summary>
    [Tooltip("任务完成条件")]
    public float m_condition;

    /// <summary>
    /// True keeps the largest value reported; false adds each value to m_process.
    /// </summary>
    [Tooltip("是否一次性完成")]
    public bool m_oneTime;

    [Tooltip("任务进度")]
    [HideInInspector]
    public float m_process;

    [Tooltip("对应奖励")]
    public Pro.Datas.SignAward[] m_price;

    /// <summary>
    /// Does nothing once finished. Otherwise the first extra value updates progress and the state
    /// is sent to Lua, 1 when finished and -1 otherwise; a zero value, a one-time value not above
    /// the current best, or no value sends nothing.
    /// </summary>
    public void CheckTaskFinish(int netTaskType,int taskID, params float[] addtional)
    {
        if (!m_hasFinish)
        {
            bool needSend = true;
            if (m_condition.CompareTo(0) == 0)
            {
                m_hasFinish = true;
            }
            else
                if (addtional.Length > 0)
                {
                    if (addtional[0] == 0)
                    {
                        needSend = false;
                    }
                    else if (m_oneTime)//如果是一次性的
                    {
                        // E.g. condition 5 and progress 3: value 4 sets progress 4 and sends -1,
                        // value 2 sends nothing, value 6 finishes the task and sends 1.
                        if (addtional[0] > m_process)
                        {
                            m_process = addtional[0];
                            if (m_process >= m_condition)
                            {
                                m_hasFinish = true;
                            }
                        }
                        else
                        {
                            needSend = false;
                        }
                    }
                    else//如果是累加的
                    {
                        // E.g. condition 10 and progress 7: value 4 makes 11, which finishes the
                        // task.
                        m_process += addtional[0];
                        if (m_process >= m_condition)
                        {
                            m_hasFinish = true;
                        }
                    }
                }
                else
                {
                    needSend = false;
                    Debug.LogError( (taskID.ToString()+"的任务缺少额外参数"));
                }
            int state = -1;
            if (m_hasFinish)
            {
                state = 1;
            }
            if (needSend)
            {
                // Arguments go in the order type, state, taskID, progress as a double,
                // isItemEffect, which is 1 only when Pro.UI.Menu.Inst is null. If the function is
                // absent, progress still changes locally but nothing is sent.
                LuaState ls = LuaClient.GetMainState();
                LuaFunction send_task_finish = ls.GetFunction("send_task_finish");
                int isItemEffect=0;
                if (Pro.UI.Menu.Inst == null)
                {
                    isItemEffect = 1;
                }
                if (send_task_finish != null)
                {
                    send_task_finish.BeginPCall();
                    send_task_finish.Push(netTaskType);
                    send_task_finish.Push(state);
                    send_task_finish.Push(taskID);
                    send_task_finish.Push((double)m_process);
                    send_task_finish.Push(isItemEffect);
                    send_task_finish.PCall();
                    send_task_finish.EndPCall();
                    // The reference is released after each call and fetched again on the next one.
                    send_task_finish.Dispose();
                    send_task_finish = null;
                }
            }
        }
        
    }
   

    public void CheckDailyTaskFinish(int taskID, params float[] addtional){
        // Daily checks send network type 1 to Lua.
        CheckTaskFinish(1, taskID, addtional);
    }

    public void CheckDureTaskFinish(int taskID, params float[] addtional)
    {
        // Long-term checks send network type 2 to Lua.
        CheckTaskFinish(2,taskID, addtional);
    }
}

public class TaskMaster : CYBEVIK_BehaviourBase {
    /// <summary>
    /// Entry 0 is completed through the all-finished check in CheckDailyTaskFinish(int).
    /// </summary>
    [Tooltip("所有任务,完成每日所有任务必须是第一个任务")]
    public DailyTask[] m_dailyTask;

    /// <summary>
    /// Indices into m_dailyTask of today's tasks, filled by RandomTask; only these advance.
    /// </summary>
    [Tooltip("随机每日任务编号")]
    public int[] m_randomTaskId;

    [Tooltip("长期任务")]
    public DailyTask[] m_dureTask;

    [HideInInspector]
    public int m_newbieTaskIndex=1;
	
	public new static TaskMaster M_Inst;

    public static TaskMaster Inst
    {
        get
        {
            if (M_Inst == null)
            {
                // Found lazily by searching under the top root node.
                M_Inst = CYBEVIK_NodeUtil.TopRoot.GetComponentInChildren<TaskMaster>();
            }
            return M_Inst;
        }
    }

    protected override IEnumerator OnInitSelf()
    {
        base.OnInitSelf();
        yield return null;
    }

    protected override IEnumerator OnInitContacts()
    {
        yield return null;
    }

    protected override void OnUpdate()
    {

    }

    public void CheckLevelResultFinish(Pro.Level.LevelResult result)
    {
        bool oneTime = false;
        int tasktoTest = -1;
        int tasktoTest2 = -1;
        // The flag of the first picked Prop task gives the weapon type whose usage is counted; -1
        // stays when none is picked.
        for(int i=0;i<m_randomTaskId.Length;i++){
            if (m_dailyTask[m_randomTaskId[i]].m_taskType == TaskType.Prop){
                tasktoTest = m_dailyTask[m_randomTaskId[i]].m_taskFlag;
				break;
            }
		}


        // Likewise for the first picked Funny task, whose m_oneTime also chooses which log field
        // is reported.
        for (int i = 0; i < m_randomTaskId.Length; i++)
        {
            if (m_dailyTask[m_randomTaskId[i]].m_taskType == TaskType.Funny)
            {
                tasktoTest2 = m_dailyTask[m_randomTaskId[i]].m_taskFlag;
                oneTime = m_dailyTask[m_randomTaskId[i]].m_oneTime;
                break;
            }
        }

		// A log whose type value equals a chosen flag reports usedTime for Prop, and maxEffective
		// or beAttakedTime for Funny, so a cumulative task sums over all matching logs.
		for(int i=0;i<result.m_useWeaponLogs.Length;i++){
			if((int)result.m_useWeaponLogs[i].m_type == tasktoTest){
				CheckDailyTaskFinish(TaskType.Prop, tasktoTest, new float[] {result.m_useWeaponLogs[i].usedTime });
			}

            if ((int)result.m_useWeaponLogs[i].m_type == tasktoTest2)
            {
                if (oneTime)
                {
                    CheckDailyTaskFinish(TaskType.Funny, tasktoTest2, new float[] { result.m_useWeaponLogs[i].maxEffective });
                }
                else
                {
                    CheckDailyTaskFinish(TaskType.Funny, tasktoTest2, new float[] { result.m_useWeaponLogs[i].beAttakedTime });
                }
            }
		}

		// Drift flag 0 gets the drift time and flag 1 the burst time; CheckTaskExist warns if
		// either is not configured.
		CheckDailyTaskFinish(TaskType.Drift, 0, new float[] { result.m_timeDrift });
		CheckDailyTaskFinish(TaskType.Drift, 1, new float[] { result.m_timeBurst });
    }

	public void SetTask(int task_len)
	{
		// Allocates task_len slots, each 0 until assigned.
		m_randomTaskId = new int[task_len];

	}

	// 随机选择需要显示的任务
    public void RandomTask()
    {
        // Indexed by the position of each type's first task, with -1 elsewhere; the compaction
        // below keeps picks in that order.
        int[] randomTask = new int[m_dailyTask.Length];
        for (int i = 0; i < m_dailyTask.Length; i++)
        {
            randomTask[i] = -1;
        }

		List<TaskType> selectedTypes = new List<TaskType>();

		for(int i=0;i< m_dailyTask.Length;i++){
			int[] temp_same_type = new int[m_dailyTask.Length];
			int temp_index = 0;

            TaskType temp_type = m_dailyTask[i].m_taskType;
            // Each type is handled once, at its first occurrence.
            if (selectedTypes.Contains(temp_type))
            {
                continue;
            }

			temp_same_type[temp_index++] = i;

			// Collects every index of this type, current one first, then picks one uniformly. E.g.
			// types A, B, A, C give picks at positions 0, 1 and 3, where position 0 holds task 0
			// or 2 with equal chance.
			for(int j=0;j< m_dailyTask.Length;j++){
                if (j != i && temp_type == m_dailyTask[j].m_taskType){
                    temp_same_type[temp_index++] = j;
				}
			}

            if (temp_index == 1)
            {
                randomTask[i] = temp_same_type[0];
            }
            else
            {
                int random_index = UnityEngine.Random.Range(0, temp_index);
                randomTask[i] = temp_same_type[random_index];
            }

			// If task 0's type is unique it is always picked and lands in slot 0, which the
			// all-finished check skips.
			selectedTypes.Add(temp_type);

		}




      
        // Counts the picks, then copies them in order into a new m_randomTaskId of that size.
        int null_true=0;
        for(int i=0;i<randomTask.Length;i++){
            if (randomTask[i] != -1)
            {
                null_true++;
            }
        }

        m_randomTaskId = new int[null_true];
        int null_lable = 0;
        for (int i = 0; i < randomTask.Length; i++){
            if (randomTask[i] != -1)
            {
                m_randomTaskId[null_lable++] = randomTask[i];
            }
        }


    }

    public void CheckDailyTaskFinish(string taskName, params float[] addtional)
    {
        // Uses the first task with that name; an unknown name only logs a warning.
        int taskIndex = -1;
        for (int i = 0; i < m_dailyTask.Length; ++i)
        {
            if (m_dailyTask[i].m_taskName == taskName)
            {
                taskIndex = i;
                break;
            }
        }
        if (taskIndex == -1)
        {
            Debug.LogWarning("没有任务名称为" + taskName + "的任务");
            return;
        }
        CheckDailyTaskFinish(taskIndex, addtional);
    }

    private void CheckDailyTaskFinish(int taskID, params float[] addtional)
    {
        DailyTask task = null;
        bool isToday = false;
        // Progress is applied only if the index is among today's picks, but the all-finished check
        // below runs either way.
        for(int i=0;i<m_randomTaskId.Length;i++){
            if (taskID == m_randomTaskId[i])
            {
                task = m_dailyTask[taskID];
                isToday = true;
                break;
            }
            
        }

        if (isToday)
        {
            task.CheckDailyTaskFinish(taskID, addtional);
        }

        bool allTaskFinish = true;
        // Starts at slot 1, so slot 0 is left out; with one slot or none the check passes at once.
        for (int i = 1; i < m_randomTaskId.Length; ++i)
        {
            if (!m_dailyTask[m_randomTaskId[i]].m_hasFinish)
            {
                allTaskFinish = false;
                break;
            }
        }

        if (allTaskFinish)
        {
            // With no extra value this finishes entry 0 only if its condition is 0; otherwise it
            // logs an error. Once finished, later calls do nothing.
            m_dailyTask[0].CheckDailyTaskFinish(0);
        }
    }

    public void CheckDailyTaskFinish(TaskType tasktype, int taskflag, params float[] addtional)
    {
        int taskIndex = CheckTaskExist(tasktype, taskflag);
        if (taskIndex != -1)
        {
            CheckDailyTaskFinish(taskIndex, addtional);
        }
    }
    /// <summary>
    /// Returns the first index matching both type and flag, or -1 with a warning.
    /// </summary>
    public int CheckTaskExist(TaskType tasktype, int taskflag)
    {
        int taskIndex = -1;
        for(int i=0;i<m_dailyTask.Length;++i){
            if (m_dailyTask[i].m_taskType == tasktype && m_dailyTask[i].m_taskFlag == taskflag)
            {
                taskIndex = i;
                break;
            }
        }

        if (taskIndex == -1)
        {
            Debug.LogWarning("没有找到"+tasktype.ToString()+"\t\t"+"标记为"+taskflag.ToString()+"的每日任务");
        }
        return taskIndex;
    }

    public DailyTask GetOneTask(TaskType tasktype, int taskflag)
    {
        // Null when no task matches.
        DailyTask Task = null;
        int taskIndex = CheckTaskExist(tasktype, taskflag);
        if (taskIndex != -1)
        {
            Task = m_dailyTask[taskIndex];
        }
        return Task;
    }

    public void CheckDureTaskFinish(string taskName, params float[] addtional)
    {
        // Long-term tasks are not limited to today's picks; an unknown name logs an error.
        int taskIndex = -1;
        for (int i = 0; i < m_dureTask.Length; ++i)
        {
            if (m_dureTask[i].m_taskName == taskName)
            {
                taskIndex = i;
                break;
            }
        }
        if (taskIndex == -1)
        {
            Debug.LogError("没有任务名称为" + taskName + "的任务");
            return;
        }
        // The index in m_dureTask is sent as the task ID.
        m_dureTask[taskIndex].CheckDureTaskFinish(taskIndex, addtional);
    }

    public void CheckDureTaskFinish(TaskType tasktype, int taskflag, params float[] addtional)
    {
        // Same lookup as CheckTaskExist but over m_dureTask; an unmatched pair only logs a
        // warning.
        int taskIndex = -1;
        for (int i = 0; i < m_dureTask.Length; ++i)
        {
            if (m_dureTask[i].m_taskType == tasktype && m_dureTask[i].m_taskFlag == taskflag)
            {
                taskIndex = i;
                break;
            }
        }

        if (taskIndex == -1)
        {
            Debug.LogWarning("没有找到" + tasktype.ToString() + "\t\t" + "标记为" + taskflag.ToString() + "的长期任务");
        }
        if (taskIndex != -1)
        {
            m_dureTask[taskIndex].CheckDureTaskFinish(taskIndex, addtional);
        }
    }

    /// <summary>
    /// Clears finished, received and progress on both lists; m_randomTaskId is kept, so new picks
    /// need a separate RandomTask call.
    /// </summary>
    public void ResetDailyTask()
    {
        for (int i = 0; i < m_dailyTask.Length; ++i)
        {
            m_dailyTask[i].m_hasFinish = false;
            m_dailyTask[i].m_hasReceive = false;
            m_dailyTask[i].m_process = 0.0f;
        }
        for (int i = 0; i < m_dureTask.Length; ++i)
        {
            m_dureTask[i].m_hasFinish = false;
            m_dureTask[i].m_hasReceive = false;
            m_dureTask[i].m_process = 0.0f;
        }
    }


	
	

}
