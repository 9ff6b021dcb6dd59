// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
using System.Collections;

namespace UnityEngine {
    public class MonoBehaviour : Component {
        // Runs the routine to its first yield at once; the frame loop goes on with it.
        public Coroutine StartCoroutine(IEnumerator Routine) {
            Coroutine Coroutine = new Coroutine(this, Routine);
            if (Coroutine.Step())
                StandIn.Coroutines.Add(Coroutine);
            return Coroutine;
        }
    }
}
