/*
 * Tests the cross-platform input layer: the keyboard listener that mirrors hardware into virtual
 * buttons, and the manager's rule that virtual values win over hardware. It also covers the UI
 * components that press buttons or drive axes, and the back-key event helper. The manager's
 * registry lives for the whole process, so tests take unique names and the constructor calls
 * TFrame.ForgetInputLoops first. EdgeProbe reads down and up edges in Update and logs the frame,
 * so tests can see on which frame each edge arrives.
 */
using System;
using System.Collections.Generic;
using CYBEVIK.CrossPlatformInput;
using CYBEVIK.Struct.Base;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Cpim = CYBEVIK.CrossPlatformInput.CrossPlatformInputManager;

namespace Tests
{
    public class InputTests : EngineTest
    {
        // Reads a virtual button's edges in Update, as game scripts do.
        public class EdgeProbe : MonoBehaviour
        {
            public string button;
            /// <summary>
            /// Entries read "down@N" or "up@N", where N is Time.frameCount when the edge was seen.
            /// </summary>
            public List<string> log = new List<string>();
            void Update()
            {
                if (Cpim.OnButtonDown(button)) log.Add("down@" + Time.frameCount);
                if (Cpim.OnButtonUp(button)) log.Add("up@" + Time.frameCount);
            }
        }

        // The container is one per process: every test uses its own names.
        static string Unique(string name) => name + Guid.NewGuid().ToString("N");

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test.
        /// </summary>
        public InputTests() { TFrame.ForgetInputLoops(); }

        [Fact]
        public void KeyboardListener_FeedsButtonEdgesFromInput()
        {
            string fire = Unique("Fire");
            Cpim.StartKeyboardListener();
            var probe = TFrame.Make<EdgeProbe>("Probe", setup: p => p.button = fire);
            EngineHost.RunFrames(2);
            EngineHost.SetButton(fire, true);
            EngineHost.RunFrames(3);
            Assert.True(Cpim.IsButtonPressed(fire));
            EngineHost.SetButton(fire, false);
            EngineHost.RunFrames(3);
            Assert.False(Cpim.IsButtonPressed(fire));
            // The press set before frame 3 is seen as down@4 and the release set before frame 6 as
            // up@7, each one frame after the hardware change.
            Assert.Equal(new[] { "down@4", "up@7" }, probe.log);
        }

        [Fact]
        public void Manager_VirtualValuesWinOverHardware()
        {
            string steer = Unique("Steer"), nitro = Unique("Nitro");
            Cpim.StartKeyboardListener();
            // Reading an unknown axis registers it and gives 0, so the next check finds it.
            Assert.False(Cpim.AxisExists(steer));
            Assert.Equal(0f, Cpim.AxisValue(steer));
            Assert.True(Cpim.AxisExists(steer));
            EngineHost.SetAxis(steer, 0.5f);
            EngineHost.Step();
            Assert.Equal(0.5f, Cpim.AxisValue(steer));
            // The virtual negative value overrides the hardware 0.5; SetAxisZero drops the
            // override, and the hardware value shows again without a step.
            Cpim.SetAxisNegative(steer);
            EngineHost.Step();
            Assert.Equal(-1f, Cpim.AxisValue(steer));
            Cpim.SetAxisZero(steer);
            Assert.Equal(0.5f, Cpim.AxisValue(steer));

            Cpim.SetButtonPressed(nitro, true);
            EngineHost.Step();
            Assert.True(Cpim.IsButtonPressed(nitro));
            Cpim.SetButtonPressed(nitro, false);
            // With the virtual press released, the hardware press alone still reads as pressed.
            EngineHost.SetButton(nitro, true);
            EngineHost.Step();
            Assert.True(Cpim.IsButtonPressed(nitro));

            // Clearing zeroes values and presses but keeps the registered names.
            Cpim.ClearAllInput();
            Assert.Equal(0f, Cpim.AxisValue(steer));
            Assert.False(Cpim.IsButtonPressed(nitro));
            Assert.True(Cpim.ButtonExists(nitro));
            Cpim.SetMousePositionX(3);
            Cpim.SetMousePositionY(4);
            Assert.Equal(new Vector3(3, 4, 0), Cpim.MousePosition);
        }

        [Fact]
        public void ButtonHandler_PressesSharedVirtualButton()
        {
            string jump = Unique("Jump");
            var a = TFrame.Make<ButtonHandler>("JumpA", setup: b => b.virtualBtnName = jump);
            var b2 = TFrame.Make<ButtonHandler>("JumpB", setup: b => b.virtualBtnName = jump);
            Assert.True(Cpim.ButtonExists(jump));
            // Both handlers share one name, so a press on either sets the shared button.
            a.OnPointerDown(null);
            Assert.True(Cpim.IsButtonPressed(jump));
            // The probe is made after the press, so its first Update logs down@1 and the release
            // then gives up@2.
            var probe = TFrame.Make<EdgeProbe>("Probe", setup: p => p.button = jump);
            EngineHost.Step();
            a.OnPointerExit(null);
            Assert.False(Cpim.IsButtonPressed(jump));
            EngineHost.Step();
            Assert.Equal(new[] { "down@1", "up@2" }, probe.log);

            probe.enabled = false;
            a.gameObject.SetActive(false);
            // The name stays registered while either handler is active and is removed once the
            // last one is deactivated.
            Assert.True(Cpim.ButtonExists(jump));
            b2.gameObject.SetActive(false);
            Assert.False(Cpim.ButtonExists(jump));
        }

