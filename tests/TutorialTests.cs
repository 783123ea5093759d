/*
 * Checks tutorial pieces end to end inside a race scene. Each test adds a piece, with a trigger
 * condition and a list of instruction rows, to the TutorialMaster prefab and then advances the
 * race with RunTo. It then watches the time scale, the dialog, button highlighting and the shared
 * progress counter in LevelMaster. Pieces are added after Scene and before RunTo, because the
 * masters are loaded from the prefab during the run.
 */
using Pro.Masters;
using Pro.Tutorial;
using Pro.UI;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Support.RaceFixture;

namespace Tests
{
    public class TutorialTests : EngineTest
    {
        /// <summary>
        /// Builds one instruction row. f defaults to -1, and the other parameters default to empty,
        /// zero or false.
        /// </summary>
        static TutorialInstruct I(InstructType type, string s = "", float f = -1, int i = 0, bool b = false) =>
            new TutorialInstruct { m_instructType = type, m_param_s = s, m_param_f = f, m_param_i = i, m_param_b = b };

        /// <summary>Adds a piece to the TutorialMaster prefab (before the masters load).</summary>
        static void Piece(TC_ChangePage page, TC_State state, int progress, int level, params TutorialInstruct[] rows)
        {
            var piece = Node(Store.Find("TutorialMaster/pieces"), "piece", typeof(TutorialPiece)).GetComponent<TutorialPiece>();
            piece.m_condition = new TutorialCondition { m_onPage = page, m_onState = state, m_stateParam = progress, m_levelParam = level };
            piece.m_instucts = rows;
        }

        [Fact]
        public void EnterGame_RunsThePiece_DialogHighlightAndButtonWait_ThenEndsIt()
        {
            Scene();
            // Triggers on entering the game at progress above 0 on level 0. It pauses the game,
            // shows the dialog and highlights nitro, then waits for the nitro button before
            // undoing each step.
            Piece(TC_ChangePage.EnterGame, TC_State.BiggerThan, 0, 0,
                I(InstructType.PauseGame),
                new TutorialInstruct { m_instructType = InstructType.ShowDialog, m_param_s = "教练:点这里加速", m_tutorial_icon = TutorialIcon.luoqi_peiluo, m_param_b = true },
                new TutorialInstruct { m_instructType = InstructType.HighLightBtn, m_param_s = Tutorial_Def.Btn_Nitro, m_param_v2 = new Vector2(0, 50), m_param_b = true },
                I(InstructType.WaitBtn, Tutorial_Def.Btn_Nitro),
                I(InstructType.ResetHighLightBtn),
                I(InstructType.CloseDialog),
                I(InstructType.IncreaseProcess),
                I(InstructType.ResumeGame));
            RunTo(RacingState.BeginAccount);
            var tm = TutorialMaster.M_Inst;
            // PauseGame has already taken effect by the time the race reaches BeginAccount.
            Assert.Equal(0f, Time.timeScale);
            var dialog = tm.GetComponentInChildren<Dialog>();
            Assert.True(dialog.m_child[1].activeSelf);
            var typed = new System.Collections.Generic.List<string>();
            // The dialog types its text out over frames. The speaker prefix up to the colon goes
            // to m_up_text. typed collects every intermediate text, so a partial string can be
            // checked.
            Assert.True(EngineHost.RunUntil(() => { typed.Add(dialog.m_text.text); return dialog.m_text.text == "点这里加速"; }, 120));
            Assert.Equal("教练:", dialog.m_up_text.text);
            Assert.Contains("点这", typed);

            var nitro = UIPages.M_Inst.m_playingUI.m_nitroBarView.transform;
            var fg = tm.transform.Find("UI/FG");
            // HighLightBtn moves the nitro bar view under the overlay UI/FG and puts the round
            // marker on the button itself. It also makes the overlay image a raycast target.
            Assert.True(EngineHost.RunUntil(() => nitro.parent == fg, 120));
            Assert.True(fg.Find("round") == null && nitro.Find("round").gameObject.activeSelf);
            Assert.True(fg.GetComponent<Image>().raycastTarget);
            // The highlight holds for as long as WaitBtn is waiting.
            EngineHost.RunFrames(5);
            Assert.Same(fg, nitro.parent);
            // One click and one step run the rest of the piece. The button returns to the playing
            // UI, the dialog closes, progress goes from 0 to 1, time resumes and the master drops
            // its running piece.
            nitro.GetComponent<Button>().OnPointerClick(null);
            EngineHost.Step();
            Assert.Same(UIPages.M_Inst.m_playingUI.transform, nitro.parent);
            Assert.False(dialog.gameObject.activeSelf);
            Assert.Equal(1, LevelMaster.M_TurorialProcess);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Get<TutorialPiece>(tm, "m_runningTutorial"));
        }

