/*
 * Tests the UI page and widget layer one component at a time. Each test builds the objects it
 * needs with the Make and Node helpers, drives them through their public calls and advances the
 * engine with EngineHost to observe the result. The page tests check how opening a dialog keeps or
 * hides its source page, and which page is current. The widget tests cover rank rows, digit
 * groups, bars, flashers, rolling icons, swap buttons, the TV cursor and the event trigger. Lit
 * gives the index of the lit child image, or a negative value when none is lit.
 */
using System.Collections.Generic;
using System.Linq;
using CYBEVIK.App;
using CYBEVIK.Events;
using CYBEVIK.UI;
using CYBEVIK.UserInterface;
using CYBEVIK.Util;
using Pro.UI;
using Tests.Support;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UiFrameworkTests : TUiTest
    {
        /// <summary>
        /// Adds a named child with a RectTransform and a Button under the given page.
        /// </summary>
        static Button Btn(string name, Transform page) => Node(name, page, typeof(RectTransform), typeof(Button)).GetComponent<Button>();

        [Theory]
        [InlineData(PageOpenMode.HideOrg, false)]
        [InlineData(PageOpenMode.KeepOrg, true)]
        public void Dialog_OpenedFromAPage_BackOrConfirmReturnsToIt(PageOpenMode mode, bool sourceStaysShown)
        {
            var paused = Make<Page_Menu>("Page_Paused");
            var dialog = Make<Page_Dialog>("Dialog_Restart", setup: d => { d.m_buttonConfirm = Btn("ok", d.transform); d.m_buttonBack = Btn("back", d.transform); });
            // The dialog starts inactive, so Open is what activates it.
            dialog.gameObject.SetActive(false);
            paused.Open();
            Assert.True(EngineHost.RunUntil(() => paused.isShown(), 10));
            int restarts = 0;
            foreach (bool confirm in new[] { false, true })
            {
                // Back is clicked first and confirm second; only confirm runs the action, so
                // restarts goes 0 and then 1. HideOrg deactivates the source page at once while
                // KeepOrg leaves it active. In both modes the dialog is current within the Open
                // call itself.
                dialog.Open(mode, () => restarts++);
                Assert.Same(dialog, Page_Base.M_PageCurrent);
                Assert.Equal(sourceStaysShown, paused.gameObject.activeSelf);
                Assert.True(EngineHost.RunUntil(() => dialog.isShown(), 10));
                // Either button closes the dialog in the same call and makes the paused page
                // current again. The paused page's show transition then completes over the next
                // frames.
                Click(confirm ? dialog.m_buttonConfirm : dialog.m_buttonBack);
                Assert.False(dialog.gameObject.activeSelf);
                Assert.True(paused.gameObject.activeSelf);
                Assert.Same(paused, Page_Base.M_PageCurrent);
                Assert.Equal(confirm ? 1 : 0, restarts);
                Assert.True(EngineHost.RunUntil(() => paused.isShown(), 10));
            }
            // A confirm whose action opens another page in the same frame leaves the source page hidden under it.
            var other = Make<Page_Menu>("Page_Other");
            other.gameObject.SetActive(false);
            // The other page starts inactive and is opened from inside the confirm action.
            dialog.Open(mode, () => other.Open());
            Assert.True(EngineHost.RunUntil(() => dialog.isShown(), 10));
            Click(dialog.m_buttonConfirm);
            Assert.Same(other, Page_Base.M_PageCurrent);
            Assert.False(paused.gameObject.activeSelf);
        }

        [Fact]
        public void RankList_ClonesRowsFromTheFirstAndMarksTheSelectedOne()
        {
            var list = Make<RankList>("RankList", rect: true, setup: l =>
            {
                var row = Make<RankListItem>("row", l.transform, rect: true, setup: r =>
                {
                    r.m_bg = Node("bg", r.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
                    r.m_rankID = Make<PicNumber>("rank", r.transform, rect: true);
                    r.m_portrait = Make<PicNumber>("portrait", r.transform, rect: true);
                    r.m_medal = Make<PicNumber>("medal", r.transform, rect: true);
                    r.m_nickName = Node("name", r.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
                    r.m_time = Node("time", r.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
                    r.m_bgColor_sel = Color.yellow;
                    r.m_bgColor_unsel = Color.black;
                });
                ((RectTransform)row.transform).anchoredPosition = new Vector2(0, 100);
                Set(l, "m_firstRow", row);
                l.m_rowSpan = 40;
            });
            // Data is set only once the list reports that it is fully initialised.
            Assert.True(EngineHost.RunUntil(() => list.IsAllInited, 10));
            list.SetData(new[] { "Ann", "Bo", "Cy" }.Select(n => new RankListItemData { m_nickName = n }).ToArray());
            var rows = list.GetComponentsInChildren<RankListItem>();
            Assert.Equal(new[] { "Ann", "Bo", "Cy" }, rows.Select(r => r.m_nickName.text));
            Assert.Equal(new[] { 100f, 60f, 20f }, rows.Select(r => ((RectTransform)r.transform).anchoredPosition.y));
            // Selecting index 1 paints that row with the selected colour and the others with the
            // unselected one.
            list.SelectedID = 1;
            Assert.Equal(new[] { Color.black, Color.yellow, Color.black }, rows.Select(r => r.m_bg.color));
            // A shorter data set rewrites only the first row. The extra clones are still found and
            // keep their earlier names, Bo and Cy.
            list.SetData(new[] { new RankListItemData { m_nickName = "Di" } });
            Assert.Equal(new[] { "Di", "Bo", "Cy" }, list.GetComponentsInChildren<RankListItem>().Select(r => r.m_nickName.text));
        }

        [Fact]
        public void PicNumberGroup_HidesLeadingZerosAlignsAndShowsThemAgain()
        {
            App();
            PicNumber[] digits = null;
            var gold = Make<PicNumberGroup>("Gold", setup: g =>
            {
                // Four digits, each with a font child holding 10 images, one per decimal digit.
                digits = Enumerable.Range(0, 4).Select(i => Make<PicNumber>("d" + i, g.transform, p => Images(Node("font", p.transform).transform, 10, false))).ToArray();
                Set(g, "m_picNumbers", digits);
                Set(g, "m_align", Align_Vertical.Left);
            });
            Assert.True(EngineHost.RunUntil(() => gold.IsAllInited, 20));
            // Left alignment moves the group 10 units left for each hidden leading zero. 34 hides
            // two digits (x -20), and 0 hides three while keeping the last digit (x -30). 1234 in
            // between shows every digit again at x 0.
            foreach (var (number, shown, x) in new[] { (1234, "1234", 0f), (34, "__34", -20f), (1234, "1234", 0f), (0, "___0", -30f) })
            {
                gold.setNumber(number);
                EngineHost.RunFrames(3);
                Assert.Equal(shown, string.Concat(digits.Select(d => Lit(d.transform) < 0 ? "_" : Lit(d.transform).ToString())));
                Assert.Equal(x, gold.transform.localPosition.x, 3);
            }
        }

        [Theory]
        [InlineData(0.6f, 2)]
        [InlineData(0.65f, 3)]
        [InlineData(1.5f, 4)]
        [InlineData(0f, 0)]
        public void PicBar_LightsTheNearestShareOfItsImages(float percent, int lit)
        {
            // Four images. The lit count is percent times 4, rounded to the nearest whole number
            // and capped at 4. So 0.6 gives 2.4 and lights 2, 0.65 gives 2.6 and lights 3, 1.5
            // gives 6 and is capped at 4, and 0 lights none.
            var bar = Make<PicBar>("Bar", setup: b => Images(b.transform, 4, true));
            bar.setPercent(percent);
            EngineHost.RunFrames(2);
            Assert.Equal(lit, bar.GetComponentsInChildren<Image>().Count(i => i.enabled));
        }

        [Fact]
        public void PicFlasher_CyclesForTheLoopsAskedOrUntilStopped()
        {
            App();
            var flasher = Make<PicFlasher>("Warning", setup: f => { Images(f.transform, 3, false); Set(f, "m_flashSpan", 0.1f); });
            // Two loops over three images with 0.1 between steps. 90 steps are enough to see both
            // loops finish and the flasher go dark.
            flasher.startFlashLoop(2);
            // seen starts at -1, the all-off state, and records each change of the lit image.
            var seen = new List<int> { -1 };
            for (int i = 0; i < 90; i++)
            {
                EngineHost.Step();
                if (Lit(flasher.transform) != seen.Last()) seen.Add(Lit(flasher.transform));
            }
            Assert.Equal(new[] { -1, 0, 1, 2, 0, 1, 2, -1 }, seen);
            // A loop count of -1 keeps flashing until stopFlashLoop, which turns every image off
            // within one step.
            flasher.startFlashLoop(-1);
            EngineHost.RunFrames(90);
            Assert.NotEqual(-1, Lit(flasher.transform));
            flasher.stopFlashLoop();
            EngineHost.Step();
            Assert.Equal(-1, Lit(flasher.transform));
        }

        [Fact]
        public void RollImage_RollsThroughTheIconsAndStopsOnTheOneAsked()
        {
            App();
            var icons = Enumerable.Range(0, 4).Select(i => Asset<Sprite>("icons/weapon" + i)).ToArray();
            var empty = Asset<Sprite>("icons/empty");
            // image_0 shows the current icon and image_1 the next one; before any call, the
            // current icon is the empty sprite.
            var roll = Make<RollImage>("WeaponIcon", rect: true, setup: r => { r.m_spriteIcons = icons; r.m_spriteEmpty = empty; });
            Assert.True(EngineHost.RunUntil(() => roll.IsAllInited, 10));
            Image top = roll.transform.Find("image_0").GetComponent<Image>(), next = roll.transform.Find("image_1").GetComponent<Image>();
            Assert.Same(empty, top.sprite);
            // setNextIcon rolls through every icon before stopping on icon 2, with image_0 fully
            // filled and image_1 empty. Sorting by name puts the sprites in the same order as the
            // icons array, weapon0 to weapon3.
            roll.setNextIcon(2);
            var passed = new HashSet<Sprite>();
            Assert.True(EngineHost.RunUntil(() => { passed.Add(top.sprite); return !roll.isRolling(); }, 120));
            Assert.Equal(icons, passed.Where(icons.Contains).OrderBy(s => s.name));
            Assert.Same(icons[2], top.sprite);
            Assert.Equal((1f, 0f), (top.fillAmount, next.fillAmount));
            // setCurrentIcon jumps straight to the icon without starting a roll, and clear goes
            // back to the empty sprite.
            roll.setCurrentIcon(3);
            Assert.Same(icons[3], top.sprite);
            Assert.False(roll.isRolling());
            roll.clear();
            Assert.Same(empty, top.sprite);
        }

        [Fact]
        public void SwapButton_ShowsOnlyTheChildAsked()
        {
            var swap = Make<SwapButton>("Music", setup: s => { Node("on", s.transform); Node("off", s.transform); });
            // showChild activates only the child at the given index. Index 2 is past both
            // children, so both end up hidden.
            foreach (var (id, shown) in new[] { (1, new[] { false, true }), (0, new[] { true, false }), (2, new[] { false, false }) })
            {
                swap.showChild(id);
                EngineHost.Step();
                Assert.Equal(shown, new[] { 0, 1 }.Select(i => swap.transform.GetChild(i).gameObject.activeSelf));
            }
        }

        [Fact]
        public void UICursor_InTheTvBuildFollowsTheSelectedButton()
        {
            CYBEVIK_App.IS_TV_Version = true;
            try
            {
                // The cursor keeps static state, so its looper is reset here and the TV flag is
                // restored in finally; this keeps one test from affecting the next.
                Set(typeof(CYBEVIK_UICursor), "M_looper", null);
                // An empty Cursor prefab file is written for LoadCursor, which then puts a child
                // named Cursor under the canvas.
                WriteFile("Resources/fonts/Cursor.prefab", "");
                Node("EventSystem", null, typeof(EventSystem));
                var canvas = Node("Canvas", null, typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
                CYBEVIK_UICursor.LoadCursor(canvas);
                var cursor = canvas.transform.Find("Cursor");
                var menu = Make<Page_Menu>("Page_Paused", canvas.transform, p =>
                {
                    p.m_buttonDefault = Btn("continue", p.transform);
                    // A size of 100 by 40, with the pivot at the lower-left corner placed at (300,
                    // 200), puts the button centre at (350, 220), where the cursor is expected.
                    var rt = (RectTransform)p.m_buttonDefault.transform;
                    rt.sizeDelta = new Vector2(100, 40);
                    rt.pivot = Vector2.zero;
                    rt.position = new Vector3(300, 200, 0);
                });
                var bare = Make<Page_Menu>("Page_Win", canvas.transform);
                menu.Open();
                EngineHost.RunFrames(2);
                Assert.True(cursor.gameObject.activeSelf);
                // The cursor reaches the default button within two frames, before the page has
                // finished showing.
                Assert.Equal(new Vector2(350, 220), (Vector2)cursor.position);
                Assert.True(EngineHost.RunUntil(() => menu.isShown(), 10));
                // A page with no default button hides the cursor as soon as it opens.
                bare.Open();
                Assert.False(cursor.gameObject.activeSelf);
            }
            finally { CYBEVIK_App.IS_TV_Version = false; }
        }

        [Fact]
        public void EventTrigger_ReportsEventsOfItsObjectWhileActive()
        {
            Node("EventSystem", null, typeof(EventSystem));
            var play = Node("Play", null, typeof(RectTransform), typeof(Button));
            var quit = Node("Quit", null, typeof(RectTransform), typeof(Button));
            // EventsOf hands back the same trigger for the same object on every call.
            var events = CYBEVIK_EventTrigger.EventsOf(play);
            Assert.Same(events, CYBEVIK_EventTrigger.EventsOf(play));
            var log = new List<string>();
            events.Evt_OnSelect += (go, e) => log.Add("select " + go.name);
            events.Evt_OnDeselect += (go, e) => log.Add("deselect " + go.name);
            events.Evt_OnPointerClick += (go, e) => log.Add("click " + go.name);
            // Selecting quit deselects play, and that is logged; quit has no handlers of its own.
            // A click while play is inactive is not reported, and nothing is reported after
            // clearAll removes the handlers.
            play.GetComponent<Button>().Select();
            quit.GetComponent<Button>().Select();
            events.OnPointerClick(new PointerEventData(EventSystem.current));
            play.SetActive(false);
            events.OnPointerClick(new PointerEventData(EventSystem.current));
            play.SetActive(true);
            events.clearAll();
            play.GetComponent<Button>().Select();
            Assert.Equal(new[] { "select Play", "deselect Play", "click Play" }, log);
        }
    }
}
