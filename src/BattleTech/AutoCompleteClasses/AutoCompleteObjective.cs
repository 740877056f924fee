/*
 * Completes one referenced objective on demand, unless the objective's enclosing chunk starts as
 * contract-controlled, in which case it only logs a skip message. CompleteObjective resolves the
 * objective by GUID through the combat item registry and checks the parent chunk's starting
 * status. It then passes the completion type, force flag and silent flag to the objective's own
 * CompleteObjective. Validate checks only the objective reference, and the log helpers prefix each
 * message with the auto-complete name and the objective's display name.
 */
using System;
using System.Collections.Generic;
using BattleTech.Framework;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.AutoCompleteClasses
{
    [Serializable]
    public class AutoCompleteObjective
    {
        public ObjectiveRef objectiveRef = new ObjectiveRef();

        public CompleteObjectiveType completeObjectiveType;

        /// <summary>
        /// Passed unchanged as the last argument of ObjectiveGameLogic.CompleteObjective, and true
        /// unless data sets it otherwise.
        /// </summary>
        public bool completeSilently = true;

        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("EncounterLogic");

        public AutoCompleteObjective()
        {
            
        }

        /// <summary>
        /// forceCompleteObjective and autoCompleteName go straight through to the objective, and
        /// combat only supplies the item registry used for the lookup.
        /// </summary>
        public void CompleteObjective(bool forceCompleteObjective, CombatGameState combat, string autoCompleteName)
        {
            ObjectiveGameLogic objective = combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(this.objectiveRef.EncounterObjectGuid);

            // If the objective is part of a chunk that wasn't set to turn on when the encounter layer started,
            // we skip completing this particular objective.
            if (objective.GetComponentInParent<EncounterChunkGameLogic>().startingStatus == EncounterObjectStatus.ControlledByContract)
            {
                // The format string has no placeholders, so string.Format returns the text
                // unchanged.
                string errorString = string.Format("Skipping objective because this objective belongs to a ContractControlled Chunk that was not enabled by the contract.");
                this.LogMessage(autoCompleteName, objective, errorString);
            }
            else
            {
                objective.CompleteObjective(autoCompleteName, this.completeObjectiveType, forceCompleteObjective, this.completeSilently);
            }
        } //End function: CompleteObjective

        public List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var errors = new List<EncounterObjectValidationEntry>();

            errors.AddRange(this.objectiveRef.Validate(encounterObjectDict, containingObject, containingObjectName, "AutoCompleteObjective.objectiveRef"));

            return errors;
        }

        public void LogMessage(string autoCompleteName, ObjectiveGameLogic objective, string message)
        {
            logger.Log(this.BuildLogMessage(autoCompleteName, objective, message));
        }

        public string BuildLogMessage(string autoCompleteName, ObjectiveGameLogic objective, string message)
        {
            // For example, autoCompleteName "Gate", display name "Hold" and message "done" give
            // "AutoComplete[Gate] Objective[Hold] - done".
            return string.Format("AutoComplete[{0}] Objective[{1}] - {2}", autoCompleteName, objective.DisplayName, message);
        }
    }
}
