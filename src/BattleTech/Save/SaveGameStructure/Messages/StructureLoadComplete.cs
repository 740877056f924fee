/*
 * Message-center notice reporting the end of a save-game structure load, carrying a success flag
 * and the resulting game instance save.
 */
using System;

namespace BattleTech.Save.SaveGameStructure.Messages
{
    public class StructureLoadComplete : MessageCenterMessage
    {
        /// <summary>
        /// Both properties keep the values set by the constructor because their setters are
        /// private.
        /// </summary>
        public bool Success { get; private set; }
        public GameInstanceSave GameInstanceSave { get; private set; }

        /// <summary>
        /// The arguments are stored as given, and nothing ties the save object to the value of the
        /// success flag.
        /// </summary>
        public StructureLoadComplete(bool success, GameInstanceSave gameInstanceSave)
        {
            this.Success = success;
            this.GameInstanceSave = gameInstanceSave;
        }

        public override MessageCenterMessageType MessageType => MessageCenterMessageType.SaveGameStructure_StructureLoadComplete;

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
