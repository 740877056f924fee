/*
 * Holds one 32-bit integer and moves it to and from the protocol buffers wire format as field 1,
 * along with the equality, hashing, cloning and merging that Google.Protobuf's IMessage contracts
 * require. Parser builds empty instances that MergeFrom(CodedInputStream) then fills.
 * Google.Protobuf sizes its output buffers from CalculateSize before calling WriteTo, so the two
 * must agree byte for byte. A value of 0 is the default and is never written, so a message left at
 * 0 serializes to zero bytes.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
    public sealed class ComStarLobbyChangedMessageDataContract : IMessage<ComStarLobbyChangedMessageDataContract>, IMessage, IEquatable<ComStarLobbyChangedMessageDataContract>, IDeepCloneable<ComStarLobbyChangedMessageDataContract>
    {
        /// <summary>
        /// Shared by every parse; the factory gives each parse a fresh instance, so no state
        /// carries over between messages.
        /// </summary>
        private static readonly MessageParser<ComStarLobbyChangedMessageDataContract> _parser = new MessageParser<ComStarLobbyChangedMessageDataContract>(() => new ComStarLobbyChangedMessageDataContract());
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;

        [DebuggerNonUserCode]
        public static MessageParser<ComStarLobbyChangedMessageDataContract> Parser => _parser;

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => DataObjectsReflection.Descriptor.MessageTypes[558];

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public ComStarLobbyChangedMessageDataContract()
        {
        }

        [DebuggerNonUserCode]
        public ComStarLobbyChangedMessageDataContract(ComStarLobbyChangedMessageDataContract other)
            : this()
        {
            messageIndex1_ = other.messageIndex1_;
        }

        [DebuggerNonUserCode]
        public ComStarLobbyChangedMessageDataContract Clone()
        {
            return new ComStarLobbyChangedMessageDataContract(this);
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
            return Equals(other as ComStarLobbyChangedMessageDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(ComStarLobbyChangedMessageDataContract other)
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

            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // Starts at 1 and XORs in the field only when it is non-zero, so equal messages always
            // hash alike; a value of 0 leaves the hash at 1.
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
                // Tag 8 is field number 1 shifted left three bits with wire type 0 (varint): (1 <<
                // 3) | 0.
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
                // One byte for tag 8 plus the varint length: 5 gives 1 + 1 = 2, 300 gives 1 + 2 =
                // 3, and any negative value is sign-extended to ten bytes, giving 11.
                size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }

            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(ComStarLobbyChangedMessageDataContract other)
        {
            if (other == null)
            {
                return;
            }

            // Only a non-zero value overwrites, so merging can never reset MessageIndex1 back to
            // 0.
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
                // ReadTag returns 0 once the input is exhausted, which ends the loop.
                if ((tag = input.ReadTag()) == 0)
                {
                    break;
                }

                if (tag != 8)
                {
                    // Unknown tags are skipped rather than rejected; if field 1 appears more than
                    // once, each read overwrites the last, so the final value wins.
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
