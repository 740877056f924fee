/*
 * Message-center notice that the save-game structure was refreshed, with GuidsUpdated fixed at
 * construction. All three JSON methods throw NotSupportedException, so the message can only be
 * passed as an object.
 */
using System;

namespace BattleTech.Save.SaveGameStructure.Messages
{
    public class StructureRefreshedMessage : MessageCenterMessage
    {
        public Boolean GuidsUpdated { get; private set; }

        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.SaveGameStructure_StructureRefreshedMessage; }
        }

        public StructureRefreshedMessage(Boolean guidsUpdated) : base()
        {
            GuidsUpdated = guidsUpdated;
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
