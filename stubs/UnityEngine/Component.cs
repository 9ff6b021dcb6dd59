// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        internal bool Awoken, Started;

        // Calls the named method, with no arguments, on each component of this GameObject that has one.
        public void SendMessage(string MethodName, SendMessageOptions Options) {
            foreach (Component Component in gameObject.GetComponents<Component>()) {
                System.Reflection.MethodInfo Method = StandIn.FindMethod(Component, MethodName);
                if (Method != null)
                    Method.Invoke(Component, null);
            }
        }
    }
}
