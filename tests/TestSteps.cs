using UnityEngine;

namespace Velvero.Tests {
    public static class TestSteps {
        // A step on Target's TestComponent, set as the inspector would, added to Action.
        public static xActionParam Add(xAction Action, GameObject Target, string MemberName, params object[] Values) {
            xActionParam Step = new xActionParam();
            Step.Target = Target;
            Step.ComponentName = "TestComponent";
            Step.MemberName = MemberName;
            Step.Initialize();
            for (int i = 0; i < Values.Length; i++)
                Step[i] = Values[i];
            Action.Params.Add(Step);
            return Step;
        }
    }
}
