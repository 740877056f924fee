/*
 * Compares how many units a referenced defend objective still has against that objective's target
 * count shifted by an offset. Evaluate resolves the objective and computes numberOfUnitsToDefend +
 * relativeComparison. It then refreshes the objective with UpdateCounts and applies
 * comparisonOperator, with numberOfUnitsToDefendRemaining on the left and the computed value on
 * the right. The result is logged with the operator's symbol text. Save and Load have empty
 * bodies, and Size returns zero.
 */
using System.Collections.Generic;
using BattleTech.Designed;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Framework
{
    [SerializableContract("DefendXUnitsStatusConditional")]
    public class DefendXUnitsStatusConditional : DesignConditional
    {
        [SerializableMember(SerializationTarget.All)]
        public DefendXUnitsObjectiveRef defendXUnitsObjective = new DefendXUnitsObjectiveRef();

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("This number is added to X in the DefendXUnitsObjective. A zero in this variable will equal X. A 1 in this variable will equal X+1.")]
        public int relativeComparison;

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("<numberOfUnitsToDefend> <comparisonOperator> <numberOfUnitsToDefend + relativeComparison>")]
        public Operator comparisonOperator;

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            base.Evaluate(message, responseName);

            Designed.DefendXUnitsObjective defendXUnitsObjective = this.defendXUnitsObjective.GetEncounterObject(this.combat.ItemRegistry);

            // For example, numberOfUnitsToDefend 3 and relativeComparison -1 give a comparison
            // value of 2. This sum is read before UpdateCounts runs.
            int comparisonValue = defendXUnitsObjective.numberOfUnitsToDefend + this.relativeComparison;
            // Refreshing the counts first makes numberOfUnitsToDefendRemaining reflect the current
            // state when it is compared on the next line.
            defendXUnitsObjective.UpdateCounts();
            bool evaluationResult = MathUtils.EvaluateComparison(defendXUnitsObjective.numberOfUnitsToDefendRemaining, this.comparisonOperator, comparisonValue);

            string evaluationMessage = string.Format("numberOfUnitsToDefend[{0}] {1} comparisonValue[{2}]",
                                             defendXUnitsObjective.numberOfUnitsToDefendRemaining,
                                             MathUtils.GetSymbolText(this.comparisonOperator),
                                             comparisonValue);
            // Both branches log the same message, so the log shows the actual remaining count, the
            // operator and the comparison value.
            if (evaluationResult)
            {
                this.LogEvaluationPassed(evaluationMessage, responseName);
            }
            else
            {
                this.LogEvaluationFailed(evaluationMessage, responseName);
            }

            return evaluationResult;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var errors = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            this.defendXUnitsObjective.Validate(encounterObjectDict, containingObject, containingObjectName, "DefendXUnitsStatusConditional.DefendXUnitsObjective");

            return errors;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            // The objective reference is relinked after the base references.
            this.defendXUnitsObjective.ReattachReference(encounterObjectDictionary);
        } //End function: ReattachReferences

        public override int Size()
        {
            return 0;
        } //End function: Size

        public override void Save(SerializationStream stream)
        {
        }

        public override void Load(SerializationStream stream)
        {
        }
    } //End class: DefendXUnitsStatusConditional
} //End namespace: BattleTech.Framework