        [Fact]
        public void UIInputButton_HoldsUntilPointerUpAndSwapsSprite()
        {
            string restart = Unique("Restart");
            Sprite up = TFrame.NewSprite(), down = TFrame.NewSprite();
            var button = TFrame.Make<UIInput_Button>("Restart", setup: b =>
            {
                TFrame.Set(b, "m_buttonName", restart);
                TFrame.Set(b, "m_downSprite", down);
                b.gameObject.AddComponent<Image>().sprite = up;
            });
            EngineHost.Step();
            var image = button.GetComponent<Image>();
            // Pressing swaps in the down sprite; leaving the button keeps it pressed, and only
            // pointer up releases it and brings back the first sprite.
            button.OnPointerDown(null);
            Assert.Same(down, image.sprite);
            button.OnPointerExit(null);
            Assert.True(Cpim.IsButtonPressed(restart));
            button.OnPointerUp(null);
            Assert.False(Cpim.IsButtonPressed(restart));
            Assert.Same(up, image.sprite);
        }

        [Fact]
        public void UIInputAxis_PairFallsBackToTheOtherSide()
        {
            string steer = Unique("Steer");
            // Each side is a separate UIInput_Axis on the same axis name, with its private fields
            // set through reflection.
            UIInput_Axis Side(UIInput_Axis.SignType sign) => TFrame.Make<UIInput_Axis>(sign.ToString(), setup: x =>
            {
                TFrame.Set(x, "m_axisName", steer);
                TFrame.Set(x, "m_signType", sign);
            });
            var right = Side(UIInput_Axis.SignType.Positive);
            var left = Side(UIInput_Axis.SignType.Negative);
            EngineHost.Step();
            // The latest press wins: left gives -1 and right then gives 1. Releasing right falls
            // back to the still-held left, and left leaving gives 0.
            left.OnPointerDown(null);
            Assert.Equal(-1f, Cpim.AxisValue(steer));
            right.OnPointerDown(null);
            Assert.Equal(1f, Cpim.AxisValue(steer));
            right.OnPointerUp(null);
            Assert.Equal(-1f, Cpim.AxisValue(steer));
            left.OnPointerExit(null);
            Assert.Equal(0f, Cpim.AxisValue(steer));
        }

        [Fact]
        public void AxisTouchButton_EasesSharedAxisPerFrame()
        {
            string throttle = Unique("Throttle");
            var fwd = TFrame.Make<AxisTouchButton>("Fwd", setup: x => x.axisName = throttle);
            var back = TFrame.Make<AxisTouchButton>("Back", setup: x => { x.axisName = throttle; x.axisValueTarget = -1; });
            // The axis eases at 0.05 per frame in the host. Ten frames reach 0.5 and 25 reach 1,
            // release eases back the same way, and the back button reaches -0.25 in 5 frames.
            fwd.OnPointerDown(null);
            EngineHost.RunFrames(10);
            Assert.Equal(0.5f, Cpim.AxisValue(throttle), 3);
            EngineHost.RunFrames(15);
            Assert.Equal(1f, Cpim.AxisValue(throttle), 3);
            fwd.OnPointerUp(null);
            EngineHost.RunFrames(10);
            Assert.Equal(0.5f, Cpim.AxisValue(throttle), 3);
            EngineHost.RunFrames(15);
            Assert.Equal(0f, Cpim.AxisValue(throttle), 3);
            back.OnPointerDown(null);
            EngineHost.RunFrames(5);
            Assert.Equal(-0.25f, Cpim.AxisValue(throttle), 3);
        }

        [Fact]
        public void InputAxisScrollbar_MapsHandleToAxis()
        {
            string zoom = Unique("Zoom");
            var bar = TFrame.Make<InputAxisScrollbar>("Bar", setup: x => x.axis = zoom);
            // The handle value maps as 2*v-1, so 0.25 gives -0.5 and 1 gives 1.
            bar.HandleInput(0.25f);
            Assert.Equal(-0.5f, Cpim.AxisValue(zoom));
            bar.HandleInput(1f);
            Assert.Equal(1f, Cpim.AxisValue(zoom));
        }

        [Fact]
        public void BackKeyEvent_FiresOnReleaseForActiveTargets()
        {
            string back = CYBEVIK_InputEventsManager.KEY_Back;
            // The back key name is shared rather than unique, so any registration left from
            // earlier tests is removed first.
            Cpim.RemoveButton(back);
            int shown = 0, hidden = 0;
            Action onBack = () => shown++;
            var page = new GameObject("Page").transform;
            var closed = new GameObject("Closed");
            closed.SetActive(false);
            page.addKeyEvent_Back(onBack);
            // The same handler is added twice yet fires once per release, and the inactive
            // object's handler does not fire until that object is active.
            page.addKeyEvent_Back(onBack);
            closed.transform.addKeyEvent_Back(() => hidden++);
            Cpim.StartKeyboardListener();

            EngineHost.SetButton(back, true);
            EngineHost.RunFrames(3);
            // Nothing fires while the key is held; the event comes on release.
            Assert.Equal(0, shown);
            EngineHost.SetButton(back, false);
            EngineHost.RunFrames(3);
            Assert.Equal((1, 0), (shown, hidden));

            closed.SetActive(true);
            EngineHost.SetButton(back, true);
            EngineHost.Step();
            EngineHost.SetButton(back, false);
            EngineHost.RunFrames(3);
            Assert.Equal((2, 1), (shown, hidden));
        }
    }
}
