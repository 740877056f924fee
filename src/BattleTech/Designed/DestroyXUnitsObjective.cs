/*
 * Completes once at least numberOfUnitsToKill combatants tagged with all of requiredTagsOnUnit are
 * dead, so, unlike the destroy-all variant, some tagged units may survive. UpdateCounts recounts
 * the dead among the tagged combatants into killedUnitsSoFar. CheckForSuccess compares that count
 * with the threshold, and the progress text reports it. Destruction and building-spawn messages
 * only queue a check. Failure is never reported, and completeOnMissionSuccess returns
 * invertObjective's value. Save and Load store the tags and the threshold, while the kill count is
 * recomputed rather than saved.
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
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace BattleTech.Designed
{
    /// <summary>
    /// destroyall objective for encounters so it can count a brokenish number of tags
    /// </summary>
    [SerializableContract("DestroyXUnitsObjective")]
    public class DestroyXUnitsObjective : ObjectiveGameLogic
    {   
        /// <summary>
        /// Written over by Mission Logic
        /// </summary>
        [ContractTemplateExport]
        public TagSet requiredTagsOnUnit;

        /// <summary>
        /// Stated in escort missions
        /// </summary>
        [ContractTemplateExport]
        public int numberOfUnitsToKill;


        /// <summary>
        /// How many units are killed that meet requirements
        /// </summary>
        [NonSerialized]
        public int killedUnitsSoFar;

        /// <summary>
        /// Returns the value of invertObjective for completeOnMissionSuccess.
        /// </summary>
        public override bool completeOnMissionSuccess => invertObjective;

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnBuildingSpawned, this.OnBuildingSpawned);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnActorDestroyed, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnBuildingSpawned, OnBuildingSpawned, shouldAdd);
            base.SubscribeToMessages(shouldAdd);
        }

        public override List<ICombatant> GetTargetUnits()
        {
            return GetTaggedCombatants(Combat, requiredTagsOnUnit);
        }

        public override Localize.Text GetProgressText()
        {
            Localize.Text ret = base.GetProgressText();
            ret.Replace("[killedUnitsSoFar]", this.killedUnitsSoFar.ToString());
            ret.Replace("[numberOfUnitsToKill]", this.numberOfUnitsToKill.ToString()); 
            // Three of four required kills yields 75 percent. Kills beyond the threshold push this
            // above 100 percent, and the still-needed count below it then goes negative.
            ret.Replace("[percentageComplete]", ((float)this.killedUnitsSoFar/this.numberOfUnitsToKill).ToString("P0", CultureInfo.InvariantCulture));
            ret.Replace("[unitsStillNeededToMeetThreshold]", (this.numberOfUnitsToKill - this.killedUnitsSoFar).ToString());

            return ret;
        }

        public override void UpdateCounts()
        {
            base.UpdateCounts();
            List<ICombatant> targetUnits = GetTargetUnits();
            // Counts every dead tagged unit, including those that died before this objective
            // became active. For example, six tagged units with two dead gives killedUnitsSoFar 2.
            int deathCount = 0;
            for (int i = 0; i < targetUnits.Count; i++)
            {
                if (targetUnits[i].IsDead)
                {
                    deathCount += 1;
                }
            }
            this.killedUnitsSoFar = deathCount;

        }

        public override bool CheckForSuccess()
        {
            base.CheckForSuccess();
            // For example, numberOfUnitsToKill 3 passes on the third dead tagged unit. A threshold
            // of 0 or less, which Validate reports, passes at once.
            if (this.killedUnitsSoFar >= this.numberOfUnitsToKill)
            {
                LogObjective($"Objective Successful: killedUnitsSoFar[{this.killedUnitsSoFar}] >= numberOfUnitsToKill[{this.numberOfUnitsToKill}]");
                return true;
            }
            return false;
        }

        public override bool CheckForFailure()
        {
            base.CheckForFailure();
            return false;
        }

        private void OnActorDestroyed(MessageCenterMessage message)
        {
            QueueCheckObjective();
        }


        public override bool DoesObjectiveTargetThisTagset(TagSet tags)
        {
            return tags.ContainsAll(this.requiredTagsOnUnit);
        }


        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> baseValidation = base.Validate(encounterObjectDict);

            // Reports an empty tag set, or else checks that matching buildings are marked as
            // objective targets. A kill threshold below 1 is reported separately.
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

            if (this.numberOfUnitsToKill <= 0)
            {
                EncounterObjectValidationEntry validation = EncounterObjectValidationEntry.RequiredMinimumValue(
                        this,
                        base.name,
                        nameof(this.numberOfUnitsToKill),
                        1,
                        this.numberOfUnitsToKill);
                baseValidation.Add(validation);
            }

            return baseValidation;
        }

        public override int Size()
        {
            // The tag set plus one int for numberOfUnitsToKill, matching what Save writes.
            return base.Size() + 
                this.requiredTagsOnUnit.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            this.requiredTagsOnUnit.Save(stream);
            stream.PutInt(this.numberOfUnitsToKill);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // A new TagSet is filled from the stream. killedUnitsSoFar is not stored, so it holds
            // its default until UpdateCounts recounts.
            this.requiredTagsOnUnit = new TagSet();
            this.requiredTagsOnUnit.Load(stream);
            this.numberOfUnitsToKill = stream.GetInt();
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
            return JSONSerializationUtility.ToJSON(new DestroyXUnitsObjective());
        }
    }
}
