// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
// StandIn is the stand-in's own: it does what the engine's player loop does, one frame a call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public static class StandIn {
        internal static List<GameObject> GameObjects = new List<GameObject>();
        internal static List<Component> Components = new List<Component>();
        internal static List<Coroutine> Coroutines = new List<Coroutine>();
        internal static double Now;
        internal static int FrameCount;

        // The stand-in's own: plays one frame Seconds after the last one.
        public static void PlayFrame(float Seconds) {
            Now += Seconds;
            FrameCount++;
            for (int i = 0; i < Components.Count; i++) {
                if (!Components[i].Awoken) {
                    Components[i].Awoken = true;
                    Call(Components[i], "Awake");
                }
            }
            for (int i = 0; i < Components.Count; i++) {
                if (!Components[i].Started) {
                    Components[i].Started = true;
                    Call(Components[i], "Start");
                }
            }
            foreach (Component Component in Components.ToArray())
                if (!Component.Destroyed && Component.gameObject.activeSelf)
                    Call(Component, "Update");
            foreach (Coroutine Coroutine in Coroutines.ToArray())
                if (Coroutine.Owner == null || (Coroutine.Ready() && !Coroutine.Step()))
                    Coroutines.Remove(Coroutine);
            foreach (GameObject GameObject in GameObjects)
                GameObject.Destroyed |= GameObject.DestroyTime <= Time.time;
            foreach (Component Component in Components)
                Component.Destroyed |= Component.DestroyTime <= Time.time || Component.gameObject.Destroyed;
            Components.RemoveAll(Component => Component.Destroyed);
            GameObjects.RemoveAll(GameObject => GameObject.Destroyed);
            Input.ButtonDown = false;
        }

        // The stand-in's own: presses mouse button 0 at a screen point for the next frame.
        public static void PressMouse(Vector3 Point) {
            Input.mousePosition = Point;
            Input.ButtonDown = true;
        }

        // The stand-in's own: empties the scene, for tests; its objects then equal null.
        public static void ClearScene() {
            foreach (GameObject GameObject in GameObjects)
                GameObject.Destroyed = true;
            foreach (Component Component in Components)
                Component.Destroyed = true;
            GameObjects.Clear();
            Components.Clear();
            Coroutines.Clear();
            Now = 0;
            FrameCount = 0;
            Input.ButtonDown = false;
        }

        // Awake, Start, Update and messages are found by name whatever their visibility, as the engine does.
        internal static MethodInfo FindMethod(Component Component, string Name) {
            for (System.Type Type = Component.GetType(); Type != null; Type = Type.BaseType) {
                MethodInfo Method = Type.GetMethod(Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
                if (Method != null)
                    return Method;
            }
            return null;
        }

        static void Call(Component Component, string Name) {
            MethodInfo Method = FindMethod(Component, Name);
            try {
                if (Method != null)
                    Method.Invoke(Component, null);
            }
            catch (TargetInvocationException e) {
                Debug.Log(e.InnerException);
            }
        }
    }
}
