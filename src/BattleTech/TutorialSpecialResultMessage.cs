/*
 * Reports a special tutorial result as an identifier and an action. Both enums are written by
 * member name after the base fields in the binary stream and read back in the same order. JSON
 * goes through the shared utility typed as this class.
 */
using System;
using ZENVORIA.Util;
using BattleTech.Framework;

namespace BattleTech
{
    public class TutorialSpecialResultMessage : MessageCenterMessage
    {
		public SpecialTutorialIdentifier id;
        public SpecialTutorialAction action;

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.SpecialTutorialMessage;
            }
        }

        public TutorialSpecialResultMessage(SpecialTutorialIdentifier id, SpecialTutorialAction action)
            : base()
        {
			this.id = id;
            this.action = action;
        }


        public override int Size()
        {
            // Sums the storage for the two name strings that Save writes; any field added to Save
            // needs a matching term here.
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(id.ToString()) + ZENVORIA.Util.Serialization.StorageSpaceString(action.ToString());
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);   
            // Order matters: Load reads the identifier first and the action second, so swapping
            // these on only one side breaks loading.
            stream.PutString(this.id.ToString());
            stream.PutString(this.action.ToString());
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Enum.Parse is case-sensitive and throws ArgumentException on a name with no matching
            // member, so a stored name that is no longer in the enum stops the load.
            this.id = (SpecialTutorialIdentifier)Enum.Parse(typeof(SpecialTutorialIdentifier), stream.GetString());
            this.action = (SpecialTutorialAction)Enum.Parse(typeof(SpecialTutorialAction), stream.GetString());
        }

        public override void LoadComplete()
        {
            base.LoadComplete();            
        }
        
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TutorialSpecialResultMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<TutorialSpecialResultMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<TutorialSpecialResultMessage>(new TutorialSpecialResultMessage(SpecialTutorialIdentifier.None, SpecialTutorialAction.None));
        }
    }
}
