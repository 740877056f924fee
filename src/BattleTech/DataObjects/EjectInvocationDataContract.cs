/*
 * Carries two integers and two strings as protocol buffers fields 1 to 4, and serializes, parses,
 * compares, hashes, clones and merges them through Google.Protobuf's IMessage contracts. Parsing
 * goes through Parser into MergeFrom(CodedInputStream), and writing goes through CalculateSize and
 * WriteTo. Those two apply the same default tests, so the computed size matches the bytes written.
 * Defaults are 0 and the empty string; a field at its default is left off the wire and is not
 * copied by the message-to-message merge. The string fields never hold null, because their
 * initializers and setters keep them non-null.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
    public sealed class EjectInvocationDataContract : IMessage<EjectInvocationDataContract>, IMessage, IEquatable<EjectInvocationDataContract>, IDeepCloneable<EjectInvocationDataContract>
    {
        private static readonly MessageParser<EjectInvocationDataContract> _parser = new MessageParser<EjectInvocationDataContract>(() => new EjectInvocationDataContract());
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        public const int SourceGUID1FieldNumber = 2;
        /// <summary>
        /// Starts as the empty string rather than null, so the Length checks elsewhere need no null
        /// guard.
        /// </summary>
        private string sourceGUID1_ = "";
        public const int RandomSeed1FieldNumber = 3;
        private int randomSeed1_;
        public const int InvocationID1FieldNumber = 4;
        private string invocationID1_ = "";

        [DebuggerNonUserCode]
        public static MessageParser<EjectInvocationDataContract> Parser => _parser;

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => DataObjectsReflection.Descriptor.MessageTypes[557];

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public EjectInvocationDataContract()
        {
        }

        [DebuggerNonUserCode]
        public EjectInvocationDataContract(EjectInvocationDataContract other)
            : this()
        {
            // Strings are immutable in .NET, so sharing their references still gives Clone an
            // independent copy.
            messageIndex1_ = other.messageIndex1_;
            sourceGUID1_ = other.sourceGUID1_;
            randomSeed1_ = other.randomSeed1_;
            invocationID1_ = other.invocationID1_;
        }

        [DebuggerNonUserCode]
        public EjectInvocationDataContract Clone()
        {
            return new EjectInvocationDataContract(this);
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
        public string SourceGUID1
        {
            get
            {
                return sourceGUID1_;
            }
            set
            {
                // ProtoPreconditions.CheckNotNull throws ArgumentNullException on null, keeping
                // the never-null rule that the Length checks depend on.
                sourceGUID1_ = ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [DebuggerNonUserCode]
        public int RandomSeed1
        {
            get
            {
                return randomSeed1_;
            }
            set
            {
                randomSeed1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public string InvocationID1
        {
            get
            {
                return invocationID1_;
            }
            set
            {
                invocationID1_ = ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as EjectInvocationDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(EjectInvocationDataContract other)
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

            // String != compares contents ordinally, not references.
            if (SourceGUID1 != other.SourceGUID1)
            {
                return false;
            }

            if (RandomSeed1 != other.RandomSeed1)
            {
                return false;
            }

            if (InvocationID1 != other.InvocationID1)
            {
                return false;
            }

            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // XOR of the non-default fields on top of 1; skipping defaults the same way for every
            // field keeps equal messages hashing alike.
            int hash = 1;
            if (MessageIndex1 != 0)
            {
                hash ^= MessageIndex1.GetHashCode();
            }

            if (SourceGUID1.Length != 0)
            {
                hash ^= SourceGUID1.GetHashCode();
            }

            if (RandomSeed1 != 0)
            {
                hash ^= RandomSeed1.GetHashCode();
            }

            if (InvocationID1.Length != 0)
            {
                hash ^= InvocationID1.GetHashCode();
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
            // Fields are written in field-number order, each only when it is non-default.
            if (MessageIndex1 != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(MessageIndex1);
            }

            if (SourceGUID1.Length != 0)
            {
                // Tag 18 is (2 << 3) | 2: field 2, length-delimited, so WriteString emits a varint
                // byte count followed by the UTF-8 bytes.
                output.WriteRawTag(18);
                output.WriteString(SourceGUID1);
            }

            if (RandomSeed1 != 0)
            {
                // Tag 24 is (3 << 3) | 0, a varint.
                output.WriteRawTag(24);
                output.WriteInt32(RandomSeed1);
            }

            if (InvocationID1.Length != 0)
            {
                // Tag 34 is (4 << 3) | 2, length-delimited like field 2.
                output.WriteRawTag(34);
                output.WriteString(InvocationID1);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (MessageIndex1 != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }

            if (SourceGUID1.Length != 0)
            {
                // ComputeStringSize counts the length prefix and the UTF-8 bytes: a 36-character
                // ASCII string costs 1 + 36 = 37, and the tag byte makes it 38.
                size += 1 + CodedOutputStream.ComputeStringSize(SourceGUID1);
            }

            if (RandomSeed1 != 0)
            {
                // Negative values are sign-extended to ten bytes, so RandomSeed1 = -1 costs 1 + 10
                // = 11.
                size += 1 + CodedOutputStream.ComputeInt32Size(RandomSeed1);
            }

            if (InvocationID1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(InvocationID1);
            }

            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(EjectInvocationDataContract other)
        {
            if (other == null)
            {
                return;
            }

            if (other.MessageIndex1 != 0)
            {
                MessageIndex1 = other.MessageIndex1;
            }

            // An empty string in other does not clear this one; only non-default values overwrite.
            if (other.SourceGUID1.Length != 0)
            {
                SourceGUID1 = other.SourceGUID1;
            }

            if (other.RandomSeed1 != 0)
            {
                RandomSeed1 = other.RandomSeed1;
            }

            if (other.InvocationID1.Length != 0)
            {
                InvocationID1 = other.InvocationID1;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            while (true)
            {
                uint tag;
                // ReadTag returns 0 once the input is exhausted, ending the loop.
                if ((tag = input.ReadTag()) == 0)
                {
                    break;
                }

                switch (tag)
                {
                    default:
                        // Unrecognized tags are skipped, including a known field number that
                        // arrives with a different wire type, since the tag encodes both.
                        input.SkipLastField();
                        break;
                    case 8u:
                        MessageIndex1 = input.ReadInt32();
                        break;
                    case 18u:
                        // Assigned through the setter, so the null check applies; a repeated field
                        // replaces the earlier value.
                        SourceGUID1 = input.ReadString();
                        break;
                    case 24u:
                        RandomSeed1 = input.ReadInt32();
                        break;
                    case 34u:
                        InvocationID1 = input.ReadString();
                        break;
                }
            }
        }
    }
}
