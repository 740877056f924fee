/*
 * Records one result inside an activation. It wraps the encounter-object message that produced the
 * result, and two flags that callers can raise but never clear.
 */
using fastJSON;

namespace BattleTech.Analytics.Combat
{
    internal class Outcome
    {
        [JsonIgnore]
        public string ActorGUID
        {
            get
            {
                if (this.Message == null)
                {
                    // An outcome built without a message reports this placeholder as its actor,
                    // while TargetGUID reads null.
                    return "NOT_SET";
                }

                return this.Message.actingObjectGuid;
            }
        }

        [JsonIgnore]
        public string TargetGUID
        {
            get
            {
                if (this.Message == null)
                {
                    return null;
                }

                return this.Message.affectedObjectGuid;
            }
        }

        public bool FirstContact { get; private set; }

        public bool InterleaveChanged { get; private set; }

        public MessageCenterMessageType? MessageType { get; private set; }

        public EncounterObjectMessage Message { get; private set; }

        /// <summary>
        /// Leaves Message and MessageType null. The other constructor copies the type from its
        /// message and throws NullReferenceException if given null.
        /// </summary>
        public Outcome()
        { }

        public Outcome(EncounterObjectMessage message)
        {
            this.Message = message;
            this.MessageType = message.MessageType;
        }

        public void MarkFirstContact()
        {
            this.FirstContact = true;
        }

        public void MarkInterleaveChanged()
        {
            this.InterleaveChanged = true;
        }
    }
}
