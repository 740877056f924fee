/*
 * Passes a design conditional only when the triggering message is a DialogueSequenceComplete
 * naming the same dialogue sequence GUID as the stored reference. Any other message type fails
 * through the null check and logs a failed evaluation. The reference is the only state that is
 * validated, sized, saved and loaded, and it is resolved again after loading.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech.Designed
{
    [SerializableContract("DialogueSequenceMatchesConditional")]
    public class DialogueSequenceMatchesConditional : DesignConditional
    {
        /// <summary>
        /// Read on each evaluation from the reference, so it reflects the current reattached
        /// target.
        /// </summary>
        public string dialogueSequenceGuid
        {
            get
            {
                return dialogueSequence.EncounterObjectGuid;
            }
        }

        [SerializableMember(SerializationTarget.All)]
        public DialogueSequenceRef dialogueSequence = new DialogueSequenceRef();

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            // The base result is ignored; only the GUID comparison decides the outcome.
            base.Evaluate(message, responseName);

            var hackMessage = message as DialogueSequenceComplete;

            if (hackMessage != null && hackMessage.dialogueSequenceGuid == dialogueSequenceGuid)
            {
                LogEvaluationPassed("DialogueSequenceGuid matches", responseName);
                return true;
            }
            LogEvaluationFailed("DialogueSequenceGuid didn't match", responseName);
            return false;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var val = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            val.AddRange(dialogueSequence.Validate(encounterObjectDict, containingObject, containingObjectName, "DialogueSequenceMatchesConditional.Dialogue"));
            return val;
        }

        public override int Size()
        {
            // Only the reference adds to the size, matching the single extra write in Save.
            return base.Size() + dialogueSequence.Size();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            dialogueSequence.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            dialogueSequence.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);

            // Rebinds the reference after loading so the GUID comparison uses the resolved
            // sequence.
            dialogueSequence.ReattachReference(encounterObjectDictionary);
        }
    }
}
