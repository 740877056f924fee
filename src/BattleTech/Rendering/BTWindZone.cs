using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering
{
    /// <summary>
    /// A spherical gust that bends grass and trees around footsteps and explosions. PlayAnimCurve runs
    /// the strength curve once over duration, then the zone switches itself off. Enabled zones are
    /// gathered by BTWindZoneController for the shaders.
    /// </summary>
    public class BTWindZone : MonoBehaviour
    {
        public float radius = 10f;
        public float strength = 1f;
        public float duration = 1f;
        public AnimationCurve strengthCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));

        private float elapsed;
        private bool playing;

        /// <summary>Strength at this moment: the curve at the elapsed fraction times strength, 0 when idle.</summary>
        public float CurrentStrength
        {
            get
            {
                if (!playing)
                {
                    return 0f;
                }
                return strengthCurve.Evaluate(duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f) * strength;
            }
        }

        public void PlayAnimCurve()
        {
            elapsed = 0f;
            playing = true;
            enabled = true;
        }

        /// <summary>Stops the gust and rewinds it, leaving the zone without force.</summary>
        public void ResetZero()
        {
            elapsed = 0f;
            playing = false;
        }

        private void OnEnable()
        {
            BTWindZoneController.AddZone(this);
        }

        private void OnDisable()
        {
            BTWindZoneController.RemoveZone(this);
        }

        private void Update()
        {
            if (!playing)
            {
                return;
            }
            elapsed += Time.deltaTime;
            if (elapsed >= duration)
            {
                ResetZero();
                enabled = false;
            }
        }

        /// <summary>The enabled zones, packed for the shaders: position and radius, then strength.</summary>
        public static class BTWindZoneController
        {
            public const int MaxZones = 64;

            private static readonly List<BTWindZone> zones = new List<BTWindZone>();
            private static readonly Vector4[] zonePositions = new Vector4[MaxZones];
            private static readonly Vector4[] zoneProps = new Vector4[MaxZones];

            public static int NumZones
            {
                get { return Mathf.Min(zones.Count, MaxZones); }
            }

            public static void AddZone(BTWindZone zone)
            {
                if (!zones.Contains(zone))
                {
                    zones.Add(zone);
                }
            }

            public static void RemoveZone(BTWindZone zone)
            {
                zones.Remove(zone);
            }

            public static void ClearZones()
            {
                zones.Clear();
            }

            /// <summary>Fills the arrays (always MaxZones long) for the first NumZones zones; the rest are zero.</summary>
            public static void GetZones(out Vector4[] positions, out Vector4[] props)
            {
                zones.RemoveAll(z => z == null);
                int count = NumZones;
                for (int i = 0; i < MaxZones; i++)
                {
                    if (i < count)
                    {
                        BTWindZone zone = zones[i];
                        Vector3 p = zone.transform.position;
                        zonePositions[i] = new Vector4(p.x, p.y, p.z, zone.radius);
                        zoneProps[i] = new Vector4(zone.CurrentStrength, zone.strength, zone.duration, 0f);
                    }
                    else
                    {
                        zonePositions[i] = Vector4.zero;
                        zoneProps[i] = Vector4.zero;
                    }
                }
                positions = zonePositions;
                props = zoneProps;
            }
        }
    }
}
