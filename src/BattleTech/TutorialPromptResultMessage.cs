/*
 * Reports a tutorial prompt result by its TutorialPromptIdentifier. The enum is stored by member
 * name after the base fields in the binary stream, and JSON is mapped through the shared utility
 * with this class.
 */
using System;
using ZENVORIA.Util;
using BattleTech.Framework;

namespace BattleTech
{
    public class TutorialPromptResultMessage : MessageCenterMessage
    {
		public TutorialPromptIdentifier prompt;

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.TutorialPromptMessage;
            }
        }

        public TutorialPromptResultMessage(TutorialPromptIdentifier prompt)
            : base()
        {
			this.prompt = prompt;
        }


        public override int Size()
        {
            // Counts the same name string that Save writes, so the two must change together.
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(prompt.ToString());
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);   
            // Saving the name keeps stored data valid if enum members are reordered, but a renamed
            // member will no longer load.
            stream.PutString(this.prompt.ToString());
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Enum.Parse here is case-sensitive and throws ArgumentException when the stored name
            // matches no member.
            this.prompt = (TutorialPromptIdentifier)Enum.Parse(typeof(TutorialPromptIdentifier), stream.GetString());
        }

        public override void LoadComplete()
        {
            base.LoadComplete();            
        }
        
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TutorialPromptResultMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<TutorialPromptResultMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<TutorialPromptResultMessage>(new TutorialPromptResultMessage(TutorialPromptIdentifier.None));
        }
    }
}
