/*
 * Holds a three-field protobuf message (two strings and a bool, each exposed through a property
 * marked Obsolete) and converts it to and from the wire format. WriteTo emits the non-default
 * fields in field-number order, and CalculateSize predicts that output's byte count.
 * MergeFrom(CodedInputStream) reads it back through the cases for tags 10, 18 and 24. Equals,
 * GetHashCode, Clone and MergeFrom(other) walk the same three fields in the same order.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
    public sealed class AudioEventResultDataContract : IMessage<AudioEventResultDataContract>, IMessage, IEquatable<AudioEventResultDataContract>, IDeepCloneable<AudioEventResultDataContract>
    {
        public const int AudioEventDefID1FieldNumber = 1;
        private string audioEventDefID1_ = "";
        public const int AudioEventName1FieldNumber = 2;
        private string audioEventName1_ = "";
        public const int IsMusicEvent1FieldNumber = 3;
        private bool isMusicEvent1_;

        [DebuggerNonUserCode]
        public static MessageParser<AudioEventResultDataContract> Parser
        {
            get
            {
                return AudioEventResultDataContract._parser;
            }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get
            {
                // Looks the descriptor up by its position in the reflection file's message list,
                // so the index must track the order of message types there.
                return DataObjectsReflection.Descriptor.MessageTypes[437];
            }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get
            {
                return AudioEventResultDataContract.Descriptor;
            }
        }

        [DebuggerNonUserCode]
        public AudioEventResultDataContract()
        {
        }

        /// <summary>
        /// Copy constructor used by Clone; the three values are assigned directly, so the copy
        /// shares the source's string instances.
        /// </summary>
        [DebuggerNonUserCode]
        public AudioEventResultDataContract(AudioEventResultDataContract other)
          : this()
        {
            this.audioEventDefID1_ = other.audioEventDefID1_;
            this.audioEventName1_ = other.audioEventName1_;
            this.isMusicEvent1_ = other.isMusicEvent1_;
        }

        [DebuggerNonUserCode]
        public AudioEventResultDataContract Clone()
        {
            return new AudioEventResultDataContract(this);
        }

        /// <summary>
        /// The Obsolete attribute only flags code that uses these properties; the values are still
        /// compared, hashed, serialized and parsed like any other field.
        /// </summary>
        [Obsolete]
        [DebuggerNonUserCode]
        public string AudioEventDefID1
        {
            get
            {
                return this.audioEventDefID1_;
            }
            set
            {
                // CheckNotNull throws on null, so the strings stay non-null and the Length checks
                // below never fail on them.
                this.audioEventDefID1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof(value));
            }
        }

        [Obsolete]
        [DebuggerNonUserCode]
        public string AudioEventName1
        {
            get
            {
                return this.audioEventName1_;
            }
            set
            {
                this.audioEventName1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof(value));
            }
        }

        [Obsolete]
        [DebuggerNonUserCode]
        public bool IsMusicEvent1
        {
            get
            {
                return this.isMusicEvent1_;
            }
            set
            {
                this.isMusicEvent1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return this.Equals(other as AudioEventResultDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(AudioEventResultDataContract other)
        {
            // A null argument is unequal and the same reference is equal; otherwise the three
            // fields are compared by value in field order.
            if (other == null)
                return false;
            if (other == this)
                return true;
            if (this.AudioEventDefID1 != other.AudioEventDefID1)
                return false;
            if (this.AudioEventName1 != other.AudioEventName1)
                return false;
            if (this.IsMusicEvent1 != other.IsMusicEvent1)
                return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // Starts at 1 and XORs in each non-default field's hash; an instance whose only set
            // field is IsMusicEvent1 hashes to 1 ^ 1 = 0, because true hashes to 1.
            int hash = 1;
            if (this.AudioEventDefID1.Length != 0)
                hash ^= this.AudioEventDefID1.GetHashCode();
            if (this.AudioEventName1.Length != 0)
                hash ^= this.AudioEventName1.GetHashCode();
            if (this.IsMusicEvent1)
                hash ^= this.IsMusicEvent1.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Tags are (number << 3) | wire type: 10 for length-delimited field 1, 18 for field 2,
            // and 24 = (3 << 3) | 0 for the varint bool.
            if (this.AudioEventDefID1.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(this.AudioEventDefID1);
            }
            if (this.AudioEventName1.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(this.AudioEventName1);
            }
            if (!this.IsMusicEvent1)
                return;
            output.WriteRawTag(24);
            output.WriteBool(this.IsMusicEvent1);
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (this.AudioEventDefID1.Length != 0)
                size += 1 + CodedOutputStream.ComputeStringSize(this.AudioEventDefID1);
            if (this.AudioEventName1.Length != 0)
                size += 1 + CodedOutputStream.ComputeStringSize(this.AudioEventName1);
            // A true bool costs one tag byte plus one value byte; for example, AudioEventName1 =
            // "ab" with the flag set totals (1 + 1 + 2) + 2 = 6.
            if (this.IsMusicEvent1)
                size += 2;
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(AudioEventResultDataContract other)
        {
            // Empty strings and false in other never overwrite values here, so merging cannot
            // clear a field, and a null argument is ignored.
            if (other == null)
                return;
            if (other.AudioEventDefID1.Length != 0)
                this.AudioEventDefID1 = other.AudioEventDefID1;
            if (other.AudioEventName1.Length != 0)
                this.AudioEventName1 = other.AudioEventName1;
            if (!other.IsMusicEvent1)
                return;
            this.IsMusicEvent1 = other.IsMusicEvent1;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input; if a field repeats, the last value read
            // wins.
            while ((tag = input.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 10:
                        this.AudioEventDefID1 = input.ReadString();
                        break;
                    case 18:
                        this.AudioEventName1 = input.ReadString();
                        break;
                    case 24:
                        this.IsMusicEvent1 = input.ReadBool();
                        break;
                    default:
                        // Unrecognised tags are skipped and not stored, so they are dropped on
                        // re-serialization.
                        input.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// The factory lambda gives the parser a fresh empty instance to fill on each parse.
        /// </summary>
        private static readonly MessageParser<AudioEventResultDataContract> _parser = new MessageParser<AudioEventResultDataContract>(() => new AudioEventResultDataContract());
    }
}
