/*
 * Drives a dropship extraction sequence through objectives and messages. When the chunk becomes
 * active, the landing spot's starting dropship state picks which objective opens. An already
 * landed dropship skips the call objective and activates the load objective, while an off-screen
 * one activates the call objective. Succeeding the call objective lands the dropship. A landed
 * message for this spot's dropship optionally spawns tagged lances, then either takes off at once
 * or activates the load objective. Succeeding the load objective despawns the units in its region
 * and takes off, with extractViaDropship gating landing and takeoff.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Designed
{
    [SerializableContract("DropshipExtractionChunkGameLogic")]
    public class DropshipExtractionChunkGameLogic : EncounterChunkGameLogic
    {
        /// <summary>
        /// Resolved through the combat item registry each time it is used; its dropshipState picks
        /// the opening objective and its DropshipGuid filters landed messages.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public BattleTech.Framework.DropshipLandingSpotRef dropshipLandingSpotRef = new BattleTech.Framework.DropshipLandingSpotRef();
        [SerializableMember(SerializationTarget.All)]
        public BattleTech.Framework.ObjectiveRef callDropshipObjectiveRef = new BattleTech.Framework.ObjectiveRef();
        /// <summary>
        /// When true, a landed message for this spot's dropship triggers every lance spawner whose
        /// tags match requiredTagsOnLance; Validate reports an empty tag set in that case.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool spawnLancesWhenLanded = false;
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnLance = new TagSet();
        [SerializableMember(SerializationTarget.All)]
        public BattleTech.Framework.ObjectiveRef loadDropshipObjectiveRef = new BattleTech.Framework.ObjectiveRef();
        /// <summary>
        /// Cast to DeathMethod by underlying value when TriggerDropshipTakeOff despawns the call
        /// objective's units; DespawnUnits uses DespawnedEscaped instead.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public DespawnFloatieMessage despawnMessage = DespawnFloatieMessage.Escaped;
        /// <summary>
        /// When true, the landed handler takes off right away instead of activating the load
        /// objective.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool takeOffImmediately = false;
        /// <summary>
        /// Read in ContractInitialize and again on every objective success. A value set by
        /// ApplyExtractionOverride after ContractInitialize still blocks landing and takeoff in
        /// OnObjectiveSucceeded, but it leaves the landing spot turned on.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool extractViaDropship = true;

        public void Awake()
        {
        }

        public override void OnEnterActive()
        {
            base.OnEnterActive();

            DropshipLandingSpotGameLogic dropshipLandingSpotGameLogic = dropshipLandingSpotRef.GetEncounterObject(this.Combat.ItemRegistry);
            ObjectiveGameLogic callObjective = callDropshipObjectiveRef.GetEncounterObject(this.Combat.ItemRegistry);
            ObjectiveGameLogic loadObjective = loadDropshipObjectiveRef.GetEncounterObject(this.Combat.ItemRegistry);

            // Only LandedOnMap and OffScreen are handled; any other starting state leaves both
            // objectives as they were.
            StartingDropshipAnimationState dropshipStartingPos = dropshipLandingSpotGameLogic.dropshipState;

            switch (dropshipStartingPos)
            {
                case StartingDropshipAnimationState.LandedOnMap:
                    // The dropship is already down, so there is nothing to call and loading can
                    // start at once.
                    callObjective.IgnoreObjective();
                    loadObjective.SetState(EncounterObjectStatus.Active);
                    break;

                case StartingDropshipAnimationState.OffScreen:
                    callObjective.SetState(EncounterObjectStatus.Active);
                    break;
            }
        }

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            // Both handlers are registered here and switched on or off in SubscribeToMessages.
            messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveSucceeded, OnObjectiveSucceeded);
            messageMemory.TrackMethod(MessageCenterMessageType.OnDropshipLanded, OnDropshipLanded);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            base.SubscribeToMessages(shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveSucceeded, this.OnObjectiveSucceeded, shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnDropshipLanded, this.OnDropshipLanded, shouldAdd);
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> encounterObjectValidationEntryList = base.Validate(encounterObjectDict);

            encounterObjectValidationEntryList.AddRange(dropshipLandingSpotRef.Validate(encounterObjectDict, this, DisplayName, "DropshipLandingSpotRef"));
            encounterObjectValidationEntryList.AddRange(callDropshipObjectiveRef.Validate(encounterObjectDict, this, DisplayName, "CallDropshipObjectiveRef"));
            encounterObjectValidationEntryList.AddRange(loadDropshipObjectiveRef.Validate(encounterObjectDict, this, DisplayName, "LoadDropshipObjectiveRef"));

            // Lance spawners are found only by requiredTagsOnLance, so an empty set is reported as
            // a missing required field when spawning is on.
            if (this.spawnLancesWhenLanded && this.requiredTagsOnLance.Count==0)
            {
                EncounterObjectValidationEntry encounterObjectValidationEntry = EncounterObjectValidationEntry.MissingRequiredField(this, this.name, "requiredTagsOnLance");
                encounterObjectValidationEntryList.Add(encounterObjectValidationEntry);
            }

            return encounterObjectValidationEntryList;
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();
            if (!extractViaDropship)
            {
                // Reads the ref's encounterObject directly rather than resolving it through the
                // item registry as the other methods do.
                dropshipLandingSpotRef.encounterObject.TurnOffDropshipLanding();
            }
        }

        public void ApplyExtractionOverride(ExtractionOverride extractionOverride)
        {
            // Only stores the flag; extractViaDropship notes when the new value takes effect.
            this.extractViaDropship = extractionOverride.extractViaDropship;
        }

        #region Messages
        /// <summary>
        /// Tests both objective guids on the same message, and each test is independent. A message
        /// matching neither guid only resolves the spot and dropship.
        /// </summary>
        private void OnObjectiveSucceeded(MessageCenterMessage message)
        {
            ObjectiveSucceeded objectiveSucceededMessage = message as ObjectiveSucceeded;
            var dropshipLandingSpot = dropshipLandingSpotRef.GetEncounterObject(Combat.ItemRegistry);
            var dropship = dropshipLandingSpot.GetDropship();
            //Only land the Dropship via 'call dropship' when it is off screen, e.g. after it has completed its takeoff animation.
            if (objectiveSucceededMessage.ObjectiveGuid == callDropshipObjectiveRef.EncounterObjectGuid && dropship.currentAnimationState == DropshipAnimationState.OffScreen && extractViaDropship)
            {
                dropshipLandingSpot.LandDropship();
            }

            if (objectiveSucceededMessage.ObjectiveGuid == loadDropshipObjectiveRef.EncounterObjectGuid)
            {
                // Units are despawned even when dropship extraction is off or the dropship is not
                // landed; only the takeoff depends on those.
                DespawnUnits();
                //Only take off when the Dropship is landed. Does not account for whether the Dropship arrived
                //and landed as result of triggering load. (which means it won't take off)
                if (dropship.currentAnimationState == DropshipAnimationState.OnMap && extractViaDropship)
                {
                    dropshipLandingSpot.TakeoffDropship();
                }
            }
        }

        private void DespawnUnits()
        {
            // A load objective of any other type yields null here, and then no unit is despawned.
            OccupyRegionObjective occupyObjective = loadDropshipObjectiveRef.GetEncounterObject(Combat.ItemRegistry) as OccupyRegionObjective;

            if (occupyObjective != null)
            {
                var combatantList = occupyObjective.GetTargetUnits();

                foreach (var combatant in combatantList)
                {
                    // Only combatants inside the objective's target region leave, and buildings
                    // are skipped even when inside it. Example: three target units, two in the
                    // region and one of those a building, gives one despawn message.
                    if (combatant.IsInRegion(occupyObjective.occupyTargetRegion.EncounterObjectGuid) && combatant.UnitType != UnitType.Building)
                    {
                        // Queued through the encounter layer parent rather than despawned
                        // directly, with this chunk's guid as the source.
                        EncounterLayerParent.EnqueueLoadAwareMessage(new DespawnActorMessage(this.encounterObjectGuid, combatant.GUID, DeathMethod.DespawnedEscaped));
                    }
                }

            }
        }

        private void OnDropshipLanded(MessageCenterMessage message)
        {
            DropshipLandedMessage dropshipLandedMessage = message as DropshipLandedMessage;
            DropshipLandingSpotGameLogic dropshipLandingSpotGameLogic = this.dropshipLandingSpotRef.GetEncounterObject(this.Combat.ItemRegistry);

            // Landed messages for any other dropship are ignored, so several extraction chunks can
            // listen to the same message.
            if (dropshipLandedMessage.DropshipGuid == dropshipLandingSpotGameLogic.DropshipGuid)
            {
                if (this.spawnLancesWhenLanded)
                {
                    // Spawning happens before the takeoff-or-wait decision, so lances appear in
                    // both branches.
                    this.TriggerSpawnLances();
                }

                if (this.takeOffImmediately)
                {
                    this.TriggerDropshipTakeOff();
                }
                else
                {
                    this.TriggerWaitToTakeOff();
                }
            }
        }

        private void TriggerSpawnLances()
        {
            // Every registry lance spawner carrying the required tag set is triggered, with one
            // TriggerSpawn message each, in list order.
            List<ITaggedItem> lanceSpawnerItems = this.Combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.LanceSpawner, this.requiredTagsOnLance);
            for (int i = 0; i < lanceSpawnerItems.Count; i++)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new TriggerSpawn(lanceSpawnerItems[i].GUID));
            }
        }
        private void TriggerWaitToTakeOff()
        {
            OccupyRegionObjective occupyObjective = this.loadDropshipObjectiveRef.GetEncounterObject(this.Combat.ItemRegistry) as OccupyRegionObjective;
            // Activating the load objective is what later lets OnObjectiveSucceeded despawn units
            // and take off.
            occupyObjective.SetState(EncounterObjectStatus.Active);
        }

        /// <summary>
        /// Public, so it can run outside the landed handler. It takes off without checking
        /// extractViaDropship or the dropship's animation state.
        /// </summary>
        public void TriggerDropshipTakeOff()
        {
            // Despawns every target unit of the call objective, not the load objective, regardless
            // of region. The call objective is expected to be an OccupyRegionObjective.
            OccupyRegionObjective objectiveGameLogic = this.callDropshipObjectiveRef.GetEncounterObject(this.Combat.ItemRegistry) as OccupyRegionObjective;
            List<ICombatant> targetUnits = objectiveGameLogic.GetTargetUnits();
            for (int i = 0; i < targetUnits.Count; i++)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new DespawnActorMessage(this.encounterObjectGuid, targetUnits[i].GUID, (DeathMethod)despawnMessage));
            }

            this.dropshipLandingSpotRef.GetEncounterObject(this.Combat.ItemRegistry).TakeoffDropship();
        }
        #endregion

        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<DropshipExtractionChunkGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<DropshipExtractionChunkGameLogic>(this, json);
        }

        /// <summary>
        /// Serializes a freshly constructed instance, so the field initializers above become the
        /// template defaults.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<DropshipExtractionChunkGameLogic>(new DropshipExtractionChunkGameLogic());
        }
    }
}
