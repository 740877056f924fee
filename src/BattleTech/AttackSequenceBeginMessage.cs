/*
 * Announces the start of an attack sequence, identified by a stack item UID and a sequence id. The
 * message can be stored two ways: as binary through a SerializationStream, where Size reports the
 * space that Save uses, or as JSON through JSONSerializationUtility.
 */
using ZENVORIA.Util;
using System;

namespace BattleTech
{
    public class AttackSequenceBeginMessage : MessageCenterMessage
    {
        public Int32 stackItemUID;

        public Int32 sequenceId;

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnAttackSequenceBegin;
            }
        }

        public AttackSequenceBeginMessage(Int32 stackItemUID, Int32 sequenceId)
        {
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
        }

        /// <summary>
        /// Two int storage slots are added to the base size to match the two PutInt calls in Save,
        /// so a field added to Save must also be counted here.
        /// </summary>
        public override Int32 Size()
        {
            return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public override Boolean ShouldSave()
        {
            return base.ShouldSave();
        }

        /// <summary>
        /// The base fields are written first, then the two ints in a fixed order.
        /// </summary>
        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(stackItemUID);
            stream.PutInt(sequenceId);
        }

        public override void Load(SerializationStream stream)
        {
            // Reads must follow Save's exact order, base then stackItemUID then sequenceId, or the
            // two ids would swap or the stream would go out of step.
            base.Load(stream);
            stackItemUID = stream.GetInt();
            sequenceId = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AttackSequenceBeginMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template sets both ids to -1, which matches no real stack item or sequence.
            return JSONSerializationUtility.ToJSON(new AttackSequenceBeginMessage(-1, -1));
        }
    }
}
