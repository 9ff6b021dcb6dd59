// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public static class Debug {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object Message) {
            System.Console.WriteLine(Message);
        }
    }
}
