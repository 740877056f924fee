/*
 * Tracks a defend objective: units carrying every tag in requiredTagsOnUnit must stay alive while
 * a countdown of phases or rounds runs out. OnEnterActive loads the countdown from
 * durationToOccupy and counts the living tagged units. After that, each subscribed phase-end or
 * round-end message goes to Tick, which recounts, decrements the countdown and queues an objective
 * check. Spawn and destruction messages only queue a check and do not recount here.
 * CheckForSuccess passes once the countdown reaches zero, and CheckForFailure fires when fewer
 * living units remain than numberOfUnitsToDefend or none remain. Save and Load handle the tags,
 * both targets and the remaining countdown in one fixed order.
 */
using BattleTech;
using BattleTech.Framework;
using BattleTech.Serialization;
using BattleTech.UI;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace BattleTech.Designed
{
    /// <summary>
    /// Defend objective for encounters; success based on units protected for a certain amount of time
    /// </summary>
    [SerializableContract("DefendXUnitsObjective")]
    public class DefendXUnitsObjective : ObjectiveGameLogic
    {
        /// <summary>
        /// Written over by Mission Logic
        /// </summary>
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnUnit;

        /// <summary>
        /// How many units need to not die.
        /// </summary>
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public int numberOfUnitsToDefend;

        /// <summary>
        /// Phases are a way to make time pass in a battle without them
        /// having to be player turns. An hour passes every phase, for examples.
        /// </summary>
        
        [SerializableMember(SerializationTarget.All)]
        public DurationType durationType;

        /// <summary>
        /// How many of the above phases required to be considered done.
        /// </summary>
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        [FormerlySerializedAs("numberOfPhasesToDefend")]
        public int durationToOccupy;

        /// <summary>
        /// How many specified units need to still be alive for the objective to be successful.
        /// </summary>
        [NonSerialized]
        public int numberOfUnitsToDefendRemaining;

        /// <summary>
        /// How many defend objective phases left until you are successful.
        /// Mostly for UI
        /// </summary> 
        [ReadOnly]
        [SerializableMember(SerializationTarget.SaveGame)]
        private int durationRemaining;

        public override void OnEnterActive()
        {
            // Both the countdown and the alive count are set before the base call, so they are
            // already current for anything the base activation does. A countdown left at zero
            // would make CheckForSuccess pass.
            durationRemaining = durationToOccupy;
            UpdateCounts();
            base.OnEnterActive();
        }

        public override List<ICombatant> GetTargetUnits()
        {
            // Selects combatants whose tags include all of requiredTagsOnUnit. UpdateCounts tests
            // IsDead on each entry, so living and dead units are told apart there.
            return GetTaggedCombatants(Combat, requiredTagsOnUnit);
        }

        public override void UpdateCounts()
        {
            base.UpdateCounts();
            List<ICombatant> targetUnits = GetTargetUnits();
            // Only living targets are counted. If no tagged unit is found the count stays 0, and
            // CheckForFailure treats that as failure.
            int aliveCount = 0;
            for (int i = 0; i < targetUnits.Count; i++)
            {
                if (!targetUnits[i].IsDead)
                {
                    aliveCount += 1;
                }
            }
            this.numberOfUnitsToDefendRemaining = aliveCount;
        }

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);

            // Both OnPhaseEnd and OnRoundEnd are tracked to Tick here, but SubscribeToMessages
            // subscribes at most one of them, chosen by durationType.
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnPhaseEnd, this.Tick);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnRoundEnd, this.Tick);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnUnitSpawned, this.OnActorSpawned);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnBuildingSpawned, this.OnBuildingSpawned);
        }

        // called by objective base when we need to sub our messages.
        protected override void SubscribeToMessages(bool shouldAdd)
        {
            base.SubscribeToMessages(shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnUnitSpawned, this.OnActorSpawned, shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnBuildingSpawned, this.OnBuildingSpawned, shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed, shouldAdd);
            // Chooses the countdown clock. Phases ticks at each phase end and Rounds at each round
            // end. Instant subscribes no tick, so the countdown never moves; Validate reports
            // Instant as not allowed.
            switch (this.durationType)
            {
                case DurationType.Phases:
                    this.messageMemory.Subscribe(MessageCenterMessageType.OnPhaseEnd, this.Tick, shouldAdd);
                    break;
                case DurationType.Rounds:
                    this.messageMemory.Subscribe(MessageCenterMessageType.OnRoundEnd, this.Tick, shouldAdd);
                    break;
                case DurationType.Instant:
                    break;
            }
        }

        /// <summary>
        /// Recounts before decrementing so the queued check sees both the latest alive count and
        /// the new countdown. For example, a durationToOccupy of 3 gives 2, 1 and 0 over three
        /// ticks, and the third tick makes CheckForSuccess pass.
        /// </summary>
        private void Tick(MessageCenterMessage message)
        {
            UpdateCounts();
            this.durationRemaining--;
            this.QueueCheckObjective();
        }

        public override Localize.Text GetProgressText()
        {
            Localize.Text ret = base.GetProgressText();
            ret.Replace("[numberOfUnitsToDefendRemaining]", numberOfUnitsToDefendRemaining.ToString());
            ret.Replace("[numberOfUnitsToDefend]", numberOfUnitsToDefend.ToString());
            ret.Replace("[durationRemaining]", durationRemaining.ToString());
            ret.Replace("[durationToOccupy]", durationToOccupy.ToString());
            // Divides the remaining countdown by the total and formats the result with P0 under
            // the invariant culture: 3 of 4 remaining yields 75 percent. A durationToOccupy of 0,
            // which Validate reports, gives a non-finite float here rather than an exception.
            ret.Replace("[percentageComplete]", ((float)this.durationRemaining / this.durationToOccupy).ToString("P0", CultureInfo.InvariantCulture));
            // Borrows OccupyRegionObjective's plural wording for the chosen duration type.
            ret.Replace("[pluralDurationType]", OccupyRegionObjective.GetPluralDurationType(this.durationType));

            return ret;
        }
        public override bool CheckForSuccess()
        {
            // The base return value is discarded. This check looks only at the countdown; the
            // alive-unit condition lives in CheckForFailure.
            base.CheckForSuccess();

            if (this.durationRemaining <= 0)
            {
                LogObjective($"Objective Successful: durationRemaining[{this.durationRemaining}] <= 0");
                return true;
            }
            return false;
        }

        public override bool CheckForFailure()
        {
            base.CheckForFailure();

            // Fails when the living count drops below the required number or reaches zero. For
            // example, numberOfUnitsToDefend 2 with three tagged units fails after the second
            // death (1 < 2). The zero test also catches a required count of 0 or less once no
            // tagged unit is alive.
            if (this.numberOfUnitsToDefendRemaining < this.numberOfUnitsToDefend ||
                this.numberOfUnitsToDefendRemaining == 0)
            {
                LogObjective($"Objective Failed: numberOfUnitsToDefendRemaining[{this.numberOfUnitsToDefendRemaining}] < numberOfUnitsToDefend[{this.numberOfUnitsToDefend}] || numberOfUnitsToDefendRemaining[{this.numberOfUnitsToDefendRemaining}] == 0");
                return true;
            }
            return false;
        }


        /// <summary>
        /// Spawns only queue a check. The alive count is not recomputed here, so new targets are
        /// counted at the next UpdateCounts.
        /// </summary>
        private void OnActorSpawned(MessageCenterMessage message)
        {
            QueueCheckObjective();
        }

        private void OnActorDestroyed(MessageCenterMessage message)
        {
            QueueCheckObjective();
        }

        private void OnPhaseChange(MessageCenterMessage message)
        {
            LogObjective("OnPhaseChange");
            if (this.CurrentObjectiveStatus == ObjectiveStatus.Active)
            {
                this.durationRemaining--;
                LogObjective($"DefendPhasesRemaining: [{this.durationRemaining}]");
                
                QueueCheckObjective();
            }
            else
            {
                LogObjective("But we aren't active so we don't care.");
            }
        }

        /// <summary>
        /// True when the actor's encounter tags include every tag in requiredTagsOnUnit, the same
        /// rule that DoesObjectiveTargetThisTagset applies to a bare TagSet.
        /// </summary>
        public bool IsDefendTarget(ITaggedItem actor)
        {
            return actor.EncounterTags.ContainsAll(requiredTagsOnUnit);
        }

        public override bool DoesObjectiveTargetThisTagset(TagSet tags)
        {
            return tags.ContainsAll(this.requiredTagsOnUnit);
        }

        /// <summary>
        /// Adds one entry per problem to the base list: a unit count below 1, the Instant duration
        /// type, a duration below 1, and an empty tag set. A non-empty tag set instead triggers the
        /// check that matching buildings are marked as objective targets.
        /// </summary>
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> baseValidation = base.Validate(encounterObjectDict);

            if (this.numberOfUnitsToDefend <= 0)
            {
                EncounterObjectValidationEntry unitsValidation = EncounterObjectValidationEntry.RequiredMinimumValue(
                    this,
                    base.name,
                    nameof(this.numberOfUnitsToDefend),
                    1,
                    this.numberOfUnitsToDefend);
                baseValidation.Add(unitsValidation);
            }

            if (this.durationType == DurationType.Instant)
            {
                EncounterObjectValidationEntry durationTypeValidtion = EncounterObjectValidationEntry.CanNotBeSpecificValue(
                    this,
                    base.name,
                    nameof(this.durationType),
                    DurationType.Instant.ToString());
                baseValidation.Add(durationTypeValidtion);
            }

            if (this.durationToOccupy <= 0)
            {
                EncounterObjectValidationEntry durationValidation = EncounterObjectValidationEntry.RequiredMinimumValue(
                    this,
                    base.name,
                    nameof(this.durationToOccupy),
                    1,
                    this.durationToOccupy);
                baseValidation.Add(durationValidation);
            }

            if (this.requiredTagsOnUnit.Count == 0)
            {
                EncounterObjectValidationEntry validation = EncounterObjectValidationEntry.TagSetCantBeEmpty(
                        this,
                        base.name,
                        nameof(this.requiredTagsOnUnit));
                baseValidation.Add(validation);
            }
            else
            {
                baseValidation.AddRange(ValidateObjectiveBuildingsAreMarkedAsObjectiveTargets(encounterObjectDict, this.requiredTagsOnUnit));
            }

            return baseValidation;
        }

        public override int Size()
        {
            // Must match Save: the tag set's own size plus three ints, for numberOfUnitsToDefend,
            // durationToOccupy and durationRemaining.
            return base.Size() + 
                this.requiredTagsOnUnit.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            // The write order must match Load exactly. durationType and the alive count are not
            // written here, and the alive count is rebuilt by UpdateCounts.
            base.Save(stream);
            this.requiredTagsOnUnit.Save(stream);
            stream.PutInt(this.numberOfUnitsToDefend);
            stream.PutInt(this.durationToOccupy);
            stream.PutInt(this.durationRemaining);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Replaces the tag set with a new one before reading, so its contents come only from
            // the stream.
            this.requiredTagsOnUnit = new TagSet();
            this.requiredTagsOnUnit.Load(stream);
            this.numberOfUnitsToDefend = stream.GetInt();
            this.durationToOccupy = stream.GetInt();
            this.durationRemaining = stream.GetInt();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is the JSON of a default-constructed instance.
            return JSONSerializationUtility.ToJSON(new DefendXUnitsObjective());
        }
    }
}
