/*
 * Counts the living units that carry every required tag and compares that count with numberOfAlive
 * using the configured operator. The count is taken fresh on each evaluation. The log message
 * shows both sides and the operator's symbol. Validate requires a non-empty tag set and a target
 * that is not negative.
 */
using System.Collections.Generic;
using System.Linq;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;
using static Utilities;

namespace BattleTech.Framework {
    [SerializableContract("SeeWhoIsAliveConditional")]
    public class SeeWhoIsAliveConditional : DesignConditional {
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnUnit = new TagSet();

        /// <summary>
        /// Applied as living count, then operator, then numberOfAlive. Example: four tagged units
        /// with one dead, compared by greater-than against 2, gives 3 &gt; 2, which passes.
        /// </summary>
        [Tooltip(
            "This will evaluate as if numberOfAlive is the second operand. So if you used GreaterThan - it would evaluate to true when actual CountOfActors > configured numberOfAlive")]
        [SerializableMember(SerializationTarget.All)]
        public Operator comparisson = Operator.Equal;

        /// <summary>
        /// Target count; Validate reports any value below zero.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public int numberOfAlive = 0;

        public override bool Evaluate(MessageCenterMessage message, string responseName) {
            base.Evaluate(message, responseName);
            // Dead combatants are filtered out after the tag lookup, so only the living count is
            // compared.
            int reallyAlive = ObjectiveGameLogic.GetTaggedCombatants(combat, requiredTagsOnUnit)
                .FindAll(delegate(ICombatant combatant) { return !combatant.IsDead; }).Count;
            bool evaluationPass = MathUtils.EvaluateComparison(reallyAlive, comparisson, numberOfAlive);
            string reason = $"Combatant Count [{reallyAlive}] {MathUtils.GetSymbolText(comparisson)} Number of Alive [{numberOfAlive}]";
            if (evaluationPass) {
                LogEvaluationPassed(reason, responseName);
                return true;
            } else {
                LogEvaluationFailed(reason, responseName);
                return false;
            }
        }


        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict,
            EncounterObjectGameLogic containingObject, string containingObjectName) {
            List<EncounterObjectValidationEntry> results =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);

            if (requiredTagsOnUnit.Count == 0) {
                var argumentError =
                    EncounterObjectValidationEntry.TagSetCantBeEmpty(containingObject, containingObjectName,
                        "SeeWhoIsAliveConditional.requiredTagsForKillingUnit");
                results.Add(argumentError);
            }

            if (numberOfAlive < 0) {
                var argumentError =
                    EncounterObjectValidationEntry.RequiredMinimumValue(containingObject, containingObjectName,
                        "SeeWhoIsAliveConditional.numberOfAlive", 0, numberOfAlive);
                results.Add(argumentError);
            }

            return results;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
        }


        /// <summary>
        /// Zero bytes, in step with Save and Load, which write and read nothing.
        /// </summary>
        public override int Size() {
            return 0;
        }

        public override void Save(SerializationStream stream) { }


        public override void Load(SerializationStream stream) { }
    }
}
