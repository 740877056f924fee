/*
 * Holds the inspector state of one ground plate slot. This covers its prefab id and index, up to
 * eight material index and id pairs, its elevation and rotation, and references to its plate,
 * skirt and decal objects. It runs in edit mode as well as play mode. The load, reset and refresh
 * methods have empty bodies here, so nothing in this class acts on the fields.
 */
using System;
using UnityEngine;
using BattleTech.Rendering.UrbanWarfare;

namespace BattleTech
{
    [ExecuteInEditMode]
    public class GroundPlateSlotComponent : MonoBehaviour
    {
        [fastJSON.JsonIgnore]
        public static readonly string groundPlatePrefabPath = "Environment/Prefabs/Structures/Urban/GroundPlates/Generic";

        [fastJSON.JsonIgnore]
        public static readonly string groundPlateMaterialPath = "Environment/Models/Structures/Urban/Materials";

        /// <summary>
        /// Defaults to the same identifier that GroundPlateComponent looks for in plate materials.
        /// </summary>
        [HideInInspector]
        public string groundPlatePrefabId = DynamicMaterialSlot.DynamicMaterialIdentifier;

        [HideInInspector]
        public int groundPlatePrefabIndex = 0;

        /// <summary>
        /// The inspector limits this value to 0 through 3.
        /// </summary>
        [Range(0, 3)]
        public int elevationLevel = 1;

        private int previousElevationLevel;

        /// <summary>
        /// The eight numbered slots are stored as separate index and id fields rather than as an
        /// array, so code that handles them has to name each pair.
        /// </summary>
        [HideInInspector]
        public int materialSlot1Index;

        [HideInInspector]
        public string materialSlot1Id;

        [HideInInspector]
        public int materialSlot2Index;

        [HideInInspector]
        public string materialSlot2Id;

        [HideInInspector]
        public int materialSlot3Index;

        [HideInInspector]
        public string materialSlot3Id;

        [HideInInspector]
        public int materialSlot4Index;

        [HideInInspector]
        public string materialSlot4Id;

        [HideInInspector]
        public int materialSlot5Index;

        [HideInInspector]
        public string materialSlot5Id;

        [HideInInspector]
        public int materialSlot6Index;

        [HideInInspector]
        public string materialSlot6Id;

        [HideInInspector]
        public int materialSlot7Index;

        [HideInInspector]
        public string materialSlot7Id;

        [HideInInspector]
        public int materialSlot8Index;

        [HideInInspector]
        public string materialSlot8Id;

        [ReadOnly]
        public GroundPlateComponent groundPlateInstance;

        [ReadOnly]
        public GameObject skirtInstance;

        [ReadOnly]
        public GameObject groundPlateDecalInstance;

        public GroundPlateRotationType groundPlateRotation;

        private GroundPlateRotationType previousGroundPlateRotation;

        /// <summary>
        /// The field is static, so one setting is shared by every slot component.
        /// </summary>
        public static bool ignoreLoadWarning = false;

        public void LoadGroundPlateSlot(GroundPlateSlot groundPlateSlot)
        {
        }

        public void ResetGroundPlateSlot()
        {
        }

        public void RefreshGroundPlateSlot()
        {
        }
    }
}
