/*
 * Passes when any living spotter unit has line of sight to any living target unit, with each group
 * chosen by encounter tags. Evaluate gathers both groups through
 * ObjectiveGameLogic.GetTaggedCombatants, then checks spotter-target pairs in list order and
 * returns on the first sighting, logging the pair it found. Validate requires both tag sets to be
 * non-empty. Save and Load have empty bodies, and Size returns zero, so nothing goes through the
 * stream.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Serialization;
using UnityEngine;


namespace BattleTech.Framework
{
    [SerializableContract("CanUnitsSeeTargetUnitsConditional")]
    public class CanUnitsSeeTargetUnitsConditional : DesignConditional
    {
        [SerializableMember(SerializationTarget.All)]
        public ZENVORIA.Collections.TagSet requiredTagsOnSpotterUnits = new ZENVORIA.Collections.TagSet(BattletechConstants.EncounterTags);

        [SerializableMember(SerializationTarget.All)]
        public ZENVORIA.Collections.TagSet requiredTagsOnTargetUnits = new ZENVORIA.Collections.TagSet(BattletechConstants.EncounterTags);

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            base.Evaluate(message,responseName);

            // Both lists are rebuilt on each evaluation, so units that gain or lose tags between
            // calls are picked up.
            List<ICombatant> spotterUnits = ObjectiveGameLogic.GetTaggedCombatants(this.combat, this.requiredTagsOnSpotterUnits);
            List<ICombatant> targetUnits = ObjectiveGameLogic.GetTaggedCombatants(this.combat, this.requiredTagsOnTargetUnits);
            for (int i = 0; i < spotterUnits.Count; ++i)
            {
                // A spotter must be an AbstractActor, because HasLOSToTargetUnit is called on that
                // type; other combatants are skipped, while targets may be any ICombatant.
                var spotter = spotterUnits[i] as AbstractActor;
                if (spotter == null || spotterUnits[i].IsDead)
                {
                    continue;
                }
                for (int j = 0; j < targetUnits.Count; ++j)
                {
                    var targetUnit = targetUnits[j];
                    if (targetUnit.IsDead)
                    {
                        continue;
                    }
                    // The first pair with line of sight ends the search. For example, 3 spotters
                    // and 4 targets mean at most 12 checks, and fewer when a sighting comes early.
                    if (spotter.HasLOSToTargetUnit(targetUnit))
                    {
                        string logMessage = String.Format("Spotter Unit [{0}] can see [{1}]", spotter.LogDisplayName, targetUnit.LogDisplayName);
                        LogEvaluationPassed(logMessage, responseName);
                        return true;
                    }
                }
            }
            // Also reached when either tagged list is empty or every candidate in it is dead.
            LogEvaluationFailed("No spotter units could see any of the target units.", responseName);

            return false;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var errors = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            // An empty tag set is reported for each side, with the field path naming which one.
            if ( requiredTagsOnSpotterUnits.Count == 0 )
            {
                var error = EncounterObjectValidationEntry.TagSetCantBeEmpty(containingObject, containingObjectName, "CanUnitsSeeTargetUnitsConditional.requiredTagsOnSpotterUnits");
                errors.Add(error);
            }
            if ( requiredTagsOnTargetUnits.Count == 0 )
            {
                var error = EncounterObjectValidationEntry.TagSetCantBeEmpty(containingObject, containingObjectName, "CanUnitsSeeTargetUnitsConditional.requiredTagsOnTargetUnits");
                errors.Add(error);
            }

            return errors;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
        } //End function: ReattachReferences

        public override int Size()
        {
            return 0;
        } //End function: Size

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
        }
    } //End class: CanUnitsSeeTargetUnitsConditional
} //End namespace: BattleTech.Framework
