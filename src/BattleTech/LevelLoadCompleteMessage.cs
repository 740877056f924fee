/*
 * Carries the name of a finished level load and an optional interstitial through the message
 * system. Both values are read through getters that turn null into an empty string. Size, Save and
 * Load handle the two strings in one fixed order after the base message's data, so a saved message
 * reads back with the same values, and JSON conversion goes through the shared JSON utility.
 */
using System.Text;
using ZENVORIA.Util;

namespace BattleTech
{
    public class LevelLoadCompleteMessage : MessageCenterMessage
    {
        string level;
        public string Level
        {
            // Null and empty both come back as "", so callers never get null; for example, new
            // LevelLoadCompleteMessage(null) gives Level == "".
            get { 
                if(!string.IsNullOrEmpty(this.level))
                {
                    return this.level;
                }
                return "";
            }
        }

        string interstitial;
        public string Interstitial
        {
            get
            {
                if(!string.IsNullOrEmpty(this.interstitial))
                {
                    return this.interstitial;
                }
                return "";
            }
        }

        public LevelLoadCompleteMessage(string level, string interstitial = null)
        {
            this.level = level;
            this.interstitial = interstitial;
        }

        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.LevelLoadComplete; }
        }

        public override bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Sizes the same normalized strings that Save writes, so the reserved space matches what
        /// is put into the stream.
        /// </summary>
        public override int Size()
        {
            return (base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.Level) + ZENVORIA.Util.Serialization.StorageSpaceString(this.Interstitial));
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutString(this.Level);
            stream.PutString(this.Interstitial);
        }
        public override void Load(SerializationStream stream)
        {
            // Reads level then interstitial, the order Save writes them; changing the order on
            // only one side would swap the two values.
            base.Load(stream);
            this.level = stream.GetString();
            this.interstitial = stream.GetString();
        }

        public override void LoadComplete()
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<LevelLoadCompleteMessage>(this);
        }
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<LevelLoadCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            LevelLoadCompleteMessage m = new LevelLoadCompleteMessage("", "");
            return JSONSerializationUtility.ToJSON<LevelLoadCompleteMessage>(m);
        }
    }
}
