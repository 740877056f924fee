/*
 * Builds the simulation-game display of a mech from a MechDef. Init parents and resets the root
 * transform, returns previously spawned part visuals to the DataManager pool, then spawns weapon,
 * mounting-point and blank hardpoint prefabs, applies paint and heraldry, and collapses destroyed
 * locations. componentReps is the shared state: LoadWeapons and CreateBlankPrefabs fill it,
 * ClearComponentReps empties it, and CollapseLocation scans it to hide arm parts. Because of that,
 * damage state has to load after the parts are spawned. Paint choice uses a per-mech discard pile
 * kept on the SimGameState, so later spawns tend to get patterns not yet used.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Rendering.MechCustomization;
using BattleTech.UI;
using ZENVORIA;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace BattleTech
{
    public class MechRepresentationSimGame : MonoBehaviour
    {
        /// <summary>
        /// Holds every spawned weapon, mounting point and blank. Each object's name is set to its
        /// prefab name, and ClearComponentReps uses that name as the pool key when it hands the
        /// object back.
        /// </summary>
        public List<ComponentRepresentation> componentReps = new List<ComponentRepresentation>();

        /// <summary>
        /// Assigned only in Init. LoadCustomization reads it and may write a newly chosen paint ID
        /// back into it.
        /// </summary>
        public MechDef mechDef
        {
            get;
            private set;
        }
       
        /// <summary>
        /// Derived in Init. A PrefabBase of "abc" gives "chrPrfComp_abc_simgame", and an override
        /// of "chrPrfMech_abc" gives the same name once its prefix is stripped.
        /// </summary>
        public string prefabName;
        public Transform rootTransform;
        public Animator thisAnimator;
        public MechCustomization mechCustomization;
        
        /// <summary>
        /// GetAttachTransform maps each location to one of these. Head and torso parts all go on
        /// TorsoAttach.
        /// </summary>
        [Header("=== ATTACH POINTS ===")]
        public Transform LeftArmAttach;
        public Transform RightArmAttach;
        public Transform TorsoAttach;
        public Transform LeftLegAttach;
        public Transform RightLegAttach;
        
        [Header("=== VFX ===")]
        public Transform vfxCenterTorsoTransform;
        public Transform vfxLeftTorsoTransform;
        public Transform vfxRightTorsoTransform;
        public Transform vfxHeadTransform;
        public Transform vfxLeftArmTransform;
        public Transform vfxRightArmTransform;
        public Transform vfxLeftLegTransform;
        public Transform vfxRightLegTransform;
        public Transform vfxLeftShoulderTransform;
        public Transform vfxRightShoulderTransform;
        
        [Header("=== Destructible Objects ===")]
        public MechDestructibleObject headDestructible;
        public MechDestructibleObject centerTorsoDestructible;
        public MechDestructibleObject leftTorsoDestructible;
        public MechDestructibleObject rightTorsoDestructible;
        public MechDestructibleObject leftArmDestructible;
        public MechDestructibleObject rightArmDestructible;
        public MechDestructibleObject leftLegDestructible;
        public MechDestructibleObject rightLegDestructible;

        public MouseRotation mouseRotation;

        /// <summary>
        /// Used both to spawn pooled prefabs and to return them. Init assigns it before
        /// ClearComponentReps runs, because that method needs it.
        /// </summary>
        private DataManager dataManager;

        /// <summary>
        /// Can be called again on the same object; the earlier parts are pooled before new ones
        /// spawn. The order of steps matters: the dataManager and mechDef fields first, then the
        /// clear, then the parts, and damage state last.
        /// </summary>
        public void Init(DataManager dataManager, MechDef mechDef, Transform parentTransform, HeraldryDef heraldryDef)
        {
            this.dataManager = dataManager;
            this.mechDef = mechDef;

            // With no override, the chassis PrefabBase names the prefab. Otherwise the override is
            // used without its "chrPrfMech_" prefix.
            if (string.IsNullOrEmpty(mechDef.prefabOverride))
            {
                prefabName = string.Format("chrPrfComp_{0}_simgame",
                    new object[]
                    {
                        mechDef.Chassis.PrefabBase
                    });
            }
            else
            {
                prefabName = string.Format("chrPrfComp_{0}_simgame",
                    new object[]
                    {
                        mechDef.prefabOverride.Replace("chrPrfMech_", "")
                    });
            }

            // Resetting the local transform puts the model at the parent's origin, with unit scale
            // and no rotation, whatever pose it had before.
            rootTransform.parent = parentTransform;
            rootTransform.localPosition = Vector3.zero;
            rootTransform.localScale = Vector3.one;
            rootTransform.localRotation = Quaternion.identity;

            // Without this, a second Init would stack new part visuals on top of the old ones.
            ClearComponentReps();

            // Create all the weapon component refs
            LoadWeapons();

            LoadCustomization(heraldryDef);

            // CollapseLocation hides arm parts by searching componentReps, so LoadWeapons must
            // already have filled it.
            LoadDamageState();

            gameObject.AddComponent<BattleTech.Rendering.ShadowTracker>();

            // Reuses a MouseRotation already on the object, so repeated Init calls do not add one
            // each time.
            mouseRotation = GetComponent<MouseRotation>();
            if (mouseRotation == null)
            {
                mouseRotation = gameObject.AddComponent<MouseRotation>();
            }
        }

        public void Update()
        {
        }

        private void ClearComponentReps()
        {
            // Pops from the front until the list is empty and pools each object under its current
            // name, which was set to its prefab name when it was spawned.
            while (componentReps.Count > 0)
            {
                this.dataManager.PoolGameObject(componentReps[0].gameObject.name,
                    componentReps[0].gameObject);
                    
                componentReps.RemoveAt(0);
            }
            componentReps.Clear();
        }

        /// <summary>
        /// For each inventory item, MechHardpointRules resolves a prefab name from the chassis
        /// hardpoint data and the lowercased location (LeftArm becomes "leftarm"). usedPrefabNames
        /// is passed by ref, so it gathers the names across all items. The resolved name and
        /// hasPrefabName are written back onto the MechComponentRef itself. An item with an empty
        /// name gets no visual.
        /// </summary>
        private void LoadWeapons()
        {
            List<string> usedPrefabNames = new List<string>();
            for (int i = 0; i < this.mechDef.Inventory.Length; i++)
            {
                MechComponentRef mechComponentRef = this.mechDef.Inventory[i];
                mechComponentRef.prefabName = MechHardpointRules.GetComponentPrefabName(this.mechDef.Chassis.HardpointDataDef, mechComponentRef, this.mechDef.Chassis.PrefabBase, mechComponentRef.MountedLocation.ToString().ToLower(), ref usedPrefabNames);
                mechComponentRef.hasPrefabName = true;
                if (!string.IsNullOrEmpty(mechComponentRef.prefabName))
                {
                    Transform attachTransform = GetAttachTransform(mechComponentRef.MountedLocation);

                    ComponentRepresentation componentRepresentation = dataManager
                        .PooledInstantiate(mechComponentRef.prefabName, BattleTechResourceType.Prefab).GetComponent<ComponentRepresentation>();
                    
                    // Each part is parented to its location's attach transform and set to LOSFull,
                    // so it is visible in the sim game. CollapseLocation later finds arm parts by
                    // comparing against that same parent.
                    componentRepresentation.Init(null, attachTransform, true, false, "MechRepSimGame");
                    componentRepresentation.gameObject.SetActive(true);
                    componentRepresentation.OnPlayerVisibilityChanged(VisibilityLevel.LOSFull);
                    // The rename makes the object's name match its pool key for
                    // ClearComponentReps.
                    componentRepresentation.gameObject.name = mechComponentRef.prefabName;

                    this.componentReps.Add(componentRepresentation);

                    // An optional mounting-point model goes on the same attach transform and into
                    // the same list, so it is pooled and hidden along with its weapon.
                    string componentMountingPointPrefabName = MechHardpointRules.GetComponentMountingPointPrefabName(this.mechDef, mechComponentRef);
                    if (!string.IsNullOrEmpty(componentMountingPointPrefabName))
                    {
                        ComponentRepresentation mountingPointRep =
                            dataManager.PooledInstantiate(componentMountingPointPrefabName,
                                BattleTechResourceType.Prefab).GetComponent<ComponentRepresentation>();

                        //Initialize the new component.
                        mountingPointRep.Init(null, attachTransform, true, false, "MechRepSimGame");
                        mountingPointRep.gameObject.SetActive(true);
                        mountingPointRep.OnPlayerVisibilityChanged(VisibilityLevel.LOSFull);
                        mountingPointRep.gameObject.name = componentMountingPointPrefabName;
                        this.componentReps.Add(mountingPointRep);
                    }
                }
            }
            // Fills the hardpoints that no weapon took, using usedPrefabNames. Only these six
            // locations get blanks; the legs get none.
            this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.CenterTorso);
            this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.LeftTorso);
            this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.RightTorso);
            this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.LeftArm);
            this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.RightArm);
            this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.Head);
        }

        /// <summary>
        /// Only arms and legs have their own attach points. Every other location, such as Head or
        /// CenterTorso, falls to TorsoAttach.
        /// </summary>
        private Transform GetAttachTransform(ChassisLocations location)
        {
            Transform result;
            switch (location)
            {
                case ChassisLocations.LeftArm:
                {
                    result = this.LeftArmAttach;
                    break;
                }
                case ChassisLocations.RightArm:
                {
                    result = this.RightArmAttach;
                    break;
                }
                case ChassisLocations.LeftLeg:
                {
                    result = this.LeftLegAttach;
                    break;
                }
                case ChassisLocations.RightLeg:
                {
                    result = this.RightLegAttach;
                    break;
                }
                default:
                {
                    result = this.TorsoAttach;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Asks MechHardpointRules for the blank prefab names at one location, given the names
        /// already used. Each blank is spawned and registered like a weapon, so it is pooled and
        /// hidden the same way.
        /// </summary>
        private void CreateBlankPrefabs(List<string> usedPrefabNames, ChassisLocations location)
        {
            List<string> componentBlankNames = MechHardpointRules.GetComponentBlankNames(usedPrefabNames, this.mechDef, location);
            Transform attachTransform = GetAttachTransform(location);

            for (int i = 0; i < componentBlankNames.Count; i++)
            {
                ComponentRepresentation componentRepresentation =
                    dataManager.PooledInstantiate(componentBlankNames[i], BattleTechResourceType.Prefab)
                        .GetComponent<ComponentRepresentation>();
                
                componentRepresentation.Init(null, attachTransform, true, false, "MechRepSimGame");
                componentRepresentation.gameObject.SetActive(true);
                componentRepresentation.OnPlayerVisibilityChanged(VisibilityLevel.LOSFull);
                componentRepresentation.gameObject.name = componentBlankNames[i];
                componentReps.Add(componentRepresentation);
            }
        }

        /// <summary>
        /// Visits every single location, intact ones included, so a reused object is restored as
        /// well as collapsed. A location counts as destroyed when CurrentInternalStructure is 0 or
        /// less: 0 collapses it, 5 leaves it intact.
        /// </summary>
        private void LoadDamageState()
        {
            foreach (ChassisLocations location in Enum.GetValues(typeof(ChassisLocations)))
            {
                // These composite values are skipped. GetDestructibleObject knows only the eight
                // single locations and logs an error for any other value.
                if (location != ChassisLocations.All
                    && location != ChassisLocations.Arms
                    && location != ChassisLocations.Torso
                    && location != ChassisLocations.MainBody
                    && location != ChassisLocations.Legs
                    && location != ChassisLocations.None)
                {
                    CollapseLocation((int)location, mechDef.GetLocationLoadoutDef(location).CurrentInternalStructure <= 0);
                }
            }
        }

        /// <summary>
        /// Swaps the location's destructible to its collapsed or intact form. Arm locations also
        /// hide or show the parts attached to them.
        /// </summary>
        private void CollapseLocation(int location, bool isDestroyed)
        {
            MechDestructibleObject destructibleObject = GetDestructibleObject(location);
            if (destructibleObject != null)
            {
                destructibleObject.CollapseSwap(isDestroyed);
            }

            // Torsos, head and legs only swap their destructible, so parts on TorsoAttach stay
            // visible even when a torso is destroyed.
            ChassisLocations chassisLocation = (ChassisLocations) location;
            if (chassisLocation == ChassisLocations.LeftArm || chassisLocation == ChassisLocations.RightArm)
            {
                Transform attachTransform = LeftArmAttach;
                if (chassisLocation == ChassisLocations.RightArm)
                {
                    attachTransform = RightArmAttach;
                }

                for (int i = 0; i < componentReps.Count; i++)
                {
                    ComponentRepresentation componentRepresentation = componentReps[i];
                    if (componentRepresentation != null && componentRepresentation.parentTransform == attachTransform)
                    {
                        // This covers every part on that arm, including weapons, mounts and
                        // blanks. An intact arm is set to LOSFull, as at spawn.
                        componentRepresentation.OnPlayerVisibilityChanged(isDestroyed ? VisibilityLevel.None : VisibilityLevel.LOSFull);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null, after logging an error, for any location outside the eight singles.
        /// Callers must handle the null.
        /// </summary>
        private MechDestructibleObject GetDestructibleObject(int location)
        {
            MechDestructibleObject result = null;
            switch ((ChassisLocations)location)
            {
                case ChassisLocations.CenterTorso:
                    result = this.centerTorsoDestructible;
                    break;
                case ChassisLocations.LeftTorso:
                    result = this.leftTorsoDestructible;
                    break;
                case ChassisLocations.RightTorso:
                    result = this.rightTorsoDestructible;
                    break;
                case ChassisLocations.Head:
                    result = this.headDestructible;
                    break;
                case ChassisLocations.LeftArm:
                    result = this.leftArmDestructible;
                    break;
                case ChassisLocations.RightArm:
                    result = this.rightArmDestructible;
                    break;
                case ChassisLocations.LeftLeg:
                    result = this.leftLegDestructible;
                    break;
                case ChassisLocations.RightLeg:
                    result = this.rightLegDestructible;
                    break;
                default:
                    Debug.LogError("Location out of bounds for GetDestructibleObject " + location, this);
                    break;
            }
            return result;
        }

        /// <summary>
        /// The random paint path runs only when customization, heraldry and mechDef are all
        /// present, the mech has no paint ID, and a simulation exists. In that path it picks a
        /// pattern name that is not in the mech's discard pile. With patterns A, B, C and pile [A],
        /// the free list is [B, C]; since 1 &lt; 2 the pile is kept, and B is picked, giving pile
        /// [A, B]. On the next call the free list is [C]; since 2 &gt;= 1 the pile is cleared, C is
        /// picked, and the pile becomes [C].
        /// </summary>
        public void LoadCustomization(HeraldryDef heraldryDef)
        {
            if (mechCustomization != null && heraldryDef != null && mechDef != null)
            {
                string paintID = mechDef.PaintTextureID;
                SimGameState simGame = UnityGameInstance.BattleTechGame.Simulation;
                if (String.IsNullOrEmpty(paintID) && simGame != null)
                {
                    // The pile is keyed by the mech's description Id and created on first use, so
                    // mechs with the same Id share one pile.
                    if (!simGame.pilotableActorPaintDiscardPile.ContainsKey(mechDef.Description.Id))
                        simGame.pilotableActorPaintDiscardPile.Add(mechDef.Description.Id, new List<string>());
                    List<string> discardPile =
                        simGame.pilotableActorPaintDiscardPile[mechDef.Description.Id];

                    List<string> freePaints = new List<String>();
                    foreach (Texture2D texture2D in mechCustomization.paintPatterns)
                    {
                        if (!discardPile.Contains(texture2D.name))
                            freePaints.Add(texture2D.name);
                    }

                    if (discardPile.Count >= freePaints.Count)
                        discardPile.Clear();

                    // Random.Range with int arguments excludes the upper bound, so the index runs
                    // from 0 to Count - 1. With no free patterns, nothing is recorded.
                    if (freePaints.Count > 0)
                    {
                        paintID = freePaints[UnityEngine.Random.Range(0, freePaints.Count)];
                        mechDef.UpdatePaintTextureId(paintID);
                        discardPile.Add(paintID);
                    }
                }

                mechCustomization.ApplyHeraldry(heraldryDef, mechDef.PaintTextureID);
            }
            else
            {
                // Fallback for when customization, heraldry or mechDef is missing: a random
                // pattern is combined with three player swatches loaded from Resources.
                ColorSwatch swatch1 =
                    Resources.Load("Swatches/Player1_0", typeof(ColorSwatch)) as ColorSwatch;
                ColorSwatch swatch2 =
                    Resources.Load("Swatches/Player1_1", typeof(ColorSwatch)) as ColorSwatch;
                ColorSwatch swatch3 =
                    Resources.Load("Swatches/Player1_2", typeof(ColorSwatch)) as ColorSwatch;

                if (mechCustomization != null && mechCustomization.paintPatterns != null &&
                    mechCustomization.paintPatterns.Length > 0)
                {
                    // The upper bound is exclusive here too, so any pattern index is possible. An
                    // empty or null pattern array instead reaches the error log below.
                    int index = UnityEngine.Random.Range(0, mechCustomization.paintPatterns.Length);

                    mechCustomization.paintScheme = new MechPaintScheme(mechCustomization.paintPatterns[index], swatch1,
                        swatch2, swatch3);
                }
                else
                {
                    Debug.LogError("problem initializing custom paint scheme");
                }
            }
        }
    }
}
