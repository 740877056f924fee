/*
 * Message-center notice with no payload, recognized only by its OnProfileUpdateRequired type; the
 * JSON methods hand it to the shared serialization utility, and the template comes from a new
 * empty instance.
 */
using ZENVORIA.Util;

namespace BattleTech.Save.Profiles
{
    public class ProfileUpdateRequired : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnProfileUpdateRequired;
        public override string ToJSON() => JSONSerializationUtility.ToJSON<ProfileUpdateRequired>(this);
        public override void FromJSON(string json) => JSONSerializationUtility.FromJSON<ProfileUpdateRequired>(this, json);
        public override string GenerateJSONTemplate() => JSONSerializationUtility.ToJSON<ProfileUpdateRequired>(new ProfileUpdateRequired());
    }
}
