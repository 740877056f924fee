/*
 * Combines the conditionals held in conditionalList into one result, using the rule in
 * whichMustBeTrue. Evaluate walks the list in order and stops at the first child that decides the
 * outcome, so later children are not evaluated. Every lifecycle override first calls its base
 * version and then calls the same method on each child, reaching the child through the box's
 * CargoVTwo. The serial-box and reference-reattachment methods call the boxes themselves instead.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.Framework {
    [SerializableContract("GenericCompoundConditional")]
    public class GenericCompoundConditional : DesignConditional {
        /// <summary>
        /// Children to combine. The list starts empty, so every loop runs zero times rather than
        /// meeting null, and Validate reports an empty list as a missing required field.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] [ArraySerializationOptions(ArraySerializationOptions.None)]
        public DesignConditionalBox[] conditionalList = new DesignConditionalBox[0];
        /// <summary>
        /// Rule for combining the children, defaulting to All. Any, All and None are the handled
        /// values; any other value skips every early exit and lands in the final else, which fails.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public LogicEvaluation whichMustBeTrue = LogicEvaluation.All;

        public override bool Evaluate(MessageCenterMessage message, string responseName) {
            // The base call runs first, but its return value takes no part in the result.
            base.Evaluate(message, responseName);
            // The early exits are: Any passes on the first true child, All fails on the first
            // false child, and None fails on the first true child. Example with All and children
            // [true, false, true]: index 0 continues, index 1 returns false, and index 2 is never
            // evaluated.
            for (int i = 0; i < conditionalList.Length; i++) {
                bool isTrue = conditionalList[i].CargoVTwo.Evaluate(message, responseName);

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

            // Reached only when no child forced an early exit. That means every child agreed with
            // All or None, or no child was true under Any. An empty list therefore passes for All
            // and None and fails for Any.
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
            // Base entries come first, then the empty-list error, then each child's entries in
            // list order.
            List<EncounterObjectValidationEntry> results =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);

            if (conditionalList.Length == 0) {
                var conditionlistError = EncounterObjectValidationEntry.MissingRequiredField(containingObject,
                    containingObjectName, "GenericCompoundConditional.conditionalList");
                results.Add(conditionlistError);
            }

            for (int i = 0; i < conditionalList.Length; i++) {
                results.AddRange(conditionalList[i].CargoVTwo.Validate(encounterObjectDict, containingObject,
                    containingObjectName));
            }

            return results;
        }

        /// <summary>
        /// Children are initialised after the base, in list order.
        /// </summary>
        public override void AlwaysInit(CombatGameState combat) {
            base.AlwaysInit(combat);
            for (int i = 0; i < conditionalList.Length; i++) {
                conditionalList[i].CargoVTwo.AlwaysInit(combat);
            }
        }

        public override void BeforeSave() {
            base.BeforeSave();
            for (int i = 0; i < conditionalList.Length; i++) {
                conditionalList[i].CargoVTwo.BeforeSave();
            }
        }

        public override void EncounterResume(LoadRequest loadRequest) {
            base.EncounterResume(loadRequest);
            for (int i = 0; i < conditionalList.Length; i++) {
                conditionalList[i].CargoVTwo.EncounterResume(loadRequest);
            }
        }

        public override void WillLoadFromSave() {
            base.WillLoadFromSave();
            for (int i = 0; i < conditionalList.Length; i++) {
                conditionalList[i].CargoVTwo.WillLoadFromSave();
            }
        }

        public override void ContractInitialize() {
            base.ContractInitialize();
            for (int i = 0; i < conditionalList.Length; i++) {
                conditionalList[i].CargoVTwo.ContractInitialize();
            }
        }

        /// <summary>
        /// Children are boxed before the base call, while LoadSerialBoxData runs the base first and
        /// then unboxes the children.
        /// </summary>
        public override void SaveSerialBoxData() {
            for (int i = 0; i < conditionalList.Length; i++) {
                conditionalList[i].SaveSerialBox();
            }

            base.SaveSerialBoxData();
        }

        public override void LoadSerialBoxData() {
            base.LoadSerialBoxData();
            for (int i = 0; i < conditionalList.Length; i++) {
                conditionalList[i].LoadSerialBox();
            }
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
            for (int i = 0; i < conditionalList.Length; i++) {
                conditionalList[i].ReattachReferences(encounterObjectDictionary);
            }
        }


        /// <summary>
        /// Reports zero bytes, matching Save and Load, which write and read nothing.
        /// </summary>
        public override int Size() {
            return 0;
        }

        public override void Save(SerializationStream stream) { }


        public override void Load(SerializationStream stream) { }
    }
}
