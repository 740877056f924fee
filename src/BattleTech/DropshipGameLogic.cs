using BattleTech.Rendering;
using BattleTech.Rendering.MechCustomization;
using BattleTech.Serialization;
using BattleTech.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BattleTech.Framework;

#if UNITY_5 || UNITY_2017_1_OR_NEWER
using ZENVORIA.Collections;
using UnityEngine;
using UnityEngine.Serialization;
#endif

namespace BattleTech
{
    [ExecuteInEditMode]
    [SerializableContract("DropshipGameLogic")]
    public class DropshipGameLogic : ObstructionGameLogic
    {
        [SerializableContract("DropshipGameLogicSavedDropshipFlybySpawn")]
        public class SavedDropshipFlybySpawn
        {
            public CombatGameState Combat;

            [SerializableMember(SerializationTarget.SaveGame)]
            public string ParentGUID;

            [SerializableMember(SerializationTarget.SaveGame)]
            public string GUID;

            [SerializableMember(SerializationTarget.SaveGame)]
            public Vector3 Position;

            [SerializableMember(SerializationTarget.SaveGame)]
            public Quaternion Rotation;

            [SerializableMember(SerializationTarget.SaveGame)]
            public string TeamDefinitionGUID;

            public DropshipGameLogic Spawn(CombatGameState combat, Transform parentTransform, string parentGUID, string guid, bool startDropoff, 
                string teamDefinitionGUID, DropshipAnimationStyle newDropshipAnimationStyle)
            {
                this.Combat = combat;
                this.ParentGUID = parentGUID;
                this.GUID = guid;

                Position = parentTransform.position;
                Rotation = parentTransform.rotation;
                this.TeamDefinitionGUID = teamDefinitionGUID;

                DropshipGameLogic spawn = Spawn(parentTransform, startDropoff, true, newDropshipAnimationStyle);
                spawn.AlwaysInit(combat);

                return spawn;
            }
            
            public DropshipGameLogic FromSaveSpawn(CombatGameState combat, EncounterObjectGameLogic[] allGameLogic)
            {
                this.Combat = combat;
                
                Transform parentTransform = null;
                foreach (var logic in allGameLogic)
                {
                    if (logic.encounterObjectGuid != ParentGUID)
                        continue;
                    
                    parentTransform = logic.transform;
                    break;
                }

                DropshipAnimationStyle animationStyle = DropshipAnimationStyle.Angled;
                if (parentTransform == null)
                {
                    Debug.LogError($"Unable to find transform for EncounterObjectGameLogic guild {ParentGUID}");
                }
                else
                {
                    LanceSpawnerGameLogic logic = parentTransform.GetComponent<LanceSpawnerGameLogic>();
                    if (logic != null)
                    {
                        animationStyle = logic.dropshipAnimationStyle;
                    }
                }
    
                return Spawn(parentTransform, false, false, animationStyle);
            }

            public void FromSaveApplyHeraldry()
            {
                DropshipGameLogic spawn = (DropshipGameLogic) Combat.ItemRegistry.GetItemByGUID(GUID);
                spawn.ApplyHeraldry(this.TeamDefinitionGUID);
            }

            private DropshipGameLogic Spawn(Transform parentTransform, bool startDropoff, bool applyHeraldry, DropshipAnimationStyle newDropshipAnimationStyle)
            {
                Transform dropshipTransform = Combat.DataManager.PooledInstantiate(LeopardDropshipPrefab, BattleTechResourceType.Prefab, Position, Rotation, parentTransform).transform;
                dropshipTransform.SetParent(parentTransform, false);
                dropshipTransform.localPosition = Vector3.zero;
                dropshipTransform.localRotation = Quaternion.identity;
                dropshipTransform.localScale = Vector3.one;
                DropshipGameLogic dropship = dropshipTransform.GetComponent<DropshipGameLogic>();

                dropship.dropshipAnimationStyle = newDropshipAnimationStyle;

                dropship.encounterObjectGuid = GUID;

                dropship.BuildItemRegistry(Combat);

                dropship.HideDropship();
                if (applyHeraldry)
                {
                    dropship.ApplyHeraldry(this.TeamDefinitionGUID);
                }

                if (startDropoff)
                {
                    Debug.Log("SpawnDropshipForFlyby");
                    dropship.StartDropoff();
                }
                return dropship;
            }
            
