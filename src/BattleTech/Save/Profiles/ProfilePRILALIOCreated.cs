/*
 * Message-center notice carrying one string Id, with MessageType OnProfilePRILALIOCreated. JSON
 * conversion goes through JSONSerializationUtility.
 */
using ZENVORIA.Util;

namespace BattleTech.Save.Profiles
{
    public class ProfilePRILALIOCreated : MessageCenterMessage
    {
        public string Id { get; private set; }

        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.OnProfilePRILALIOCreated; }
        }

        public ProfilePRILALIOCreated(string id) : base()
        {
            Id = id;
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ProfilePRILALIOCreated>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ProfilePRILALIOCreated>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses an empty Id because the setter is private and only the constructor
            // can supply one.
            return JSONSerializationUtility.ToJSON<ProfilePRILALIOCreated>(new ProfilePRILALIOCreated(""));
        }
    }
}
