/*
 * Wraps a single 32-bit integer as protocol buffers field 1 and implements Google.Protobuf's
 * IMessage contracts for it: binary writing and sizing, streaming parse, value equality, hashing,
 * deep cloning and merging. Incoming bytes flow through Parser into MergeFrom(CodedInputStream),
 * and outgoing bytes go through CalculateSize and then WriteTo, which share the same non-zero
 * test. Zero is the default and leaves the wire empty, so a message with MessageIndex1 of 0 equals
 * one read from no bytes.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
    public sealed class ServerFaultMessageDataContract : IMessage<ServerFaultMessageDataContract>, IMessage, IEquatable<ServerFaultMessageDataContract>, IDeepCloneable<ServerFaultMessageDataContract>
    {
        /// <summary>
        /// One parser instance serves all reads; each parse starts from a new empty message made by
        /// the factory.
        /// </summary>
        private static readonly MessageParser<ServerFaultMessageDataContract> _parser = new MessageParser<ServerFaultMessageDataContract>(() => new ServerFaultMessageDataContract());
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;

        [DebuggerNonUserCode]
        public static MessageParser<ServerFaultMessageDataContract> Parser => _parser;

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => DataObjectsReflection.Descriptor.MessageTypes[559];

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public ServerFaultMessageDataContract()
        {
        }

        [DebuggerNonUserCode]
        public ServerFaultMessageDataContract(ServerFaultMessageDataContract other)
            : this()
        {
            messageIndex1_ = other.messageIndex1_;
        }

        [DebuggerNonUserCode]
        public ServerFaultMessageDataContract Clone()
        {
            return new ServerFaultMessageDataContract(this);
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
        public override bool Equals(object other)
        {
            return Equals(other as ServerFaultMessageDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(ServerFaultMessageDataContract other)
        {
            if (other == null)
            {
                return false;
            }

            // Same-instance shortcut; the field comparison below would give the same answer.
            if (ReferenceEquals(other, this))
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
            // Seeded with 1 and XORed with the field only when it is non-zero, matching Equals:
            // equal values always give equal hashes.
            int hash = 1;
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
                // Tag 8 = (1 << 3) | 0, meaning field 1 as a varint.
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
                // For MessageIndex1 = 1000 the varint takes 2 bytes, so the total is 1 + 2 = 3; a
                // negative value needs 10 bytes, for a total of 11.
                size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }

            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(ServerFaultMessageDataContract other)
        {
            if (other == null)
            {
                return;
            }

            // A zero in other is treated as unset and does not overwrite the current value.
            if (other.MessageIndex1 != 0)
            {
                MessageIndex1 = other.MessageIndex1;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            while (true)
            {
                uint tag;
                if ((tag = input.ReadTag()) == 0)
                {
                    break;
                }

                // Any tag other than 8 is skipped, so unknown fields in the input are dropped
                // rather than failing the parse.
                if (tag != 8)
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
