// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public class Collider : Component {
        public Bounds bounds;
    }
}
