// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool Destroyed;
        internal float DestroyTime = float.PositiveInfinity;

        // As in the engine, a destroyed object equals null.
        public static bool operator ==(Object A, Object B) {
            bool ANull = ReferenceEquals(A, null) || A.Destroyed;
            bool BNull = ReferenceEquals(B, null) || B.Destroyed;
            return (ANull || BNull) ? (ANull && BNull) : ReferenceEquals(A, B);
        }

        public static bool operator !=(Object A, Object B) {
            return !(A == B);
        }

        public override bool Equals(object Other) {
            return this == (Other as Object);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public static T FindObjectOfType<T>() where T : Object {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return StandIn.Components.Where(Component => !Component.Destroyed).OfType<T>().ToArray();
        }

        // The object goes at the end of the first frame in which Time seconds have passed.
        public static void Destroy(Object Target, float Time) {
            Target.DestroyTime = UnityEngine.Time.time + Time;
        }
    }
}
