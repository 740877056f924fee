/*
 * Typed reference to a DialogueGameLogic encounter object, saved under the DialogueRef contract.
 * It can be built empty, from a dialogue, or copied from another reference.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("DialogueRef")]
    public class DialogueRef : BattleTech.EncounterObjectRef<DialogueGameLogic>
    {
        public DialogueRef()
        {
        }

        public DialogueRef(DialogueGameLogic dgl) : base(dgl)
        {
        }

        public DialogueRef(DialogueRef dr) : base(dr)
        {
        }
    }
}
