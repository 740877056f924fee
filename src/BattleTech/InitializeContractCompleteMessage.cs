/*
 * A payload-free notification whose MessageType is OnInitializeContractComplete. Every stream
 * override only forwards to MessageCenterMessage, so it saves and loads exactly the base data, and
 * JSON conversion goes through JSONSerializationUtility. No constructor is declared, so C#
 * supplies the public parameterless one that the template uses.
 */
using ZENVORIA.Util;
using BattleTech;

namespace BattleTech
{
    public class InitializeContractCompleteMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnInitializeContractComplete;
            }
        }

        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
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
            return JSONSerializationUtility.ToJSON(new InitializeContractCompleteMessage());
        }
    }
}