            [PreSerialization]
            void PreSerialization()
            {
                DropshipGameLogic dropship = (DropshipGameLogic) Combat.ItemRegistry.GetItemByGUID(GUID);
                Transform dropshipTransform = dropship.transform;
                Position = dropshipTransform.position;
                Rotation = dropshipTransform.rotation;
            }
        }

        [SerializableMember(SerializationTarget.All)]
        public DropshipAnimationState startingAnimationState;

        [System.NonSerialized]
        [SerializableMember(SerializationTarget.All)]
        public DropshipAnimationState currentAnimationState = DropshipAnimationState.INVALID_UNSET;

        [System.NonSerialized]
        private DropshipAnimationState oldAnimationState = DropshipAnimationState.INVALID_UNSET;
        [fastJSON.JsonIgnore]
        public static readonly string LeopardDropshipPrefab = "chrPrfVhcl_leopard";

        [SerializableMember(SerializationTarget.All)]
        public DropshipAnimationStyle dropshipAnimationStyle;

        [SerializableMember(SerializationTarget.All)]
        public DropshipType dropshipType = DropshipType.Leopard;

        [SerializableMember(SerializationTarget.SaveGame)]
        private bool forcedDropoffComplete;

        private Animator animator;
        private SkinnedMeshRenderer meshRenderer;
        private Collider localCollider;

        public Transform watchDropshipLandCameraPosition;
        public Transform watchDropshipTakeoffCameraPosition;
        public float focusTimeAfterLanding;

        [SerializableMember(SerializationTarget.SaveGame)]
        private bool ignoreDropship;

        [SerializableMember(SerializationTarget.SaveGame)]
        private bool hasDropshipLeft;

        private AkGameObj akGameObj;
        public ParticleSystem HACK_groundParticleSystem;
        private ParticleSystem animationEventParticle;

        [fastJSON.JsonIgnore]
        public static string verticalDropshipOverrideControllerPath = "Assets/Character/Vehicle/Controllers/chrOvrCtrl_leopardVertical.overrideController";
        public AnimatorOverrideController verticalDropshipController;

        private DropshipAnimationSequence landDropshipAnimationSequence;
        private DropshipAnimationSequence dropoffDropshipAnimationSequence;
        private DropshipAnimationSequence takeOffDropshipAnimationSequence;
        
        [FormerlySerializedAs("HACK_activateChunkAfterLand")] [SerializableMember(SerializationTarget.All)]
        public EncounterChunkRef HACKactivateChunkAfterLand = new EncounterChunkRef();
        
        public string activateChunkAfterLandGuid
        {
            get { return HACKactivateChunkAfterLand.EncounterObjectGuid; }
        }

        [SerializableMember(SerializationTarget.All)]
        public bool autoMarkDropshipLandingZone = true;
        
        public AkGameObj GetAKGameObj()
        {
            if (akGameObj == null)
            {
                foreach (Transform child in base.transform)
                {
                    if (child.name.ToLower() == "j_root")
                    {
                        akGameObj = Utilities.UnityUtils.EnsureJustOneComponent<AkGameObj>(child.gameObject);
                        break;
                    }
                }
            }
            return akGameObj;
        }

        public ParticleSystem GetParticleSystem(string fxName)
        {
            ParticleSystem particleSystem = null;
            if (particleSystem == null)
            {
                ParticleSystem[] componentsInChildren = base.gameObject.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    if (fxName != null && componentsInChildren[i].name == fxName)
                    {
                        particleSystem = componentsInChildren[i];
                    }
                }
            }
            return particleSystem;
        }

