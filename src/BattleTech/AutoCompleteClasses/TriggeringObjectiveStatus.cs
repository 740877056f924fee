/*
 * Tests whether one referenced objective is in a required state, and lets a list of these tests
 * gate an auto-complete. Evaluate looks the objective up by GUID. It passes at once if the
 * objective's enclosing chunk starts as contract-controlled, and otherwise compares the objective
 * against the chosen ObjectiveStatusEvaluationType, logging a PASSED or FAILED line.
 * CheckTriggeringObjectiveList runs Evaluate over a list, skips objectives whose status is Ignored
 * and stops at the first failure. Validate and ReattachReferences delegate to the objective
 * reference, and Validate also rejects an unset evaluation type.
 */
using System;
using System.Collections.Generic;
using BattleTech.Framework;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.AutoCompleteClasses
{
    [Serializable]
    public class TriggeringObjectiveStatus
    {
        public ObjectiveRef objective = new ObjectiveRef();

        /// <summary>
        /// The state Evaluate requires: Validate reports INVALID_UNSET, and in Evaluate any value
        /// without a case falls through to a logged failure.
        /// </summary>
        public ObjectiveStatusEvaluationType objectiveStatus;

        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("EncounterLogic");

        /// <summary>
        /// The message argument is never read here, and CheckTriggeringObjectiveList passes null,
        /// while evaluatorName prefixes every log line this call writes.
        /// </summary>
        public bool Evaluate(MessageCenterMessage message, CombatGameState combat, string evaluatorName)
        {
            ObjectiveGameLogic encounterObject = combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(objective.EncounterObjectGuid);

            // If the objective is part of a chunk that wasn't set to turn on when the encounter layer started,
            // we auto-pass this particular objective.
            if (encounterObject.GetComponentInParent<EncounterChunkGameLogic>().startingStatus == EncounterObjectStatus.ControlledByContract)
            {
                string errorString = string.Format("Objective[{0}] is part of a contract controlled chunk that was never turned on. Auto-passing this one.", encounterObject.DisplayName);
                this.LogEvaluationPassed(errorString, evaluatorName);
                return true;
            } 
            
            // InProgress and NotInProgress read IsInProgress, and Complete reads IsComplete, while
            // Failed and Success compare CurrentObjectiveStatus for exact equality, so a Succeeded
            // objective fails the Failed case.
            switch (this.objectiveStatus)
            {
                case ObjectiveStatusEvaluationType.InProgress:
                    if (encounterObject.IsInProgress)
                    {
                        string errorString = string.Format("Objective[{0}] is in progress.", encounterObject.DisplayName);
                        this.LogEvaluationPassed(errorString, evaluatorName);
                        return true;
                    }
                    else
                    {
                        string errorString = string.Format("Objective[{0}] is NOT in progress.", encounterObject.DisplayName);
                        this.LogEvaluationFailed(errorString, evaluatorName);
                        return false;
                    }

                // The mirror of InProgress: it passes exactly when IsInProgress is false.
                case ObjectiveStatusEvaluationType.NotInProgress:
                    if (!encounterObject.IsInProgress)
                    {
                        string errorString = string.Format("Objective[{0}] is NOT in progress.", encounterObject.DisplayName);
                        this.LogEvaluationPassed(errorString, evaluatorName);
                        return true;
                    }
                    else
                    {
                        string errorString = string.Format("Objective[{0}] is in progress.", encounterObject.DisplayName);
                        this.LogEvaluationFailed(errorString, evaluatorName);
                        return false;
                    }

                case ObjectiveStatusEvaluationType.Failed:
                    if (encounterObject.CurrentObjectiveStatus == ObjectiveStatus.Failed)
                    {
                        string errorString = string.Format("Objective[{0}] is Failed.", encounterObject.DisplayName);
                        this.LogEvaluationPassed(errorString, evaluatorName);
                        return true;
                    }
                    else
                    {
                        string errorString = string.Format("Objective[{0}] is NOT Failed.", encounterObject.DisplayName);
                        this.LogEvaluationFailed(errorString, evaluatorName);
                        return false;
                    }

                case ObjectiveStatusEvaluationType.Success:
                    if (encounterObject.CurrentObjectiveStatus == ObjectiveStatus.Succeeded)
                    {
                        string errorString = string.Format("Objective[{0}] is Succeeded.", encounterObject.DisplayName);
                        this.LogEvaluationPassed(errorString, evaluatorName);
                        return true;
                    }
                    else
                    {
                        string errorString = string.Format("Objective[{0}] is NOT Succeeded.", encounterObject.DisplayName);
                        this.LogEvaluationFailed(errorString, evaluatorName);
                        return false;
                    }

                case ObjectiveStatusEvaluationType.Complete:
                    if (encounterObject.IsComplete)
                    {
                        string errorString = string.Format("Objective[{0}] is Complete.", encounterObject.DisplayName);
                        this.LogEvaluationPassed(errorString, evaluatorName);
                        return true;
                    }
                    else
                    {
                        string errorString = string.Format("Objective[{0}] is NOT Complete.", encounterObject.DisplayName);
                        this.LogEvaluationFailed(errorString, evaluatorName);
                        return false;
                    }
            }

            // Reached only for a value that no case handles, such as INVALID_UNSET, and the log
            // shows the raw enum value.
            string defaultErrorString = string.Format("Objective[{0}] status is weird! [{1}]", encounterObject.DisplayName, this.objectiveStatus);
            this.LogEvaluationFailed(defaultErrorString, evaluatorName);
            return false;
        }

        public List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var errors = new List<EncounterObjectValidationEntry>();

            errors.AddRange(this.objective.Validate(encounterObjectDict, containingObject, containingObjectName, "TriggeringObjectiveStatus.objective"));
            // An unset evaluation type can never select a real case in Evaluate, so it is reported
            // here under the field path TriggeringObjectiveStatus.objectiveStatus.
            if (this.objectiveStatus == ObjectiveStatusEvaluationType.INVALID_UNSET)
            {
                var error = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, containingObjectName, "TriggeringObjectiveStatus.objectiveStatus");
                errors.Add(error);
            }

            return errors;
        }

        public void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            this.objective.ReattachReference(encounterObjectDictionary);
        }

        /// <summary>
        /// Returns true for an empty list and for a list whose objectives are all Ignored. For
        /// example, with [A Ignored, B failing, C], A is skipped and B fails. The parent object
        /// then logs B's title and GUID, C is never evaluated, and the result is false.
        /// </summary>
        public static bool CheckTriggeringObjectiveList(EncounterObjectGameLogic parentEncounterObject, string parentEncounterObjectName, List<TriggeringObjectiveStatus> triggeringObjectiveList, CombatGameState combat)
        {
            bool autoCompleteStatus = true;
            for (int i = 0; i < triggeringObjectiveList.Count; i++)
            {
                var triggeringObjectiveStatus = triggeringObjectiveList[i];
                // The Ignored check reads the status through the reference before Evaluate runs,
                // so an Ignored objective is skipped even when its chunk is contract-controlled.
                var objectiveStatus = triggeringObjectiveStatus.objective.GetEncounterObject(combat.ItemRegistry).CurrentObjectiveStatus;
                if (objectiveStatus == ObjectiveStatus.Ignored)
                {
                    continue;
                }
                // The parent's name is passed as evaluatorName, so each objective's PASSED or
                // FAILED line carries the parent object's name.
                if (!triggeringObjectiveStatus.Evaluate(null, combat, parentEncounterObjectName))
                {
                    autoCompleteStatus = false;
                    var objective = triggeringObjectiveStatus.objective.GetEncounterObject(combat.ItemRegistry);
                    string errorMessage = string.Format("AutoComplete Failed because of {0}[{1}]", objective.title, objective.GUID);
                    parentEncounterObject.LogMessage(errorMessage);
                    // no sense in continuing to evaluate once we've failed.
                    break;
                }
            }

            return autoCompleteStatus;
        }

        public void LogMessage(string message, string evaluatorName)
        {
            logger.Log(BuildLogMessage(message, evaluatorName));
        }

        public string BuildLogMessage(string message, string evaluatorName)
        {
            // GetType().Name puts the runtime type name in the log, giving for example
            // "Gate.TriggeringObjectiveStatus - PASSED - Objective[Hold] is Complete.".
            return string.Format("{0}.{1} - {2}", evaluatorName, this.GetType().Name, message);
        }

        public void LogEvaluationPassed(string message, string evaluatorName)
        {
            // Prefixing PASSED or FAILED lets one log helper serve both outcomes of Evaluate.
            string toLogString = string.Format("PASSED - {0}", message);
            this.LogMessage(toLogString, evaluatorName);
        }

        public void LogEvaluationFailed(string message, string evaluatorName)
        {
            string toLogString = string.Format("FAILED - {0}", message);
            this.LogMessage(toLogString, evaluatorName);
        }
    }
}
