/*
 * Configures a BTLight on the same GameObject from preset tables indexed by the enum fields. For
 * spot lights, and for point lights when usePointFlare is set, it also configures a BTFlare.
 * SpawnLight runs from OnEnable and OnValidate, so edits in the inspector apply immediately, also
 * in edit mode. The components are added on the first call and reused afterwards. When the object
 * is selected, gizmos show the point radius or the spot direction.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Reflection.Emit;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class LightSpawner : MonoBehaviour
    {

        public enum LightTypes { point, spot }
        public enum LightSizes { small, medium, large }
        public LightTypes type;
        public LightSizes size;

        /// <summary>
        /// Indexes colorPresets by enum order (red through purple), so the two lists must keep the
        /// same six entries in the same order.
        /// </summary>
        public LightColors color = LightColors.white;
        /// <summary>
        /// Indexed by ColorTemps, so the default Flourescent selects 4000.
        /// </summary>
        private static readonly float[] colorTempPresets = { 3200, 4000, 5600, 6000, 7000 };

        private static readonly Color[] colorPresets = {
                                         new Color(0.941f, 0.259f, 0.159f)
                                        ,new Color(1f, 0.918f, 0.761f)
                                        ,new Color(0.792f, 0.875f, 0.675f)
                                        ,new Color(0.522f, 0.859f, 0.965f)
                                        ,new Color(1f, 1f, 1f)
                                        ,new Color(0.747f, 0.509f, 1f)
                                        };

        public ColorTemps colorTemp = ColorTemps.Flourescent;

        /// <summary>
        /// Both tables are indexed by LightSizes: small, medium, large.
        /// </summary>
        private static readonly float[] pointRadiusPresets = { 3, 5, 8 };
        private static readonly float[] spotRadiusPresets = { 40, 60, 100 };
        private static readonly float scalingFactorPoint = 4f;
        private static readonly float scalingFactorSpot = 2.5f;
        /// <summary>
        /// The point values work out to 250, 1250 and 2500. The spot values are 40000, 100000 and
        /// 200000.
        /// </summary>
        private static readonly float[] pointIntensityPresets = { (1000) / scalingFactorPoint, (5000) / scalingFactorPoint,
                                                 (10000) / scalingFactorPoint };
        private static readonly float[] spotIntensityPresets = { (100000) / scalingFactorSpot , (250000) / scalingFactorSpot, (500000) / scalingFactorSpot };

        //spot angle doesn't need customization
        private static readonly float spotInner = 0f;
        private static readonly float spotOuter = 30f;

        public bool useColorTemp = false;

        public bool castShadows = false;

        public bool usePointFlare = false;

        public BTLight spawnedLight;
        public BTFlare spawnedFlare;

        public enum ColorTemps { Tungsten, Flourescent, Daylight, Cloudy, Shade };

        public enum LightColors { red, yellow, green, blue, white, purple, };

        /// <summary>
        /// Only the light's type, radius, intensity, color and temperature come from the presets
        /// for both types. The shadow and volumetric settings are written only in the spot branch.
        /// </summary>
        private void SpawnLight()
        {
            if (spawnedLight == null)
            {
                spawnedLight = gameObject.AddComponent<BTLight>();
            }

            spawnedLight.useTemperature = useColorTemp;
            spawnedLight.lightColor = colorPresets[(int)color];
            spawnedLight.lightTemperature = colorTempPresets[(int)colorTemp];

            if (type == LightTypes.point)
            {
                spawnedLight.lightType = BTLight.LightTypes.Point;
                spawnedLight.radius = pointRadiusPresets[(int)size];
                spawnedLight.intensity = pointIntensityPresets[(int)size];


                // An existing flare is enabled or disabled to match usePointFlare. A new flare is
                // added only when one is wanted and none exists.
                if (spawnedFlare != null && spawnedFlare.enabled != usePointFlare)
                {
                    spawnedFlare.enabled = usePointFlare;
                }
                else if (!spawnedFlare && usePointFlare)
                {
                    spawnedFlare = gameObject.AddComponent<BTFlare>();
                }

                if (usePointFlare)
                {
                    spawnedFlare.useCone = true;
                    spawnedFlare.innerAngle = spotInner;
                    spawnedFlare.outerAngle = spotOuter;
                    // The flare intensity is derived from the light. A medium point gives 1250 *
                    // 2.5 * 200 / 500000 = 1.25, small gives 0.25 and large gives 2.5.
                    spawnedFlare.intensity = (spawnedLight.intensity * scalingFactorSpot * 200) / 500000;
                    spawnedFlare.color = spawnedLight.lightColor;
                }
            }
            else if (type == LightTypes.spot)
            {
                spawnedLight.lightType = BTLight.LightTypes.Spot;
                spawnedLight.radius = spotRadiusPresets[(int)size];
                spawnedLight.intensity = spotIntensityPresets[(int)size];
                spawnedLight.spotlightAngleInner = spotInner;
                spawnedLight.spotlightAngleOuter = spotOuter;
                spawnedLight.castShadows = castShadows;
                spawnedLight.contributeVolumetrics = true;
                spawnedLight.volumetricsMultiplier = 1000.0f;
                // Works out to a bias of 0.0005 and a near plane of 0.005.
                spawnedLight.shadowBias = 500f / 1000000;
                spawnedLight.shadowNearPlane = 5f / 1000;

                // Spot lights always end up with an enabled flare, whatever usePointFlare says.
                if (spawnedFlare != null && !spawnedFlare.enabled)
                {
                    spawnedFlare.enabled = true;
                }
                else if (!spawnedFlare)
                {
                    spawnedFlare = gameObject.AddComponent<BTFlare>();
                }

                spawnedFlare.useCone = true;
                spawnedFlare.innerAngle = spotInner;
                spawnedFlare.outerAngle = spotOuter;
                // The flare uses the same cone as the light. Large gives 200000 * 2.5 / 500000 =
                // 1, medium 0.5 and small 0.2.
                spawnedFlare.intensity = (spawnedLight.intensity * scalingFactorSpot) / 500000;
                spawnedFlare.color = spawnedLight.lightColor;
            }

        }

        private void OnEnable()
        {
            SpawnLight();
        }

        private void OnDisable()
        {
            if (spawnedLight != null)
            {
            }
        }

        /// <summary>
        /// Reapplies the presets after each inspector edit.
        /// </summary>
        private void OnValidate()
        {
            SpawnLight();
        }

        // Draw gizmos for the light
        private void OnDrawGizmosSelected()
        {
            if (type == LightTypes.point)
            {
                Gizmos.DrawWireSphere(transform.position, pointRadiusPresets[(int)size]);
            }
            if (type == LightTypes.spot)
            {
                // The ray length is intensity / 100: 400, 1000 or 2000 units for small, medium and
                // large.
                Vector3 direction = transform.TransformDirection(Vector3.forward) * (spotIntensityPresets[(int)size] / 100);
                Gizmos.DrawRay(transform.position, direction);
            }
        }
    }
}