        public Animator GetAnimator()
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }
            return animator;
        }

        public SkinnedMeshRenderer GetMeshRenderer()
        {
            if (meshRenderer == null)
            {
                meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
            }
            return meshRenderer;
        }

        public Collider GetMeshCollider()
        {
            if (localCollider == null)
            {
                localCollider = base.GetComponentInChildren<Collider>();
            }
            return localCollider;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> validationEntries = base.Validate(encounterObjectDict);
            HACKactivateChunkAfterLand.Validate(encounterObjectDict, this, DisplayName, "HACKactivateChunkAfterLand");
            if (dropshipAnimationStyle == DropshipAnimationStyle.Vertical
                && verticalDropshipController == null)
            {
                var errorMessage = string.Format("verticalDropshipController is null and you've chosen DropshipAnimationStyle.Vertical. Make sure the prefab is updated to have the verticalDropshipController set. path [{0}]", verticalDropshipOverrideControllerPath);
                var validationEntry = EncounterObjectValidationEntry.GenericGameLogicError(this, "verticalDropshipController", errorMessage);
                validationEntries.Add(validationEntry);
            }

            return validationEntries;
        }

        internal void IgnoreDropship()
        {
            ignoreDropship = true;
            startingAnimationState = DropshipAnimationState.OffScreen;
            currentAnimationState = DropshipAnimationState.OffScreen;
            SetState(EncounterObjectStatus.Finished);
            OnEnterFinished();
            ShowDropshipBasedOnAnimationState();
        }
        
        public void Update()
        {
            DropshipUpdate();
        }

        private void DropshipUpdate(bool force = false)
        {
            if (oldAnimationState != currentAnimationState || force == true)
            {
                Animator animator = GetAnimator();
                animator.SetInteger("AnimationState", (int)currentAnimationState);
                if (dropshipAnimationStyle == DropshipAnimationStyle.Vertical
                    && verticalDropshipController != null)
                {
                    animator.runtimeAnimatorController = verticalDropshipController;
                }
                oldAnimationState = currentAnimationState;
            }
        }

        public void LandDropship()
        {
            landDropshipAnimationSequence = new DropshipAnimationSequence(Combat);
            if (Combat.TurnDirector.GameHasBegun)
            {
                landDropshipAnimationSequence.FocusCamera(GUID, DialogCameraDistance.Medium, DialogCameraHeight.Default, FogOfWarRevealatron.defaultRadiusMeters);
            }
            WwiseManager.PostEvent(AudioEventList_aircraft.aircraft_leopard_landing, GetAKGameObj(), null, null);
            EncounterLayerParent.EnqueueLoadAwareMessage(new AddSequenceToStackMessage(landDropshipAnimationSequence));
            currentAnimationState = DropshipAnimationState.Landing;
        }

        public void DropoffUnits()
        {
            hasDropshipLeft = true;
            forcedDropoffComplete = true;
            EncounterLayerParent.EnqueueLoadAwareMessage(new DropshipDropoffUnitsMessage(this.encounterObjectGuid));
            if (dropoffDropshipAnimationSequence != null)
            {
                dropoffDropshipAnimationSequence.DropshipAnimationComplete = true;
            }
            EncounterLayerParent.EnqueueLoadAwareMessage(new DropshipAnimationCompleteMessage(this.encounterObjectGuid));
        }

        public void ApplyHeraldry(HeraldryDef heraldryDef)
        {
            MechCustomization customization = base.GetComponent<MechCustomization>();
            if (customization != null)
            {
                customization.ApplyHeraldry(heraldryDef, null);
            }
        }

        public void ApplyHeraldry(string teamDefinitionGuid)
        {
            this.teamDefinitionGuid = teamDefinitionGuid;
            Team itemByGUID = Combat.ItemRegistry.GetItemByGUID<Team>(teamDefinitionGuid);
            if (itemByGUID != null)
            {
                ApplyHeraldry(itemByGUID.HeraldryDef);
                return;
            }
            ApplyHeraldry((HeraldryDef)null);
        }

        public void StartDropoff()
        {
            if (dropoffDropshipAnimationSequence != null)
            {
                return;
            }

            dropoffDropshipAnimationSequence = new DropshipAnimationSequence(Combat);
            if (Combat.TurnDirector.GameHasBegun)
            {
                dropoffDropshipAnimationSequence.FocusCamera(GUID, DialogCameraDistance.Far, DialogCameraHeight.High, FogOfWarRevealatron.defaultRadiusMeters);
            }

            WwiseManager.PostEvent(AudioEventList_aircraft.aircraft_leopard_touchAndGo, GetAKGameObj(), null, null);
            EncounterLayerParent.EnqueueLoadAwareMessage(new AddSequenceToStackMessage(dropoffDropshipAnimationSequence));
            currentAnimationState = DropshipAnimationState.Dropoff;
            DropshipUpdate(true);
        }

        public void TakeoffDropship()
        {
            hasDropshipLeft = true;
            takeOffDropshipAnimationSequence = new DropshipAnimationSequence(Combat);
            if (Combat.TurnDirector.GameHasBegun)
            {
                takeOffDropshipAnimationSequence.FocusCamera(GUID, DialogCameraDistance.Far, DialogCameraHeight.Low, FogOfWarRevealatron.defaultRadiusMeters);
            }
            
            WwiseManager.PostEvent(AudioEventList_aircraft.aircraft_leopard_takeoff, GetAKGameObj(), null, null);
            EncounterLayerParent.EnqueueLoadAwareMessage(new AddSequenceToStackMessage(takeOffDropshipAnimationSequence));
            currentAnimationState = DropshipAnimationState.TakingOff;
        }

        public void AnimationStarted(string particleSystemName)
        {
            ShowDropshipBasedOnAnimationState();
            switch (currentAnimationState)
            {
                case DropshipAnimationState.Landing:
                case DropshipAnimationState.TakingOff:
                case DropshipAnimationState.Dropoff:
                    {
                        if (animationEventParticle == null)
                        {
                            this.animationEventParticle = GetParticleSystem(particleSystemName);
                        }
                        if (this.animationEventParticle != null)
                        {
                            this.animationEventParticle.Stop(true);
                            this.animationEventParticle.Clear(true);
                            BTCustomRenderer.SetVFXMultiplier(this.animationEventParticle);
                            this.animationEventParticle.Play(true);
                            break;
                        }
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        public void PlayGroundParticles()
        {
            if (HACK_groundParticleSystem != null)
            {
                HACK_groundParticleSystem.Stop(true);
                HACK_groundParticleSystem.Clear(true);
                BTCustomRenderer.SetVFXMultiplier(HACK_groundParticleSystem);
                HACK_groundParticleSystem.Play(true);
            }
        }

        public void AnimationComplete()
        {
            if (this.animationEventParticle != null)
            {
                this.animationEventParticle.Stop();
                this.animationEventParticle.Clear();
                this.animationEventParticle = null;
            }

            Debug.Log(currentAnimationState);
            switch (currentAnimationState)
            {
                case DropshipAnimationState.Landing:
                    {
                        currentAnimationState = DropshipAnimationState.Landed;
                        landDropshipAnimationSequence.DropshipAnimationComplete = true;
                        landDropshipAnimationSequence = null;

                        EncounterLayerParent.EnqueueLoadAwareMessage(new DropshipLandedMessage(encounterObjectGuid));
                        break;
                    }
                case DropshipAnimationState.OffScreen:
                case DropshipAnimationState.TakingOff:
                case DropshipAnimationState.Dropoff:
                {
                    currentAnimationState = DropshipAnimationState.OffScreen;
                    forcedDropoffComplete = false;
                    if (dropoffDropshipAnimationSequence != null)
                    {
                        dropoffDropshipAnimationSequence.DropshipAnimationComplete = true;
                        dropoffDropshipAnimationSequence = null;
                    }
                
                    if (takeOffDropshipAnimationSequence != null)
                    {
                        takeOffDropshipAnimationSequence.DropshipAnimationComplete = true;
                        takeOffDropshipAnimationSequence = null;
                    }
                    
                    EncounterLayerParent.EnqueueLoadAwareMessage(new DropshipAnimationCompleteMessage(encounterObjectGuid));
                    break;
                }
                        
                default:
                    {
                        break;
                    }
            }
            ShowDropshipBasedOnAnimationState();
        }

        public void HideDropship()
        {
            currentAnimationState = DropshipAnimationState.OffScreen;
            ShowDropshipBasedOnAnimationState();
        }

        public override void OnEnterInactive()
        {
            base.OnEnterInactive();
            MarkDropshipLandingZone(false);
        }

        private void ShowDropshipBasedOnAnimationState()
        {
            if (currentAnimationState == DropshipAnimationState.OffScreen || currentAnimationState == DropshipAnimationState.INVALID_UNSET)
            {
                GetMeshRenderer().enabled = false;
                GetMeshCollider().enabled = false;
            }
            else if (this.currentAnimationState == DropshipAnimationState.Dropoff)
            {
                GetMeshRenderer().enabled = true;
                GetMeshCollider().enabled = false;
            }
            else
            {
                GetMeshRenderer().enabled = true;
                GetMeshCollider().enabled = true;
            }
            bool activationState = currentAnimationState == DropshipAnimationState.Landed;
            for (int i = 0; i < buildingDataList.Count; i++)
            {
                buildingDataList[i].enabled = activationState;
            }
            if (autoMarkDropshipLandingZone)
            {
                MarkDropshipLandingZone((!activationState) && (!hasDropshipLeft));
            }
            UpdateRelatedTerrainCells();
            UpdatePathingNearMe();
        }

        public void MarkDropshipLandingZone(bool markAsDropshipLandingZone)
        {
            if (ignoreDropship)
            {
                return;
            }
            for (int i = 0; i < occupiedCells.Count; i++)
            {
                if (markAsDropshipLandingZone && IsStatusActive) // only mark as a dropship landing zone when we're in the active state
                {
                    occupiedCells[i].relatedTerrainCell.AddTerrainMask(TerrainMaskFlags.DropshipLandingZone);
                }
                else
                {
                    occupiedCells[i].relatedTerrainCell.RemoveTerrainMask(TerrainMaskFlags.DropshipLandingZone);
                }
            }
        }

        public void ApplyDropshipDamageToSquashedUnits()
        {
            List<ITaggedItem> objectsOfType = this.Combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.Unit);
            for (int i = 0; i < objectsOfType.Count; i++)
            {
                AbstractActor abstractActor = objectsOfType[i] as AbstractActor;
                if (occupiedCells.Contains(abstractActor.occupiedEncounterLayerCells[0]))
                {
                    DamageOrderUtility.ApplyDamageToAllLocations(this.GUID, this.landDropshipAnimationSequence.SequenceGUID, this.landDropshipAnimationSequence.RootSequenceGUID, abstractActor, 10000, 10000, AttackDirection.FromFront, DamageType.DropShip);
                }
            }
        }

        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();
            if (Combat.IsLoadingFromSave)
            {
                return;
            }
            ShowDropshipBasedOnAnimationState();
        }

        public override void EncounterStart()
        {
            if (!machine.IsState(EncounterObjectStatus.Finished))
            {
                base.EncounterStart();
                currentAnimationState = startingAnimationState;
                ShowDropshipBasedOnAnimationState();
            }
        }

        public override void EncounterResume(LoadRequest loadRequest)
        {
            base.EncounterResume(loadRequest);
            ShowDropshipBasedOnAnimationState();
        }

        public override void OnEnterActive()
        {
            base.OnEnterActive();
            ShowDropshipBasedOnAnimationState();
        }

        public override void OnEnterFinished()
        {
            base.OnEnterFinished();
            ShowDropshipBasedOnAnimationState();
        }

        public static DropshipGameLogic SpawnDropshipForFlyby(CombatGameState combat, Transform transform, string parentGUID, string dropshipGuid, bool startDropoff, 
            string teamDefinitionGuid, DropshipAnimationStyle newDropshipAnimationStyle)
        {
            SavedDropshipFlybySpawn savedSpawn = new SavedDropshipFlybySpawn();
            DropshipGameLogic logic = savedSpawn.Spawn(combat, transform, parentGUID, dropshipGuid, startDropoff, teamDefinitionGuid, newDropshipAnimationStyle);
            combat.DropshipSpawns.Add(savedSpawn);
            return logic;
        }

        public override int Size()
        {
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.placedOnBuildingGuid) + HACKactivateChunkAfterLand.Size();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutString(this.placedOnBuildingGuid);
            HACKactivateChunkAfterLand.Save(stream);
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            placedOnBuildingGuid = stream.GetString();
            HACKactivateChunkAfterLand.Load(stream);
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ObstructionGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ObstructionGameLogic>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            ObstructionGameLogic ogl = new ObstructionGameLogic();

            return ZENVORIA.Util.JSONSerializationUtility.ToJSON(ogl);
        }

        [PostDeserialization]
        void PostDeserialization()
        {
            if (forcedDropoffComplete && currentAnimationState == DropshipAnimationState.Dropoff)
            {
                Debug.LogWarning(
                    "User must have saved during force DropOff. Advancing the state of the ship to OffScreen");
                currentAnimationState = DropshipAnimationState.OffScreen;
            }
        }
    }
}
