/*
 * Passes when a referenced dialogue's shown status equals a chosen value, which defaults to Shown.
 * Evaluate resolves the dialogue by GUID through the combat item registry and compares the two
 * statuses for equality. When they differ, it logs the dialogue's actual status. Validate and
 * ReattachReferences add the dialogue reference's own checks and relinking to the base class's.
 * This class declares no Size, Save or Load overrides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech.Framework
{
    [Serializable]
    [SerializableContract("DialogueStatusConditional")]
    public class DialogueStatusConditional : DesignConditional
    {
        [SerializableMember(SerializationTarget.All)]
        public DialogueRef dialogue = new DialogueRef();

        /// <summary>
        /// The status Evaluate requires, compared with == against the dialogue's current
        /// dialogueShownStatus.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public DialogueShownStatus dialogueShownStatus = DialogueShownStatus.Shown;

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            base.Evaluate(message, responseName);

            DialogueGameLogic dialogueObject = this.combat.ItemRegistry.GetItemByGUID<DialogueGameLogic>(this.dialogue.EncounterObjectGuid);

            if (dialogueObject.dialogueShownStatus == this.dialogueShownStatus)
            {
                this.LogEvaluationPassed("Dialogue shown status matches.", responseName);
                return true;
            }
            else
            {
                // Only the actual status is logged, which together with the configured value
                // explains the mismatch.
                this.LogEvaluationFailed(String.Format("Dialogue shown status[{0}] didn't match.", dialogueObject.dialogueShownStatus), responseName);
                return false;
            }
        } //End function: Evaluate

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var errors = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            errors.AddRange(this.dialogue.Validate(encounterObjectDict, containingObject, containingObjectName, "DialogueStatusConditional.dialogue"));

            return errors;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            this.dialogue.ReattachReference(encounterObjectDictionary);
        } //End function: ReattachReferences
    } //End class: DialogueStatusConditional
} //End namespace: BattleTech.Framework
