/*
 * Passes when a referenced encounter object reports IsStatusActive as true. Evaluate resolves the
 * object through the reference on every call, so the result follows the object's status at that
 * moment, and logs the outcome. Validate adds the reference's checks, and ReattachReferences
 * relinks it after the base references. Save and Load have empty bodies, and Size returns zero.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech.Framework
{
    [SerializableContract("EncounterObjectActiveConditional")]
    public class EncounterObjectActiveConditional : DesignConditional
    {
        [SerializableMember(SerializationTarget.All)]
        public EncounterObjectRef encounterObjectToCheck = new EncounterObjectRef();

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            base.Evaluate(message, responseName);

            // The object is looked up through the combat item registry on each call rather than
            // stored.
            EncounterObjectGameLogic encounterObject = this.encounterObjectToCheck.GetEncounterObject(this.combat.ItemRegistry);
            bool active = encounterObject.IsStatusActive;
            if (active)
            {
                this.LogEvaluationPassed("Status is active.", responseName);
            }
            else
            {
                this.LogEvaluationFailed("Status is NOT active.", responseName);
            }

            return active;
        } //End function: Evaluate

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var errors = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            errors.AddRange(this.encounterObjectToCheck.Validate(encounterObjectDict, containingObject, containingObjectName, "EncounterObjectActiveConditional.EncounterObject"));

            return errors;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            this.encounterObjectToCheck.ReattachReference(encounterObjectDictionary);
        } //End function: ReattachReferences

        /// <summary>
        /// Zero matches the empty Save and Load, which put nothing on the stream.
        /// </summary>
        public override int Size()
        {
            return 0;
        }

        public override void Save(SerializationStream stream)
        {
        }

        public override void Load(SerializationStream stream)
        {
        }
    } //End class: EncounterObjectActiveConditional
} //End namespace: BattleTech.Framework
