// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public static class Input {
        internal static bool ButtonDown;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int Button) {
            return Button == 0 && ButtonDown;
        }
    }
}
