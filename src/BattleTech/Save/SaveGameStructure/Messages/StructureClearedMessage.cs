/*
 * Message-center notice signalling that the save-game structure was cleared; it carries no data,
 * so receivers react only to its message type.
 */
using System;

namespace BattleTech.Save.SaveGameStructure.Messages
{
    public class StructureClearedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.SaveGameStructure_StructureClearedMessage;
        public override void FromJSON(string json)
        {
            throw new NotImplementedException();
        }

        public override string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }

        public override string ToJSON()
        {
            throw new NotImplementedException();
        }
    }
}
