/*
 * Reports a finished skirmish contract through the message center, carrying the contract and a
 * multiplayer flag. Its JSON round-trip and template generation all go through
 * JSONSerializationUtility, typed to this class.
 */
using ZENVORIA.Util;

namespace BattleTech
{
    public class AchievementSkirmishCompleteMessage : MessageCenterMessage
    {
        public Contract SkirmishContract;
        public bool IsMultiplayer;

        public AchievementSkirmishCompleteMessage(Contract skirmishContract, bool isMultiplayer)
        {
            SkirmishContract = skirmishContract;
            IsMultiplayer = isMultiplayer;
        }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnSkirmishContractComplete;
            }
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AchievementSkirmishCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AchievementSkirmishCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is built from an instance with a null contract and a false flag, so it
            // holds no real contract data.
            return JSONSerializationUtility.ToJSON<AchievementSkirmishCompleteMessage>(new AchievementSkirmishCompleteMessage(null, false));
        }
    }
}
