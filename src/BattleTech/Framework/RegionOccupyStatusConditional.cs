/*
 * Decides whether a group of units occupies a region completely, not at all, or partly. On each
 * evaluation, ObjectiveGameLogic.GetTaggedCombatants finds the group from a lance reference and a
 * unit tag set, and only living members are counted. Validate requires a lance or non-empty tags,
 * and a regionOccupation other than INVALID_UNSET.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.Framework {
    [SerializableContract("RegionOccupyStatusConditional")]
    public class RegionOccupyStatusConditional : DesignConditional {
        /// <summary>
        /// Lance whose units form the group, used alongside requiredTagsOnUnit.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef requiredLance = new LanceSpawnerRef();

        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnUnit;

        /// <summary>
        /// Region tested with IsInRegion through its GUID.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public RegionRef region = new RegionRef();

        /// <summary>
        /// Starts as INVALID_UNSET, which falls to the failing default case.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public RegionOccupationEvaluationType regionOccupation =
            RegionOccupationEvaluationType.INVALID_UNSET;

        public override bool Evaluate(MessageCenterMessage message, string responseName) {
            base.Evaluate(message, responseName);
            List<ICombatant> taggedUnits =
                ObjectiveGameLogic.GetTaggedCombatants(combat, requiredTagsOnUnit, requiredLance);
            // Dead units are left out of both counters, so a dead unit lying in the region neither
            // blocks NoneOccupy nor satisfies SomeOccupy or AllOccupy.
            int numLiveCombatants = 0;
            int numInRegion = 0;
            for (int i = 0; i < taggedUnits.Count; i++) {
                ICombatant combatant = taggedUnits[i];

                if (!combatant.IsDead) {
                    numLiveCombatants++;
                }

                if (combatant.IsInRegion(region.EncounterObjectGuid) && !combatant.IsDead) {
                    numInRegion++;
                }
            }

            switch (regionOccupation) {
                case RegionOccupationEvaluationType.AllOccupy:
                    // Needs at least one living unit, so if every tagged unit is dead or none are
                    // found, AllOccupy fails while NoneOccupy passes. Example: three tagged units
                    // with one dead and the two living both inside gives 2 == 2, which passes.
                    if (numLiveCombatants > 0 && numLiveCombatants == numInRegion) {
                        LogEvaluationPassed("All units are in the region", responseName);
                        return true;
                    } else {
                        LogEvaluationFailed("NOT All units are in the region", responseName);
                        return false;
                    }
                case RegionOccupationEvaluationType.NoneOccupy:
                    // Passes when no living unit is inside, including when no units match at all.
                    if (numInRegion == 0) {
                        LogEvaluationPassed("No units are in the region", responseName);
                        return true;
                    } else {
                        LogEvaluationFailed("Some units are in the region", responseName);
                        return false;
                    }
                case RegionOccupationEvaluationType.SomeOccupy:
                    // One living unit inside the region is enough.
                    if (numInRegion > 0) {
                        LogEvaluationPassed("Some units are in the region", responseName);
                        return true;
                    } else {
                        LogEvaluationFailed("No  units are in the region", responseName);
                        return false;
                    }
                default:
                    LogEvaluationFailed($"Region status is weird. [{regionOccupation}]", responseName);
                    return false;
            }
        }


        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict,
            EncounterObjectGameLogic containingObject, string containingObjectName) {
            List<EncounterObjectValidationEntry> results =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);
            results.AddRange(region.Validate(encounterObjectDict, containingObject, containingObjectName,
                "ObjectiveStatusConditional.Objective"));
            requiredLance.Validate(encounterObjectDict, containingObject, containingObjectName,
                "RegionOccupyStatusConditional.RequiredLance");

            // Either filter alone is enough; only having neither is an error.
            if (requiredTagsOnUnit.Count == 0 && !requiredLance.HasGuid) {
                var tagsError = EncounterObjectValidationEntry.GenericGameLogicError(containingObject,
                    containingObjectName,
                    "You must have a RequiredLance set OR have a non-empty RequiredTagsOnUnit");
                results.Add(tagsError);
            }

            if (regionOccupation == RegionOccupationEvaluationType.INVALID_UNSET) {
                var statusError = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject,
                    containingObjectName, "RegionOccupyStatusConditional.regionOccupation");
                results.Add(statusError);
            }

            return results;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
            region.ReattachReference(encounterObjectDictionary);
            requiredLance.ReattachReference(encounterObjectDictionary);
        }
    }
}
