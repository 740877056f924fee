/*
 * Drives how a combat unit appears on screen. Init attaches radar blips, lights and colliders,
 * InitPaintScheme picks a paint pattern, and visibility changes switch between the full model,
 * blip markers or nothing. Each frame, Update may refill empty material slots from the pooled
 * prefab, then moves and fades the blips and publishes status floaties when states such as evasive
 * or cover change. Visibility changes are passed on to weapon and component representations, and
 * weapons in arms with no structure left are forced hidden. Other members map the terrain under
 * the unit to audio switches and water effects, knock down nearby flimsy objects on death, fade a
 * throttle audio parameter and queue twist sequences for facing. Init must run before the rest,
 * because they read parentActor, mainCollider and the blip objects it sets up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

using BattleTech.Designed;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Rendering.MechCustomization;
using BattleTech.UI;

using UnityEngine.Rendering;
using BattleTech.Rendering;
using BattleTech.Rendering.UI;
using BattleTech.Rendering.UrbanWarfare;
namespace BattleTech {
  public class PilotableActorRepresentation : GameRepresentation {
    public PilotableActorRepresentation() {
    }

    /// <summary>
    /// Set in Init by casting the combatant stored by the base class. UpdateStateInfo returns early
    /// when it is null.
    /// </summary>
    public AbstractActor parentActor { get; private set; }

    /// <summary>
    /// Child representations that OnPlayerVisibilityChanged forwards visibility to. Both lists are
    /// emptied in OnCombatGameDestroyed.
    /// </summary>
    public List<ComponentRepresentation> miscComponentReps = new List<ComponentRepresentation>();
    public List<WeaponRepresentation> weaponReps = new List<WeaponRepresentation>();

    /// <summary>
    /// Init moves the Unknown and Identified blips under the BlipManager, so they stop following
    /// this transform and updateBlips places them in world space. The two ghost objects are only
    /// switched on and off.
    /// </summary>
    public GameObject BlipObjectUnknown;
    public GameObject BlipObjectIdentified;
    public GameObject BlipObjectGhostWeak;
    public GameObject BlipObjectGhostStrong;
    /// <summary>
    /// Active only at LOSFull or BlipGhost visibility. RefreshSurfaceType reads its active state to
    /// decide whether water entry and exit effects play.
    /// </summary>
    public GameObject VisibleObject;
    public GameObject VisibleObjectLight;

    [NonSerialized]
    public BTLight[] VisibleLights;

    [NonSerialized]
    public CombatAuraReticle AuraReticle;

    #region Radar Blips
    /// <summary>
    /// Blip timing. A pending position is applied at most once per BLIP_UPDATE_SECONDS. A move
    /// counts only when it exceeds BLIP_MOVEMENT_THRESHOLD world units. A moving blip fades in over
    /// BLIP_ATTACK_TIME and fades out over the last BLIP_DECAY_TIME of each interval.
    /// </summary>
    private const float BLIP_MOVEMENT_THRESHOLD = 0.1f;
    private const float BLIP_UPDATE_SECONDS = 1f;
    private const float BLIP_PEAK_ALPHA = 1f;
    private const float BLIP_ATTACK_TIME = 0.1f;
    private const float BLIP_DECAY_TIME = 0.400f;
    private const float BLIP_STATIC_ALPHA = 1f;

    /// <summary>
    /// Latest position and rotation handed in through SetBlipPositionRotation, held until
    /// updateBlips next applies them. The flag marks that a value is waiting.
    /// </summary>
    private Vector3 blipPendingPosition;
    private Quaternion blipPendingRotation;
    private bool blipHasPendingPositionRotation;

    private float blipLastUpdateTime;

    /// <summary>
    /// Scratch values for updateBlips, kept as fields and rewritten on every call.
    /// </summary>
    private float timeNow;
    private float elapsedTime;
    private float blipAlpha;
    private float timeFromEnd;
    #endregion

    public CapsuleCollider VFXCollider;

    /// <summary>
    /// Built on the first read and then cached, including colliders on inactive objects. When a VFX
    /// collider is assigned, only its object's subtree is searched; otherwise the whole hierarchy
    /// is searched.
    /// </summary>
    public override Collider[] AllRaycastColliders {
      get {
        if (this._allRaycastColliders == null) {
          if (this.VFXCollider != null) {
            this._allRaycastColliders = this.VFXCollider.gameObject.GetComponentsInChildren<Collider>(true);
          } else {
            this._allRaycastColliders = base.gameObject.GetComponentsInChildren<Collider>(true);
          }
        }
        return this._allRaycastColliders;
      }
    }

    /// <summary>
    /// Last surface applied by RefreshSurfaceType. It starts at the enum's default value, and the
    /// first refresh compares against that.
    /// </summary>
    protected AudioSwitch_surface_type currentSurfaceType;
    protected string terrainImpactParticleName;

    public AudioSwitch_surface_type CurrentSurfaceType {
      get { return this.currentSurfaceType; }
    }

    public Transform twistTransform;
    public float currentTwistAngle;
    private CapsuleCollider mainCollider;

    #region PaintScheme
    /// <summary>
    /// Set on the first InitPaintScheme call, before any checks, so a call that stops on a missing
    /// customization is not tried again.
    /// </summary>
    bool paintSchemeInitialized = false;


    MechCustomization mechCustomization { get; set; }
    /// <summary>
    /// RefreshSurfaceType sets this from the terrain cell even when the surface type itself has not
    /// changed.
    /// </summary>
    protected string vfxNameModifier = string.Empty;
    #endregion

    /// <summary>
    /// Depth-first search. It first tries Find on the parent, then recurses into each child in
    /// order and returns the first match. It returns null when no descendant has that name.
    /// </summary>
    protected Transform findRecursive(Transform parent, string transformName) {
      Transform returnTransform = parent.Find(transformName);
      if (returnTransform != null) { return returnTransform; }

      foreach (Transform childTransform in parent) {
        returnTransform = findRecursive(childTransform, transformName);
        if (returnTransform != null) { return returnTransform; }
      }

      return null;
    }

    public void Init(AbstractActor unit, Transform parentTransform, bool isParented) {
      // The base stores the combatant and parentActor is derived from it, so the base call has to
      // come first.
      base.Init(unit, parentTransform, isParented, false, base.name);
      this.parentActor = this._parentCombatant as AbstractActor;
      this.mainCollider = base.gameObject.GetComponent<CapsuleCollider>();

      this.currentTwistAngle = 0f;

      BlipManager bm = BlipManager.Instance;
      BlipObjectUnknown.transform.localScale = Vector3.one;
      BlipObjectIdentified.transform.localScale = Vector3.one;
      // After reparenting, the blips no longer move with the unit, and updateBlips writes their
      // world position and rotation instead.
      BlipObjectUnknown.transform.SetParent(bm.gameObject.transform);
      BlipObjectIdentified.transform.SetParent(bm.gameObject.transform);
      BlipObjectUnknown.AddComponent<UIBleep>();
      BlipObjectIdentified.AddComponent<UIBleep>();

      // The true argument includes lights on inactive objects, so lights under a hidden model are
      // still found and can be toggled later. Only spot lights get shadows and volumetrics, at a
      // multiplier of 100.
      this.VisibleLights = base.GetComponentsInChildren<BTLight>(true);
      for (int i = 0; i < this.VisibleLights.Length; i++) {
        if (this.VisibleLights[i].lightType == BTLight.LightTypes.Spot) {
          this.VisibleLights[i].castShadows = true;
          this.VisibleLights[i].contributeVolumetrics = true;
          this.VisibleLights[i].volumetricsMultiplier = 100.0f;
        }
      }

      // The VFX collider starts off. SetVFXColliderEnabled also deactivates its GameObject, so
      // VFXCollider must be assigned before Init runs.
      this.SetVFXColliderEnabled(false);

      this.mechCustomization = this.GetComponentInChildren<MechCustomization>(true);
    }

    /// <summary>
    /// Picks heraldry and, for local player units, a paint pattern, then applies both through the
    /// MechCustomization found in Init. When heraldryDef is null, an error is logged and a fallback
    /// is loaded: the player heraldry when teamGUID equals the fixed GUID below, otherwise the
    /// enemy heraldry. Units not on the local player's team always pass a null paint id.
    /// </summary>
    public void InitPaintScheme(HeraldryDef heraldryDef, string teamGUID) {

      if (paintSchemeInitialized ) {
        return;
      }
      paintSchemeInitialized = true;

      if (this.mechCustomization == null) {
        this.LogPaintSchemeError("mechCustomization is null");
        return;
      }

      if (heraldryDef == null) {
        this.LogPaintSchemeError("HeraldryDef is null");

        if (teamGUID == "bf40fd39-ccf9-47c4-94a6-061809681140") {
          heraldryDef = this.parentCombatant.Combat.DataManager.Heraldries.Get("heraldrydef_player");
          heraldryDef.Refresh();
        }
        else {
          heraldryDef = this.parentCombatant.Combat.DataManager.Heraldries.Get("heraldrydef_enemy");
          heraldryDef.Refresh();
        }

      }

      // A local player unit with no saved paint id gets a pattern drawn at random from those not
      // in its discard pile. The pile is keyed by the actor def's description id, and the drawn id
      // is written back into the def, so later calls reuse it.
      string paintTextureId = null;
      if ( this.parentActor.team.IsLocalPlayer ) {
        paintTextureId = this.parentActor.PilotableActorDef.PaintTextureID;

        SimGameState simGame = UnityGameInstance.BattleTechGame.Simulation;
        if (string.IsNullOrEmpty(paintTextureId) && simGame != null) {

          if (!simGame.pilotableActorPaintDiscardPile.ContainsKey(this.parentActor.PilotableActorDef.Description.Id)) {
            simGame.pilotableActorPaintDiscardPile.Add(this.parentActor.PilotableActorDef.Description.Id, new List<string>());
          }

          List<string> paintDiscardPile = simGame.pilotableActorPaintDiscardPile[this.parentActor.PilotableActorDef.Description.Id];
          List<string> paintAvailable = new List<string>();
          foreach (Texture2D tex in mechCustomization.paintPatterns) {
            if (!paintDiscardPile.Contains(tex.name)) {
              paintAvailable.Add(tex.name);
            }
          }

          //Reshuffling if pool is exausted
          if (paintDiscardPile.Count >= paintAvailable.Count) {
            // The test compares against the list built before clearing, and the draw still uses
            // that list. Example: 6 patterns with 3 discarded leave 3 available; 3 >= 3 clears the
            // pile, one of the 3 is drawn and becomes the pile's only entry. With all 6 discarded,
            // nothing is available: the pile empties and no pattern is chosen on this call.
            paintDiscardPile.Clear();
          }

          if (paintAvailable.Count > 0) {
            // Random.Range with int arguments excludes the upper bound, so the index stays inside
            // the list.
            paintTextureId = paintAvailable[UnityEngine.Random.Range(0, paintAvailable.Count)];
            this.parentActor.PilotableActorDef.UpdatePaintTextureId(paintTextureId);
            paintDiscardPile.Add(paintTextureId);
          }
        }
      }

      // paintTextureId can still be null or empty here, for units not on the local player's team
      // or when no pattern was drawn.
      mechCustomization.ApplyHeraldry(heraldryDef, paintTextureId);
    }

    protected void LogPaintSchemeError(string error) {
      Debug.LogError(string.Format("PaintScheme can't initialize on [{0}] - {1}", this.name, error));
    }

    protected override void Update() {
      #region Shitty fix of pink materials
      // Per frame the order is: the optional material pass, the base update, blip movement and
      // fading, then state floaties. If the material pass throws, the DebugBridge flag is switched
      // off so the pass stops running, and the exception is logged.
      if (DebugBridge.UseExperimentalPinkMechFix) {
        try {
          this.ReconnectMissingMaterial();
        } catch (Exception ex) {
          DebugBridge.UseExperimentalPinkMechFix = false;
          GameRepresentation.initLogger.LogException(ex);
        }
      }
      #endregion
      base.Update();
      this.updateBlips();

      this.UpdateStateInfo();
    }

    #region Shitty fix of pink materials
    private string prefabId = string.Empty;
    private PilotableActorRepresentation pooledPrefab = null;
    private Mech mech;
    private Vehicle vehicle;
    private Turret turret;
    private GameObject testGO;
    /// <summary>
    /// Takes the prefab id from the chassis of whichever of Mech, Vehicle or Turret the combatant
    /// is. It then fetches that pooled prefab from the data manager and caches the prefab's
    /// representation for later reads.
    /// </summary>
    private PilotableActorRepresentation PooledPrefab {
      get {
        if (this.pooledPrefab == null) {
          this.mech = this.parentCombatant as Mech;
          this.vehicle = this.parentCombatant as Vehicle;
          this.turret = this.parentCombatant as Turret;
          if (this.mech != null)
            this.prefabId = this.mech.MechDef.Chassis.PrefabIdentifier;
          else if (this.vehicle != null)
            this.prefabId = this.vehicle.VehicleDef.Chassis.PrefabIdentifier;
          else if (this.turret != null)
            this.prefabId = this.turret.TurretDef.Chassis.PrefabIdentifier;
          this.testGO = this.parentCombatant.Combat.DataManager.GetPooledPrefab(this.prefabId) as GameObject;
          this.pooledPrefab = this.testGO.GetComponent<PilotableActorRepresentation>();
        }
        return this.pooledPrefab;
      }
    }

    private List<Renderer> rendererList = null;
    /// <summary>
    /// Built once from skinned and plain mesh renderers under the "mesh" and "j_Root" children,
    /// inactive ones included. AddRenderersToCachedList skips a child that is not found.
    /// </summary>
    private List<Renderer> RendererList {
      get {
        if (this.rendererList == null) {
          this.rendererList = new List<Renderer>();
          Transform t = base.transform.Find("mesh");
          this.AddRenderersToCachedList(t);
          t = base.transform.Find("j_Root");
          this.AddRenderersToCachedList(t);
        }
        return this.rendererList;
      }
    }

    private void AddRenderersToCachedList(Transform childTransform) {
      if (childTransform == null) {
        return;
      }
      foreach (Renderer renderer in childTransform.GetComponentsInChildren<SkinnedMeshRenderer>(true)) {
        this.rendererList.Add(renderer);
      }
      foreach (Renderer renderer in childTransform.GetComponentsInChildren<MeshRenderer>(true)) {
        this.rendererList.Add(renderer);
      }
    }

    private Renderer localRenderer = null;
    /// <summary>
    /// Linear scan by GameObject name; if names repeat, the first renderer in list order wins.
    /// ReconnectMissingMaterial calls this on the pooled prefab to find the counterpart of one of
    /// this unit's renderers.
    /// </summary>
    private Renderer GetRenderer(string name) {
      for (int i = 0; i < this.RendererList.Count; i++) {
        this.localRenderer = this.RendererList[i];
        if (this.localRenderer.name == name) {
          return this.localRenderer;
        }
      }
      return null;
    }

    private Renderer pooledPrefabRenderer = null;
    private Material[] sharedMaterialsSource = null;
    private Material[] sharedMaterialsCopy = null;
    private Material defaultMaterial = null;
    /// <summary>
    /// Returns the first non-null shared material across the renderers, in list order, and caches
    /// it. When none is found it returns null and searches again on the next call.
    /// </summary>
    private Material GetDefaultMaterial() {
      if (this.defaultMaterial == null) {
        for (int x = 0; x < this.RendererList.Count; x++) {
          this.localRenderer = this.RendererList[x];
          this.sharedMaterialsSource = this.localRenderer.sharedMaterials;
          if (this.sharedMaterialsSource != null) {
            for (int y = 0; y < this.sharedMaterialsSource.Length; y++) {
              this.defaultMaterial = this.sharedMaterialsSource[y];
              if (this.defaultMaterial != null) {
                return this.defaultMaterial;
              }
            }
          }
        }
      }
      return this.defaultMaterial;
    }

    /// <summary>
    /// ReconnectMissingMaterial skips 60 calls and runs on the 61st: the counter climbs from 0 to
    /// 60 on skipped calls, then resets to 0 when the pass runs.
    /// </summary>
    private int framesToSkip = 60;
    private int framesCounted = 0;

    /// <summary>
    /// Each empty material slot on this unit's renderers gets a new copy of the material in the
    /// same slot of the same-named renderer on the pooled prefab. If that material does not exist,
    /// a copy of the prefab's first material is used instead. If no fallback exists either, the
    /// slot stays empty until a later pass.
    /// </summary>
    private void ReconnectMissingMaterial() {
      if (this.framesCounted < this.framesToSkip) {
        this.framesCounted++;
        return;
      }
      this.framesCounted = 0;
      if (this.PooledPrefab == null) {
        return;
      }
      if (this.defaultMaterial == null) {
        // The fallback comes from the pooled prefab's renderers, not this unit's. It is kept in
        // this instance's field once found.
        this.defaultMaterial = this.PooledPrefab.GetDefaultMaterial();
      }
      for (int x = 0; x < this.RendererList.Count; x++) {
        this.localRenderer = this.RendererList[x];
        this.sharedMaterialsSource = this.localRenderer.sharedMaterials;
        for (int y = 0; y < this.sharedMaterialsSource.Length; y++) {
          if (this.sharedMaterialsSource[y] == null) {
            this.pooledPrefabRenderer = this.PooledPrefab.GetRenderer(this.localRenderer.name);
            if (this.pooledPrefabRenderer == null || this.pooledPrefabRenderer.sharedMaterials == null || 
              y >= this.pooledPrefabRenderer.sharedMaterials.Length || 
              this.pooledPrefabRenderer.sharedMaterials[y] == null) {
              if (this.defaultMaterial != null) {
                // sharedMaterials returns a copy of the array, so the slot is changed on that copy
                // and the whole array is assigned back for the change to take effect. Instantiate
                // creates a new material for every slot filled.
                this.sharedMaterialsCopy = this.localRenderer.sharedMaterials;
                this.sharedMaterialsCopy[y] = Instantiate<Material>(this.defaultMaterial);
                this.localRenderer.sharedMaterials = this.sharedMaterialsCopy;
              }
            }
            else {
              this.sharedMaterialsCopy = this.localRenderer.sharedMaterials;
              this.sharedMaterialsCopy[y] = Instantiate<Material>(this.pooledPrefabRenderer.sharedMaterials[y]);
              this.localRenderer.sharedMaterials = this.sharedMaterialsCopy;
            }
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Values of each tracked state as last seen. A floatie is published only when a state differs
    /// from its stored value, so each change shows once.
    /// </summary>
    bool wasEvasiveLastFrame = false;
    bool guardedLastFrame = false;
    bool coverLastFrame = false;
    bool wasUnsteadyLastFrame = false;
    bool wasEntrenchedLastFrame = false;

    protected void UpdateStateInfo() {
      // Nothing runs while the actor is missing or dead, or before the game has begun, and the
      // stored values are not updated then. So on the first frame after the game begins, states
      // such as evasive or cover that are already true publish their gain floatie.
      if (this.parentActor == null || this.parentActor.IsDead || !this.parentActor.Combat.TurnDirector.GameHasBegun) { return; }

      bool isUnsteady = this.parentActor.IsUnsteady;
      if (isUnsteady != this.wasUnsteadyLastFrame) {
        Mech mech = this.parentActor as Mech;
        // The UNSTEADY debuff shows only for a mech that is not prone or about to fall. Every
        // other change goes to the removal branch, which shows only when showStateRemovals is set.
        if (isUnsteady && mech != null && !mech.IsOrWillBeProne) {
          this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "UNSTEADY", FloatieMessage.MessageNature.Debuff));
        } else if (this.parentActor.Combat.Constants.CombatUIConstants.showStateRemovals) {
          this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "UNSTEADY", FloatieMessage.MessageNature.Removal));
        }
      }
      this.wasUnsteadyLastFrame = isUnsteady;

      bool isEvasive = this.parentActor.IsEvasive;
      if (isEvasive != this.wasEvasiveLastFrame) {
        if (isEvasive) {
          this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "EVASIVE", FloatieMessage.MessageNature.Buff));
        } else if (this.parentActor.Combat.Constants.CombatUIConstants.showStateRemovals || this.parentActor.EvasiveWasBroken || this.parentActor.EvasiveWasSuppressed) {
          if (this.parentActor.EvasiveWasSuppressed) {
            this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "EVASIVE", FloatieMessage.MessageNature.Suppression));
          } else {
            this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "EVASIVE", FloatieMessage.MessageNature.Removal));
          }
        }
      }
      this.wasEvasiveLastFrame = isEvasive;

      bool hasCover = this.parentActor.HasCover;
      if (hasCover != this.coverLastFrame) {
        if (hasCover) {
          // The BULWARK label needs both the ability and a guard that was not broken; the same
          // test labels both cover and guarded.
          if (this.parentActor.HasBulwarkAbility && !this.parentActor.GuardedWasBroken) {
            this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "COVER (BULWARK)", FloatieMessage.MessageNature.Buff));
          } else {
            this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "COVER", FloatieMessage.MessageNature.Buff));
          }
        } else if (this.parentActor.Combat.Constants.CombatUIConstants.showStateRemovals) {
          this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, Localize.Strings.T("COVER"), FloatieMessage.MessageNature.Removal));
        }
      }
      this.coverLastFrame = hasCover;

      bool bracedLastRound = this.parentActor.BracedLastRound;
      // Guarded follows BracedLastRound and only announces the gain; losing it publishes nothing.
      if (bracedLastRound != this.guardedLastFrame) {
        if (bracedLastRound) {
          if (this.parentActor.HasBulwarkAbility && !this.parentActor.GuardedWasBroken) {
            this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "GUARDED (BULWARK)", FloatieMessage.MessageNature.Buff));
          } else {
            this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "GUARDED", FloatieMessage.MessageNature.Buff));
          }
        }
      }
      this.guardedLastFrame = bracedLastRound;

      bool isEntrenched = this.parentActor.IsEntrenched ;
      if(isEntrenched != wasEntrenchedLastFrame) {
        if(isEntrenched) {
          this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "ENTRENCHED", FloatieMessage.MessageNature.Buff));
        } else if (this.parentActor.Combat.Constants.CombatUIConstants.showStateRemovals) {
          this.parentActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.parentActor.GUID, this.parentActor.GUID, "ENTRENCHED", FloatieMessage.MessageNature.Removal));
        }
      }
      wasEntrenchedLastFrame = isEntrenched;
    }

    protected override void LateUpdate() {
      base.LateUpdate();
    }


    public override void SetVFXColliderEnabled(bool isEnabled) {
      base.SetVFXColliderEnabled(isEnabled);
      // Besides the base behaviour, the collider's whole GameObject is activated or deactivated.
      this.VFXCollider.gameObject.SetActive(isEnabled);
    }

    #region Visibility UI 
    /// <summary>
    /// Holds a value only while a level is forced. OnPlayerVisibilityChanged then uses it in place
    /// of the level it is given.
    /// </summary>
    public VisibilityLevel? forcedPlayerVisibilityLevel;
    /// <summary>
    /// Stores the override, publishes the change and applies it right away. IsForcedVisible is
    /// written only when showUI is true, and is then true only for LOSFull. With showUI false, any
    /// earlier value is left as it was.
    /// </summary>
    public void SetForcedPlayerVisibilityLevel(VisibilityLevel newVisibility, bool showUI = false) {
      this.forcedPlayerVisibilityLevel = newVisibility;

      if (showUI) {
        this.parentActor.IsForcedVisible = newVisibility == VisibilityLevel.LOSFull;
      }

      this.parentActor.Combat.MessageCenter.PublishMessage(new PlayerVisibilityChangedMessage(this.parentActor.GUID));
      this.OnPlayerVisibilityChanged(newVisibility);
    }

    public void ClearForcedPlayerVisibilityLevel(List<ICombatant> allCombatants) {
      // The override is cleared first so that OnPlayerVisibilityChanged below does not replace the
      // recomputed level with the old one. Units friendly to the local player count as fully
      // visible; others use the local team's visibility to this actor.
      this.forcedPlayerVisibilityLevel = null;

      VisibilityLevel newVisibility;
      if (this.parentActor.Combat.HostilityMatrix.IsLocalPlayerFriendly(this.parentActor.TeamId)) {
        newVisibility = VisibilityLevel.LOSFull;
      } else {
        newVisibility = this.parentActor.Combat.LocalPlayerTeam.VisibilityToTarget(this.parentActor);
      }

      this.parentActor.IsForcedVisible = false;
      this.parentActor.Combat.MessageCenter.PublishMessage(new PlayerVisibilityChangedMessage(this.parentActor.GUID));
      this.OnPlayerVisibilityChanged(newVisibility);
    }

    #region Actor Visibility (Blips etc)

    /// <summary>
    /// Three bands by level. LOSFull or BlipGhost shows the model. Any other level above None shows
    /// a blip. None hides everything and disables the main collider. The middle test relies on None
    /// ordering below every blip level in the enum.
    /// </summary>
    public override void OnPlayerVisibilityChanged(VisibilityLevel newLevel) {
      if (this.forcedPlayerVisibilityLevel.HasValue) {
        newLevel = this.forcedPlayerVisibilityLevel.Value;
      }

      if (newLevel == VisibilityLevel.LOSFull || newLevel == VisibilityLevel.BlipGhost) {

        this.VisibleObject.SetActive(true);

        this.BlipObjectUnknown.SetActive(false);
        this.BlipObjectIdentified.SetActive(false);
        this.mainCollider.enabled = true;

        // In full view, the strong ghost object marks a ghosted unit. The weak ghost object is
        // only ever turned off in this method.
        if (this.parentActor.IsGhosted) {
          this.BlipObjectGhostWeak.SetActive(false);
          this.BlipObjectGhostStrong.SetActive(true);
        } else {
          this.BlipObjectGhostWeak.SetActive(false);
          this.BlipObjectGhostStrong.SetActive(false);
        }

        // Audio and lights are restarted only for a living unit; persistent VFX resume either way.
        if (!this.IsDead) {
          this.StartPersistentAudio();

          if (this.VisibleLights != null) {
            foreach (BTLight pl in this.VisibleLights) {
              pl.enabled = true;
            }
          }
        }
        this.ResumeAllPersistentVFX();

      } else if (newLevel > VisibilityLevel.None) {

        // A dead unit keeps its model, effects and audio as they are when dropping to blip level;
        // only its lights are turned off.
        if (!this.IsDead) {
          this.VisibleObject.SetActive(false);
          this.PauseAllPersistentVFX();

          this.StopPersistentAudio();
          this.mainCollider.enabled = true;
        }
        if (this.VisibleLights != null) {
          foreach (BTLight pl in this.VisibleLights) {
            pl.enabled = false;
          }
        }

        // The blip target becomes the unit's current transform. updateBlips applies it once its
        // interval has passed, not immediately.
        this.SetBlipPositionRotation(this.transform.position, this.transform.rotation);

        // When the visibility constants say ghosting hides blips, a ghosted unit at blip level
        // shows nothing and its main collider is disabled.
        if(parentActor.Combat.Constants.Visibility.GhostStateHidesBlips && parentActor.IsGhosted) {
          this.BlipObjectGhostWeak.SetActive(false);
          this.BlipObjectUnknown.SetActive(false);
          this.BlipObjectIdentified.SetActive(false);

          this.BlipObjectGhostWeak.SetActive(false);
          this.BlipObjectGhostStrong.SetActive(false);

          this.mainCollider.enabled = false;
        } else {

          bool showAsNew = false;
          // Blip1Type and Blip4Maximum show the identified marker, and Blip0Minimum shows the
          // unknown one. Any other level in this band is logged as invalid and leaves the blips as
          // they were.
          switch (newLevel) {
            case VisibilityLevel.Blip1Type:
            case VisibilityLevel.Blip4Maximum: {
                this.BlipObjectUnknown.SetActive(false);
                this.BlipObjectIdentified.SetActive(true);

                this.BlipObjectGhostWeak.SetActive(false);
                this.BlipObjectGhostStrong.SetActive(false);

                showAsNew = BlipObjectIdentified.activeSelf;
                break;
              }
            case VisibilityLevel.Blip0Minimum: {
                this.BlipObjectUnknown.SetActive(true);
                this.BlipObjectIdentified.SetActive(false);

                this.BlipObjectGhostWeak.SetActive(false);
                this.BlipObjectGhostStrong.SetActive(false);

                showAsNew = BlipObjectUnknown.activeSelf;
                break;
              }
            default: {
                initLogger.LogError(parentActor.DisplayName + " OnPlayerVisibilityChanged got an invalid visLevel: " + newLevel);
                break;
              }
          }

          if (!showAsNew) {
            WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_radar_blip_detected, WwiseManager.GlobalAudioObject);
          }

        }
      } else {

        if (!this.IsDead) {
          this.VisibleObject.SetActive(false);
          this.PauseAllPersistentVFX();

          this.StopPersistentAudio();
        }

        if (this.VisibleLights != null) {
          foreach (BTLight pl in this.VisibleLights) {
            pl.enabled = false;
          }
        }

        this.SetBlipPositionRotation(this.transform.position, this.transform.rotation);

        this.BlipObjectGhostWeak.SetActive(false);
        this.BlipObjectUnknown.SetActive(false);
        this.BlipObjectIdentified.SetActive(false);

        this.BlipObjectGhostWeak.SetActive(false);
        this.BlipObjectGhostStrong.SetActive(false);

        this.mainCollider.enabled = false;
      }

      if (IsDead) {
        // Whatever band was taken, a dead unit ends with every blip object hidden.
        this.BlipObjectGhostWeak.SetActive(false);
        this.BlipObjectUnknown.SetActive(false);
        this.BlipObjectIdentified.SetActive(false);

        this.BlipObjectGhostWeak.SetActive(false);
        this.BlipObjectGhostStrong.SetActive(false);
      }

      //	also apply this rule to all of your child representations
      if (!IsDead) {
        if (this.weaponReps != null) {
          for (var i = 0; i < weaponReps.Count; i++) {
            if (weaponReps[i] != null) {
              // A weapon in either arm follows that arm's structure: with none left it gets None
              // and stays hidden. A weapon in any other location always gets the new level.
              // Example: right arm structure 0 gives None even at LOSFull.
              int location = this.weaponReps[i].mountedLocation;
              ChassisLocations loc = (ChassisLocations) location;
              bool doesHaveStructure = (this.parentActor.StructureForLocation(location) > 0.0f);
              switch(loc) {
                case ChassisLocations.LeftArm:
                case ChassisLocations.RightArm:
                  break;
                default:
                  doesHaveStructure = true;
                  break;
              }

              if (doesHaveStructure) {
                this.weaponReps[i].OnPlayerVisibilityChanged(newLevel);
              } else {
                this.weaponReps[i].OnPlayerVisibilityChanged(VisibilityLevel.None);
              }
            }
          }
        }

        if (this.miscComponentReps != null) {
          for (var i = 0; i < miscComponentReps.Count; i++) {
            if (miscComponentReps[i] != null) {
              this.miscComponentReps[i].OnPlayerVisibilityChanged(newLevel);
            }
          }
        }
      }
    }


    public void PlayEjectFX() {
      // Eject effects and sounds play only when no blip marker is shown.
      if (!this.BlipDisplayed) {
        this.PlayVFX(1, this.parentActor.Combat.Constants.VFXNames.pilotEject, false, Vector3.zero, true, -1f);
        AudioEventManager.PlayPilotVO(VOEvents.Pilot_Ejecting, this.parentActor);
        WwiseManager.PostEvent<AudioEventList_eject>(AudioEventList_eject.eject_launch, this.audioObject);
        WwiseManager.PostEvent<AudioEventList_eject>(AudioEventList_eject.eject_projectile, this.audioObject);
      }
    }
    #endregion
    #endregion
    #region Radar Blips


    #endregion

    #region Surface Types

    /// <summary>
    /// Updates the surface type being passed to the audio switch. This occurs upon initilization, as well as when mechs move around on
    /// the battle field and change surface types.
    /// </summary>
    public virtual bool RefreshSurfaceType(bool forceUpdate = false) {
      // Reads the terrain of the first occupied encounter cell. Returns false only when the
      // surface is unchanged and forceUpdate is false. It also returns true when the combatant is
      // not an AbstractActor or occupies no cells, though nothing is updated in that case.
      if (this.parentCombatant is AbstractActor) {
        List<MapEncounterLayerDataCell> layerCells = (this.parentCombatant as AbstractActor).occupiedEncounterLayerCells;
        if (layerCells != null && layerCells.Count > 0) {
          MapTerrainDataCell mapTerrainDataCell = layerCells[0].relatedTerrainCell;

          AudioSwitch_surface_type newSurfaceType = mapTerrainDataCell.GetAudioSurfaceType();

          //Looks like VFXModifier is calculated along with the AudioSwitch...
          this.vfxNameModifier = mapTerrainDataCell.GetVFXNameModifier();

          // Return if it's the same as the current surface type and no forced update
          if (!forceUpdate && this.currentSurfaceType == newSurfaceType) {
            return false;
          }
          // Underwater is set to no first, and only deep water switches it back to yes. Shallow
          // water still counts as underwater for the enter and exit effects below.
          WwiseManager.SetSwitch(newSurfaceType, audioObject);
          WwiseManager.SetSwitch(AudioSwitch_under_water.underwater_no, audioObject);

          bool shouldBeUnderwater = false;
          switch (newSurfaceType) {
            case AudioSwitch_surface_type.brush:
              this.terrainImpactParticleName = "brush";
              break;
            case AudioSwitch_surface_type.concrete:
              this.terrainImpactParticleName = "concrete";
              break;
            case AudioSwitch_surface_type.debris_glass:
              this.terrainImpactParticleName = "debris_glass";
              break;
            case AudioSwitch_surface_type.dirt:
              this.terrainImpactParticleName = "dirt";
              break;
            case AudioSwitch_surface_type.gravel:
              this.terrainImpactParticleName = "gravel";
              break;
            case AudioSwitch_surface_type.ice:
              this.terrainImpactParticleName = "ice";
              break;
            case AudioSwitch_surface_type.lava:
              this.terrainImpactParticleName = "lava";
              break;
            case AudioSwitch_surface_type.metal:
              this.terrainImpactParticleName = "metal";
              break;
            case AudioSwitch_surface_type.mud:
              this.terrainImpactParticleName = "mud";
              break;
            case AudioSwitch_surface_type.sand:
              this.terrainImpactParticleName = "sand";
              break;
            case AudioSwitch_surface_type.snow:
              this.terrainImpactParticleName = "snow";
              break;

            case AudioSwitch_surface_type.water_deep:
              this.terrainImpactParticleName = "water";
              shouldBeUnderwater = true;
              WwiseManager.SetSwitch(AudioSwitch_under_water.underwater_yes, audioObject);
              break;
            case AudioSwitch_surface_type.water_shallow:
              this.terrainImpactParticleName = "water";
              shouldBeUnderwater = true;
              break;

            case AudioSwitch_surface_type.wood:
              this.terrainImpactParticleName = "wood";
              break;
            default:
              this.terrainImpactParticleName = "dirt";
              break;
          }

          // Play Enter/Exit water VFX
          if (this.VisibleObject.activeSelf) {
            // currentSurfaceType still holds the previous surface here, because it is overwritten
            // only at the end of the method. Assigning it earlier would stop entering and leaving
            // water from ever being detected.
            bool wasUnderwater = currentSurfaceType == AudioSwitch_surface_type.water_deep || currentSurfaceType == AudioSwitch_surface_type.water_shallow;
            if (shouldBeUnderwater && !wasUnderwater) {
              // Mechs get the large splash plus a persistent ripple, which the exit branch stops
              // by the same name. Other units get only the small splash.
              string waterPrefabName = "vfxPrfPrtl_mechFall_water_sm";
              if (this.parentActor is Mech) {
                waterPrefabName = "vfxPrfPrtl_mechFall_water_lrg";

                // Play ripple
                string waterRipplePrefabName = "vfxPrfSys_mechWaterRipple";
                PlayVFX(8, waterRipplePrefabName, true, Vector3.zero, false, -1f);
              }
              PlayVFXAt(null, thisTransform.position, waterPrefabName, false, Vector3.zero, true, -1.0f);
              WwiseManager.PostEvent<AudioEventList_mech>(AudioEventList_mech.mech_water_enter, audioObject);

            } else if (!shouldBeUnderwater && wasUnderwater) {
              string waterPrefabName = "vfxPrfPrtl_mechFall_water_sm";
              if (this.parentActor is Mech) {
                waterPrefabName = "vfxPrfPrtl_mechFall_water_lrg";

                // Stop ripple
                string waterRipplePrefabName = "vfxPrfSys_mechWaterRipple";
                StopManualPersistentVFX(waterRipplePrefabName);
              }
              PlayVFXAt(null, thisTransform.position, waterPrefabName, false, Vector3.zero, true, -1.0f);

              WwiseManager.PostEvent<AudioEventList_mech>(AudioEventList_mech.mech_water_exit, audioObject);
            }
          }

          // Stored even when the model is hidden, so water entered out of sight plays no effect
          // later.
          this.currentSurfaceType = newSurfaceType;
        }
      }
      return true;
    }

    #endregion

    #region Death
    public override void HandleDeath(DeathMethod deathMethod, int location) {
      base.HandleDeath(deathMethod, location);
      // Every blip object is hidden once the base death handling has run. Flimsy objects are
      // knocked down here only for units that are not mechs; mechs do it in OnDeath.
      this.BlipObjectUnknown.SetActive(false);
      this.BlipObjectIdentified.SetActive(false);
      this.BlipObjectGhostWeak.SetActive(false);
      this.BlipObjectGhostStrong.SetActive(false);

      //Calling this during base.HandleDeath causes deactivated flimsy buildings in 
      //nearby to never come back online after the encounter was finished.
      if (parentActor.UnitType != UnitType.Mech) {
        DestroyNearbyFlimsiesOnDeath();
      }

      // Music trigger from the team's living count. Zero living on a team hostile to the local
      // player gives final_blow. Exactly one gives last_friendly_standing for the local player's
      // team, or last_enemy_standing for a hostile one. Two or more trigger nothing.
      int aliveUnits = parentActor.team.NumLivingUnits;
      if (aliveUnits < 1) {
        if (parentActor.team.IsEnemy(parentActor.Combat.LocalPlayerTeam)) {
          AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "final_blow");
        }
      } else if (aliveUnits == 1) {
        if (parentActor.team.LocalPlayerControlsTeam) {
          AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "last_friendly_standing");
        } else if (parentActor.team.IsEnemy(parentActor.Combat.LocalPlayerTeam)) {
          AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "last_enemy_standing");
        }
      }
    }

    public override void OnDeath() {
      base.OnDeath();
      if (this.parentActor.UnitType == UnitType.Mech) {
        DestroyNearbyFlimsiesOnDeath();
      }
    }

    protected void DestroyNearbyFlimsiesOnDeath() {
      // The search radius is four times the VFX collider radius; for example, radius 2 gives an 8
      // unit sphere around the unit's position.
      Collider[] hitColliders = Physics.OverlapSphere(this.thisTransform.position, this.VFXCollider.radius * 4f);

      foreach (Collider overlap in hitColliders) {
        // The push points from the unit's position toward each object. Its strength is 100 plus
        // the configured multiplier, the same for every object.
        Vector3 direction = (overlap.transform.position - this.thisTransform.position).normalized;
        float force = (100f) + this.parentActor.Combat.Constants.ResolutionConstants.FlimsyDestructionForceMultiplier;

        DestructibleObject ds = overlap.gameObject.GetComponent<DestructibleObject>();
        DestructibleUrbanFlimsy urbanFlimsy = overlap.gameObject.GetComponent<DestructibleUrbanFlimsy>();

        // Generic destructibles react only when flagged flimsy, first taking damage and then
        // collapsing. Urban flimsies play their own destruction. An object carrying both
        // components gets both.
        if (ds != null && ds.isFlimsy) {
          ds.TakeDamage(overlap.transform.position, direction, force);
          ds.Collapse(direction, force);
        }

        if (urbanFlimsy != null) {
          urbanFlimsy.PlayDestruction(direction, force);
        }
      }
    }
    #endregion

    #region Combat
    public override void OnCombatGameDestroyed() {
      // At teardown, drops the child representation lists, the customization, and the cached
      // renderer list and material arrays.
      base.OnCombatGameDestroyed();

      if (this.miscComponentReps != null) {
        this.miscComponentReps.Clear();
      }

      if (this.weaponReps != null) {
        this.weaponReps.Clear();
      }

      this.mechCustomization = null;

      if (this.rendererList != null) {
        this.rendererList.Clear();
      }

      this.sharedMaterialsSource = null;
      this.sharedMaterialsCopy = null;
    }
    #endregion


    public override ParticleSystem PlayVFXAt(Transform parentTransform, Vector3 offset, string vfxName, bool attached, Vector3 lookAtPos, bool oneShot, float duration) {

      return base.PlayVFXAt(parentTransform, offset, vfxName, attached, lookAtPos, oneShot, duration);
    }

    #region Audio!
    public virtual void FadeThrottleAudio(float startValue, float endValue, float duration) {
      StopCoroutine("FadeThrottleCoroutine");
      StartCoroutine(FadeThrottleCoroutine(startValue, endValue, duration));
    }

    protected virtual IEnumerator FadeThrottleCoroutine(float startValue, float endValue, float duration) {
      // With a positive duration, the vehicle-speed RTPC moves from start toward end over that
      // many seconds, one value per frame. t grows by deltaTime divided by duration, so a 2 second
      // fade at 60 fps adds about 0.0083 per frame and takes about 120 frames. A zero or negative
      // duration sets the end value at once, which also avoids dividing by zero.
      if (duration <= 0f) {
        WwiseManager.SetRTPC(AudioRTPCList.bt_vehicle_speed, endValue, audioObject);
        yield break;
      }

      float t = 0.0f;
      float fadeRate = 1f / duration;
      while (t < 1f) {
        float rtpcValue = Mathf.Lerp(startValue, endValue, t);
        WwiseManager.SetRTPC(AudioRTPCList.bt_vehicle_speed, rtpcValue, audioObject);
        t += fadeRate * Time.deltaTime;
        yield return null;
      }
    }
    #endregion

    #region Rotations
    public override void FaceTarget(bool isParellelSequence, ICombatant target, float twistTime, int stackItemUID, int sequenceId, bool isMelee, GameRepresentation.RotationCompleteDelegate completeDelegate) {
      base.FaceTarget(isParellelSequence, target, twistTime, stackItemUID, sequenceId, isMelee, completeDelegate);
      // The target's current position is passed as a point to face (isLookVector false), so
      // FacePoint builds and queues the twist.
      this.FacePoint(isParellelSequence, target.CurrentPosition, false, twistTime, stackItemUID, sequenceId, isMelee, completeDelegate);
    }

    public override void FacePoint(bool isParellelSequence, Vector3 lookAt, bool isLookVector, float twistTime, int stackItemUID, int sequenceId, bool isMelee, GameRepresentation.RotationCompleteDelegate completeDelegate) {
      base.FacePoint(isParellelSequence, lookAt, isLookVector, twistTime, stackItemUID, sequenceId, isMelee, completeDelegate);
      // The twist does not run here. It is wrapped in an ActorTwistSequence and sent through the
      // message center, as a parallel sequence or onto the regular stack, and completeDelegate
      // travels with it.
      ActorTwistSequence actorTwistSequence = new ActorTwistSequence(parentActor, lookAt, isLookVector, isMelee, twistTime, stackItemUID, sequenceId, completeDelegate);
      if (isParellelSequence) {
        this.parentCombatant.Combat.MessageCenter.PublishMessage(new AddParallelSequenceToStackMessage(actorTwistSequence));
      } else {
        this.parentCombatant.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(actorTwistSequence));
      }
    }

    public override void ReturnToNeutralFacing(bool isParellelSequence, float twistTime, int stackItemUID, int sequenceId, GameRepresentation.RotationCompleteDelegate completeDelegate = null) {
      base.ReturnToNeutralFacing(isParellelSequence, twistTime, stackItemUID, sequenceId, completeDelegate);
      // Passes the current forward vector as a direction (isLookVector true) and never as melee,
      // turning the twist back to the body's facing.
      this.FacePoint(isParellelSequence, this.thisTransform.forward, true, twistTime, stackItemUID, sequenceId, false, completeDelegate);
    }
    #endregion

    #region Radar Blips
    public void SetBlipPositionRotation(Vector3 position, Quaternion rotation) {
      // Only stores the target; the blip transforms move in updateBlips, which applies it once the
      // update interval has passed.
      this.blipPendingPosition = position;
      this.blipPendingRotation = rotation;
      this.blipHasPendingPositionRotation = true;
    }

    public void SetBlipAlpha(float alpha) {
      SetHighlightAlpha(alpha);
    }

    public bool BlipDisplayed {
      // True when either the unknown or the identified marker is active; the ghost objects do not
      // count.
      get { return this.BlipObjectUnknown.activeSelf || this.BlipObjectIdentified.activeSelf; }
    }

    public bool BlipMoving { get; set; }

    private void updateBlips() {
      //  update position/rotation
      this.timeNow = Time.time;

      // A pending position is applied only after more than one second since the last one was
      // applied. The blip is marked moving when it shifted more than 0.1 units. A full second with
      // no new position clears BlipMoving, so the blip goes back to static full alpha.
      if ((this.timeNow - blipLastUpdateTime) > PilotableActorRepresentation.BLIP_UPDATE_SECONDS) {

        //  update the position target if we have -- unfortunately it can come in a different frame than the GetUpdate call
        if (this.blipHasPendingPositionRotation) {

          this.BlipMoving = ((this.BlipObjectUnknown.transform.position - this.blipPendingPosition).magnitude > PilotableActorRepresentation.BLIP_MOVEMENT_THRESHOLD);
          this.BlipObjectUnknown.transform.position = this.blipPendingPosition;
          this.BlipObjectUnknown.transform.rotation = this.blipPendingRotation;
          this.BlipObjectIdentified.transform.position = this.blipPendingPosition;
          this.BlipObjectIdentified.transform.rotation = this.blipPendingRotation;
          this.blipLastUpdateTime = this.timeNow;
          this.blipHasPendingPositionRotation = false;

          if (this.BlipDisplayed && this.BlipMoving) {
            WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_radar_blip_moving, this.audioObject);
          }

        }
        //  if the position argument isn't coming in we want to start fading the blips out if they are moving
        else {
          this.BlipMoving = false;
        }
      }

      // Measured from the last applied position. Both the attack and the decay phase below are
      // timed from it.
      this.elapsedTime = (this.timeNow - this.blipLastUpdateTime);

      //  we want to set it static
      if (!this.BlipMoving) {
        this.SetBlipAlpha(PilotableActorRepresentation.BLIP_STATIC_ALPHA);
      }
      //  we want to display the radar sweep FX
      else {

        //  update the fade if we have one (assume 100% alpha initially)
        this.blipAlpha = PilotableActorRepresentation.BLIP_PEAK_ALPHA;

        //  if we are in attack time, bump up the alpha
        if (this.elapsedTime < PilotableActorRepresentation.BLIP_ATTACK_TIME) {
          // Ramp up over the first 0.1 s; for example, 0.05 s after a move gives alpha 0.5.
          // Between 0.1 s and 0.6 s the alpha holds at full.
          this.blipAlpha = Mathf.Lerp(0.0f, PilotableActorRepresentation.BLIP_PEAK_ALPHA, (this.elapsedTime / PilotableActorRepresentation.BLIP_ATTACK_TIME));
        }

        //  if we are in decay time, drop back down again
        this.timeFromEnd = (PilotableActorRepresentation.BLIP_UPDATE_SECONDS - this.elapsedTime);
        // Fade over the last 0.4 s of the interval. For example, elapsed 0.8 gives timeFromEnd 0.2
        // and alpha 0.5, and alpha reaches 0 at one second, just before the next position can be
        // applied.
        if (this.timeFromEnd < PilotableActorRepresentation.BLIP_DECAY_TIME) {
          this.blipAlpha = Mathf.Lerp(0.0f, PilotableActorRepresentation.BLIP_PEAK_ALPHA, (this.timeFromEnd / PilotableActorRepresentation.BLIP_DECAY_TIME));
        }

        this.SetBlipAlpha(this.blipAlpha);
      }
    }
    #endregion
  }
}
