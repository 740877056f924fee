/*
 * Reports which action button was used and with which action. Both enum values are stored by
 * member name in the binary stream, and JSON goes through the shared utility typed as this class.
 */
using System;
using ZENVORIA.Util;
using BattleTech.Framework;

namespace BattleTech
{
    public class ActionButtonResultMessage : MessageCenterMessage
    {
		public ActionButtonIdentifier button;
        public ActionButtonAction action;

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActionButtonResultMessage;
            }
        }

        public ActionButtonResultMessage(ActionButtonIdentifier button, ActionButtonAction action)
            : base()
        {
			this.button = button;
            this.action = action;
        }


        public override int Size()
        {
            // Measures the same two name strings that Save writes, so any change to the saved
            // fields must be matched here.
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(button.ToString()) + ZENVORIA.Util.Serialization.StorageSpaceString(action.ToString());
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);   
            // Enums are written as names, not numbers, so reordering members leaves saved data
            // readable, but renaming a member breaks Load.
            stream.PutString(this.button.ToString());
            stream.PutString(this.action.ToString());
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Enum.Parse here is case-sensitive and throws ArgumentException for a name with no
            // matching member, so such a value stops the load instead of falling back to a
            // default. The two reads must keep Save's order: button first, then action.
            this.button = (ActionButtonIdentifier)Enum.Parse(typeof(ActionButtonIdentifier), stream.GetString());
            this.action = (ActionButtonAction)Enum.Parse(typeof(ActionButtonAction), stream.GetString());
        }

        public override void LoadComplete()
        {
            base.LoadComplete();            
        }
        
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ActionButtonResultMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ActionButtonResultMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<ActionButtonResultMessage>(new ActionButtonResultMessage(ActionButtonIdentifier.None, ActionButtonAction.None));
        }
    }
}
