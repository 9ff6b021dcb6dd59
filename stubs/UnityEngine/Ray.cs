// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public struct Ray {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 Origin, Vector3 Direction) {
            this.origin = Origin;
            this.direction = Direction;
        }
    }
}
