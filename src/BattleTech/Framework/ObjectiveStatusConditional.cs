/*
 * Checks a single objective against one configured status each time a trigger evaluates it, and
 * logs why it passed or failed. The objective is looked up by GUID in combat's item registry on
 * every call, so the result follows the objective's current state. Each status kind maps to one
 * property of the objective, and an unset or unrecognised kind fails. Validate flags a bad
 * objective reference, and also an objectiveStatus still left at INVALID_UNSET.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.Framework {
    [SerializableContract("ObjectiveStatusConditional")]
    public class ObjectiveStatusConditional : DesignConditional {
        /// <summary>
        /// Reference to the objective; Evaluate uses only its GUID.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public ObjectiveRef objective = new ObjectiveRef();

        /// <summary>
        /// Starts as INVALID_UNSET, which Evaluate sends to the failing default case and Validate
        /// reports as an error.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public ObjectiveStatusEvaluationType objectiveStatus = ObjectiveStatusEvaluationType.INVALID_UNSET;

        public override bool Evaluate(MessageCenterMessage message, string responseName) {
            base.Evaluate(message, responseName);
            // Every branch, including default, reads the looked-up objective, so the referenced
            // objective must be in the registry when this runs.
            ObjectiveGameLogic actualObjective =
                combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(objective.EncounterObjectGuid);

            string reason;
            switch (objectiveStatus) {
                // InProgress reads IsInProgress directly; each log line names the objective by its
                // DisplayName.
                case ObjectiveStatusEvaluationType.InProgress:
                    if (actualObjective.IsInProgress) {
                        reason = $"Objective[{actualObjective.DisplayName}] is in progress.";
                        LogEvaluationPassed(reason, responseName);
                        return true;
                    } else {
                        reason = $"Objective[{actualObjective.DisplayName}] is NOT in progress.";
                        LogEvaluationFailed(reason, responseName);
                        return false;
                    }

                // As in ObjectiveStatusEvaluation, NotInProgress is the negation of IsInProgress.
                case ObjectiveStatusEvaluationType.NotInProgress:
                    if (!actualObjective.IsInProgress) {
                        reason = $"Objective[{actualObjective.DisplayName}] is NOT in progress.";
                        LogEvaluationPassed(reason, responseName);
                        return true;
                    } else {
                        reason = $"Objective[{actualObjective.DisplayName}] is in progress.";
                        LogEvaluationFailed(reason, responseName);
                        return false;
                    }

                // Failed and Success each compare CurrentObjectiveStatus with one exact value, so
                // any other status fails both.
                case ObjectiveStatusEvaluationType.Failed:
                    if (actualObjective.CurrentObjectiveStatus == ObjectiveStatus.Failed) {
                        reason = $"Objective[{actualObjective.DisplayName}] is Failed.";
                        LogEvaluationPassed(reason, responseName);
                        return true;
                    } else {
                        reason = $"Objective[{actualObjective.DisplayName}] is NOT Failed.";
                        LogEvaluationFailed(reason, responseName);
                        return false;
                    }

                case ObjectiveStatusEvaluationType.Success:
                    if (actualObjective.CurrentObjectiveStatus == ObjectiveStatus.Succeeded) {
                        reason = $"Objective[{actualObjective.DisplayName}] is Succeeded.";
                        LogEvaluationPassed(reason, responseName);
                        return true;
                    } else {
                        reason = $"Objective[{actualObjective.DisplayName}] is NOT Succeeded.";
                        LogEvaluationFailed(reason, responseName);
                        return false;
                    }

                // Complete uses the objective's IsComplete property, not a CurrentObjectiveStatus
                // comparison.
                case ObjectiveStatusEvaluationType.Complete:
                    if (actualObjective.IsComplete) {
                        reason = $"Objective[{actualObjective.DisplayName}] is Complete.";
                        LogEvaluationPassed(reason, responseName);
                        return true;
                    } else {
                        reason = $"Objective[{actualObjective.DisplayName}] is NOT Complete.";
                        LogEvaluationFailed(reason, responseName);
                        return false;
                    }

                // Reached for INVALID_UNSET or any kind without a case; the log line includes the
                // raw value that was configured.
                default:
                    reason =
                        $"Objective[{actualObjective.DisplayName}] status is weird! [{objectiveStatus}]";
                    LogEvaluationFailed(reason, responseName);
                    return false;
            }
        }


        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict,
            EncounterObjectGameLogic containingObject, string containingObjectName) {
            List<EncounterObjectValidationEntry> results =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);
            results.AddRange(objective.Validate(encounterObjectDict, containingObject, containingObjectName,
                "ObjectiveStatusConditional.Objective"));

            // The objective reference is validated separately above, and this check adds its own
            // entry only for the unset status, so one conditional can report two errors at once.
            if (objectiveStatus == ObjectiveStatusEvaluationType.INVALID_UNSET) {
                var statusError = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject,
                    containingObjectName, "objectiveStatus");
                results.Add(statusError);
            }

            return results;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
            objective.ReattachReference(encounterObjectDictionary);
        }
    }
}
