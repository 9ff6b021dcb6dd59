// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public struct Vector4 {
        public static readonly Vector4 zero = new Vector4();
    }
}
