/*
 * Defines the message sent when a dialogue finishes. It carries one guid, which the constructor
 * passes to EncounterObjectMessage as both of its arguments. Sizing, saving and loading all defer
 * to the base, and the JSON methods work under this concrete type.
 */
using BattleTech;
using ZENVORIA.Util;
using Newtonsoft.Json;

namespace BattleTech
{
    public class DialogComplete : EncounterObjectMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnDialogueComplete;
            }
        }

        /// <summary>
        /// Reads actingObjectGuid. The constructor passes the same string as both base arguments,
        /// so this is the dialogue guid it was given.
        /// </summary>
        public string dialogGuid
        {
            get
            {
                return this.actingObjectGuid;
            }
        }

        public DialogComplete(string dialogGuid) : base(dialogGuid, dialogGuid)
        {
        }

        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<DialogComplete>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<DialogComplete>(this, json);
        }

        /// <summary>
        /// Returns the JSON of a new message whose guid is the empty string.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<DialogComplete>(new DialogComplete(string.Empty));
        }

    }
}
