// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public class Camera : Component {
        public int cullingMask = -1;

        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        // Orthographic, one world unit a pixel, standing at z 0: the ray runs along +z through the point.
        public Ray ScreenPointToRay(Vector3 Position) {
            return new Ray(new Vector3(Position.x, Position.y, 0), new Vector3(0, 0, 1));
        }
    }
}
