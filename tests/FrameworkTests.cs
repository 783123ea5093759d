/*
 * Checks the CYBEVIK framework layer against a simulated engine host. It covers staged behaviour
 * initialisation and the shared coroutine runner that hosts it, one-shot init behaviours,
 * scene-tree lookup and cloning, timed destruction, a state machine, pools, growable containers,
 * sorting and toggle counters. Most facts create objects with TFrame.Make, advance time with
 * EngineHost.Step, RunFrames or RunUntil, and then assert on state. The nested helpers log the
 * frame of each lifecycle stage, so assertions compare frame numbers rather than elapsed time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CYBEVIK.App;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Alg.FSM;
using CYBEVIK.Struct.Base;
using CYBEVIK.Struct.Ext;
using CYBEVIK.Struct.Pool;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FrameworkTests : EngineTest
    {
        /// <summary>
        /// Writes each staged-init step into log as stage@frame. waitFor and selfOnly make its own
        /// init wait on another behaviour, either fully or only through that behaviour's self
        /// stage.
        /// </summary>
        public class Stager : CYBEVIK_Behaviour
        {
            public List<string> log = new List<string>();
            public CYBEVIK_BehaviourBase waitFor;
            public bool selfOnly;
            public int selfSteps = 1;
            /// <summary>
            /// Records a stage only the first time it is reached, so per-frame stages such as
            /// update and fixed keep just their starting frame.
            /// </summary>
            void Mark(string s) { if (!log.Any(e => e.StartsWith(s + "@"))) log.Add(s + "@" + Time.frameCount); }
            protected override void OnPreInit() { base.OnPreInit(); Mark("pre"); }
            protected override IEnumerator OnInitSelf()
            {
                // AddWaitingInit_Self releases this behaviour once the other finishes its self
                // stage, while AddWaitingInit releases it only once the other is fully
                // initialised. The contacts label shows which of the two happened.
                if (waitFor != null) { if (selfOnly) AddWaitingInit_Self(waitFor); else AddWaitingInit(waitFor); }
                // The staged-init test expects successive passes exactly one frame apart (self@6,
                // self@7), whatever WaitForSeconds value is yielded.
                for (int i = 0; i < selfSteps; i++) { log.Add("self@" + Time.frameCount); yield return new WaitForSeconds(5); }
            }
            protected override IEnumerator OnInitContacts()
            {
                Mark(waitFor == null ? "contacts" : waitFor.IsAllInited ? "contacts:all" : waitFor.IsSelfInited ? "contacts:self" : "contacts:none");
                yield return null;
            }
            protected override void OnUpdate() { Mark("update"); }
            protected override void OnFixedUpdate() { Mark("fixed"); }
            /// <summary>
            /// Uses the first entry starting with stage, so "contacts" also matches contacts:all or
            /// contacts:self. It throws if the stage was never logged.
            /// </summary>
            public int At(string stage) => int.Parse(log.First(e => e.StartsWith(stage)).Split('@')[1]);
        }

        public class NewProbe : CYBEVIK_BehaviourNew
        {
            public int inits, updates;
            protected override void OnInit() { base.OnInit(); inits++; }
            protected override void OnUpdate() { updates++; }
        }

        class CountLoop : CYBEVIK_CoroutineLooper
        {
            public int n;
            protected override IEnumerator LoopUpdate() { while (m_isLooping) { n++; yield return null; } }
        }

        [Serializable] public class Payload { public int laps; public List<string> names = new List<string>(); }
        public class Holder : CYBEVIK_StructHolder<Payload> { }

        public class Ranked : CYBEVIK_Order { public int o; public int getOrder() => o; }

        enum Gear { Idle, Drive, Boost }

        [Fact]
        public void StagedInit_WaitsOnOthersThenGatesUpdates()
        {
            // One fixed step per frame, so a behaviour's first fixed and first update land in the
            // same frame.
            Time.fixedDeltaTime = EngineHost.FrameDeltaTime;
            var a = TFrame.Make<Stager>("A", setup: s => s.selfSteps = 2, active: false);
            var b = TFrame.Make<Stager>("B", setup: s => s.waitFor = a);
            var c = TFrame.Make<Stager>("C", setup: s => { s.waitFor = a; s.selfOnly = true; });
            // After five frames B and C have run pre-init and one self step, then stall waiting on
            // A. B is self-inited but not all-inited.
            EngineHost.RunFrames(5);
            Assert.Equal(new[] { "pre@0", "self@1" }, b.log);
            Assert.Equal(new[] { "pre@0", "self@1" }, c.log);
            Assert.True(b.IsSelfInited && !b.IsAllInited);

            // Activating A at frame 5 gives pre@5, self steps at 6 and 7, contacts at 8, and the
            // first fixed and update at 10, two frames after contacts.
            a.gameObject.SetActive(true);
            Assert.True(EngineHost.RunUntil(() => b.IsAllInited && c.IsAllInited, 20));
            EngineHost.RunFrames(2);
            Assert.Same(a.transform, a.m_transform);
            Assert.Equal(new[] { "pre@5", "self@6", "self@7", "contacts@8", "fixed@10", "update@10" }, a.log);
            // B's contacts ran only after A was fully initialised. C's ran as soon as A had
            // finished just its self stage.
            Assert.Equal("contacts:all", b.log[2].Split('@')[0]);
            Assert.Equal("contacts:self", c.log[2].Split('@')[0]);
            foreach (var s in new[] { b, c })
            {
                // The same two-frame gap between contacts and the first update holds for B and C.
                Assert.Equal(s.At("contacts") + 2, s.At("update"));
                Assert.Equal(s.At("update"), s.At("fixed"));
            }
        }

        [Fact]
        public void CoroutinesRunner_HostsInitAndLoopsUntilDestroyed()
        {
            var loop = new CountLoop();
            // Starting twice must leave a single counting loop. n reaches 4 after the three
            // stepped frames below (one pass at start plus one per frame), and two loops would
            // double that.
            loop.StartLoop();
            loop.StartLoop();
            // Staged inits and loops share one runner object, and a lookup under another name
            // returns it too.
            var runner = CYBEVIK_GlobalSingleton.Get("_Coroutines_");
            Assert.Same(runner, CYBEVIK_GlobalSingleton.Get("Other"));
            var s = TFrame.Make<Stager>("S", setup: x => x.selfSteps = 3);
            var slow = TFrame.Make<Stager>("Slow", setup: x => x.selfSteps = 30);
            EngineHost.Step();
            // S is deactivated mid-init yet still finishes, because its init is hosted by the
            // runner rather than by S.
            s.gameObject.SetActive(false);
            EngineHost.RunFrames(2);
            Assert.Equal(4, loop.n);
            Assert.True(EngineHost.RunUntil(() => s.IsAllInited, 10));

            // Destroying the runner stops everything it hosted: the loop count freezes, and Slow,
            // still in its 30 self steps, never becomes self-inited.
            CYBEVIK_GlobalSingleton.Destroy("_Coroutines_");
            EngineHost.Step();
            int n = loop.n;
            EngineHost.RunFrames(40);
            Assert.Equal(n, loop.n);
            Assert.False(slow.IsSelfInited);
            Assert.True(runner == null);
            // A behaviour made afterwards still initialises, and the runner can be looked up
            // again, so it is recreated on demand.
            var later = TFrame.Make<Stager>("Later");
            Assert.True(EngineHost.RunUntil(() => later.IsAllInited, 10));
            Assert.True(CYBEVIK_GlobalSingleton.Get("_Coroutines_") != null);
        }

        [Fact]
        public void BehaviourNew_InitsOnceThenUpdates()
        {
            var early = TFrame.Make<NewProbe>("Early", active: false);
            // Init run by hand on an inactive object is not repeated on activation, so inits stays
            // at 1. Both probes then get one update per frame.
            early.DoInit();
            Assert.Same(early.transform, early.m_transform);
            early.gameObject.SetActive(true);
            var plain = TFrame.Make<NewProbe>("Plain");
            Assert.True(plain.IsInited);
            EngineHost.RunFrames(2);
            Assert.Equal(1, early.inits);
            Assert.Equal(2, early.updates);
            Assert.Equal(1, plain.inits);
            Assert.Equal(2, plain.updates);
        }

        // TopRoot / Masters / {Data, Hidden (inactive)}; "Loose" sits at the scene root.
        Transform BuildTree()
        {
            var top = new GameObject("TopRoot").transform;
            var masters = new GameObject("Masters").transform;
            masters.SetParent(top);
            TFrame.Make<NewProbe>("Data", masters);
            TFrame.Make<NewProbe>("Hidden", masters, active: false);
            new GameObject("Loose");
            return masters;
        }

        [Theory]
        [InlineData("Masters/Data", true, "Data")]
        [InlineData("/Data", true, "Data")]
        [InlineData("Masters/Hidden", true, "Hidden")]
        [InlineData("Masters/Hidden", false, null)]
        [InlineData("Masters/Nope", true, null)]
        public void NodeUtil_MatchComponentUnderTopRoot(string path, bool includeInactive, string found)
        {
            BuildTree();
            // Paths resolve under TopRoot. A leading slash still reaches Data below Masters, and
            // the inactive Hidden matches only when includeInactive is true.
            Assert.Equal(found, CYBEVIK_NodeUtil.MatchComponent<NewProbe>(path, CYBEVIK_NodeUtil.TopRoot, includeInactive)?.name);
        }

        [Fact]
        public void NodeUtil_FindsCreatesAndClones()
        {
            var masters = BuildTree();
            Assert.Same(masters.parent, CYBEVIK_NodeUtil.TopRoot);
            Assert.NotNull(CYBEVIK_NodeUtil.Find("Masters/Hidden"));
            // Find stays under TopRoot by default; its third argument widens the search enough to
            // reach Loose.
            Assert.Null(CYBEVIK_NodeUtil.Find("Loose"));
            Assert.Equal("Loose", CYBEVIK_NodeUtil.Find("Loose", null, true).name);

            // Missing segments are created along the way, here New under Masters, and repeating
            // the call returns the same leaf.
            var leaf = CYBEVIK_NodeUtil.FindOrCreate("Masters/New/Leaf", null);
            Assert.Equal("TopRoot/Masters/New", leaf.parent.FullHieraychyPath());
            Assert.Same(leaf, CYBEVIK_NodeUtil.FindOrCreate("Masters/New/Leaf", null));

            masters.setChildActive(1);
            Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => masters.GetChild(i).gameObject.activeSelf));

            var prefab = TFrame.Make<Holder>("LevelConfig", setup: h => { h.m_data = new Payload { laps = 3 }; h.m_data.names.Add("red"); });
            // The clone keeps the source name with no added suffix and owns a separate payload
            // with the same contents.
            var clone = CYBEVIK_NodeUtil.CloneGameObject(prefab.gameObject).GetComponent<Holder>();
            Assert.Equal("LevelConfig", clone.name);
            Assert.Equal(3, clone.m_data.laps);
            Assert.Equal(new[] { "red" }, clone.m_data.names);
            Assert.NotSame(prefab.m_data, clone.m_data);
        }

        [Fact]
        public void Destroyer_ParksThenDestroysAfterAppTime()
        {
            CYBEVIK_App.deltaTime = 0;
            var app = TFrame.Make<CYBEVIK_App>("TopRoot");
            var mark = TFrame.Make<CYBEVIK_Destroyer>("Mark");
            var go = mark.gameObject;
            Assert.True(EngineHost.RunUntil(() => app.IsAllInited, 10));
            EngineHost.Step();
            // The first call parks the object under DestroyerRoot with a 0.5 s deadline, and the
            // 100 s call does not push that deadline back.
            mark.startDestroy(0.5f);
            mark.startDestroy(100f);
            Assert.Same(CYBEVIK_Destroyer.DestroyerRoot, mark.transform.parent);
            // The object is still alive after 28 frames and gone three frames later, which
            // brackets the 0.5 s deadline.
            EngineHost.RunFrames(28);
            Assert.False(go == null);
            EngineHost.RunFrames(3);
            Assert.True(go == null);
        }

        [Fact]
        public void Fsm_ClosesOpensAndReportsChanges()
        {
            var fsm = new CYBEVIK_FSM<Gear>();
            var log = new List<string>();
            foreach (Gear g in Enum.GetValues(typeof(Gear)))
            {
                fsm[g].OnOpen = () => log.Add("open " + g);
                fsm[g].OnClose = () => log.Add("close " + g);
                fsm[g].OnUpdate = () => log.Add("update " + g);
            }
            fsm.OnChangeState = (from, to) => log.Add(from + ">" + to);
            // The machine starts in Idle, the enum default, and leaving Idle logs no close.
            // Setting the current state again logs nothing.
            fsm.SetState(Gear.Drive);
            fsm.SetState(Gear.Drive);
            fsm.Update();
            // A change closes the old state, opens the new one, then reports the change. Update
            // calls only the current state's handler.
            fsm.SetState(Gear.Boost);
            fsm.Update();
            Assert.Equal(new[] { "open Drive", "Idle>Drive", "update Drive", "close Drive", "open Boost", "Drive>Boost", "update Boost" }, log);
            Assert.Equal(Gear.Boost, fsm.CurrentStateID());
        }

        [Fact]
        public void Pools_TakeAndStore()
        {
            object m1 = new object(), m2 = new object();
            var group = new CYBEVIK_PoolGroup<object>();
            var pool = group.buildPool("ammo");
            Assert.Same(pool, group.buildPool("ammo"));
            // Added elements count as in use; only reverted ones can be taken.
            pool.addElement(m1);
            pool.addElement(m2);
            // m1 is idle again, so the next take returns it. m2 was never reverted, so the take
            // after that gets null.
            Assert.True(pool.revertElement(m1));
            Assert.Same(m1, group.takeElement("ammo"));
            Assert.Same(pool, group.getPool(m1));
            Assert.Null(group.takeElement("ammo"));
            Assert.Equal(2, pool.size());
            // An unknown key gives null without creating a pool, leaving one pool in the group.
            Assert.Null(group.takeElement("none"));
            Assert.Equal(1, group.getSize());
            Assert.True(group.revertElement(m1));
            Assert.False(group.revertElement(m1));
            group.revertAllElements();
            Assert.Equal(2, pool.getIdleNum());
            Assert.Equal(0, pool.size());

            var a = new CYBEVIK_UnityPool<GameObject>();
            var b = new CYBEVIK_UnityPool<GameObject>();
            var red = new GameObject("red");
            // UnityPool storage is shared between instances. b sees what a added, a later Add
            // under the same key replaces the earlier object, and b.Clear empties it for a as
            // well.
            a.Add("cars/red", new GameObject("old"));
            a.Add("cars/red", red);
            Assert.Same(red, b.Get("cars/red"));
            Assert.Null(b.Get("cars/blue"));
            b.Clear();
            Assert.Null(a.Get("cars/red"));
        }

        [Fact]
        public void ArrayAndStack_KeepOrderWhileGrowing()
        {
            var arr = new CYBEVIK_Array<int>(0);
            for (int i = 1; i <= 5; i++) arr.addElement(i * 10);
            // Trace: adds give 10..50, and inserting 5 at index 0 and 60 at index 99 (past the
            // end) yields 5,10,20,30,40,50,60. removeElementAt(2) returns 20, removeElementFrom(4)
            // drops 50 and 60 and returns 2, and remove(10) leaves 5,30,40.
            arr.insertElementAt(0, 5);
            arr.insertElementAt(99, 60);
            Assert.Equal(20, arr.removeElementAt(2));
            Assert.Equal(2, arr.removeElementFrom(4));
            Assert.True(arr.remove(10));
            Assert.Equal(new[] { 5, 30, 40 }, arr.getAllData().Take(arr.size()));

            var stack = new CYBEVIK_Stack<string>();
            foreach (var s in new[] { "a", "b", "c" }) stack.push(s);
            Assert.Equal("c", stack.pop());
            Assert.Equal("b", stack.peek());
            Assert.Equal("b", stack.pop());
            Assert.Equal("a", stack.pop());
            Assert.Null(stack.pop());
            Assert.True(stack.isEmpty());
        }

        [Fact]
        public void Sorter_OrdersInPlace()
        {
            // Thirteen values with 3 appearing three times. The check reads the original array, so
            // the sort works in place.
            int[] orders = { 5, 3, 9, 1, 7, 3, 8, 2, 6, 4, 0, 11, 3 };
            var arr = new CYBEVIK_Array<Ranked>();
            foreach (int o in orders) arr.addElement(new Ranked { o = o });
            var sorter = new CYBEVIK_Sorter<Ranked>(arr);
            sorter.sort();
            Assert.Equal(orders.OrderBy(o => o), arr.getAllData().Take(arr.size()).Select(r => r.o));
            Assert.True(sorter.isSorted());
        }

        [Fact]
        public void Toogle_CountsMarksAndHonoursCloseVeto()
        {
            var t = new CYBEVIK_Toogle();
            var seen = new List<bool>();
            bool allow = false;
            t.OnToogle = seen.Add;
            t.CouldClose = () => allow;
            // Only the first MarkOn switches the toggle on. Both MarkOff calls return false while
            // CouldClose vetoes, leaving the state On.
            Assert.True(t.MarkOn());
            Assert.False(t.MarkOn());
            Assert.False(t.MarkOff());
            Assert.False(t.MarkOff());
            Assert.Equal(ToogleState.On, t.State);
            allow = true;
            // With the veto lifted, CheckClose turns the toggle off. OnToogle fired once per real
            // change: true, then false.
            Assert.True(t.CheckClose());
            Assert.Equal(ToogleState.Off, t.State);
            Assert.Equal(new[] { true, false }, seen);

            var tick = new CYBEVIK_Tick();
            tick.Decrease();
            Assert.True(tick < 0 && tick != 0);
            tick.Increase();
            tick.Increase();
            Assert.True(tick == 1 && tick >= 0.5f && tick > 0);
        }
    }
}
