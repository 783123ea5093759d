/*
 * Runs two small tutorial UI behaviours frame by frame through EngineHost. The typewriter reveals
 * a string over time with colour tags hidden, then shows the full tagged text and sets
 * TutorialMaster's finish flag. The arrow MoveAnim moves a RectTransform back and forth along one
 * axis and turns it to match the direction it is given.
 */
using Pro.Masters;
using Pro.Tutorial;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LooseScriptsTests : EngineTest
    {
        /// <summary>
        /// Picks x for axis 0 and y for anything else, so one theory can check both vertical and
        /// horizontal arrows.
        /// </summary>
        static float At(Vector2 v, int axis) => axis == 0 ? v.x : v.y;

        [Fact]
        public void TypewriterTypesTheTextWithoutColourTagsThenShowsItWhole()
        {
            var holder = new GameObject("Masters");
            // Unity runs no callbacks for components under an inactive object, so the
            // TutorialMaster only acts as a holder for the flag the typewriter sets.
            holder.SetActive(false);
            TutorialMaster.M_Inst = TData.Node<TutorialMaster>(holder.transform, "TutorialMaster");
            var typer = TData.Node<TypewriterEffect>(null, "text");
            EngineHost.Step();
            typer.OnStart("<color=red>Go</color> now");
            // After 40 frames the visible text is only the tag-free "Go", which shows that markup
            // is skipped while typing.
            EngineHost.RunFrames(40);
            Assert.Equal("Go", typer.GetComponent<Text>().text);
            Assert.False(TutorialMaster.M_Inst.m_typing_finish);
            // RunUntil returns false if the flag is still unset after 120 frames.
            Assert.True(EngineHost.RunUntil(() => TutorialMaster.M_Inst.m_typing_finish, 120));
            // Once typing ends, the text is the original string with its tags restored.
            Assert.Equal("<color=red>Go</color> now", typer.GetComponent<Text>().text);
        }

        [Theory]
        [InlineData(ArrowDirection.Bottom, 1, 10f, 40f, 0f)]
        [InlineData(ArrowDirection.Right, 0, -20f, 10f, 90f)]
        public void TutorialArrowBouncesThirtyUnitsAlongItsDirection(ArrowDirection dir, int axis, float low, float high, float angle)
        {
            // Bottom should move y from its start of 10 up to 40; Right should move x from 10 down
            // to -20, a 30-unit swing either way, with rotations of 0 and 90 degrees.
            var arrow = TData.Node<MoveAnim>(null, "round");
            arrow.m_speed = 60;
            var rt = arrow.gameObject.AddComponent<RectTransform>();
            rt.anchoredPosition = new Vector2(10, 10);
            EngineHost.Step();
            arrow.RestTime(dir);
            float min = float.MaxValue, max = float.MinValue;
            for (int i = 0; i < 100; i++)
            {
                EngineHost.Step();
                min = Mathf.Min(min, At(rt.anchoredPosition, axis));
                max = Mathf.Max(max, At(rt.anchoredPosition, axis));
            }
            // Each bound allows the extreme to overshoot by up to one unit, since movement is
            // sampled once per frame.
            Assert.InRange(min, low - 1.01f, low + 0.01f);
            Assert.InRange(max, high - 0.01f, high + 1.01f);
            // The axis that isn't animated must stay at its starting 10.
            Assert.Equal(10f, At(rt.anchoredPosition, 1 - axis));
            Assert.Equal(angle, rt.localEulerAngles.z, 2);
        }
    }
}
