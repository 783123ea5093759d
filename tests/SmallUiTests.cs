/*
 * Tests small UI and scene helper components, each built alone with the TUiTest Make and Node
 * helpers and stepped on the engine loop. The tests cover nickname character filtering, background
 * plane scaling by screen aspect, mask visibility by camera view, a marker cycling through
 * positions, the drag threshold derived from DPI and shadow centring under a mesh.
 */
using System;
using System.Linq;
using Tests.Support;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SmallUiTests : TUiTest
    {
        [Theory]
        [InlineData('k', 'k')]
        [InlineData('Q', 'Q')]
        [InlineData('7', '7')]
        [InlineData('_', '_')]
        [InlineData('车', '车')]
        [InlineData(' ', '\0')]
        [InlineData('ア', '\0')]
        public void NickNameInput_KeepsOnlyLettersDigitsUnderscoreAndHanzi(char typed, char kept)
        {
            // The component sets the field's onValidateInput, which returns '\0' to reject a
            // character; here it is called with text "Ace" and insert position 3.
            var field = Make<NickNameInput>("NickName", rect: true).GetComponent<InputField>();
            EngineHost.Step();
            Assert.Equal(kept, field.onValidateInput("Ace", 3, typed));
        }

        [Fact]
        public void ScreenAdapt_StretchesThePlaneToTheScreenAspect()
        {
            try
            {
                var cam = Node("BgCamera", null, typeof(Camera)).transform;
                var plane = Make<screenAdapt>("Bg", cam, p => { p.transform.localPosition = new Vector3(0, 0, 10); p.transform.localScale = new Vector3(2, 1, 3); }).transform;
                EngineHost.Step();
                // The plane's x scale is its initial 2 times the screen aspect over 688/459; at
                // 1280x720 that is 2 × 1.778 / 1.499, about 2.372.
                float referAspect = 688f / 459f;
                Assert.Equal(2 * (1280f / 720f) / referAspect, plane.localScale.x, 3);
                Assert.Equal((1f, 3f), (plane.localScale.y, (float)Math.Round(plane.localScale.z, 3)));
                // The screen is switched to 4:3 to check that the scale follows; the finally block
                // puts back 1280x720 for other tests.
                EngineHost.ScreenWidth = 1024;
                EngineHost.ScreenHeight = 768;
                EngineHost.Step();
                Assert.Equal(2 * (1024f / 768f) / referAspect, plane.localScale.x, 3);
            }
            finally { EngineHost.ScreenWidth = 1280; EngineHost.ScreenHeight = 720; }
        }

        [Theory]
        [InlineData(0.5f, 0.5f, true)]
        [InlineData(1.05f, 0.5f, true)]
        [InlineData(1.2f, 0.5f, false)]
        [InlineData(0.5f, 1.1f, false)]
        public void MaskShow_ShowsTheMaskWhileTheItemIsInTheUICameraView(float viewX, float viewY, bool shown)
        {
            Node("UICamera", null, typeof(Camera));
            // A camera at the origin with the 60 degree vertical field of view sees half-heights
            // of 10·tan 30°, about 5.77, at distance 10, and half-widths 1280/720 times that, so
            // viewport coordinates map to world positions here.
            float halfHeight = 10 * Mathf.Tan(30 * Mathf.Deg2Rad), halfWidth = halfHeight * 1280 / 720;
            var item = Make<MaskShow>("Level3", setup: m =>
            {
                m.m_mask = Node("mask", m.transform);
                // The mask starts in the opposite state, so the assertion proves the component
                // changed it; x 1.05 still counts as in view, while x 1.2 and y 1.1 do not.
                m.m_mask.SetActive(!shown);
                m.gameObject.AddComponent<LayoutElement>().preferredWidth = 256;
                m.transform.position = new Vector3((viewX - 0.5f) * 2 * halfWidth, (viewY - 0.5f) * 2 * halfHeight, 10);
            });
            EngineHost.RunFrames(2);
            Assert.Equal(shown, item.m_mask.activeSelf);
        }

        [Fact]
        public void ChangePartPos_StepsThroughItsPositionsAndWraps()
        {
            var marker = Make<ChangePartPos>("Arrow", setup: c => { c.m_pos = new[] { Vector3.zero, Vector3.up, Vector3.right }; c.m_interval = 0.5f; }).transform;
            // The first sample is taken after one frame, then each sample after 31 frames, just
            // over the 0.5 s interval, so the fourth sample wraps back to the first position.
            var seen = Enumerable.Range(0, 4).Select(i => { EngineHost.RunFrames(i == 0 ? 1 : 31); return marker.localPosition; }).ToArray();
            Assert.Equal(new[] { Vector3.zero, Vector3.up, Vector3.right, Vector3.zero }, seen);
        }

        [Fact]
        public void PhysicalDragThreshold_SetsTheThresholdFromTheScreenDpi()
        {
            // With dragThresholdCM at 1, the threshold is one centimetre in pixels, dpi / 2.54
            // truncated; a dpi of 96 gives 37.
            var events = Make<PhysicalDragThreshold>("EventSystem", setup: p => { p.gameObject.AddComponent<EventSystem>(); Set(p, "dragThresholdCM", 1f); }).GetComponent<EventSystem>();
            EngineHost.Step();
            Assert.Equal((int)(Screen.dpi / 2.54f), events.pixelDragThreshold);
        }

        [Fact]
        public void SetShadowPos_CentresTheShadowUnderTheParentMesh()
        {
            var car = Node("car", null, typeof(MeshFilter), typeof(MeshRenderer));
            car.transform.position = new Vector3(10, 0, 0);
            // The mesh bounds run from (0,0,1) to (2,1,3), so their centre, (1, 0.5, 2), is the
            // expected local position of the shadow.
            car.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(0, 0, 1), new Vector3(2, 1, 3) } };
            var shadow = Make<SetShadowPos>("shadow", car.transform, s => s.gameObject.AddComponent<FS_ShadowSimple>());
            EngineHost.Step();
            Assert.Equal(new Vector3(1, 0.5f, 2), shadow.transform.localPosition);
        }
    }
}
