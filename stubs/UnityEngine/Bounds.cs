// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public struct Bounds {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 Center, Vector3 Size) {
            this.center = Center;
            this.size = Size;
        }
    }
}
