/*
 * Defines the message that asks for a dialogue to be triggered. It names the dialogue by GUID in
 * the base's affected slot and, optionally, the triggering actor in the acting slot. It also
 * carries an Async flag: Save writes it after the base fields, Load reads it back in that same
 * order, and Size counts one extra bool for it. JSON round-trips go through the shared utility.
 */
using BattleTech.Designed;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    public class TriggerDialog : EncounterObjectMessage
    {
        /// <summary>
        /// Reads the affected slot, not the acting one that the other dialogue messages use,
        /// because here the acting slot holds the triggering actor.
        /// </summary>
        public string DialogID
        {
            get { return this.affectedObjectGuid; }
        }

        /// <summary>
        /// Whether or not this dialog should block all other player or ai actions until dismissed.
        /// </summary>
        public bool Async
        {
            get; private set;
        }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnTriggerDialog;
            }
        }

        /// <summary>
        /// Passes null as the acting GUID, for a dialogue triggered without a named actor.
        /// </summary>
        public TriggerDialog(string dialogGuid, bool async)
            : base(null, dialogGuid)
        {
            Async = async;
        }

        /// <summary>
        /// Use this overload when an actor triggers the dialogue; the actor goes in the acting slot
        /// and the dialogue in the affected slot.
        /// </summary>
        public TriggerDialog(string actingActorGuid, string dialogGuid, bool async)
            : base(actingActorGuid, dialogGuid)
        {
            Async = async;
        }

        public override int Size()
        {
            int theSize = base.Size();
            theSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            return theSize;
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutBool(Async);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            Async = stream.GetBool();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<TriggerDialog>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<TriggerDialog>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses the two-argument constructor, so its acting slot is null and its
            // dialogue GUID is empty.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<TriggerDialog>(new TriggerDialog(string.Empty, false));
        }
    }
}
