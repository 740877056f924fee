/*
 * Completes once every combatant tagged with all of requiredTagsOnUnit is dead, and has no failure
 * condition. UpdateCounts walks the tagged combatants, splits them into killed and remaining
 * counts, and stores the total. CheckForSuccess passes when the remaining count is zero, and the
 * progress text reports killed over total. Destruction and building-spawn messages only queue an
 * objective check. Size, Save and Load add nothing beyond the base class, so the tags and counts
 * here are not written to the save stream.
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
    [SerializableContract("DestroyAllTaggedObjective")]
    public class DestroyAllTaggedObjective : ObjectiveGameLogic
    {
        public TagSet requiredTagsOnUnit;
        public int targetUnitCount;
        public int killedUnitsSoFar;
        /// <summary>
        /// Only UpdateCounts sets this, and CheckForSuccess reads it. It is not shown in the
        /// progress text.
        /// </summary>
        private int numberOfUnitsRemaining;
        public override List<ICombatant> GetTargetUnits()
        {
            return GetTaggedCombatants(Combat, requiredTagsOnUnit);
        }

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, this.OnADudeHathDied);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnBuildingSpawned, this.OnBuildingSpawned);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnADudeHathDied, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnBuildingSpawned, OnBuildingSpawned, shouldAdd);
            base.SubscribeToMessages(shouldAdd);
        }

        private void OnADudeHathDied(MessageCenterMessage message)
        {
            QueueCheckObjective();
        }

        public override bool CheckForSuccess()
        {
            base.CheckForSuccess();
            // Zero remaining also counts as success when no unit carries the tags, because the
            // count then stays 0.
            if (this.numberOfUnitsRemaining == 0)
            {
                LogObjective($"Objective Successful everbody with these tags is dead: {this.requiredTagsOnUnit}");
                return true;
            }
            return false;
        }

        public override bool CheckForFailure()
        {
            // Never fails; the base result is discarded.
            base.CheckForFailure();
            return false;
        }

        public override void UpdateCounts()
        {
            base.UpdateCounts();
            List<ICombatant> targetUnits = GetTargetUnits();
            // All three counters are reset on each pass, so they describe the current target list
            // rather than accumulating. For example, five tagged units with two dead gives
            // targetUnitCount 5, killedUnitsSoFar 2 and 3 remaining.
            this.numberOfUnitsRemaining = 0;
            this.killedUnitsSoFar = 0;
            this.targetUnitCount = targetUnits.Count;
            for (int i = 0; i < targetUnits.Count; i++)
            {
                if (targetUnits[i].IsDead)
                {
                    this.killedUnitsSoFar += 1;
                }
                else
                {
                    this.numberOfUnitsRemaining += 1;
                }
            }
        }

        public override Localize.Text GetProgressText()
        {
            Localize.Text ret =  base.GetProgressText();
            ret.Replace("[targetUnitCount]", this.targetUnitCount.ToString());
            ret.Replace("[killedUnitsSoFar]", this.killedUnitsSoFar.ToString());
            // Killed over total, formatted with P0: 2 of 5 yields 40 percent.
            ret.Replace("[percentageComplete]", ((float)this.killedUnitsSoFar / this.targetUnitCount).ToString("P0", CultureInfo.InvariantCulture));

            return ret;
        }

        public override bool DoesObjectiveTargetThisTagset(TagSet tags)
        {
            return tags.ContainsAll(this.requiredTagsOnUnit);
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> baseValidation = base.Validate(encounterObjectDict);

            // An empty tag set is reported. Otherwise, buildings matching the tags are checked for
            // being marked as objective targets.
            if (this.requiredTagsOnUnit.Count == 0)
            {
                EncounterObjectValidationEntry validation = EncounterObjectValidationEntry.TagSetCantBeEmpty(
                        this,
                        base.name,
                        "requiredTagsOnUnits");
                baseValidation.Add(validation);
            }
            else
            {
                baseValidation.AddRange(this.ValidateObjectiveBuildingsAreMarkedAsObjectiveTargets(encounterObjectDict, this.requiredTagsOnUnit));
            }

        
            return baseValidation;
        }

        public override int Size()
        {
            // Size, Save and Load defer entirely to the base, so the stream layout is the same as
            // ObjectiveGameLogic's.
            return base.Size();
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
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new DestroyAllTaggedObjective());
        }
    }
}
