/*
 * Roots one destructible urban building under a group object and ties it to a child "Props"
 * anchor, a "Signs" parent, a fade component and a VFX culling group. SetupBuildingGroup adopts
 * the building, collects its renderers and records a material slot for each material, typed by its
 * name. During a contract, ContractInitialize measures the building against the encounter boundary
 * to decide whether culling runs and whether props and signs stay visible. Damage, destruction and
 * reset are passed on to the building and its flimsy props. The static validators choose a rule
 * set by the stored version and report failures as a list of messages; version 2 adds a
 * sign-parent check on top of version 1.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare {
	public class UrbanBuildingGroup : MonoBehaviour {

		/// <summary>
		/// Messages handed to ReturnSingleFailure by the validators, so a failed check reports
		/// exactly one of these strings.
		/// </summary>
		private const string MISSING_GROUP_REF = "Missing UrbanBuildGroup component in root";
        private const string MISSING_BUILDING_REF = "Missing Building Reference in UrbanBuildingGroup";
        private const string MISSING_PROP_REF = "Missing Prop Anchor Ref in UrbanBuildingGroup";
        private const string NO_PROP_ANCHORS = "Urban Building Set to use props but has none";
        private const string MISSING_PROP_ANCHORS = "Urban Building Set to use props but missing anchors";
		private const string MISSING_VFX = "Urban Building missing destruction vfx";
		private const string BUILDING_NOT_STATIC = "Whole building asset for Urban Building is not marked static";
		private const string MISSING_COLLIDER_REF = "Missing UrbanBuildingGroup reference to Building Collider";
        private const string COMBATANT_LAYER_NOT_SET = "Urban Building Collider not set to the Combatant Layer";
		private const string WHOLE_BUILDING_MISSING_MATERIAL = "Whole building asset missing a material in it's renderer.";
		private const string DESTRUCT_BUILDING_MISSING_MATERIAL = "Destruction building asset missing a material in it's renderer.";
		private const string WHOLE_BUILDING_HAS_SNAP_TO_TERRAIN = "Whole building contains snap to terrain component. (Should be on root only).";
		private const string WHOLE_BUILDING_HAS_SNAP_TO_HEX_GRID = "Whole building contains snap to hex grid component. (Should be on root only).";
		private const string OBSTRUCTION_GAME_LOGIC_HAS_GUID = "Obstruction Game Logic on Building contains GUID. Prefabs should not have a GUID, only Instances.";
		private const string MISSING_MESH_FILTER = "Whole building missing a mesh filter associated with mesh renderer.";
		private const string MISSING_MESH_IN_FILTER = "Whole building mesh filter is missing a mesh";
		private const string MISSING_BUILDING_FADE = "Missing Urban Building Fade Component (Should be root only).";
		private const string MISSING_CULLING_GROUP = "Missing VFX Culling Group component.";
		private const string UNSET_BUILDING_SIZE = "Destructible Urban Building's Size is Unset.";
        private const string MISSING_SIGNAGE_PARENT = "Missing VFX Sign Parent GameObject";

        /// <summary>
        /// SetupBuildingGroup writes this into version, so GetBuildingVersion sends groups built by
        /// current setup to IsBuildingValid_Version_2.
        /// </summary>
        public const int CUR_VERSION = 2;

		public const string COMBATANT_LAYER = "Combatant";

		/// <summary>
		/// Lazily matches the text between two underscores; in "a_Civilian_Large_b" the first match
		/// is "Civilian" and the next is "Large".
		/// </summary>
		private const string BUILDING_TYPE_REGEX = "(?<=_)(.*?)(?=_)";

		/// <summary>
		/// Stays 0 until SetupBuildingGroup runs, and a group at 0 is validated as if the root
		/// object were itself the building prefab.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private int version;

		[SerializeField]
		private DestructibleUrbanBuilding urbanBuilding;

		[SerializeField]
		private GameObject urbanBuildingGO;

		[SerializeField]
		private NestedPrefabAnchor propAnchor;
        
        [SerializeField]
        private GameObject vfxSignParent;

        /// <summary>
        /// DestroyFlimsies* skip null, destroyed, already playing and disabled entries here, while
        /// ResetDestruction calls Reset on every entry.
        /// </summary>
        [SerializeField]
        private List<DestructibleUrbanFlimsy> props;

		/// <summary>
		/// SetupBuildingGroup sets this only when it has to add a new UrbanBuildingFade; if one
		/// already exists on the object, the field is left as it was.
		/// </summary>
		public UrbanBuildingFade Fade;

		/// <summary>
		/// When true, validation requires propAnchor to manage at least one prefab and to return no
		/// null entry at any index.
		/// </summary>
		[SerializeField]
		private bool usingProps;

		[SerializeField]
		private VFXCustomCulling vfxCullingGroup;

		/// <summary>
		/// RefreshRendererReferences fills this with the whole-building renderers first and the
		/// collapse renderer last.
		/// </summary>
		[SerializeField]
		public List<MeshRenderer> renderers;

		[SerializeField]
		[HideInInspector]
		public int materialGroupIdx;

		[SerializeField]
		[HideInInspector]
		private bool materialsLocked;

		/// <summary>
		/// rendererIndex is 0 for a material on any whole-building renderer and 1 for one on the
		/// collapse renderer; materialndex is the material's position in that renderer's
		/// sharedMaterials.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		public List<MaterialSlot> materialSlots;

		/// <summary>
		/// Has no SerializeField, so Unity does not save it with the object; SetupBuildingGroup
		/// sets it to UNPUBLISHED.
		/// </summary>
		private PublishState publishState;

		/// <summary>
		/// Set by ContractInitialize when the obstruction position lies outside the encounter
		/// bounds at zero margin; RefreshOutsideBoundaryPropState and
		/// RemoveAllPropsFromBuildingsOutOfBoundary act only on buildings with this flag.
		/// </summary>
		[NonSerialized]
		private bool isOutsideEncounterBoundary;

		/// <summary>
		/// Set only when the building is also beyond ENCOUNTER_EDGE_BUFFER, and only then can the
		/// car setting hide its props.
		/// </summary>
		[NonSerialized]
		private bool isOutsideEncounterEdgeBuffer;

		public const string MEGA_BUILDING_DEF = "buildingdef_Urban_Civilian_Large";
		/// <summary>
		/// Margin passed to IsInEncounterBounds. A building that is outside at 0 but inside at 50
		/// still has culling turned off, but it keeps its props.
		/// </summary>
		public const float ENCOUNTER_EDGE_BUFFER = 50f;

		public int Version { get { return version; } }
        public DestructibleUrbanBuilding Building { get { return urbanBuilding; } }
		public GameObject UrbanBuildingGO { get { return urbanBuildingGO; } }
		public NestedPrefabAnchor PropAnchor { get { return propAnchor; } }
		public GameObject VFXSignParent { get { return vfxSignParent; } }
		public List<DestructibleUrbanFlimsy> Props { get { return props; } }
		public VFXCustomCulling VFXCullingGroup { get { return vfxCullingGroup; } }

		public void SetVFXCullingGroup(VFXCustomCulling customCulling) { vfxCullingGroup = customCulling; }

		[Serializable]
		public enum MaterialType {
			Concrete,
			Roof,
			Window,
			Fixed
		}

		[Serializable]
		public enum DesolationState {
			None = 0,
			Weakaned = 1,
			Damaged = 2,
			Rubble = 3
		}

		[Serializable]
		public class MaterialSlot {
			public int rendererIndex;
			public int materialndex;
			public MaterialType materialType;
		}

		public const string DESOLATION_SKIN_TYPE = "deso";
		public const string DESOLATION_BUILDING_WEAKENED_OVERRIDE_SUFFIX = "_Weakened";
		public const string DESOLATION_BUILDING_DAMAGED_OVERRIDE_SUFFIX = "_Damaged";
		public const int BUILDING_SKIN_TYPE_INDEX = 0;
		public const int BUILDING_TYPE_INDEX = 1;
		public const int BUILDING_SIZE_INDEX = 2;
		public const int UTILITY_BUILDING_SIZE_INDEX = 2;

		[SerializeField]
		[HideInInspector]
		protected DesolationState desolationState;
		/// <summary>
		/// True for Rubble as well, even though GetDesolationBuildingDefOverride adds no suffix for
		/// Rubble.
		/// </summary>
		public bool IsDesolation {
			get {
				return desolationState != DesolationState.None;
			}
		}
		public DesolationState CurDesolationState {
			get {
				return desolationState;
			}
		}

		public void SetDesolationState(DesolationState state) {
			desolationState = state;
		}
		/// <summary>
		/// Reads the building type through Building, so urbanBuilding must already be assigned.
		/// </summary>
		public bool CanBeDesolation {
			get {
				return this.Building.BuildingType == UrbanBuildingType.Civilian || this.Building.BuildingType == UrbanBuildingType.Corporate;
			}
		}
		public enum PublishState {
			HAS_ERRORS = -1,
			UNPUBLISHED,
			PUBLISHED
		}

		/// <summary>
		/// Creates the "Signs" child only when no sign parent is assigned, so repeated calls do
		/// nothing; version 2 validation fails without it.
		/// </summary>
		public void SetupSignParent() {

			if (vfxSignParent != null) {
				return;
			}

			GameObject sginParent = new GameObject("Signs");
			// Passing false keeps the new object's identity local transform, which places it at
			// the group's origin.
			sginParent.transform.SetParent(transform, false);
			vfxSignParent = sginParent;
		}

		/// <summary>
		/// Requires vfxCullingGroup to be assigned first, through SetVFXCullingGroup or
		/// serialization, and the collapse object to carry a MeshRenderer, because both are
		/// dereferenced here. Every call creates a new "Props" anchor.
		/// </summary>
		public void SetupBuildingGroup(DestructibleUrbanBuilding building) {

			version = CUR_VERSION;
            building.destructibleGroup.urbanBuildingGroup = this;
			// Passing false keeps the building's local position, so it keeps its placement
			// relative to the group rather than its world placement.
			building.transform.SetParent(transform, false);
			urbanBuilding = building;
			urbanBuildingGO = building.gameObject;

			//create Prop Anchor
			GameObject propAnchorObject = new GameObject("Props");
			propAnchorObject.transform.SetParent(transform, false);
			propAnchor = propAnchorObject.AddComponent<NestedPrefabAnchor>();

			publishState = PublishState.UNPUBLISHED;

			vfxCullingGroup.SetBuildingGroup(this);

			// Taken before the whole-building renderers so it can be passed on as the last
			// renderer entry and given rendererIndex 1 below.
			MeshRenderer destructibleRenderer = building.buildingCollapseGameObject.GetComponent<MeshRenderer>();

			List<MeshRenderer> ren = new List<MeshRenderer>();

			MeshRenderer mr = building.buildingWholeGameObject.GetComponent<MeshRenderer>();
			if (mr != null) {
				ren.Add(mr);
			}

			MeshRenderer[] mrc = building.buildingWholeGameObject.GetComponentsInChildren<MeshRenderer>();
			if (mrc != null && mrc.Length > 0) {
				ren.AddRange(mrc);
			}

			RefreshRendererReferences(ren, destructibleRenderer);

			materialSlots = new List<MaterialSlot>();
			// Example: a whole-building renderer with materials Roof_A and Window_B produces the
			// slots (0, 0, Roof) and (0, 1, Window).
			foreach (MeshRenderer r in ren) {
				Material[] sMats = r.sharedMaterials;
				for (int i = 0; i < sMats.Length; i++) {
					Material m = sMats[i];
					MaterialSlot s = new MaterialSlot {
						rendererIndex = 0,
						materialndex = i,
						materialType = GetMaterialType(m.name)
					};
					materialSlots.Add(s);
				}
			}

			Material[] dMats = destructibleRenderer.sharedMaterials;
			for (int i = 0; i < dMats.Length; i++) {
				Material m = dMats[i];
				MaterialSlot s = new MaterialSlot {
					rendererIndex = 1,
					materialndex = i,
					materialType = GetMaterialType(m.name)
				};
				materialSlots.Add(s);
			}

			// Reuses a fade that already exists. Only a newly added fade gets its back-reference
			// and the Fade field set.
			UrbanBuildingFade fade = this.gameObject.GetComponent<UrbanBuildingFade>();
			if (fade == null) {
				fade = this.gameObject.AddComponent<UrbanBuildingFade>();
				fade.buildingGroup = this;
				Fade = fade;
			}
		}

		/// <summary>
		/// A null argument is collected again from urbanBuilding. If the collapse object has no
		/// MeshRenderer, a null entry is appended as the last renderer.
		/// </summary>
		public void RefreshRendererReferences(List<MeshRenderer> visRenderers = null, MeshRenderer desGroup = null) {
			if (visRenderers == null) {
				visRenderers = new List<MeshRenderer>();
				MeshRenderer mr = urbanBuilding.buildingWholeGameObject.GetComponent<MeshRenderer>();
				if (mr != null) {
					visRenderers.Add(mr);
				}
				MeshRenderer[] mrc = urbanBuilding.buildingWholeGameObject.GetComponentsInChildren<MeshRenderer>();
				if (mrc != null && mrc.Length > 0) {
					visRenderers.AddRange(mrc);
				}
			}

			if (desGroup == null) {
				desGroup = urbanBuilding.buildingCollapseGameObject.GetComponent<MeshRenderer>();
			}

			renderers = new List<MeshRenderer>();
			if (visRenderers.Count > 0) {
				renderers.AddRange(visRenderers);
			}
			renderers.Add(desGroup);

		}

		/// <summary>
		/// Case-insensitive substring tests in the order roof, window, concrete, and the first hit
		/// wins; "Concrete_Roof_01" gives Roof, and a name with none of the three gives Fixed.
		/// </summary>
		private MaterialType GetMaterialType(string matName) {
			string name = matName.ToLowerInvariant();
			if (name.Contains("roof")) {
				return MaterialType.Roof;
            } else if (name.Contains("window")) {
				return MaterialType.Window;
			} else if (name.Contains("concrete")) {
				return MaterialType.Concrete;
			} else {
				return MaterialType.Fixed;
			}
		}

		/// <summary>
		/// Needs cgs.EncounterLayerData to provide a boundary chunk. An out-of-bounds building is
		/// never registered with the culling controller; an in-bounds one is registered and keeps
		/// its props untouched.
		/// </summary>
		public void ContractInitialize(CombatGameState cgs, Building bld, ObstructionGameLogic ogl) {
		
			BattleTech.Designed.EncounterBoundaryChunkGameLogic boundary = cgs.EncounterLayerData.encounterBoundaryChunk;
			if (!boundary.IsInEncounterBounds(ogl.Position, 0f)) {
				isOutsideEncounterBoundary = true;

				//Disable VFXCulling
				vfxCullingGroup.DisableCustomCulling();

				if (!boundary.IsInEncounterBounds(ogl.Position, ENCOUNTER_EDGE_BUFFER)) {
					isOutsideEncounterEdgeBuffer = true;
				}

				// Must run after both flags are set, because it reads the edge-buffer flag.
				RefreshOutsideBoundaryPropState();
			} else {
				vfxCullingGroup.AddToCullingController();
			}

			urbanBuilding.parentBuilding = bld;
			urbanBuilding.obstruction = ogl;


		}
		/// <summary>
		/// Can be called again, for example after the setting changes. It does nothing for
		/// in-bounds buildings.
		/// </summary>
		public void RefreshOutsideBoundaryPropState() {
			if (!isOutsideEncounterBoundary) {
				return;
			}
			bool hideProps = BattleTech.Save.ActiveOrDefaultSettings.LocalSettings.disableUrbanBiomeCars && isOutsideEncounterEdgeBuffer;
			// DisableProps takes the anchor's active state, so hideProps false keeps props shown
			// and hideProps true hides them; in both cases the signs are switched off.
			DisableProps(!hideProps);
		}
		public void TakeDamage(WeaponHitInfo hitInfo, int hitIndex, Weapon weapon, Vector3 hitDirection, float totalDamage) {
			urbanBuilding.TakeDamage(hitInfo, hitIndex, weapon, hitDirection, totalDamage);
		}

		/// <summary>
		/// Turns off fade and custom culling before the collapse plays.
		/// </summary>
		public void PlayDestruction() {
			if (Fade != null) {
				Fade.Disable();
			}

			vfxCullingGroup.DisableCustomCulling();

			urbanBuilding.PlayDestruction();
		}

		public void ResetDestruction() {
			urbanBuilding.ForceReset();
			if (Fade != null) {
				Fade.Ignore = false;
			}

			if (Props != null) {
				foreach (DestructibleUrbanFlimsy flimsy in Props) {
					flimsy.Reset();
				}
			}
		}

		/// <summary>
		/// The argument becomes the Props anchor's active state, so the default false hides the
		/// props. Signs are always deactivated. When propAnchor is null, nothing changes, the signs
		/// included.
		/// </summary>
		public void DisableProps(bool disableSignsOnly = false) {
			if (propAnchor != null) {
				propAnchor.gameObject.SetActive(disableSignsOnly);
				vfxSignParent.SetActive(false);
            }
		}

		/// <summary>
		/// Example: "buildingdef_X" returns "buildingdef_X_Damaged" when Damaged and
		/// "buildingdef_X_Weakened" when Weakaned; None or Rubble returns the id unchanged.
		/// </summary>
		public string GetDesolationBuildingDefOverride(string id) {
			if (!IsDesolation) {
				return id;
			}
			string ret = "";
			if (this.desolationState == DesolationState.Weakaned) {
				ret = DESOLATION_BUILDING_WEAKENED_OVERRIDE_SUFFIX;
			} else if (desolationState == DesolationState.Damaged) {
				ret = DESOLATION_BUILDING_DAMAGED_OVERRIDE_SUFFIX;
			}
			return id + ret;
		}

		/// <summary>
		/// Searches the whole scene, and FindObjectsOfType returns only active objects. Every
		/// out-of-bounds group it finds has its props and signs hidden, whatever the car setting.
		/// </summary>
		public static void RemoveAllPropsFromBuildingsOutOfBoundary() {

			UrbanBuildingGroup[] groups = UnityEngine.Object.FindObjectsOfType<UrbanBuildingGroup>();
			int dCount = 0;
			for (int i = 0; i < groups.Length; i++) {
				UrbanBuildingGroup ubg = groups[i];
				if (ubg.isOutsideEncounterBoundary) {
					ubg.DisableProps();
					dCount++;
				}
			}
			Debug.LogError($"Disabling props and vfx signs for {dCount} buildings");
		}

		/// <summary>
		/// Compares squared distances to avoid a square root, with a strict less-than. Example:
		/// radius 3 gives sqrRadius 9, so a prop exactly 3 units away survives.
		/// </summary>
		public void DestroyFlimsiesNearImpact(Vector3 impactPosition, Vector3 impactDirection, float impactRadius, float impactForce) {
			if (props == null) {
				return;
			}

			float sqrRadius = Mathf.Pow(impactRadius, 2f);
			for (int i = 0; i < props.Count; i++) {
				// Skips missing or destroyed entries, any prop whose status is ordered at or after
				// Playing, and disabled components, so no prop starts destruction twice.
				if (props[i] == null || props[i].Equals(null) || props[i].destructionStatus >= DestructionStatus.Playing || !(props[i].enabled)) {
					continue;
				} else {
					if (Vector3.SqrMagnitude(props[i].thisTransform.position - impactPosition) < sqrRadius) {
						props[i].PlayDestruction(impactDirection, impactForce);
					}
				}
			}
		}

		/// <summary>
		/// height is an absolute world y compared with each prop's position. The push direction
		/// radiates from basePosition; a prop at (3,4,0) with base (0,0,0) gets (0.6,0.8,0) and is
		/// destroyed if 4 &gt;= height.
		/// </summary>
		public void DestroyFlimsiesAboveCollapse(Vector3 basePosition, float height, float impactForce) {
			if (props == null) {
				return;
			}

			for (int i = 0; i < props.Count; i++) {
				if (props[i] == null || props[i].Equals(null) || props[i].destructionStatus >= DestructionStatus.Playing || !(props[i].enabled)) {
					continue;
				} else {
					Vector3 impactDirection = (props[i].thisTransform.position - basePosition).normalized;
					if (props[i].thisTransform.position.y >= height) {
						props[i].PlayDestruction(impactDirection, impactForce);
					} else {
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 for a null object, 0 when there is no group component, and otherwise the
		/// stored version.
		/// </summary>
		public static int GetBuildingVersion(GameObject originalObject) {
			if (originalObject == null) {
				return -1;
			}
			UrbanBuildingGroup group = originalObject.GetComponent<UrbanBuildingGroup>();
			if (group != null) {
				return group.version;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Same dispatch as IsUrbanBuildingValid, but versions 1 and 2 skip the GUID test, in line
		/// with the rule that instances carry a GUID while prefabs do not.
		/// </summary>
		public static bool IsUrbanBuildingInstanceValid(GameObject go, out List<string> missingAssets) {
			int v = GetBuildingVersion(go);
			switch (v) {
				// -1 and unknown versions fall through to the version 0 check below.
				case -1: {
						break;
					}
				case 0: {
						return IsBuildingValid_Version_0(go, out missingAssets);
					}
				case 1: {
						return IsBuildingValid_Version_1(go, out missingAssets, true);
					}
				case 2: {
						return IsBuildingValid_Version_2(go, out missingAssets, true);
					}
				default: {
						break;
					}
			}
			return IsBuildingValid_Version_0(go, out missingAssets);
		}

		public static bool IsUrbanBuildingValid(GameObject go, out List<string> missingAssets) {
			int v = GetBuildingVersion(go);
			switch (v) {
				case -1: {
						break;
					}
				case 0: {
						return IsBuildingValid_Version_0(go, out missingAssets);
					}
				case 1: {
						return IsBuildingValid_Version_1(go, out missingAssets);
					}
				case 2: {
						return IsBuildingValid_Version_2(go, out missingAssets);
					}
				default: {
						break;
					}
			}
			return IsBuildingValid_Version_0(go, out missingAssets);
		}

		/// <summary>
		/// Checks run in a fixed order, and from the first failure on they return one message. The
		/// only exception is the root-component step, which can report up to three messages
		/// together.
		/// </summary>
		private static bool IsBuildingValid_Version_1(GameObject go, out List<string> missingAssets, bool skipGUIDTest = false) {
			UrbanBuildingGroup group = go.GetComponent<UrbanBuildingGroup>();
			if (group == null) {
				return ReturnSingleFailure(MISSING_GROUP_REF, out missingAssets);
			}

			if (group.urbanBuildingGO == null || group.Building == null) {
				return ReturnSingleFailure(MISSING_BUILDING_REF, out missingAssets);
			}

			// Checks the building object for its required components, so the ObstructionGameLogic
			// read further down is present.
			if (!IsBuildingPrefabValid(group.urbanBuildingGO, out missingAssets)) {
				return false;
			}
			
			//Check for Missing Components on Root
			CheckForType(go, typeof(SnapToTerrain), missingAssets);
			CheckForType(go, typeof(SnapToHexGrid), missingAssets);
			CheckForType(go, typeof(UrbanBuildingFade), missingAssets);

			if (missingAssets.Count > 0) {
				return false;
			}

			if (group.usingProps) {
				if (group.propAnchor == null) {
					return ReturnSingleFailure(MISSING_PROP_REF, out missingAssets);
				}

				if (group.propAnchor.ManagedPrefabCount == 0) {
					return ReturnSingleFailure(NO_PROP_ANCHORS, out missingAssets);
				}

				for (int i = 0; i < group.propAnchor.ManagedPrefabCount; i++) {
					if (group.propAnchor.GetAtIndex(i) == null) {
						return ReturnSingleFailure(MISSING_PROP_ANCHORS, out missingAssets);
					}
				}
			}
			
			// Replaces missingAssets with a fresh list, which is safe because it was empty on
			// reaching here.
			if (!DoesBuildingContainValidMaterials(group.Building, out missingAssets)) {
				return false;
			}

			List<MeshRenderer> renderers = new List<MeshRenderer>();

			MeshRenderer mr = group.Building.buildingWholeGameObject.GetComponent<MeshRenderer>();
			if (mr != null) {
				renderers.Add(mr);
			}

			MeshRenderer[] mrc = group.Building.buildingWholeGameObject.GetComponentsInChildren<MeshRenderer>();
			if (mrc != null && mrc.Length > 0) {
				renderers.AddRange(mrc);
			}

			foreach (MeshRenderer r in renderers) {
				if (!r.gameObject.isStatic) {
					return ReturnSingleFailure(BUILDING_NOT_STATIC, out missingAssets);
				}

				MeshFilter f = r.gameObject.GetComponent<MeshFilter>();
				if (f == null) {
					return ReturnSingleFailure(MISSING_MESH_FILTER, out missingAssets);
				}
				if (f.sharedMesh == null) {
					return ReturnSingleFailure(MISSING_MESH_IN_FILTER, out missingAssets);
				}
			}

			if (group.Building.buildingColliderGameObject == null) {
				return ReturnSingleFailure(MISSING_COLLIDER_REF, out missingAssets);
			}

			// NameToLayer returns -1 when no Combatant layer exists, which no object's layer
			// matches, so the check then fails.
			LayerMask mask = LayerMask.NameToLayer(COMBATANT_LAYER);
			if (mask != group.Building.buildingColliderGameObject.layer) {
				return ReturnSingleFailure(COMBATANT_LAYER_NOT_SET, out missingAssets);
			}

			ObstructionGameLogic ogl = group.Building.gameObject.GetComponent<ObstructionGameLogic>();

			// The test is case-insensitive and matches anywhere, so "buildingdef_INVALID" fails,
			// and the message quotes the id.
			if (string.IsNullOrEmpty(ogl.buildingDefId) || ogl.buildingDefId.ToLowerInvariant().Contains("invalid")) {
				return ReturnSingleFailure($"Invalid BuildingDef on ObstructionGameLogic: (\"{ogl.buildingDefId}\")", out missingAssets);
			}

			if (!skipGUIDTest && !string.IsNullOrEmpty(ogl.GUID)) {
				return ReturnSingleFailure(OBSTRUCTION_GAME_LOGIC_HAS_GUID, out missingAssets);
			}

			if (group.Building.gameObject.GetComponent<SnapToTerrain>() != null) {
				return ReturnSingleFailure(WHOLE_BUILDING_HAS_SNAP_TO_TERRAIN, out missingAssets);
			}

			if (group.Building.gameObject.GetComponent<SnapToHexGrid>() != null) {
				return ReturnSingleFailure(WHOLE_BUILDING_HAS_SNAP_TO_HEX_GRID, out missingAssets);
			}

			if (group.vfxCullingGroup == null) {
				return ReturnSingleFailure(MISSING_CULLING_GROUP, out missingAssets);
			}

			if (group.Building.BuildingSize == BuildingSize.INVALID_UNSET) {
				return ReturnSingleFailure(UNSET_BUILDING_SIZE, out missingAssets);
			}

			if (group.Building.collapseVFX == null) {
				return ReturnSingleFailure(MISSING_VFX, out missingAssets);
			}

			if (group.Fade == null) {
				return ReturnSingleFailure(MISSING_BUILDING_FADE, out missingAssets);
			}

			return true;
		}

		/// <summary>
		/// Runs every version 1 check first and passes its result and messages through unchanged on
		/// failure.
		/// </summary>
		private static bool IsBuildingValid_Version_2(GameObject go, out List<string> missingAssets, bool skipGUIDTest = false) {
			bool validForVersion1 = IsBuildingValid_Version_1(go, out missingAssets, skipGUIDTest);

			if (!validForVersion1) {
				return validForVersion1;
			}

			UrbanBuildingGroup group = go.GetComponent<UrbanBuildingGroup>();

			if (group.VFXSignParent == null) {
				return ReturnSingleFailure(MISSING_SIGNAGE_PARENT, out missingAssets);
			}

			return true;
		}

		/// <summary>
		/// Replaces any earlier list, so the caller sees only this reason. It always returns false,
		/// so callers can return its result directly.
		/// </summary>
		private static bool ReturnSingleFailure(string reason, out List<string> missingAssets) {
			missingAssets = new List<string>() {
					reason
			};
			return false;
		}

		/// <summary>
		/// Scans every material slot of the whole-building renderers, then the collapse renderer,
		/// which must exist because it is dereferenced. It stops at the first null, and on success
		/// returns an empty list.
		/// </summary>
		private static bool DoesBuildingContainValidMaterials(DestructibleUrbanBuilding building, out List<string> missingAssets) {
			List<MeshRenderer> renderers = new List<MeshRenderer>();

			MeshRenderer vRen = building.buildingWholeGameObject.GetComponent<MeshRenderer>();
			if (vRen != null) {
				renderers.Add(vRen);
			}

			MeshRenderer[] vRenC = building.buildingWholeGameObject.GetComponentsInChildren<MeshRenderer>();
			if (vRenC != null && vRenC.Length > 0) {
				renderers.AddRange(vRenC);
			}
			MeshRenderer dRen = building.buildingCollapseGameObject.GetComponent<MeshRenderer>();

			foreach (MeshRenderer r in renderers) {
				for (int i = 0; i < r.sharedMaterials.Length; i++) {
					if (r.sharedMaterials[i] == null) {
						return ReturnSingleFailure(WHOLE_BUILDING_MISSING_MATERIAL, out missingAssets);
					}
				}
			}

			for (int i = 0; i < dRen.sharedMaterials.Length; i++) {
				if (dRen.sharedMaterials[i] == null) {
					return ReturnSingleFailure(DESTRUCT_BUILDING_MISSING_MATERIAL, out missingAssets);
				}
			}

			missingAssets = new List<string>();

			return true;
		}		

		/// <summary>
		/// Treats go itself as the building prefab; this is the path for objects without a group
		/// component and for unknown versions.
		/// </summary>
		private static bool IsBuildingValid_Version_0(GameObject go, out List<string> missingAssets) {			
			if (!IsBuildingPrefabValid(go, out missingAssets)) {
				return false;
			}
			return DoesBuildingContainValidMaterials(go.GetComponent<DestructibleUrbanBuilding>(), out missingAssets);
		}

		/// <summary>
		/// The collider may sit on go or any child, since GetComponentInChildren also searches go
		/// itself. The other five components must be on go.
		/// </summary>
		private static bool IsBuildingPrefabValid(GameObject go, out List<string> missingAssets) {
			missingAssets = new List<string>();

			CheckForType(go, typeof(DestructibleUrbanBuilding), missingAssets);
			CheckForType(go, typeof(BuildingRepresentation), missingAssets);
			CheckForType(go, typeof(DestructibleObjectGroup), missingAssets);
			CheckForType(go, typeof(ObstructionGameLogic), missingAssets);
			CheckForType(go, typeof(TerrainDataChangeDetection), missingAssets);
			CheckForType(go, typeof(UnityEngine.Collider), missingAssets, true);

			return missingAssets.Count <= 0;
		}

		/// <summary>
		/// Adds "Missing " plus the full type name, for example "Missing UnityEngine.Collider".
		/// </summary>
		private static void CheckForType(GameObject go, Type type, List<string> list, bool inChildren = false) {
			if (inChildren) {
				if (go.GetComponentInChildren(type) == null) {
					list.Add("Missing " + type.ToString());
				}
				return;
            }
			if (go.GetComponent(type) == null) {
				list.Add("Missing " + type.ToString());
			}
		}
	}
}
