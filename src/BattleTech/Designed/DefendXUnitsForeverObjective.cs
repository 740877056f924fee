/*
 * Tracks a protection objective that can fail but never succeed. The units to protect are the
 * combatants carrying every tag in requiredTagsOnUnit. Spawn and destruction messages queue an
 * objective check, and UpdateCounts recounts the living targets into
 * numberOfUnitsToDefendRemaining. CheckForFailure compares that count with numberOfUnitsToDefend.
 * Only the tag set and the required count are written to saves, so the remaining count comes back
 * only through UpdateCounts.
 */
using System;
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using UnityEngine;
using Localize;

namespace BattleTech.Designed
{
    [SerializableContract("DefendXUnitsForeverObjective")]
    public class DefendXUnitsForeverObjective : ObjectiveGameLogic
    {
        [SerializableMember(SerializationTarget.All)]
        [ContractTemplateExport]
        public TagSet requiredTagsOnUnit;

        /// <summary>
        /// Minimum number of tagged units that must stay alive; Validate requires at least 1.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [ContractTemplateExport]
        public int numberOfUnitsToDefend;

        /// <summary>
        /// this is the value that actually counts down to 0
        /// </summary>
        [NonSerialized]
        public int numberOfUnitsToDefendRemaining;

        #region ObjectiveGameLogic

        public override List<ICombatant> GetTargetUnits()
        {
            return GetTaggedCombatants(Combat, requiredTagsOnUnit);
        }

        public override Text GetProgressText()
        {
            var text = base.GetProgressText();

            // Fills the two placeholders in the base progress text, for example
            // "[numberOfUnitsToDefendRemaining] of [numberOfUnitsToDefend]" becomes "2 of 3".
            text.Replace("[numberOfUnitsToDefendRemaining]", numberOfUnitsToDefendRemaining.ToString());
            text.Replace("[numberOfUnitsToDefend]", numberOfUnitsToDefend.ToString());
            return text;
        }

        /// <summary>
        /// Counts every tagged combatant that is not dead, units and buildings alike, and
        /// overwrites the remaining count with that total.
        /// </summary>
        public override void UpdateCounts()
        {
            base.UpdateCounts();

            var euList = GetTargetUnits();
            
            int enemiesRemaining = 0;
            for (int index = 0; index < euList.Count; ++index) 
            {
                var actor = euList[index];
                if (actor.IsDead)
                {
                    continue;
                }

                enemiesRemaining++;
            }

            numberOfUnitsToDefendRemaining = enemiesRemaining;
        }

        #endregion

        #region EncounterObject

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);

            // OnBuildingSpawned is tracked and subscribed here but defined outside this class.
            messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, OnActorDestroyed);
            messageMemory.TrackMethod(MessageCenterMessageType.OnUnitSpawned, OnActorSpawned);
            messageMemory.TrackMethod(MessageCenterMessageType.OnBuildingSpawned, OnBuildingSpawned);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            // Handlers are subscribed before the base subscriptions run.
            messageMemory.Subscribe(MessageCenterMessageType.OnUnitSpawned, OnActorSpawned, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnActorDestroyed, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnBuildingSpawned, OnBuildingSpawned, shouldAdd);

            base.SubscribeToMessages(shouldAdd);
        }

        #endregion

        #region BaseEncounterObjective

        public override bool CheckForSuccess()
        {
            base.CheckForSuccess();

            // always return false because this objective to succeed, this is the good guy objective
            // who wants to survive forever.
            return false;
        }

        public override bool CheckForFailure()
        {
            // Fails once fewer targets are alive than required, or none remain. With
            // numberOfUnitsToDefend 3, four living targets pass and two fail. The zero test also
            // fails an objective whose required count is 0.
            if (numberOfUnitsToDefendRemaining < numberOfUnitsToDefend || numberOfUnitsToDefendRemaining == 0)
            {
                LogObjective(
                    $"Objective Failed: numberOfUnitsToDefendRemaining[{numberOfUnitsToDefendRemaining}] < numberOfUnitsToDefend[{numberOfUnitsToDefend}] OR numberOfUnitsToDefendRemaining[{numberOfUnitsToDefendRemaining}] == 0.");
                return true;
            }

            return false;
        }

        private void OnActorSpawned(MessageCenterMessage message)
        {
            QueueCheckObjective();
        }

        private void OnActorDestroyed(MessageCenterMessage message)
        {
            QueueCheckObjective();
        }

        public bool IsDefendTarget(ITaggedItem actor)
        {
            // A unit qualifies only if its encounter tags contain every required tag; extra tags
            // do not matter.
            return actor.EncounterTags.ContainsAll(requiredTagsOnUnit);
        }

        public override bool DoesObjectiveTargetThisTagset(TagSet tags)
        {
            return tags.ContainsAll(requiredTagsOnUnit);
        }

        #endregion

        #region ISerializable (archetype only)

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            var val = base.Validate(encounterObjectDict);
            EncounterObjectValidationEntry validationEntry;

            if (numberOfUnitsToDefend <= 0)
            {
                validationEntry = EncounterObjectValidationEntry.RequiredMinimumValue(this, this.name, "numberOfUnitsToDefend", 1, numberOfUnitsToDefend);
                val.Add(validationEntry);
            }

            if (requiredTagsOnUnit.Count == 0)
            {
                validationEntry = EncounterObjectValidationEntry.TagSetCantBeEmpty(this, this.name, "requiredTagsOnUnit");
                val.Add(validationEntry);
            }
            else
            {
                // Building checks run only when there are tags to match.
                val.AddRange(ValidateObjectiveBuildingsAreMarkedAsObjectiveTargets(encounterObjectDict, requiredTagsOnUnit));
            }

            return val;
        }

        public override int Size()
        {
            // Must match Save: the tag set's size plus one int for numberOfUnitsToDefend.
            return base.Size() +
                   requiredTagsOnUnit.Size() +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            requiredTagsOnUnit.Save(stream);
            stream.PutInt(numberOfUnitsToDefend);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            // A new TagSet is created before loading so no tags from the old set remain; fields
            // are read in the same order Save writes them.
            requiredTagsOnUnit = new TagSet();
            requiredTagsOnUnit.Load(stream);
            numberOfUnitsToDefend = stream.GetInt();
        }
        
        // extra encounter layer data
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<DefendXUnitsForeverObjective>(this);
        }
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<DefendXUnitsForeverObjective>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<DefendXUnitsForeverObjective>(new DefendXUnitsForeverObjective());
        }

        #endregion
    }
}
