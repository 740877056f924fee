/*
 * Payload-free message-center notice whose MessageType alone signals completion; every JSON method
 * throws NotSupportedException.
 */
using System;
using BattleTech.Save.SaveGameStructure.Messages;

namespace BattleTech.Save.SaveGameStructure.Messages
{
    public class StructureSerializationComplete : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.SaveGameStructure_StructureSerializationComplete; }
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
