/*
 * Draws random unit directions from a System.Random: a point on the unit sphere and a point on the
 * unit circle, both built from NextDouble angles.
 */
using System;
using UnityEngine;

namespace ZENVORIA.Extensions {
    public static class RandomExtensions {

        /// <summary>
        /// Returns a random point on a sphere
        /// http://mathworld.wolfram.com/SpherePointPicking.html
        /// </summary>
        public static Vector3 NextOnUnitSphere(this System.Random r) {

            float u = (float)(r.NextDouble());
            float v = (float)(r.NextDouble());

            float theta = 2.0f * Mathf.PI * u;
            // Using acos(2v-1) makes cos(phi) uniform, which spreads points evenly by area instead
            // of bunching them at the poles.
            float phi = Mathf.Acos(2.0f * v - 1.0f);

            float sinTheta = Mathf.Sin(theta);
            float cosTheta = Mathf.Cos(theta);
            float sinPhi = Mathf.Sin(phi);
            float cosPhi = Mathf.Cos(phi);

            float x = cosTheta * sinPhi;
            float y = sinTheta * sinPhi;
            float z = cosPhi;

            return new Vector3(x, y, z);
        }

        public static Vector2 NextOnUnitCircle(this System.Random r) {
            // NextDouble lies in [0,1), so the angle covers [0, 2π).
            float angle = (float)r.NextDouble() * 2.0f * Mathf.PI;
            return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
        }
    }
}
