/*
 * Message of type OnSimGameMechWarriorSkillUp naming the Pilot whose skill went up, held in a
 * public field set by the constructor. JSON conversion goes through JSONSerializationUtility.
 */
namespace BattleTech
{
    public class SimGameMechWarriorSkillUpMessage: MessageCenterMessage
    {
        public Pilot pilot;
        
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnSimGameMechWarriorSkillUp;
            }
        }

        /// <summary>
        /// Stores the pilot reference as given, with no null check; the template builder relies on
        /// that by passing null.
        /// </summary>
        public SimGameMechWarriorSkillUpMessage(Pilot p)
        {
            this.pilot = p;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameMechWarriorSkillUpMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimGameMechWarriorSkillUpMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameMechWarriorSkillUpMessage>(new SimGameMechWarriorSkillUpMessage(null));
        }
    }
}
