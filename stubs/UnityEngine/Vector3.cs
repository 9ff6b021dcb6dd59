// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public struct Vector3 {
        public static readonly Vector3 zero = new Vector3();
        public float x, y, z;

        public Vector3(float X, float Y, float Z) {
            this.x = X;
            this.y = Y;
            this.z = Z;
        }
    }
}
