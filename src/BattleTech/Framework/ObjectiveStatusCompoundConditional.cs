/*
 * Combines several objective-status checks into one result, using the same Any, All and None
 * early-exit rules as the generic compound. Each entry here is an ObjectiveStatusEvaluation tested
 * directly against the combat state, not a full conditional. Unlike the generic compound, this
 * class writes its fields to a serialization stream. Size, Save and Load cover the combining rule
 * first and then the entry array, and all three must keep that order.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.Framework {
    [SerializableContract("ObjectiveStatusCompoundConditional")]
    public class ObjectiveStatusCompoundConditional : DesignConditional {
        /// <summary>
        /// Entries are evaluated in array order; Validate flags an empty array.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] [ArraySerializationOptions(ArraySerializationOptions.None)]
        public ObjectiveStatusEvaluation[] objectiveList = new ObjectiveStatusEvaluation[0];

        /// <summary>
        /// Rule for combining entries, defaulting to All; any other value than Any, All or None
        /// ends in the final failing branch.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public LogicEvaluation whichMustBeTrue = LogicEvaluation.All;

        public override bool Evaluate(MessageCenterMessage message, string responseName) {
            base.Evaluate(message, responseName);

            for (int i = 0; i < objectiveList.Length; i++) {
                // Each entry looks up its objective in combat's item registry, so combat must be
                // available before Evaluate runs.
                bool isTrue = objectiveList[i].EvaluateObjectiveStatus(combat);

                // Example with Any and entries [false, true]: index 0 continues and index 1
                // returns true. With None and entries [false, false], the loop ends and the
                // fallback below passes.
                if (isTrue && whichMustBeTrue == LogicEvaluation.Any) {
                    LogEvaluationPassed("Since 'ANY' is true, this compound conditional passes.", responseName);
                    return true;
                } else if (!isTrue && whichMustBeTrue == LogicEvaluation.All) {
                    LogEvaluationFailed("Since 'ALL' is true, this compound conditional fails.", responseName);
                    return false;
                } else if (isTrue && whichMustBeTrue == LogicEvaluation.None) {
                    LogEvaluationFailed("Since 'NONE' is true, this compound conditional fails.", responseName);
                    return false;
                }
            }

            // With no early exit, All and None pass and Any fails; an empty array gives these same
            // outcomes.
            if (whichMustBeTrue == LogicEvaluation.All || whichMustBeTrue == LogicEvaluation.None) {
                LogEvaluationPassed($"Because '{whichMustBeTrue}' were true.", responseName);
                return true;
            } else {
                LogEvaluationFailed($"Because '{whichMustBeTrue}' were not true.", responseName);
                return false;
            }
        }


        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict,
            EncounterObjectGameLogic containingObject, string containingObjectName) {
            List<EncounterObjectValidationEntry> results =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);

            if (objectiveList.Length == 0) {
                var conditionlistError = EncounterObjectValidationEntry.MissingRequiredField(containingObject,
                    containingObjectName, "ObjectiveStatusCompoundConditional.objectiveList");
                results.Add(conditionlistError);
            }

            for (int i = 0; i < objectiveList.Length; i++) {
                results.AddRange(objectiveList[i].Validate(encounterObjectDict, containingObject,
                    containingObjectName));
            }

            return results;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
            for (int i = 0; i < objectiveList.Length; i++) {
                objectiveList[i].ReattachReferences(encounterObjectDictionary);
            }
        }

        /// <summary>
        /// Must total exactly what Save writes: the enum, then the array written with the same
        /// false flag.
        /// </summary>
        public override int Size() {
            var size = 0;
            size += ZENVORIA.Util.Serialization.StorageSpaceEnum<LogicEvaluation>(whichMustBeTrue);
            size += ZENVORIA.Util.Serialization.StorageSpaceArray<ObjectiveStatusEvaluation>(objectiveList, false);
            return size;
        }

        public override void Save(SerializationStream stream) {
            stream.PutEnum<LogicEvaluation>(whichMustBeTrue);
            stream.PutArray<ObjectiveStatusEvaluation>(objectiveList, false);
        }

        /// <summary>
        /// Reads in the order Save wrote and assigns a newly read array to objectiveList.
        /// </summary>
        public override void Load(SerializationStream stream) {
            whichMustBeTrue = stream.GetEnum<LogicEvaluation>();
            objectiveList = stream.GetUniformArray<ObjectiveStatusEvaluation>();
        }
    }
}
