// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
using System;

namespace UnityEngine {
    public static class Application {
        public static bool isEditor { get { return false; } }
        public static event Action quitting;

        // Raises quitting; the process goes on, as the host decides when to end.
        public static void Quit() {
            if (quitting != null)
                quitting();
        }
    }
}
