/*
 * Message-center notice of a login attempt's outcome for a profile. The constructor is protected,
 * so instances come only from the two factories. Success carries a fixed status text. Failure
 * carries the caller's text and can also request the resend-confirmation option. JSON conversion
 * goes through JSONSerializationUtility, and FromJSON reads into the existing instance.
 */
using ZENVORIA.Util;

namespace BattleTech.Save.Profiles
{
    public class ProfileLoginUpdateMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.OnProfileLoginUpdate; }
        }


        public string StatusMessage
        {
            get;
            set;
        }

        public bool LoginSuccessful
        {
            get;
            set;
        }

        public PlayerProfile ForProfile
        {
            get;
            set;
        }

        /// <summary>
        /// Stays false unless CreateAuthFailMessage is asked to set it; the success factory never
        /// sets it.
        /// </summary>
        public bool ShowResendConfirmationOption
        {
            get;
            set;
        }

        protected ProfileLoginUpdateMessage(string statusMessage, bool loginSucceeded, PlayerProfile playerProfile)
        {
            this.StatusMessage = statusMessage;
            LoginSuccessful = loginSucceeded;
            ForProfile = playerProfile;
        }

        public static ProfileLoginUpdateMessage CreateAuthSuccessMessage(PlayerProfile profile)
        {
            return new ProfileLoginUpdateMessage("Login has completed successfully.", true, profile);
        }

        public static ProfileLoginUpdateMessage CreateAuthFailMessage(PlayerProfile profile, string failMessage, bool showResendConfirmation = false)
        {
            return new ProfileLoginUpdateMessage(failMessage, false, profile)
                   {
                       ShowResendConfirmationOption = showResendConfirmation
                   };
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ProfileLoginUpdateMessage>(this);
        }


        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ProfileLoginUpdateMessage>(this, json);
        }

        /// <summary>
        /// Copies status, result and profile into a fresh instance. ShowResendConfirmationOption is
        /// not passed through, so the template always shows it as false.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<ProfileLoginUpdateMessage>(new ProfileLoginUpdateMessage(StatusMessage, LoginSuccessful, ForProfile));
        }
    }
}
