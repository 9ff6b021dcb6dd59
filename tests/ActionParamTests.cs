/*
 * Tests xActionParam steps that call members of a TestComponent on one scene object, either alone
 * or in order through an xAction. The constructor clears the static scene and builds a fresh
 * Target with one TestComponent and one xAction, so every test starts with the same component
 * order. Tests add steps through Step, which sets the target, component name, member name and
 * argument values as the inspector would, and then run them with OnAction. Assertions read the
 * step's Return and the component's Calls counter to see whether a member ran and how often.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Velvero.Tests {
    public class ActionParamTests {
        GameObject Target;
        TestComponent Component;
        xAction Action;

        /// <summary>
        /// ClearScene must run first because the scene is static. Leftover objects from another
        /// test would shift component indexes and change lookups.
        /// </summary>
        public ActionParamTests() {
            StandIn.ClearScene();
            Target = new GameObject("Target");
            Component = Target.AddComponent<TestComponent>();
            Action = Target.AddComponent<xAction>();
        }

        xActionParam Step(xAction Action, string MemberName, params object[] Values) {
            return TestSteps.Add(Action, Target, MemberName, Values);
        }

        /// <summary>
        /// Builds a throwaway step only to list the members a step on Target's TestComponent can
        /// pick. Fields appear as "Component/Member" and methods as "Component/Member/(ArgTypes)",
        /// with "(null)" when a method has no parameters.
        /// </summary>
        List<string> MemberNames(GameObject Target) {
            xActionParam Step = new xActionParam();
            Step.Target = Target;
            Step.ComponentName = "TestComponent";
            return Step.GetMemberInfos().Select(Info => Info.Name).ToList();
        }

        [Fact]
        public void MethodStepCallsTheComponentWithStoredArguments() {
            xActionParam Step = new xActionParam();
            Step.Target = Target;
            Step.ComponentName = "TestComponent";
            // The method name is taken from the listed infos rather than typed in, and the assert
            // below pins its full form.
            Step.MemberName = Step.GetMemberInfos().Single(Info => Info.Name.StartsWith("TestComponent/Add/")).Name;
            // Initialize must run after MemberName is set and before arguments are assigned
            // through the indexer.
            Step.Initialize();
            Step[0] = 2;
            Step[1] = 3;
            Action.Params.Add(Step);

            // With arguments 2 and 3, Add gives Return 5 and raises Calls on Component to 1.
            Step.OnAction(Action);

            Assert.Equal("TestComponent/Add/(Int32,Int32)", Step.MemberName);
            Assert.Equal(5, Step.Return);
            Assert.Equal(1, Component.Calls);
        }

        [Fact]
        public void FieldStepSetsTheField() {
            Step(Action, "TestComponent/Text", "set");

            // eType.None runs the action directly rather than from a scene event.
            Action.OnAction(xAction.eType.None);

            Assert.Equal("set", Component.Text);
        }

        [Fact]
        public void MemberListLeavesOutLifecycleAndUnsupportedMethodsAndCountsTheNamedTypeOnly() {
            // Target's components are now TestComponent, xAction, TestComponent.
            TestComponent Second = Target.AddComponent<TestComponent>();
            GameObject Elsewhere = new GameObject("Elsewhere");
            Elsewhere.AddComponent<Other.TestComponent>();

            List<string> Names = MemberNames(Target);

            Assert.Contains("TestComponent/Echo/(String)", Names);
            Assert.Contains("TestComponent/Text", Names);
            Assert.DoesNotContain("TestComponent/Update/(null)", Names);
            Assert.DoesNotContain(Names, Name => Name.StartsWith("TestComponent/Take/"));
            // Components TestComponent, xAction, TestComponent: index 1 is the second TestComponent.
            xActionParam Step = new xActionParam();
            Step.Target = Target;
            Step.ComponentName = "TestComponent";
            Step.ComponentNameIndex = 1;
            Step.GetMemberInfos();
            Assert.Same(Second, Step.Component);
            // The copy keeps ComponentNameIndex, so it resolves to the same second component.
            xActionParam Copy = new xActionParam(Step);
            Copy.GetMemberInfos();
            Assert.Same(Second, Copy.Component);
            // A type of the same short name in another namespace keeps its own members.
            Assert.Contains("TestComponent/Other/(null)", MemberNames(Elsewhere));
        }

        [Fact]
        public void ConditionRunsTheStepOnlyAfterATrueReturn() {
            xActionParam Check = Step(Action, "TestComponent/Is/(Boolean)", true);
            // Condition 0 ties the Add step to the return of step 0. On the first run Is(true)
            // lets Add run, so Calls is 1. On the second run Is(false) skips Add. On the third run
            // Echo returns the string "True", and Add is still skipped.
            Step(Action, "TestComponent/Add/(Int32,Int32)", 1, 1).Condition = 0;

            Action.OnAction(xAction.eType.None);
            Assert.Equal(1, Component.Calls);

            Check[0] = false;
            Action.OnAction(xAction.eType.None);
            Assert.Equal(1, Component.Calls);

            // Pointing the step at another member needs Initialize again so its arguments match
            // the new signature.
            Check.MemberName = "TestComponent/Echo/(String)";
            Check.Initialize();
            Check[0] = "True";
            Action.OnAction(xAction.eType.None);
            Assert.Equal(1, Component.Calls);
        }

        [Fact]
        public void LinkPassesAnEarlierReturnConvertedToTheArgumentType() {
            Step(Action, "TestComponent/Add/(Int32,Int32)", 2, 3);
            xActionParam Echo = Step(Action, "TestComponent/Echo/(String)", "");
            // Link[0] = 0 feeds step 0's return, 5, into Echo's argument as a String, so Echo
            // returns "5" rather than the stored "".
            Echo.Link[0] = 0;

            Action.OnAction(xAction.eType.None);

            Assert.Equal("5", Echo.Return);
        }

        [Fact]
        public void FinishStartsTheNextActionUnlessTheStepIsInactive() {
            xAction Next = Target.AddComponent<xAction>();
            Step(Next, "TestComponent/Add/(Int32,Int32)", 1, 1);
            xActionParam First = Step(Action, "TestComponent/Echo/(String)", "first");
            First.Finish = Next;

            // Echo returns "first", then Finish starts Next, whose Add call brings Calls to 1.
            Action.OnAction(xAction.eType.None);
            Assert.Equal("first", First.Return);
            Assert.Equal(1, Component.Calls);

            // With Active false the step neither runs, so Return stays null, nor starts Finish, so
            // Calls stays 1.
            First.Active = false;
            First.Return = null;
            Action.OnAction(xAction.eType.None);
            Assert.Null(First.Return);
            Assert.Equal(1, Component.Calls);

            // A step skipped by its condition still starts Finish.
            First.Active = true;
            // Condition 5 names no step in this one-step list. The step is skipped, so Return
            // stays null, yet Finish still runs Next and Calls reaches 2.
            First.Condition = 5;
            Action.OnAction(xAction.eType.None);
            Assert.Null(First.Return);
            Assert.Equal(2, Component.Calls);
        }

        [Fact]
        public void NarrowTypesAreKeptAsInt32sAndWideOnesAsText() {
            DateTime Date = new DateTime(2020, 1, 2, 3, 4, 5);
            // Each stored argument reads back with its parameter's own type. 300 does not fit the
            // Byte parameter and reads back as 0.
            xActionParam Wide = Step(Action, "TestComponent/Wide/(SByte,Byte,UInt16,UInt32,Int64,UInt64,Double,DateTime)",
                (sbyte)-3, 300, (ushort)7, 7u, 1L << 40, ulong.MaxValue, 1.5, Date);

            Assert.Equal((sbyte)-3, Wide[0]);
            Assert.Equal((byte)0, Wide[1]);
            Assert.Equal((ushort)7, Wide[2]);
            Assert.Equal(7u, Wide[3]);
            Assert.Equal(1L << 40, Wide[4]);
            Assert.Equal(ulong.MaxValue, Wide[5]);
            Assert.Equal(1.5, Wide[6]);
            Assert.Equal(Date, Wide[7]);
            // Index 8 lies past the eight parameters and reads as null.
            Assert.Null(Wide[8]);
        }
    }
}
