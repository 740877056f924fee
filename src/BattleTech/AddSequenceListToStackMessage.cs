/*
 * Message carrying an array of stack sequences, with binary save/load and JSON hooks. Size,
 * ShouldSave, Save, Load and LoadComplete each call the base first and then walk the array in
 * index order. The binary layout is therefore the base data, an int count, then each sequence's
 * own data in array order, and Load reads it back in that same order. JSON conversion and the
 * template go through JSONSerializationUtility.
 */
using ZENVORIA.Util;

namespace BattleTech
{
    public class AddSequenceListToStackMessage : MessageCenterMessage
    {
        public IStackSequence[] sequences;

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.AddSequenceListToStackMessage;
            }
        }

        public AddSequenceListToStackMessage(IStackSequence[] sequences)
        {
            this.sequences = sequences;
        }

        /// <summary>
        /// Byte count matches what Save writes: the base size, one int for the count, then each
        /// sequence's Size; for example, two sequences of 12 and 20 bytes add 32 after the base and
        /// the count.
        /// </summary>
        public override int Size()
        {
            int result = base.Size();
            result += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < this.sequences.Length; i++)
            {
                result += this.sequences[i].Size();
            }
            return result;
        }


        /// <summary>
        /// True only if the base and every sequence agree to be saved, so a single false makes the
        /// whole message report false; with an empty array the base result stands.
        /// </summary>
        public override bool ShouldSave()
        {
            bool result = base.ShouldSave();
            for (int i = 0; i < this.sequences.Length; i++)
            {
                result = (result && this.sequences[i].ShouldSave());
            }
            return result;
        }


        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(this.sequences.Length);
            for (int i = 0; i < this.sequences.Length; i++)
            {
                this.sequences[i].Save(stream);
            }
        }


        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            int newLength = stream.GetInt();
            System.Array.Resize(ref this.sequences, newLength);
            for (int i = 0; i < this.sequences.Length; i++)
            {
                this.sequences[i].Load(stream);
            }
        }


        public override void LoadComplete()
        {
            base.LoadComplete();
            for (int i = 0; i < this.sequences.Length; i++)
            {
                this.sequences[i].LoadComplete();
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AddSequenceListToStackMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<AddSequenceListToStackMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AddSequenceListToStackMessage>(new AddSequenceListToStackMessage(new IStackSequence[0]));
        }
    }
}
