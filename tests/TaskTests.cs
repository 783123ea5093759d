/*
 * Exercises the task master through a Lua client whose main chunk is replaced by stubs that record
 * each report the C# side makes. Each test builds a fresh TaskMaster with Tasks and feeds progress
 * in, either through real race results or through direct Check calls. It then compares the
 * accumulated Lua string with the expected sequence of reports. Dispose clears the stub chunk so
 * it cannot reach later tests.
 */
using System;
using CYBEVIK.App;
using LuaInterface;
using Pro;
using Pro.Asset;
using Pro.Level;
using Pro.Masters;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TaskTests : EngineTest
    {
        /// <summary>
        /// The stub send_task_finish appends its five arguments, joined by commas and ended by ';',
        /// to the global sent. The stub send_level_result_inside copies the result's m_diamond_pick
        /// into the global inside.
        /// </summary>
        const string Chunk = "sent = '' function send_task_finish(net, state, id, progress, item) " +
            "sent = sent .. table.concat({net, state, id, progress, item}, ',') .. ';' end " +
            "function send_level_result_inside(r) inside = r.m_diamond_pick end";

        static TaskMaster Tasks(params DailyTask[] daily)
        {
            // The chunk is assigned before the LuaClient component is added, so the client created
            // next runs these stubs.
            LuaClient.MainChunk = Chunk;
            new GameObject("Lua").AddComponent<LuaClient>();
            TaskMaster.M_Inst = TData.Node<TaskMaster>(null, "TaskMaster");
            TaskMaster.M_Inst.m_dailyTask = daily;
            // Every test shares one long-term task, upgrade, whose condition is 10.
            TaskMaster.M_Inst.m_dureTask = new[] { new DailyTask { m_taskName = "upgrade", m_condition = 10 } };
            return TaskMaster.M_Inst;
        }

        static object Lua(string name) => LuaClient.GetMainState()[name];

        public override void Dispose()
        {
            LuaClient.MainChunk = null;
            base.Dispose();
        }

        [Fact]
        public void SubmittedRaceResultsProgressTodaysPropTaskAndReportToLua()
        {
            TaskMaster tasks = Tasks(new DailyTask { m_taskType = TaskType.FinishAllTask },
                new DailyTask { m_taskType = TaskType.Prop, m_taskFlag = (int)WeaponType.Missle, m_condition = 3 },
                new DailyTask { m_taskType = TaskType.Drift, m_condition = 1 });
            // Only daily tasks 0 and 1 are picked for today. The Drift task at index 2 is left out
            // and must stay at zero progress.
            tasks.m_randomTaskId = new[] { 0, 1 };
            LevelMaster.M_Inst = TData.Node<LevelMaster>(null, "LevelsMaster");
            LevelMaster.M_Inst.m_currentLevelConfig = new LevelConfig();
            var app = new GameObject("TopRoot").AddComponent<CYBEVIK_App>();
            var listener = (LevelResultListener)Activator.CreateInstance(typeof(RotateControl).Assembly.GetType("LvResultListener"), true);
            // Two races, using 2 missiles and then 1, bring the Prop task to 3, which is its
            // condition. The diamond count mirrors the missile count, so inside shows that each
            // result reached Lua.
            foreach (int used in new[] { 2, 1 })
            {
                LevelResult.Init();
                for (int i = 0; i < used; i++) LevelResult.Inst.useWeapon(WeaponType.Missle);
                LevelResult.Inst.addDiamond_Pick(used);
                var pct = new CYBEVIK_LoadPercent();
                app.StartCoroutine(listener.SubmitLevelResult(LevelResult.Inst, pct));
                Assert.True(EngineHost.RunUntil(() => pct.m_percent >= 1, 10));
                Assert.Equal((double)used, Convert.ToDouble(Lua("inside")));
            }
            // The first race reports progress 2 on task 1. The second reports 3 on task 1 with a
            // different state, and then task 0, the FinishAllTask entry, is reported too.
            Assert.Equal("1,-1,1,2.0,1;1,1,1,3.0,1;1,1,0,0.0,1;", Lua("sent"));
            Assert.True(tasks.m_dailyTask[0].m_hasFinish);
            Assert.Equal(0f, tasks.m_dailyTask[2].m_process);
        }

        [Fact]
        public void OneTimeTasksKeepTheirBestValueAndLongTermTasksAccumulate()
        {
            TaskMaster tasks = Tasks(new DailyTask { m_taskName = "all" },
                new DailyTask { m_taskName = "drift", m_taskType = TaskType.Drift, m_oneTime = true, m_condition = 5 },
                new DailyTask { m_taskName = "race", m_taskType = TaskType.Race, m_condition = 1 });
            tasks.m_randomTaskId = new[] { 0, 1 };
            tasks.CheckDailyTaskFinish("drift", 3);
            tasks.CheckDailyTaskFinish("drift", 2);
            tasks.CheckDailyTaskFinish("race", 4);
            tasks.CheckDureTaskFinish("upgrade", 4);
            tasks.CheckDureTaskFinish("upgrade", 7);
            // Drift keeps its best value 3 rather than 3+2, and the lower second call adds no
            // entry. Upgrade accumulates 4+7=11, past its condition of 10, and only that total is
            // reported.
            Assert.Equal("1,-1,1,3.0,1;2,-1,0,4.0,1;2,1,0,11.0,1;", Lua("sent"));
            Assert.False(tasks.m_dailyTask[2].m_hasFinish);
        }
    }
}
