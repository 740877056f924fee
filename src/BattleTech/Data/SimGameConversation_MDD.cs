/*
 * Holds one SimGameConversation row as a key-value pair, with the conversation ID as key and the
 * friendly name as value.
 */
namespace BattleTech.Data {
    public class SimGameConversation_MDD : IKeyValueData {
        public string SimGameConversationID { get; private set; }

        public string FriendlyName { get; private set; }

        public SimGameConversation_MDD() {
        }

        public SimGameConversation_MDD(string simGameConversationID, string friendlyName) {
            this.SimGameConversationID = simGameConversationID;
            this.FriendlyName = friendlyName;
        }

        public string GetKey() {
            return this.SimGameConversationID;
        }

        public string GetValue() {
            return this.FriendlyName;
        }

        public override string ToString() {
            // Null and empty names both take the fallback, so an unnamed conversation with key abc
            // shows as NO_FRIENDLY_NAME-abc.
            return !string.IsNullOrEmpty(GetValue()) ? GetValue() : $"NO_FRIENDLY_NAME-{GetKey()}";
        }
    }
}
