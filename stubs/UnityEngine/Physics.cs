// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
using System;

namespace UnityEngine {
    public static class Physics {
        // The nearest collider of an active GameObject, with its layer in the mask, whose bounds the ray crosses within MaxDistance.
        public static bool Raycast(Ray Ray, out RaycastHit HitInfo, float MaxDistance, int LayerMask) {
            HitInfo = new RaycastHit();
            float Nearest = MaxDistance;
            foreach (Collider Collider in Object.FindObjectsOfType<Collider>()) {
                if (!Collider.gameObject.activeSelf || (LayerMask & (1 << Collider.gameObject.layer)) == 0)
                    continue;
                float Distance = Enter(Ray, Collider.bounds);
                if (Distance <= Nearest) {
                    Nearest = Distance;
                    HitInfo.collider = Collider;
                }
            }
            return HitInfo.collider != null;
        }

        // The distance along the ray at which it enters the box, NaN when it misses.
        static float Enter(Ray Ray, Bounds Box) {
            float[] Origin = { Ray.origin.x, Ray.origin.y, Ray.origin.z };
            float[] Direction = { Ray.direction.x, Ray.direction.y, Ray.direction.z };
            float[] Center = { Box.center.x, Box.center.y, Box.center.z };
            float[] Size = { Box.size.x, Box.size.y, Box.size.z };
            float Near = 0, Far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++) {
                float Min = Center[i] - Size[i] / 2, Max = Center[i] + Size[i] / 2;
                if (Direction[i] == 0) {
                    if (Origin[i] < Min || Origin[i] > Max)
                        return float.NaN;
                    continue;
                }
                float T1 = (Min - Origin[i]) / Direction[i], T2 = (Max - Origin[i]) / Direction[i];
                Near = Math.Max(Near, Math.Min(T1, T2));
                Far = Math.Min(Far, Math.Max(T1, T2));
            }
            return Near <= Far ? Near : float.NaN;
        }
    }
}
