/*
 * Message-center notice announcing an updated profile, which is set once by the constructor
 * because the setter is private, with JSON work passed to the shared serialization utility.
 */
using ZENVORIA.Util;

namespace BattleTech.Save.Profiles
{
    public class ProfileUpdatedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnProfileUpdated;
        public PlayerProfile UpdatedProfile { get; private set; }

        public ProfileUpdatedMessage(PlayerProfile updatedProfile)
        {
            UpdatedProfile = updatedProfile;
        }

        public override string ToJSON() => JSONSerializationUtility.ToJSON<ProfileUpdatedMessage>(this);
        public override void FromJSON(string json) => JSONSerializationUtility.FromJSON<ProfileUpdatedMessage>(this, json);
        /// <summary>
        /// The template copies the current UpdatedProfile into a new message instead of leaving it
        /// empty.
        /// </summary>
        public override string GenerateJSONTemplate() => JSONSerializationUtility.ToJSON<ProfileUpdatedMessage>(new ProfileUpdatedMessage(UpdatedProfile));
    }
}
