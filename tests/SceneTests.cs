/*
 * Runs components across frames of the engine's scene. Covered here are xAutoDestroy lifetime,
 * clicks passing through xInputManager and xActionTrigger into an OnClick xAction, Start actions,
 * and delayed steps on xActionManager. Each test clears the static scene and builds a Button with
 * a TestComponent. PlayFrame advances time by the given seconds, and Calls counts the Add calls.
 */
using UnityEngine;
using Xunit;

namespace Velvero.Tests {
    // Jobs that run on the stand-in's frames.
    public class SceneTests {
        const string Add = "TestComponent/Add/(Int32,Int32)";
        GameObject Button;
        TestComponent Component;

        public SceneTests() {
            StandIn.ClearScene();
            Button = new GameObject("Button");
            Component = Button.AddComponent<TestComponent>();
        }

        /// <summary>
        /// The collider is centred at (10,10,0) with size 2, so x and y span 9 to 11. The
        /// zero-length frame lets the trigger pick up the camera, as the click test asserts.
        /// </summary>
        xActionTrigger ClickableButton(out Camera Camera) {
            Camera = new GameObject("Camera").AddComponent<Camera>();
            new GameObject("Managers").AddComponent<xInputManager>();
            Button.AddComponent<Collider>().bounds = new Bounds(new Vector3(10, 10, 0), new Vector3(2, 2, 2));
            xActionTrigger Trigger = Button.AddComponent<xActionTrigger>();
            xAction Action = Button.AddComponent<xAction>();
            Action.Type = xAction.eType.OnClick;
            TestSteps.Add(Action, Button, Add, 2, 3);
            StandIn.PlayFrame(0);
            return Trigger;
        }

        void Click(float X, float Y) {
            // The press takes effect in the frame played right after it.
            StandIn.PressMouse(new Vector3(X, Y, 0));
            StandIn.PlayFrame(0.1f);
        }

        [Fact]
        public void AutoDestroyRemovesTheObjectAfterItsLifeTime() {
            Button.AddComponent<xAutoDestroy>().LifeTime = 1;
            StandIn.PlayFrame(0);

            // Halfway through the 1 second lifetime the object still exists. After another 0.5 s
            // it is destroyed and compares equal to null.
            StandIn.PlayFrame(0.5f);
            Assert.False(Button == null);

            StandIn.PlayFrame(0.5f);
            Assert.True(Button == null);
            Assert.Null(Object.FindObjectOfType<xAutoDestroy>());
        }

        [Fact]
        public void ClickOnTheColliderRunsTheOnClickAction() {
            Camera Camera;
            xActionTrigger Trigger = ClickableButton(out Camera);
            Assert.Same(Camera, Trigger.Camera);
            Assert.Equal(0, Component.Calls);

            // (10.5, 9.5) lies inside the 9 to 11 bounds, so the OnClick step calls Add once.
            Click(10.5f, 9.5f);

            Assert.Equal(1, Component.Calls);
        }

        [Fact]
        public void ClickBesideTheColliderOrWithInputInactiveRunsNothing() {
            Camera Camera;
            ClickableButton(out Camera);

            // x 12.5 lies outside the bounds. The second click is inside, but input is inactive,
            // so neither click runs the action.
            Click(12.5f, 10);
            xInputManager.Instance.Active = false;
            Click(10, 10);

            Assert.Equal(0, Component.Calls);
        }

        [Fact]
        public void StartActionRunsInTheFirstFrame() {
            xAction Action = Button.AddComponent<xAction>();
            Action.Type = xAction.eType.Start;
            TestSteps.Add(Action, Button, Add, 1, 1);

            // A Start action runs during the first frame, even one of zero length.
            StandIn.PlayFrame(0);

            Assert.Equal(1, Component.Calls);
        }

        [Fact]
        public void DelayedStepRunsOnTheActionManagerAfterItsDelayThenItsFinish() {
            new GameObject("Managers").AddComponent<xActionManager>();
            xAction Action = Button.AddComponent<xAction>();
            Action.Type = xAction.eType.Start;
            xActionParam Step = TestSteps.Add(Action, Button, Add, 1, 1);
            // With Delay 0.5 the step waits on xActionManager. At 0.25 s nothing has run. At 0.5 s
            // the step calls Add, then its Finish action calls Add again, for 2 calls.
            Step.Delay = 0.5f;
            Step.Finish = Button.AddComponent<xAction>();
            TestSteps.Add(Step.Finish, Button, Add, 1, 1);

            StandIn.PlayFrame(0);
            StandIn.PlayFrame(0.25f);
            Assert.Equal(0, Component.Calls);

            StandIn.PlayFrame(0.25f);
            Assert.Equal(2, Component.Calls);
        }
    }
}
