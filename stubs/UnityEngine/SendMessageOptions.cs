// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