        [Theory]
        [InlineData(TC_ChangePage.ExitGame, TC_State.BiggerThan, 0, 0, false)]
        [InlineData(TC_ChangePage.EnterGame, TC_State.BiggerThan, 2, 0, true)]
        [InlineData(TC_ChangePage.EnterGame, TC_State.BiggerThan, 3, 0, false)]
        [InlineData(TC_ChangePage.EnterGame, TC_State.BiggerThan, 1, 0, true)]
        [InlineData(TC_ChangePage.EnterGame, TC_State.BiggerThan, 2, 1, false)]
        [InlineData(TC_ChangePage.EnterGame, TC_State.EqualsProcess, 2, 0, true)]
        [InlineData(TC_ChangePage.EnterGame, TC_State.EqualsProcess, 1, 0, false)]
        public void CheckTriggered_StartsAPieceOnlyOnItsPageProgressAndLevel(TC_ChangePage page, TC_State state, int progress, int level, bool runs)
        {
            // Each case sets progress to 2 and fires EnterGame, and the piece's IncreaseProcess
            // raises it to 3 only when page, state, progress and level all match. BiggerThan with
            // a value of 2 still fires at progress 2, so it also accepts equality. A level of 1
            // never fires here.
            Scene();
            Piece(page, state, progress, level, I(InstructType.IncreaseProcess));
            RunTo(RacingState.AllLoaded);
            LevelMaster.M_TurorialProcess = 2;
            TutorialMaster.M_Inst.checkTriggered(TC_ChangePage.EnterGame);
            Assert.Equal(runs ? 3 : 2, LevelMaster.M_TurorialProcess);
        }

        [Fact]
        public void Instructions_BranchOnCompare_SkipToTheirFlag_AndWaitForTimeAndTheFinish()
        {
            Scene();
            var compare = I(InstructType.Compare, i: 3);
            Set(compare, "m_checkCompare", CompareType.LessOrEquals);
            // The piece has four IncreaseProcess rows, but the expected counts leave room for only
            // two of them to run.
            Piece(TC_ChangePage.StartGame, TC_State.BiggerThan, 0, 0,
                compare, I(InstructType.IncreaseProcess),
                I(InstructType.SkipToFlag, "end"), I(InstructType.IncreaseProcess), I(InstructType.Flag, "end"),
                I(InstructType.WaitTime, f: 0.5f), I(InstructType.IncreaseProcess),
                I(InstructType.GameFinished), I(InstructType.IncreaseProcess));
            // Expected counter values: 0 once racing starts and 1 after 27 frames, once the
            // half-second wait has passed. It stays at 1 ten frames later while GameFinished
            // waits, and reaches 2 once GameEnd is pressed, after which the piece ends.
            RunTo(RacingState.Racing);
            Assert.Equal(0, LevelMaster.M_TurorialProcess);
            Assert.Equal(-1, Pro.Level.LevelResult.Inst.m_RankID);
            EngineHost.RunFrames(27);
            Assert.Equal(1, LevelMaster.M_TurorialProcess);
            EngineHost.RunFrames(10);
            Assert.Equal(1, LevelMaster.M_TurorialProcess);
            Press("GameEnd");
            EngineHost.RunFrames(2);
            Assert.Equal(2, LevelMaster.M_TurorialProcess);
            Assert.Null(Get<TutorialPiece>(TutorialMaster.M_Inst, "m_runningTutorial"));
        }
    }
}
