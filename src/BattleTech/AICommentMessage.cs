/*
 * Carries an AI comment, made of a team identifier string, an integer unit number and a text
 * message, as a message-center message that can be saved and loaded. Save writes the base data and
 * then these three fields in a fixed order, and Load reads them back in that same order, so the
 * two methods must change together. Size must count exactly the fields Save writes.
 */
using ZENVORIA.Util;

namespace BattleTech
{
    public class AICommentMessage : MessageCenterMessage
    {
        public string teamGUID;
        public int mechGUID;
        private string message;

        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.AICommentMessage; }
        }

        public AICommentMessage(string teamGUID, int mechGUID, string message)
        {
            this.teamGUID = teamGUID;
            this.mechGUID = mechGUID;
            this.message = message;
        }

        /// <summary>
        /// Adds the base size, the two string sizes and one integer size, matching the three values
        /// Save appends after the base data.
        /// </summary>
        public override int Size()
        {
            return base.Size()
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.teamGUID)
                + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.message);
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutString(this.teamGUID);
            stream.PutInt(this.mechGUID);
            // A null message is written as an empty string, so after loading it comes back as ""
            // rather than null.
            stream.PutString(this.message != null ? this.message : "");
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.teamGUID = stream.GetString();
            this.mechGUID = stream.GetInt();
            this.message = stream.GetString();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses an empty team, -1 for the unit number and a null message as
            // placeholder values.
            return JSONSerializationUtility.ToJSON<AICommentMessage>(new AICommentMessage(string.Empty, -1, null));
        }
    }

}
