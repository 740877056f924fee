/*
 * Message-center notice carrying a player profile and its new online status, with JSON handling
 * passed to the shared serialization utility typed to this class.
 */
using ZENVORIA.Util;

namespace BattleTech.Save.Profiles
{
    public class ProfileOnlineStatusChangedMessage: MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnProfileOnlineStatusChanged;
        public PlayerProfile Profile { get; set; }
        public ProfileStatus Status { get; set; }

        public ProfileOnlineStatusChangedMessage(PlayerProfile profile, ProfileStatus status)
        {
            this.Status = status;
            this.Profile = profile;
        }
        public override string ToJSON() => JSONSerializationUtility.ToJSON<ProfileOnlineStatusChangedMessage>(this);
        public override void FromJSON(string json) => JSONSerializationUtility.FromJSON<ProfileOnlineStatusChangedMessage>(this, json);
        /// <summary>
        /// The template is built from a new message that copies this instance's Profile and Status,
        /// so it shows the current values rather than defaults.
        /// </summary>
        public override string GenerateJSONTemplate() => JSONSerializationUtility.ToJSON<ProfileOnlineStatusChangedMessage>(new ProfileOnlineStatusChangedMessage(this.Profile, this.Status));
    }
}
