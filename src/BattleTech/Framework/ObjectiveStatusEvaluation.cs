/*
 * Holds one objective reference and the status to test it for, as used by the entries of
 * ObjectiveStatusCompoundConditional. EvaluateObjectiveStatus answers the test against the live
 * objective without logging, leaving reporting to the caller. The type saves itself through Size,
 * Save and Load, writing the reference first and then the status enum, and it always asks to be
 * saved. Validate starts a new list, since there is no base result to extend.
 */
using System;
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech.Framework {
    [Serializable]
    [SerializableContract("ObjectiveStatusEvaluation")]
    public class ObjectiveStatusEvaluation : ISaveable {
        [SerializableMember(SerializationTarget.All)]
        public ObjectiveRef objective = new ObjectiveRef();

        [SerializableMember(SerializationTarget.All)]
        public ObjectiveStatusEvaluationType objectiveStatus = ObjectiveStatusEvaluationType.INVALID_UNSET;

        /// <summary>
        /// The combat state is passed in because this class holds none of its own; the objective is
        /// fetched by GUID on each call.
        /// </summary>
        public bool EvaluateObjectiveStatus(CombatGameState combat) {
            ObjectiveGameLogic actualObjective =
                combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(objective.EncounterObjectGuid);

            // Unset falls to the default case and returns false.
            switch (objectiveStatus) {
                case ObjectiveStatusEvaluationType.InProgress:
                    if (actualObjective.IsInProgress) {
                        return true;
                    } else {
                        return false;
                    }

                // NotInProgress is the exact negation of InProgress, so for any objective exactly
                // one of the two holds.
                case ObjectiveStatusEvaluationType.NotInProgress:
                    if (!actualObjective.IsInProgress) {
                        return true;
                    } else {
                        return false;
                    }

                case ObjectiveStatusEvaluationType.Failed:
                    if (actualObjective.CurrentObjectiveStatus == ObjectiveStatus.Failed) {
                        return true;
                    } else {
                        return false;
                    }

                case ObjectiveStatusEvaluationType.Success:
                    if (actualObjective.CurrentObjectiveStatus == ObjectiveStatus.Succeeded) {
                        return true;
                    } else {
                        return false;
                    }

                // Here Complete means the status is Succeeded or Failed. Example: a Failed
                // objective passes Complete and Failed, but not Success.
                case ObjectiveStatusEvaluationType.Complete:
                    if (actualObjective.CurrentObjectiveStatus == ObjectiveStatus.Succeeded
                        || actualObjective.CurrentObjectiveStatus == ObjectiveStatus.Failed) {
                        return true;
                    } else {
                        return false;
                    }

                default:
                    return false;
            }
        }

        /// <summary>
        /// Byte count of the reference plus the enum, matching the two writes in Save.
        /// </summary>
        public int Size() {
            int size = 0;
            size += objective.Size();
            size += ZENVORIA.Util.Serialization.StorageSpaceEnum<ObjectiveStatusEvaluationType>(objectiveStatus);
            return size;
        }


        public void Save(SerializationStream stream) {
            objective.Save(stream);
            stream.PutEnum(objectiveStatus);
        }

        /// <summary>
        /// Reads the reference before the enum, in the same order Save writes them; if only one
        /// side's order changed, the stream would be misread.
        /// </summary>
        public void Load(SerializationStream stream) {
            objective.Load(stream);
            objectiveStatus = stream.GetEnum<ObjectiveStatusEvaluationType>();
        }

        public void LoadComplete() { }

        /// <summary>
        /// Always true, so entries are saved whatever their state.
        /// </summary>
        public bool ShouldSave() {
            return true;
        }

        public List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict,
            EncounterObjectGameLogic containingObject, string containingObjectName) {
            List<EncounterObjectValidationEntry> retval = new List<EncounterObjectValidationEntry>();
            retval.AddRange(objective.Validate(encounterObjectDict, containingObject, containingObjectName,
                "ObjectiveStatusCompoundConditional.Objective"));

            // The error's field name uses the ObjectiveStatusCompoundConditional prefix, so it
            // points at the compound that holds this entry.
            if (objectiveStatus == ObjectiveStatusEvaluationType.INVALID_UNSET) {
                var statusError = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject,
                    containingObjectName, "ObjectiveStatusCompoundConditional.objectiveStatus");
                retval.Add(statusError);
            }

            return retval;
        }

        public void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            objective.ReattachReference(encounterObjectDictionary);
        }
    }
}
