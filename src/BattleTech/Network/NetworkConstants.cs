/*
 * Holds fixed network settings as constants: the application identifier, a server and a client
 * port, a connection-attempt timeout, keys for heraldry, bans and unlock data, a set of private
 * account and session message texts, and a local channel ID. The class is static and has no
 * methods, so it only supplies values.
 */
namespace BattleTech.Network {
    public static class NetworkConstants {
        /// <summary>
        /// Public const values are copied into any assembly that uses them when it compiles, so
        /// changing one here takes effect there only after that assembly is rebuilt.
        /// </summary>
        public const string APPLICATION_IDENTIFIER = "BattleTech";

        /// <summary>
        /// Ports are ushort, which matches the 0–65535 range of a port number; the server and
        /// client use adjacent numbers.
        /// </summary>
        public const ushort SERVER_PORT = 16052;
        public const ushort CLIENT_PORT = 16053;

        public const int ATTEMPTING_CONNECTION_TIMEOUT = 1000;

        public const string HERALDRY_KEY = "heraldry";
        public const string BANLIST_KEY = "bans";
        public const string UNLOCK_KEY = "unlock";

        /// <summary>
        /// Private, so these texts can be read only from inside this class; the limits of 128 and 6
        /// appear only in the message text, and nothing here enforces them.
        /// </summary>
        private const string bad_password_length = "passwords may not be longer than 128 characters";
        private const string password_too_short = "passwords need to be at least 6 characters in length";
        private const string invalid_email = "Supplied email did not validate";
        private const string account_exists_pick_another_one = "Account already exists, pick another email or log in with your current email";
        private const string blacklisted_email = "Supplied email or host is blacklisted";
        private const string dynamodb_failure = "failure to complete IO operation";
        private const string unsupported_account_details_keys = "supplied field keys is not supported";
        private const string missing_required_account_details_keys = "one or more required keys are missing from account details";
        private const string invalid_country_code = "supplied country code is not valid ISO 3166-1 alpha-2 code";
        private const string invalid_language_code = "supplied language code is not valid ISO 639-1";
        private const string invalid_script_code = "supplied script is not valid ISO 15924";
        private const string invalid_ISO_8601_format = "supplied date format is not valid ISO 8601";
        private const string ua = "You are not eligible to create an account";
        private const string account_exists = "Account already exists, pick another email";
        private const string not_authorized = "Not authorized";
        private const string session_does_not_exist = "there was no session found for the supplied input";

        /// <summary>
        /// Typed as uint, unlike the ushort ports above.
        /// </summary>
        public const uint LOCAL_CHANNEL_ID = 64;
    }
}
