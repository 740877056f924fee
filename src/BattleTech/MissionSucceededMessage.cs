/*
 * Signals OnMissionSucceeded and carries no data. Size, ShouldSave, Save, Load and LoadComplete
 * simply call MessageCenterMessage, so its stream form is the base's alone, and JSON conversion
 * uses JSONSerializationUtility. No constructor is declared, so C#'s implicit public parameterless
 * one builds every instance, including the template's.
 */
using ZENVORIA.Util;
using BattleTech;

namespace BattleTech
{
    public class MissionSucceededMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnMissionSucceeded;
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
            return JSONSerializationUtility.ToJSON(new MissionSucceededMessage());
        }
    }
}
