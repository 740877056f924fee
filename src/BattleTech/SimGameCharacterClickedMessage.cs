/*
 * Message of type OnSimGameCharacterClicked naming which SimGameState.SimGameCharacterType was
 * clicked, stored in a public field by the constructor. JSON conversion goes through
 * JSONSerializationUtility.
 */
namespace BattleTech
{
    public class SimGameCharacterClickedMessage: MessageCenterMessage
    {
        /// <summary>
        /// Public field, readable and writable by handlers after construction.
        /// </summary>
        public SimGameState.SimGameCharacterType simGameCharacter;
        
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnSimGameCharacterClicked;
            }
        }

        public SimGameCharacterClickedMessage(SimGameState.SimGameCharacterType character)
        {
            this.simGameCharacter = character;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameCharacterClickedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimGameCharacterClickedMessage>(this, json);
        }

        /// <summary>
        /// The template instance uses the UNSET character type as its placeholder, so no particular
        /// character appears in it.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameCharacterClickedMessage>(new SimGameCharacterClickedMessage(SimGameState.SimGameCharacterType.UNSET));
        }
    }
}
