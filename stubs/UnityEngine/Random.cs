// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
namespace UnityEngine {
    public static class Random {
        static System.Random Generator = new System.Random();

        // The maximum is excluded, as in the engine's int overload.
        public static int Range(int Min, int Max) {
            return Generator.Next(Min, Max);
        }
    }
}
