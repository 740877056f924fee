/*
 * Defines two message payloads and converts each to and from the protobuf wire format through
 * Google.Protobuf: one carries an int MessageIndex1 plus the ActingObjectGuid1 and
 * AffectedObjectGuid1 strings, the other carries only MessageIndex1. In both, a zero int or empty
 * string counts as unset, so WriteTo, CalculateSize, GetHashCode and MergeFrom(other) skip it.
 * Reading goes through each class's static Parser, which builds a fresh instance and fills it with
 * MergeFrom(CodedInputStream). The string setters reject null, so the Length checks never see
 * null.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects
{
    public sealed class LanceDetectedMessageDataContract : IMessage<LanceDetectedMessageDataContract>, IMessage,
        IEquatable<LanceDetectedMessageDataContract>, IDeepCloneable<LanceDetectedMessageDataContract>
    {
        /// <summary>
        /// Field 1 is an int32 varint (wire type 0), so its tag is (1 &lt;&lt; 3) | 0 = 8; the two
        /// string fields use wire type 2, giving (2 &lt;&lt; 3) | 2 = 18 and (3 &lt;&lt; 3) | 2 =
        /// 26.
        /// </summary>
        public const int MessageIndex1FieldNumber = 1;

        /// <summary>
        /// Defaults to 0, which counts as unset and is never written.
        /// </summary>
        private int messageIndex1_;

        public const int ActingObjectGuid1FieldNumber = 2;

        private string actingObjectGuid1_ = "";

        public const int AffectedObjectGuid1FieldNumber = 3;

        private string affectedObjectGuid1_ = "";

        [DebuggerNonUserCode]
        public static MessageParser<LanceDetectedMessageDataContract> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Looks up this type's descriptor by its position in the DataObjectsReflection message
            // list, used by reflection and JsonFormatter.
            get { return DataObjectsReflection.Descriptor.MessageTypes[341]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public LanceDetectedMessageDataContract()
        {
        }

        [DebuggerNonUserCode]
        public LanceDetectedMessageDataContract(LanceDetectedMessageDataContract other) : this()
        {
            // Copies the int by value and the immutable strings by reference, giving Clone an
            // independent copy.
            messageIndex1_ = other.messageIndex1_;
            actingObjectGuid1_ = other.actingObjectGuid1_;
            affectedObjectGuid1_ = other.affectedObjectGuid1_;
        }

        [DebuggerNonUserCode]
        public LanceDetectedMessageDataContract Clone()
        {
            return new LanceDetectedMessageDataContract(this);
        }

        [DebuggerNonUserCode]
        public int MessageIndex1
        {
            get { return messageIndex1_; }
            // Takes any int with no check, negatives included; only the string setters need a null
            // guard.
            set { messageIndex1_ = value; }
        }

        [DebuggerNonUserCode]
        public string ActingObjectGuid1
        {
            get { return actingObjectGuid1_; }
            // CheckNotNull throws ArgumentNullException on null, so the field always holds a
            // string, possibly empty.
            set { actingObjectGuid1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string AffectedObjectGuid1
        {
            get { return affectedObjectGuid1_; }
            set { affectedObjectGuid1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as LanceDetectedMessageDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(LanceDetectedMessageDataContract other)
        {
            if (other == null)
            {
                return false;
            }

            if (other == this)
            {
                return true;
            }

            // Compares the index first, then both strings ordinally, and returns false at the
            // first difference.
            if (MessageIndex1 != other.MessageIndex1)
            {
                return false;
            }

            if (ActingObjectGuid1 != other.ActingObjectGuid1)
            {
                return false;
            }

            if (AffectedObjectGuid1 != other.AffectedObjectGuid1)
            {
                return false;
            }

            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // int.GetHashCode returns the value itself, so an instance with only MessageIndex1 = 5
            // hashes to 1 ^ 5 = 4; a zero index or empty string leaves the hash unchanged.
            int hash = 1;
            if (MessageIndex1 != 0)
            {
                hash ^= MessageIndex1.GetHashCode();
            }

            if (ActingObjectGuid1.Length != 0)
            {
                hash ^= ActingObjectGuid1.GetHashCode();
            }

            if (AffectedObjectGuid1.Length != 0)
            {
                hash ^= AffectedObjectGuid1.GetHashCode();
            }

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
            // WriteInt32 writes a negative value as a sign-extended ten-byte varint, not a zigzag
            // encoding.
            if (MessageIndex1 != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(MessageIndex1);
            }

            if (ActingObjectGuid1.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(ActingObjectGuid1);
            }

            if (AffectedObjectGuid1.Length != 0)
            {
                output.WriteRawTag(26);
                output.WriteString(AffectedObjectGuid1);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (MessageIndex1 != 0)
            {
                // ComputeInt32Size matches WriteInt32: an index of 5 needs one varint byte, so the
                // field costs 1 + 1 = 2; 300 needs two, costing 3; any negative costs 1 + 10 = 11.
                size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }

            if (ActingObjectGuid1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
            }

            if (AffectedObjectGuid1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
            }

            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(LanceDetectedMessageDataContract other)
        {
            // Merging from null does nothing.
            if (other == null)
            {
                return;
            }

            // A zero index in other cannot be told apart from unset, so a merge never resets
            // MessageIndex1 to 0; empty strings likewise leave the current values in place.
            if (other.MessageIndex1 != 0)
            {
                MessageIndex1 = other.MessageIndex1;
            }

            if (other.ActingObjectGuid1.Length != 0)
            {
                ActingObjectGuid1 = other.ActingObjectGuid1;
            }

            if (other.AffectedObjectGuid1.Length != 0)
            {
                AffectedObjectGuid1 = other.AffectedObjectGuid1;
            }
        }

        private static readonly MessageParser<LanceDetectedMessageDataContract> _parser =
            new MessageParser<LanceDetectedMessageDataContract>(() => { return new LanceDetectedMessageDataContract(); });

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // Reads tags until ReadTag returns 0 at the end of input; a repeated field overwrites
            // its earlier value.
            while ((tag = input.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        MessageIndex1 = input.ReadInt32();
                        continue;
                    case 18u:
                        ActingObjectGuid1 = input.ReadString();
                        continue;
                    case 26u:
                        AffectedObjectGuid1 = input.ReadString();
                        continue;
                }

                // Unknown tags, or a known field number sent with another wire type, such as tag
                // 10 for field 1 as length-delimited, are skipped and their data dropped.
                input.SkipLastField();
            }
        }
    }

    public sealed class ConnectionFailedMessageDataContract : IMessage<ConnectionFailedMessageDataContract>, IMessage,
        IEquatable<ConnectionFailedMessageDataContract>, IDeepCloneable<ConnectionFailedMessageDataContract>
    {
        /// <summary>
        /// The single field is an int32 varint, giving tag (1 &lt;&lt; 3) | 0 = 8.
        /// </summary>
        public const int MessageIndex1FieldNumber = 1;

        private int messageIndex1_;

        [DebuggerNonUserCode]
        public static MessageParser<ConnectionFailedMessageDataContract> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Descriptor position for this type in the DataObjectsReflection message list.
            get { return DataObjectsReflection.Descriptor.MessageTypes[342]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public ConnectionFailedMessageDataContract()
        {
        }

        [DebuggerNonUserCode]
        public ConnectionFailedMessageDataContract(ConnectionFailedMessageDataContract other) : this()
        {
            messageIndex1_ = other.messageIndex1_;
        }

        [DebuggerNonUserCode]
        public ConnectionFailedMessageDataContract Clone()
        {
            return new ConnectionFailedMessageDataContract(this);
        }

        /// <summary>
        /// Marked obsolete, but it is still the only field and is copied, compared, hashed, written
        /// and read as usual; an instance with MessageIndex1 = 0 serializes to zero bytes.
        /// </summary>
        [Obsolete]
        [DebuggerNonUserCode]
        public int MessageIndex1
        {
            get { return messageIndex1_; }
            set { messageIndex1_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as ConnectionFailedMessageDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(ConnectionFailedMessageDataContract other)
        {
            if (other == null)
            {
                return false;
            }

            if (other == this)
            {
                return true;
            }

            if (MessageIndex1 != other.MessageIndex1)
            {
                return false;
            }

            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            // With the value as its own hash, an index of 3 gives 1 ^ 3 = 2, and an index of 0
            // leaves the hash at 1.
            if (MessageIndex1 != 0)
            {
                hash ^= MessageIndex1.GetHashCode();
            }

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
            if (MessageIndex1 != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(MessageIndex1);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (MessageIndex1 != 0)
            {
                // Tag byte plus varint length, for example 1 + 1 = 2 for an index of 7 and 1 + 10
                // = 11 for any negative index.
                size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }

            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(ConnectionFailedMessageDataContract other)
        {
            if (other == null)
            {
                return;
            }

            // A zero index in other is treated as unset and leaves the current value alone.
            if (other.MessageIndex1 != 0)
            {
                MessageIndex1 = other.MessageIndex1;
            }
        }

        private static readonly MessageParser<ConnectionFailedMessageDataContract> _parser =
            new MessageParser<ConnectionFailedMessageDataContract>(() => { return new ConnectionFailedMessageDataContract(); });

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0u)
            {
                // With only one field, an if/else takes the place of a switch: tag 8 is read as an
                // int32, and every other tag, including field 1 under a different wire type, is
                // skipped.
                if (tag != 8u)
                {
                    input.SkipLastField();
                }
                else
                {
                    MessageIndex1 = input.ReadInt32();
                }
            }
        }
    }
}
