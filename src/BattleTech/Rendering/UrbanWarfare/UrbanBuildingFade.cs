/*
 * Registers a building's renderers, its props' mesh renderers, its collider bounds and its sign
 * particle renderers with CameraFadeManager as a single fade group when the component is enabled
 * in play mode. UrbanBuildingGroup supplies every input; if none is assigned, Awake takes the one
 * on the same object. MinFade, Ignore and Disable all act on the registered group, so they need
 * OnEnable to have registered it first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Video;

namespace BattleTech.Rendering.UrbanWarfare
{
    [ExecuteInEditMode]
    public class UrbanBuildingFade : MonoBehaviour
    {
        [ReadOnly]
        public UrbanBuildingGroup buildingGroup;

        CameraFadeManager.FadeGroup _fadeGroup;

        /// <summary>
        /// Both properties read the fade group directly and throw if it has not been registered
        /// yet.
        /// </summary>
        public bool MinFade { get { return _fadeGroup.minFade; } set { _fadeGroup.minFade = value; } }
        public bool Ignore { get { return _fadeGroup.ignore; } set { _fadeGroup.ignore = value; } }

        void Init(List<MeshRenderer> buildingRenderers, List<DestructibleUrbanFlimsy> props, Collider collider, ParticleSystemRenderer[] systems)
        {
            List<MeshRenderer> renderers = new List<MeshRenderer>();
            renderers.AddRange(buildingRenderers);

            foreach (var prop in props)
            {
                renderers.AddRange(prop.GetComponentsInChildren<MeshRenderer>());
            }
            // The first argument is null, and the collider's world-space bounds are read once, at
            // registration time.
            _fadeGroup = CameraFadeManager.Instance.Add(null, renderers.ToArray(), true, collider.bounds, systems);
        }

        private void Awake()
        {
            if (buildingGroup == null)
            {
                buildingGroup = GetComponent<UrbanBuildingGroup>();
            }
        }

        private void OnDestroy()
        {
            buildingGroup = null;
            _fadeGroup = null;
        }

        private void OnEnable()
        {
            // In edit mode nothing is registered, so the fade group stays null.
            if (!Application.isPlaying) return;

            if (buildingGroup != null)
            {
                Init(buildingGroup.renderers, buildingGroup.Props, buildingGroup.Building.GetComponentInChildren<Collider>(), buildingGroup.VFXSignParent.GetComponentsInChildren<ParticleSystemRenderer>());
            }
        }

        /// <summary>
        /// Set fadeGroup as always ignore and set it as always fully visible
        /// </summary>
        public void Disable()
        {
            _fadeGroup.ignore = true;
            _fadeGroup.SetFade(1.0f);
        }
    }
}
