/*
 * Carries one integer and one boolean as protocol buffers fields 1 and 2, and provides the
 * serialization, parsing, equality, hashing, cloning and merging that Google.Protobuf's IMessage
 * contracts require. Parser creates empty instances for MergeFrom(CodedInputStream) to fill.
 * CalculateSize must agree with WriteTo, and both skip the same default values. False is the
 * boolean's default, so it is never written and never copied by a merge. Once a merge sets the
 * flag to true, a later merge cannot turn it back off.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
    public sealed class MissionRetreatMessageDataContract : IMessage<MissionRetreatMessageDataContract>, IMessage, IEquatable<MissionRetreatMessageDataContract>, IDeepCloneable<MissionRetreatMessageDataContract>
    {
        private static readonly MessageParser<MissionRetreatMessageDataContract> _parser = new MessageParser<MissionRetreatMessageDataContract>(() => new MissionRetreatMessageDataContract());
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        public const int IsGoodFaithEffort1FieldNumber = 2;
        /// <summary>
        /// Defaults to false, which is also the value a reader gets when field 2 is absent from the
        /// input.
        /// </summary>
        private bool isGoodFaithEffort1_;

        [DebuggerNonUserCode]
        public static MessageParser<MissionRetreatMessageDataContract> Parser => _parser;

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => DataObjectsReflection.Descriptor.MessageTypes[556];

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public MissionRetreatMessageDataContract()
        {
        }

        [DebuggerNonUserCode]
        public MissionRetreatMessageDataContract(MissionRetreatMessageDataContract other)
            : this()
        {
            messageIndex1_ = other.messageIndex1_;
            isGoodFaithEffort1_ = other.isGoodFaithEffort1_;
        }

        [DebuggerNonUserCode]
        public MissionRetreatMessageDataContract Clone()
        {
            // Both fields are value types, so the copy constructor gives a fully independent copy.
            return new MissionRetreatMessageDataContract(this);
        }

        [DebuggerNonUserCode]
        public int MessageIndex1
        {
            get
            {
                return messageIndex1_;
            }
            set
            {
                messageIndex1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public bool IsGoodFaithEffort1
        {
            get
            {
                return isGoodFaithEffort1_;
            }
            set
            {
                isGoodFaithEffort1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as MissionRetreatMessageDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(MissionRetreatMessageDataContract other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            if (MessageIndex1 != other.MessageIndex1)
            {
                return false;
            }

            if (IsGoodFaithEffort1 != other.IsGoodFaithEffort1)
            {
                return false;
            }

            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (MessageIndex1 != 0)
            {
                hash ^= MessageIndex1.GetHashCode();
            }

            // bool.GetHashCode() is 1 for true, so with MessageIndex1 at 0 a true flag gives 1 ^ 1
            // = 0, while false leaves the hash at 1.
            if (IsGoodFaithEffort1)
            {
                hash ^= IsGoodFaithEffort1.GetHashCode();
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

            if (IsGoodFaithEffort1)
            {
                // Tag 16 is (2 << 3) | 0: field 2 as a varint, with true written as the single
                // byte 1.
                output.WriteRawTag(16);
                output.WriteBool(IsGoodFaithEffort1);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (MessageIndex1 != 0)
            {
                // Tag byte plus varint: MessageIndex1 = 127 fits in one byte for a total of 2,
                // while 128 needs two bytes for a total of 3.
                size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }

            if (IsGoodFaithEffort1)
            {
                // A true flag always costs exactly 2 bytes: 1 for tag 16 and 1 for the value.
                size += 2;
            }

            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(MissionRetreatMessageDataContract other)
        {
            if (other == null)
            {
                return;
            }

            if (other.MessageIndex1 != 0)
            {
                MessageIndex1 = other.MessageIndex1;
            }

            // A merge can only set the flag; a false in other leaves a true here unchanged.
            if (other.IsGoodFaithEffort1)
            {
                IsGoodFaithEffort1 = other.IsGoodFaithEffort1;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            while (true)
            {
                uint tag;
                // A tag of 0 marks the end of input and stops the loop.
                if ((tag = input.ReadTag()) == 0)
                {
                    break;
                }

                switch (tag)
                {
                    default:
                        // Tags this type does not know are skipped, so extra fields in the input
                        // are ignored.
                        input.SkipLastField();
                        break;
                    case 8u:
                        MessageIndex1 = input.ReadInt32();
                        break;
                    case 16u:
                        // ReadBool treats any non-zero varint as true.
                        IsGoodFaithEffort1 = input.ReadBool();
                        break;
                }
            }
        }
    }
}
