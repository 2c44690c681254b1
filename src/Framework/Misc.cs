/*
 * Returns the vectors' angle in radians, cosine clamped to [-1, 1], negated when their cross
 * product's y is positive.
 */
using UnityEngine;

namespace Framework {
    public class Misc
    {
        public Misc()
        {}

        public static float getAngleRad(ref Vector3 v1, ref Vector3 v2)
        {
            return (Vector3.Cross(v1, v2).y > 0 ? -1f : 1f) * Mathf.Acos(Mathf.Max(-1f, Mathf.Min(1f, Vector3.Dot(v1, v2) / v1.magnitude / v2.magnitude)));
        }


    }
}
