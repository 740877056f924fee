/*
 * Message-center notice that saving one slot has finished, carrying the success flag and the slot.
 * The constructor takes the concrete Slot but exposes it as SlotModel. Every JSON method throws
 * NotSupportedException.
 */
using System;

namespace BattleTech.Save.SaveGameStructure.Messages
{
    public class StructureSaveComplete : MessageCenterMessage
    {
        public SlotModel Slot { get; private set; }

        public Boolean Success { get; private set; }

        public StructureSaveComplete(Boolean success, Slot slot)
        {
            Slot = slot;
            Success = success;
        }

        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.SaveGameStructure_StructureSaveComplete; }
        }

        public override void FromJSON(string json)
        {
            throw new NotSupportedException();
        }

        public override string GenerateJSONTemplate()
        {
            throw new NotSupportedException();
        }

        public override string ToJSON()
        {
            throw new NotSupportedException();
        }
    }
}
