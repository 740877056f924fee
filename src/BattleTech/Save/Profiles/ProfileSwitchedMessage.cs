/*
 * Message-center notice of a change of active profile. A login message carries only CurrentProfile
 * and a logout message carries only PreviousProfile. The two flags are derived from which of these
 * is non-null.
 */
using ZENVORIA.Util;

namespace BattleTech.Save.Profiles
{
    public class ProfileSwitchedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.OnProfileSwitched; }
        }

        public PlayerProfile CurrentProfile
        {
            get;
            set;
        }

        public PlayerProfile PreviousProfile
        {
            get;
            set;
        }

        /// <summary>
        /// True whenever a previous profile is set, whatever CurrentProfile holds. Both flags are
        /// true if a caller sets both properties.
        /// </summary>
        public bool ProfileLoggedOut
        {
            get { return PreviousProfile != null; }
        }

        public bool ProfileLoggedIn
        {
            get { return CurrentProfile != null; }
        }

        public ProfileSwitchedMessage(PlayerProfile newProfile)
        {
            CurrentProfile = newProfile;
        }

        public static ProfileSwitchedMessage CreateLogoutMessage(PlayerProfile loggingOutProfile)
        {
            return new ProfileSwitchedMessage(null)
            {
                PreviousProfile = loggingOutProfile
            };
        }

        public static ProfileSwitchedMessage CreateLoginMessage(PlayerProfile loggingInProfile)
        {
            return new ProfileSwitchedMessage(loggingInProfile);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ProfileSwitchedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ProfileSwitchedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Built with null and no previous profile, so both flags are false in the template.
            return JSONSerializationUtility.ToJSON<ProfileSwitchedMessage>(new ProfileSwitchedMessage(null));
        }
    }
}
