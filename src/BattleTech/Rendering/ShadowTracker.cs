using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering
{
    public class ShadowTracker : MonoBehaviour
    {
        /// <summary>
        /// Static and shared by all instances, so an object counts only while its tracker is
        /// enabled.
        /// </summary>
        private static Dictionary<GameObject, Transform> shadowBounds = new Dictionary<GameObject, Transform>();
        private static readonly float offset = 10f;

        /// <summary>
        /// True as soon as any registered object lies inside the spotlight's cone and range, and
        /// false when none is registered.
        /// </summary>
        public static bool CheckBounds(BTLight light)
        {
            Vector3 lightFwd = light.lightTransform.forward;
            Vector3 lightPos = light.lightTransform.position;
            float lightRadius = light.radius;
            // The outer angle serves as the half-angle, so 30 degrees gives about 0.866 and
            // directions within 30 degrees of forward pass.
            float cosHalfAngle = Mathf.Cos(light.spotlightAngleOuter * Mathf.Deg2Rad);

            // need to check if the center of the bounds sphere is both in the cone volume
            // AND within the radius of the light

            foreach (KeyValuePair<GameObject, Transform> item in shadowBounds)
            {
                // Tests a point raised 10 units above the object's position, not the position
                // itself.
                Vector3 center = item.Value.position + new Vector3(0f, ShadowTracker.offset, 0f);
                Vector3 vectorToCenter = center - lightPos;
                bool inCone = (Vector3.Dot(lightFwd, vectorToCenter.normalized) > cosHalfAngle);
                if (inCone)
                {
                    // then check if it's close enough to the light
                    float centerDist = Vector3.Distance(lightPos, center);
                    inCone &= (centerDist < lightRadius);
                }

                if (inCone)
                {
                    // inside, then we need to render the shadows
                    return true;
                }
            }

            // not inside any of the encapsulated bounds, so return false
            return false;
        }

        /// <summary>
        /// Same test over the given transforms at their raw positions with no height offset, and
        /// false for an empty list.
        /// </summary>
        public static bool CheckBounds(BTLight light, List<Transform> transforms)
        {
            Vector3 lightFwd = light.lightTransform.forward;
            Vector3 lightPos = light.lightTransform.position;
            float lightRadius = light.radius;
            float cosHalfAngle = Mathf.Cos(light.spotlightAngleOuter * Mathf.Deg2Rad);

            // need to check if the center of the bounds sphere is both in the cone volume
            // AND within the radius of the light

            foreach (Transform item in transforms)
            {
                Vector3 center = item.position;
                Vector3 vectorToCenter = center - lightPos;
                bool inCone = (Vector3.Dot(lightFwd, vectorToCenter.normalized) > cosHalfAngle);
                if (inCone)
                {
                    // then check if it's close enough to the light
                    float centerDist = Vector3.Distance(lightPos, center);
                    inCone &= (centerDist < lightRadius);
                }

                if (inCone)
                {
                    // inside, then we need to render the shadows
                    return true;
                }
            }

            // not inside any of the encapsulated bounds, so return false
            return false;
        }

        private void OnEnable()
        {
            // Keyed by GameObject, so enabling again never adds a duplicate.
            if (!shadowBounds.ContainsKey(this.gameObject))
            {
                shadowBounds.Add(this.gameObject, this.gameObject.transform);
            }
        }

        private void OnDisable()
        {
            shadowBounds.Remove(this.gameObject);
        }
    }
}
