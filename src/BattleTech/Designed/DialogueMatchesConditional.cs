/*
 * A conditional that passes when the incoming message is a dialogue completion or continuation for
 * one configured dialogue, matched by encounter object GUID. The dialogue reference is validated,
 * saved and loaded after the base data. After a load it is reattached against the encounter object
 * dictionary so the GUID resolves again.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using Newtonsoft.Json;

namespace BattleTech.Designed
{
    [SerializableContract("DialogueMatchesConditional")]
    public class DialogueMatchesConditional : DesignConditional
    {
        [SerializableMember(SerializationTarget.All)]
        public DialogueRef dialogue = new DialogueRef();
        
        public string dialogueGuid { get { return dialogue.EncounterObjectGuid; } }

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            base.Evaluate(message, responseName);
            var dialogComplete = message as DialogComplete;
            var dialogContinue = message as DialogueContinueMessage;
            // && binds tighter than ||, so this passes for a DialogComplete or a
            // DialogueContinueMessage whose dialogGuid equals the configured one. Any other
            // message type leaves both casts null and fails. The result depends only on this
            // check, not on the base Evaluate call.
            if (dialogComplete != null && dialogComplete.dialogGuid == dialogueGuid
                || dialogContinue != null && dialogContinue.dialogGuid == dialogueGuid)
            {
                LogEvaluationPassed("DialogueGuid matches", responseName);
                return true;
            }
            LogEvaluationFailed("DialogueGuid didn't match", responseName);
            return false;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var results = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            results.AddRange(dialogue.Validate(encounterObjectDict, containingObject, containingObjectName, "DialogueMatchesConditional.Dialogue"));

            return results;
        }

        public override int Size()
        {
            // Base size plus the dialogue reference, matching the two writes in Save.
            return base.Size() + dialogue.Size();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            dialogue.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            dialogue.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            // Relinks the dialogue reference to its live object after the base has reattached its
            // own references.
            dialogue.ReattachReference(encounterObjectDictionary);
        }
    }
}
