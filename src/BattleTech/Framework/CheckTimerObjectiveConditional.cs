/*
 * Passes when a referenced timer objective's durationRemaining equals a designer-set value.
 * Evaluate looks the objective up by GUID as a Designed.TimerObjective and compares for exact
 * equality. It is therefore true only at that single value, not before it or after it. Validate
 * requires the value to be at least 1 and checks the objective reference. Save and Load have empty
 * bodies, and Size returns zero.
 */
using System.Collections.Generic;
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableContract("CheckTimerObjectiveConditional")]
    public class CheckTimerObjectiveConditional : DesignConditional
    {
        [SerializableMember(SerializationTarget.All)]
        public ObjectiveRef objective = new ObjectiveRef();

        /// <summary>
        /// A read-through to the reference's GUID, which Evaluate uses for the registry lookup.
        /// </summary>
        public string objectiveGuid
        {
            get { return this.objective.EncounterObjectGuid; }
        }

        /// <summary>
        /// Compared with == in Evaluate; for example, a value of 2 passes only while
        /// durationRemaining is exactly 2.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public int isDurationRemaining;

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            base.Evaluate(message, responseName);

            var timerObjective = this.combat.ItemRegistry.GetItemByGUID<Designed.TimerObjective>(this.objectiveGuid);
            // An equality test rather than a threshold, so a timer that skips past the value never
            // satisfies this check.
            if (timerObjective.durationRemaining == this.isDurationRemaining)
            {
                this.LogEvaluationPassed("DurationRemaining == " + this.isDurationRemaining, responseName);
                return true;
            }
            else
            {
                this.LogEvaluationFailed("DurationRemaining != " + this.isDurationRemaining, responseName);
                return false;
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var errors = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            // Zero and negative values are reported against a minimum of 1.
            if (this.isDurationRemaining < 1)
            {
                var error = EncounterObjectValidationEntry.RequiredMinimumValue(containingObject, containingObjectName, "CheckTimerObjectiveConditional.isDuration", 1, this.isDurationRemaining);
                errors.Add(error);
            }

            errors.AddRange(this.objective.Validate(encounterObjectDict, containingObject, containingObjectName, "CheckTimerObjectiveConditional.Objective"));

            return errors;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            // The base references are relinked before the objective reference.
            base.ReattachReferences(encounterObjectDictionary);

            this.objective.ReattachReference(encounterObjectDictionary);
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
    } //End class: CheckTimerObjectiveConditional
} //End namespace: BattleTech.Framework
