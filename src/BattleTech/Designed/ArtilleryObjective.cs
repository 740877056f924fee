/*
 * Drops a timed artillery strike on a list of map regions. When the inherited timer completes, the
 * strike gathers each region's ground position, the actors standing in it and the enabled
 * buildings inside it, and queues an ArtilleryObjectiveSequence that deals the configured damage,
 * heat damage and stability damage. While the threat is pending, region cells are marked
 * dangerous; they are unmarked when the objective goes inactive, finishes or its timer ends.
 * Instant-duration objectives mark their regions at contract initialization, and other objectives
 * mark them on activation. With startTimerAtRoundEnd set, activation waits for the next OnRoundEnd
 * message, and Update both upgrades version 0 data and fires a strike whenever launchArtillery is
 * set.
 */
using System;
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Designed
{
    [SerializableContract("ArtilleryObjective")]
    [ExecuteInEditMode]
    public class ArtilleryObjective : TimerObjective
    {
        /// <summary>
        /// Regions the strike lands on; an empty list makes TimerComplete log an error and skip the
        /// launch, and fails Validate.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        public List<RegionRef> regionRefList = new List<RegionRef>();

        /// <summary>
        /// Data version of this objective; while it is 0, Update calls UpgradeToVersionOne, which
        /// sets it to 1.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public int artilleryObjectiveVersion;

        /// <summary>
        /// Designer setting: when true, OnEnterActive defers the base activation to the next
        /// OnRoundEnd message and SubscribeToMessages listens for that message.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool startTimerAtRoundEnd;

        [SerializableMember(SerializationTarget.All)]
        public int damage;

        [SerializableMember(SerializationTarget.All)]
        public int heatDamage;

        [SerializableMember(SerializationTarget.All)]
        public int stabilityDamage;

        [SerializableMember(SerializationTarget.All)]
        public ArtilleryVFXType artilleryVFXType;

        /// <summary>
        /// Lets ShouldDisplayMapElements show the regions while the objective is active, not
        /// ignored and not complete, even if the base rule would hide them.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [Tooltip("When checked this will show the region even if the objective is hidden.")]
        public bool forceShowRegionWhenActive;

        protected override bool SupportsInstantTimer { get { return true; } }


        /// <summary>
        /// Read only by UpgradeToVersionOne: true maps to ArtilleryShellBarrage and false to
        /// Explosion.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool includeProjectileVFX = true;

        /// <summary>
        /// Gates the automatic dangerous-cell marking done on init, activation, deactivation and
        /// resume.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool autoMarkRegionAsDangerous = true;


        /// <summary>
        /// Set when activation has been deferred to the round end; WaitForEndOfRound clears it and
        /// runs the base activation, so each deferral activates only once.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        private bool privateStartTimerAtRoundEnd;


        /// <summary>
        /// Checked every Update; setting it fires one strike right away and the flag is cleared
        /// before the launch.
        /// </summary>
        public bool launchArtillery;

        public override bool ShouldDisplayMapElements
        {
            get
            {
                // The forced case ignores the base rule completely, so a completed or ignored
                // objective stays hidden even with the flag set.
                if (forceShowRegionWhenActive)
                {
                    var isLegitBug = (IsStatusActive && currentObjectiveStatus != ObjectiveStatus.Ignored && !IsComplete);

                    return isLegitBug;
                }

                return base.ShouldDisplayMapElements;
            }
        }


        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();
            AttachRegionListToObjective(regionRefList);


            // When loading from a save, only the region attachment runs and no cells are marked
            // here.
            if (Combat.IsLoadingFromSave)
            {
                return;
            }

            if (autoMarkRegionAsDangerous)
            {
                // Instant objectives mark their cells here because they are not marked in
                // OnEnterActive; the two branches use opposite duration checks.
                if (durationType == DurationType.Instant)
                {
                    MarkRegionsAsDangerous(true);
                }
            }
        }

        public override void OnEnterActive()
        {
            // The deferred path calls only base.OnEnterActive later, from WaitForEndOfRound, and
            // does not mark regions itself.
            if (startTimerAtRoundEnd)
            {
                privateStartTimerAtRoundEnd = true;
                LogObjective("Told to activate at end of round. Waiting until then.");
            }
            else
            {
                base.OnEnterActive();

                if (autoMarkRegionAsDangerous)
                {
                    if (durationType != DurationType.Instant)
                    {
                        MarkRegionsAsDangerous(true);
                    }
                }
            }
        }

        public override void OnEnterInactive()
        {
            base.OnEnterInactive();

            if (autoMarkRegionAsDangerous)
            {
                // Only non-instant objectives unmark here, mirroring the marking in OnEnterActive;
                // instant ones are unmarked in OnEnterFinished and TimerEnded.
                if (durationType != DurationType.Instant)
                {
                    MarkRegionsAsDangerous(false);
                }
            }
        }

        public override void OnEnterFinished()
        {
            base.OnEnterFinished();

            // Unmarks every region whatever autoMarkRegionAsDangerous holds, so finishing always
            // clears the dangerous cells.
            MarkRegionsAsDangerous(false);
        }

        protected override void TimerComplete()
        {
            base.TimerComplete();

            // Guards the timer path only; a launch triggered from Update skips this check and
            // enqueues a sequence with empty lists.
            if (regionRefList.Count == 0)
            {
                LogObjective("ERROR! No regions for artillery strike");
                return;
            }

            LaunchArtillery();
        }

        /// <summary>
        /// Builds the strike's targets region by region. Each region adds one position to
        /// positionList, every actor inside it and every enabled building whose obstruction lies in
        /// it. An actor standing in two listed regions is added once per region.
        /// </summary>
        private void LaunchArtillery()
        {
            var unitGuidList = new List<ICombatant>();
            var positionList = new List<Vector3>();
            foreach (var regionRef in regionRefList)
            {
                var region = regionRef.GetEncounterObject(Combat.ItemRegistry);
                var position = region.Position;
                // Replaces the region's height with the average terrain height of its occupied
                // cells so the impact point sits on the ground.
                position.y = region.GetAverageTerrainHeightForOccupiedCells();
                positionList.Add(position);

                foreach (AbstractActor actor in Combat.AllActors)
                {
                    if (!actor.IsInRegion(regionRef.EncounterObjectGuid))
                    {
                        continue;
                    }

                    unitGuidList.Add(actor);
                }

                foreach (string guid in region.buildingGuidsInRegion)
                {
                    ObstructionGameLogic itemByGuid = Combat.ItemRegistry.GetItemByGUID<ObstructionGameLogic>(guid);
                    if (itemByGuid == null)
                    {
                        Debug.LogError($"Couldn't find obstruction: [{guid}]");
                        continue;
                    }

                    if (!itemByGuid.enabled)
                    {
                        continue;
                    }

                    // The damageable Building is a separate registry item, found through the
                    // building-rep GUID derived from the obstruction GUID.
                    Building item = Combat.ItemRegistry.GetItemByGUID<Building>(ObstructionGameLogic.GetBuildingRepGuid(guid));
                    if (item == null)
                    {
                        string message = string.Format("No building rep for obstruction with guid [{0}]", guid);
                        LogMessage(message);
                        continue;
                    }

                    unitGuidList.Add(item);
                }
            }

            LogObjective("Artillery lands here");

            ArtilleryObjectiveSequence sequence = new ArtilleryObjectiveSequence(Combat, positionList, artilleryVFXType, unitGuidList, damage, heatDamage, stabilityDamage);
            // The sequence goes on the stack through a load-aware message rather than running
            // here.
            EncounterLayerParent.EnqueueLoadAwareMessage(new AddSequenceToStackMessage(sequence));
        }

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);

            // Registers the round-end handler with messageMemory so SubscribeToMessages can add or
            // remove it by message type.
            messageMemory.TrackMethod(MessageCenterMessageType.OnRoundEnd, WaitForEndOfRound);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            base.SubscribeToMessages(shouldAdd);

            // Only objectives that defer activation listen for the round end.
            if (startTimerAtRoundEnd)
            {
                messageMemory.Subscribe(MessageCenterMessageType.OnRoundEnd, WaitForEndOfRound, shouldAdd);
            }
        }

        private void WaitForEndOfRound(MessageCenterMessage message)
        {
            if (privateStartTimerAtRoundEnd)
            {
                privateStartTimerAtRoundEnd = false;
                base.OnEnterActive();
            }
        }

        /// <summary>
        /// Applies the flag to the cells of every listed region, in list order; the list is not
        /// checked for emptiness and an empty list marks nothing.
        /// </summary>
        private void MarkRegionsAsDangerous(bool markRegionAsDangerous)
        {
            if (markRegionAsDangerous)
            {
                LogObjective("Marking regions as dangerouns");
            }
            else
            {
                LogObjective("UN-Marking regions as dangerouns");
            }

            for (int index = 0; index < regionRefList.Count; ++index)
            {
                var regionRef = regionRefList[index];
                var regionGameLogic = regionRef.GetEncounterObject(Combat.ItemRegistry);
                regionGameLogic.MarkAssociatedCellsAsDangerous(markRegionAsDangerous);
            }
        }

        protected override void TimerEnded()
        {
            base.TimerEnded();
            MarkRegionsAsDangerous(false);
        }

        public override void PauseTimer(bool showObjective)
        {
            base.PauseTimer(showObjective);

            if (!autoMarkRegionAsDangerous)
            {
                MarkRegionsAsDangerous(false);
            }
        }

        public override void ResumeTimer(bool showObjective)
        {
            base.ResumeTimer(showObjective);

            if (autoMarkRegionAsDangerous)
            {
                MarkRegionsAsDangerous(true);
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            var val = base.Validate(encounterObjectDict);
            EncounterObjectValidationEntry validationEntry;

            // INVALID_UNSET is reported as a validation error.
            if (artilleryVFXType == ArtilleryVFXType.INVALID_UNSET)
            {
                // Version 0 objectives get this type set by UpgradeToVersionOne, so INVALID_UNSET only
                // remains when the upgrade did not run.
                validationEntry = EncounterObjectValidationEntry.CanNotBeInvalidUnset(this, DisplayName, "artilleryVFXType");
                val.Add(validationEntry);
            }

            // REQUIRED: Check damage amount is greater than 0
            if (damage <= 0)
            {
                validationEntry = EncounterObjectValidationEntry.RequiredMinimumValue(this, DisplayName, "damage", 0, damage);
                val.Add(validationEntry);
            }

            // REQUIRED: Check the regions have been setup
            if (regionRefList.Count == 0)
            {
                validationEntry = EncounterObjectValidationEntry.MissingRequiredField(this, DisplayName, "regionRefList");
                val.Add(validationEntry);
            }

            // Each region reference is validated under the name "regionRef" plus its index, for
            // example regionRef0 and regionRef1.
            for (int i = 0; i < regionRefList.Count; ++i)
            {
                var regionRef = regionRefList[i];
                val.AddRange(regionRef.Validate(encounterObjectDict, this, this.DisplayName, "regionRef" + i));
            }

            return val;
        }

        public override void Update()
        {
            base.Update();
            // Update also runs in the editor because of ExecuteInEditMode, so authored data is
            // upgraded there too.
            if (artilleryObjectiveVersion == 0)
            {
                UpgradeToVersionOne();
            }

            if (this.launchArtillery) 
            {
                this.launchArtillery = false;
                this.LaunchArtillery();
            }
        }

        // Older artillery objectives only could drop explosions. The artilleryVFXType replaces the includeProjectileVFX bool.
        private void UpgradeToVersionOne()
        {
            // The version is set before the mapping so the upgrade runs once; MakeComponentDirty
            // then flags the component as changed.
            artilleryObjectiveVersion = 1;
            if (includeProjectileVFX)
            {
                artilleryVFXType = ArtilleryVFXType.ArtilleryShellBarrage;
            }
            else
            {
                artilleryVFXType = ArtilleryVFXType.Explosion;
            }

            EncounterObjectGameLogic.MakeComponentDirty(this);
        }

        public void ApplyContractOverride(ArtilleryObjectiveOverride artilleryObjectiveOverride, Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            // Only the VFX type is taken from the override.
            artilleryVFXType = artilleryObjectiveOverride.artilleryVFXType;
        }

        // extra encounter layer data
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ArtilleryObjective>(this);
        }
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ArtilleryObjective>(this, json);
        }
        public override string GenerateJSONTemplate()
        {
            // The template is serialized from a fresh instance, so it carries the field defaults,
            // such as includeProjectileVFX and autoMarkRegionAsDangerous both true.
            return JSONSerializationUtility.ToJSON<ArtilleryObjective>(new ArtilleryObjective());
        }
    }
}
