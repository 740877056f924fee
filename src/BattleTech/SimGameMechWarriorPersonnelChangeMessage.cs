/*
 * Message of type OnSimGameMechWarriorPersonnelChange reporting that a Pilot was hired, fired or
 * killed. The pilot and the nested PersonnelChangeType value are public fields set by the
 * constructor. JSON conversion goes through JSONSerializationUtility.
 */
namespace BattleTech
{
    public class SimGameMechWarriorPersonnelChangeMessage : MessageCenterMessage
    {
        /// <summary>
        /// Three kinds of change. HIRED is the first member, so it is also the enum's default
        /// value, and the template uses it together with a null pilot.
        /// </summary>
        public enum PersonnelChangeType { HIRED, FIRED, KILLED };
        public Pilot pilot;
        public SimGameMechWarriorPersonnelChangeMessage.PersonnelChangeType changeType;
        
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnSimGameMechWarriorPersonnelChange;
            }
        }

        public SimGameMechWarriorPersonnelChangeMessage(Pilot p, SimGameMechWarriorPersonnelChangeMessage.PersonnelChangeType type)
        {
            this.pilot = p;
            this.changeType = type;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameMechWarriorPersonnelChangeMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimGameMechWarriorPersonnelChangeMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameMechWarriorPersonnelChangeMessage>(new SimGameMechWarriorPersonnelChangeMessage(null, SimGameMechWarriorPersonnelChangeMessage.PersonnelChangeType.HIRED));
        }
    }
}
