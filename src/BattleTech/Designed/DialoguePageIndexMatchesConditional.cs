/*
 * Passes a design conditional only when the triggering message is a DialogueContinueMessage for
 * the referenced dialogue at the configured conversation index. Any other message type, or a
 * mismatch in either value, fails and logs the index it saw or "null". The dialogue reference and
 * index are saved and loaded in the same order, and the reference is resolved again through
 * ReattachReferences after loading.
 */
using System;
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech.Designed
{
    [SerializableContract("DialoguePageIndexMatchesConditional")]
    public class DialoguePageIndexMatchesConditional : DesignConditional
    {
        public string dialogueGuid
        {
            get { return dialogue.EncounterObjectGuid; }
        }

        [SerializableMember(SerializationTarget.All)]
        public DialogueRef dialogue = new DialogueRef();

        [SerializableMember(SerializationTarget.All)]
        public int conversationIndex;

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            // The base result is ignored; only the message match decides the outcome.
            base.Evaluate(message, responseName);

            var hackMessage = message as DialogueContinueMessage;

            // Both values must match; for example, the right dialogue at index 2 when
            // conversationIndex is 1 fails.
            if (hackMessage != null && (
                hackMessage.dialogGuid == dialogueGuid &&
                hackMessage.conversationIdx == conversationIndex))
            {
                LogEvaluationPassed("DialogueGuid and conversation Index matches", responseName);
                return true;
            }

            string failMessage = string.Format("DialogueGuid or conversation Index [{0}] ddn't match", hackMessage != null ? hackMessage.conversationIdx.ToString() : "null");
            LogEvaluationFailed(failMessage, responseName);
            return false;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var val = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            val.AddRange(dialogue.Validate(encounterObjectDict, containingObject, containingObjectName, "DialoguePageIndexMatchesConditional.dialogue"));

            return val;
        }

        public override int Size()
        {
            // One int is added for conversationIndex, matching the int written after the dialogue
            // reference in Save.
            return base.Size() + dialogue.Size() +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            dialogue.Save(stream);
            stream.PutInt(conversationIndex);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            dialogue.Load(stream);
            conversationIndex = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);

            // Resolves the saved dialogue reference against the loaded encounter objects so
            // dialogueGuid reads from it.
            dialogue.ReattachReference(encounterObjectDictionary);
        }
    }
}
