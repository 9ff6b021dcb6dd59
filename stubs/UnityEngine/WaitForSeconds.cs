// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public class WaitForSeconds {
        internal float Seconds;

        public WaitForSeconds(float Seconds) {
            this.Seconds = Seconds;
        }
    }
}
