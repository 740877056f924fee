/*
 * Holds the handshake reply's five fields and converts them to and from the protobuf wire format.
 * WriteTo and CalculateSize walk the fields in the same order and skip the same defaults, so
 * CalculateSize reports exactly the bytes WriteTo emits. MergeFrom(CodedInputStream) reads tags
 * until the input ends. The copy constructor and Clone reuse MergeFrom(other).
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects
{
    /// <summary>
    /// Reply to the connection handshake, as the serializer maps ConnectionHandshakeResponse onto it.
    /// Default values (false, 0, "") are never written.
    /// </summary>
    public sealed class ConnectionHandshakeResponseDataContract : IMessage<ConnectionHandshakeResponseDataContract>, IMessage,
        IEquatable<ConnectionHandshakeResponseDataContract>, IDeepCloneable<ConnectionHandshakeResponseDataContract>
    {
        /// <summary>
        /// Shared by all callers through Parser; its factory gives each parse a fresh empty
        /// instance for MergeFrom(CodedInputStream) to fill.
        /// </summary>
        private static readonly MessageParser<ConnectionHandshakeResponseDataContract> _parser =
            new MessageParser<ConnectionHandshakeResponseDataContract>(() => new ConnectionHandshakeResponseDataContract());
        public static MessageParser<ConnectionHandshakeResponseDataContract> Parser { get { return _parser; } }

        // The build has no file descriptor for the data objects (DataObjectsReflection.Descriptor stays null).
        public static MessageDescriptor Descriptor { get { return null; } }
        MessageDescriptor IMessage.Descriptor { get { return Descriptor; } }

        /// <summary>
        /// Both strings start empty rather than null, and the setters reject null, so the Length
        /// checks below never meet a null.
        /// </summary>
        private string error1_ = "";
        private string clientToken1_ = "";

        public bool IsAccepted1 { get; set; }
        public string Error1 { get { return error1_; } set { error1_ = ProtoPreconditions.CheckNotNull(value, "value"); } }
        public int PlayerSlot1 { get; set; }
        public bool IsHost1 { get; set; }
        public string ClientToken1 { get { return clientToken1_; } set { clientToken1_ = ProtoPreconditions.CheckNotNull(value, "value"); } }

        public ConnectionHandshakeResponseDataContract()
        {
        }

        /// <summary>
        /// Merges into a fresh instance whose fields all hold their defaults, so taking only
        /// other's non-default values still yields a copy equal to other.
        /// </summary>
        public ConnectionHandshakeResponseDataContract(ConnectionHandshakeResponseDataContract other) : this()
        {
            MergeFrom(other);
        }

        public ConnectionHandshakeResponseDataContract Clone()
        {
            return new ConnectionHandshakeResponseDataContract(this);
        }

        public override bool Equals(object other)
        {
            return Equals(other as ConnectionHandshakeResponseDataContract);
        }

        public bool Equals(ConnectionHandshakeResponseDataContract other)
        {
            return other != null && IsAccepted1 == other.IsAccepted1 && Error1 == other.Error1 && PlayerSlot1 == other.PlayerSlot1
                   && IsHost1 == other.IsHost1 && ClientToken1 == other.ClientToken1;
        }

        public override int GetHashCode()
        {
            // Combines the same five fields that Equals compares, so equal instances always hash
            // alike; PlayerSlot1 enters as its own int value.
            return IsAccepted1.GetHashCode() ^ Error1.GetHashCode() ^ PlayerSlot1 ^ IsHost1.GetHashCode() ^ ClientToken1.GetHashCode();
        }

        public void WriteTo(CodedOutputStream output)
        {
            // Each tag is the field number shifted left three bits plus the wire type: 8 is field
            // 1 as a varint, 18 is field 2 length-delimited, 24 and 32 are fields 3 and 4 as
            // varints, and 42 is field 5 length-delimited.
            if (IsAccepted1) { output.WriteRawTag(8); output.WriteBool(IsAccepted1); }
            if (Error1.Length != 0) { output.WriteRawTag(18); output.WriteString(Error1); }
            if (PlayerSlot1 != 0) { output.WriteRawTag(24); output.WriteInt32(PlayerSlot1); }
            if (IsHost1) { output.WriteRawTag(32); output.WriteBool(IsHost1); }
            if (ClientToken1.Length != 0) { output.WriteRawTag(42); output.WriteString(ClientToken1); }
        }

        public int CalculateSize()
        {
            int size = 0;
            // A true bool costs one tag byte plus one value byte. For PlayerSlot1 = 3 the slot
            // adds 1 + 1 = 2 bytes, while a negative slot is a ten-byte varint and adds 11.
            if (IsAccepted1) size += 2;
            if (Error1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Error1);
            if (PlayerSlot1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(PlayerSlot1);
            if (IsHost1) size += 2;
            if (ClientToken1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(ClientToken1);
            return size;
        }

        public void MergeFrom(ConnectionHandshakeResponseDataContract other)
        {
            if (other == null) return;
            // Only non-default values from other overwrite this instance, so a false, 0 or empty
            // field in other never clears what is already set here.
            if (other.IsAccepted1) IsAccepted1 = true;
            if (other.Error1.Length != 0) Error1 = other.Error1;
            if (other.PlayerSlot1 != 0) PlayerSlot1 = other.PlayerSlot1;
            if (other.IsHost1) IsHost1 = true;
            if (other.ClientToken1.Length != 0) ClientToken1 = other.ClientToken1;
        }

        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 once the input is used up, which ends the loop. A field seen twice
            // keeps its last value, and tags with other numbers are skipped rather than failing
            // the parse.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8: IsAccepted1 = input.ReadBool(); break;
                    case 18: Error1 = input.ReadString(); break;
                    case 24: PlayerSlot1 = input.ReadInt32(); break;
                    case 32: IsHost1 = input.ReadBool(); break;
                    case 42: ClientToken1 = input.ReadString(); break;
                    default: input.SkipLastField(); break;
                }
            }
        }
    }
}
