/*
 * Holds nine string fields of a connection handshake and converts them to and from the protobuf
 * wire format through Google.Protobuf. WriteTo and CalculateSize follow the same rule: each skips
 * empty strings and counts or emits one tag byte plus a length-prefixed UTF-8 body per field, so a
 * buffer sized by CalculateSize fits exactly what WriteTo emits. Reading goes through the static
 * Parser, which builds an empty instance and fills it with MergeFrom(CodedInputStream), while
 * MergeFrom(other) overlays only the non-empty fields of another instance. Every string setter
 * rejects null and the fields start as empty strings, so the Length checks used throughout never
 * see null.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects
{
    public sealed class ConnectionHandshakeDataContract : IMessage<ConnectionHandshakeDataContract>, IMessage,
        IEquatable<ConnectionHandshakeDataContract>, IDeepCloneable<ConnectionHandshakeDataContract>
    {
        /// <summary>
        /// Each field number decides the wire tag used in WriteTo and MergeFrom: tag = (field
        /// number &lt;&lt; 3) | wire type, and every field here is a string with wire type 2
        /// (length-delimited), so field 1 gives (1 &lt;&lt; 3) | 2 = 10 and field 9 gives (9
        /// &lt;&lt; 3) | 2 = 74.
        /// </summary>
        public const int PlayerID1FieldNumber = 1;

        /// <summary>
        /// Every backing field starts as the empty string, the proto3 default; an empty value
        /// counts as unset and is left out of serialization, hashing and MergeFrom(other).
        /// </summary>
        private string playerID1_ = "";

        public const int PlayerHandle1FieldNumber = 2;

        private string playerHandle1_ = "";

        public const int PasswordHash1FieldNumber = 3;

        private string passwordHash1_ = "";

        public const int ServerToken1FieldNumber = 4;

        private string serverToken1_ = "";

        public const int Version1FieldNumber = 5;

        private string version1_ = "";

        public const int CRC1FieldNumber = 6;

        private string cRC1_ = "";

        public const int HeraldryDefJson1FieldNumber = 7;

        private string heraldryDefJson1_ = "";

        public const int HeraldryJson1FieldNumber = 8;

        private string heraldryJson1_ = "";

        public const int MPUnlockJson1FieldNumber = 9;

        private string mPUnlockJson1_ = "";

        /// <summary>
        /// Shared parser for reading instances from bytes or streams; it wraps the _parser factory
        /// declared further down, so each parse starts from a fresh default instance.
        /// </summary>
        [DebuggerNonUserCode]
        public static MessageParser<ConnectionHandshakeDataContract> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Looks up this type's descriptor by its position in the DataObjectsReflection message
            // list; reflection and JsonFormatter use it to find field names and types.
            get { return DataObjectsReflection.Descriptor.MessageTypes[343]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public ConnectionHandshakeDataContract()
        {
        }

        [DebuggerNonUserCode]
        public ConnectionHandshakeDataContract(ConnectionHandshakeDataContract other) : this()
        {
            // Copies each string reference; strings are immutable, so the copy is fully
            // independent of other, which is what Clone relies on.
            playerID1_ = other.playerID1_;
            playerHandle1_ = other.playerHandle1_;
            passwordHash1_ = other.passwordHash1_;
            serverToken1_ = other.serverToken1_;
            version1_ = other.version1_;
            cRC1_ = other.cRC1_;
            heraldryDefJson1_ = other.heraldryDefJson1_;
            heraldryJson1_ = other.heraldryJson1_;
            mPUnlockJson1_ = other.mPUnlockJson1_;
        }

        [DebuggerNonUserCode]
        public ConnectionHandshakeDataContract Clone()
        {
            return new ConnectionHandshakeDataContract(this);
        }

        [DebuggerNonUserCode]
        public string PlayerID1
        {
            get { return playerID1_; }
            // ProtoPreconditions.CheckNotNull throws ArgumentNullException on null, keeping the
            // non-null rule that WriteTo, CalculateSize, GetHashCode and MergeFrom depend on; the
            // same check guards every string setter below.
            set { playerID1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string PlayerHandle1
        {
            get { return playerHandle1_; }
            set { playerHandle1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string PasswordHash1
        {
            get { return passwordHash1_; }
            set { passwordHash1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string ServerToken1
        {
            get { return serverToken1_; }
            set { serverToken1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string Version1
        {
            get { return version1_; }
            set { version1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string CRC1
        {
            get { return cRC1_; }
            set { cRC1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        /// <summary>
        /// Marked obsolete, yet it is still copied, compared, hashed, written and read exactly like
        /// the other fields.
        /// </summary>
        [Obsolete]
        [DebuggerNonUserCode]
        public string HeraldryDefJson1
        {
            get { return heraldryDefJson1_; }
            set { heraldryDefJson1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string HeraldryJson1
        {
            get { return heraldryJson1_; }
            set { heraldryJson1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string MPUnlockJson1
        {
            get { return mPUnlockJson1_; }
            set { mPUnlockJson1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as ConnectionHandshakeDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(ConnectionHandshakeDataContract other)
        {
            // A null argument is never equal; a reference-equal instance returns true without
            // comparing fields.
            if (other == null)
            {
                return false;
            }

            if (other == this)
            {
                return true;
            }

            // Fields are compared with ordinal string equality in field-number order, and the
            // first mismatch returns false.
            if (PlayerID1 != other.PlayerID1)
            {
                return false;
            }

            if (PlayerHandle1 != other.PlayerHandle1)
            {
                return false;
            }

            if (PasswordHash1 != other.PasswordHash1)
            {
                return false;
            }

            if (ServerToken1 != other.ServerToken1)
            {
                return false;
            }

            if (Version1 != other.Version1)
            {
                return false;
            }

            if (CRC1 != other.CRC1)
            {
                return false;
            }

            if (HeraldryDefJson1 != other.HeraldryDefJson1)
            {
                return false;
            }

            if (HeraldryJson1 != other.HeraldryJson1)
            {
                return false;
            }

            if (MPUnlockJson1 != other.MPUnlockJson1)
            {
                return false;
            }

            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // Starts at 1 and XORs in the hash of each non-empty field. Skipping empty strings
            // keeps this consistent with Equals, since equal messages have the same non-empty
            // fields. XOR ignores order, so swapping the values of two fields gives the same hash.
            int hash = 1;
            if (PlayerID1.Length != 0)
            {
                hash ^= PlayerID1.GetHashCode();
            }

            if (PlayerHandle1.Length != 0)
            {
                hash ^= PlayerHandle1.GetHashCode();
            }

            if (PasswordHash1.Length != 0)
            {
                hash ^= PasswordHash1.GetHashCode();
            }

            if (ServerToken1.Length != 0)
            {
                hash ^= ServerToken1.GetHashCode();
            }

            if (Version1.Length != 0)
            {
                hash ^= Version1.GetHashCode();
            }

            if (CRC1.Length != 0)
            {
                hash ^= CRC1.GetHashCode();
            }

            if (HeraldryDefJson1.Length != 0)
            {
                hash ^= HeraldryDefJson1.GetHashCode();
            }

            if (HeraldryJson1.Length != 0)
            {
                hash ^= HeraldryJson1.GetHashCode();
            }

            if (MPUnlockJson1.Length != 0)
            {
                hash ^= MPUnlockJson1.GetHashCode();
            }

            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            // Renders the message as JSON for diagnostics via JsonFormatter, listing every
            // non-default field, PasswordHash1 and ServerToken1 included.
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Fields are written in ascending field-number order and only when non-empty; for
            // example an instance with only Version1 = "1.0" emits tag 42, a length byte 3, then
            // the three UTF-8 bytes.
            if (PlayerID1.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(PlayerID1);
            }

            if (PlayerHandle1.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(PlayerHandle1);
            }

            if (PasswordHash1.Length != 0)
            {
                output.WriteRawTag(26);
                output.WriteString(PasswordHash1);
            }

            if (ServerToken1.Length != 0)
            {
                output.WriteRawTag(34);
                output.WriteString(ServerToken1);
            }

            if (Version1.Length != 0)
            {
                output.WriteRawTag(42);
                output.WriteString(Version1);
            }

            if (CRC1.Length != 0)
            {
                output.WriteRawTag(50);
                output.WriteString(CRC1);
            }

            if (HeraldryDefJson1.Length != 0)
            {
                output.WriteRawTag(58);
                output.WriteString(HeraldryDefJson1);
            }

            if (HeraldryJson1.Length != 0)
            {
                output.WriteRawTag(66);
                output.WriteString(HeraldryJson1);
            }

            if (MPUnlockJson1.Length != 0)
            {
                output.WriteRawTag(74);
                output.WriteString(MPUnlockJson1);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (PlayerID1.Length != 0)
            {
                // Adds one byte for the tag, since every field number here is below 16 and its tag
                // fits in one varint byte, plus ComputeStringSize, which counts the length prefix
                // and the UTF-8 bytes; for example PlayerID1 = "abc" adds 1 + 1 + 3 = 5.
                size += 1 + CodedOutputStream.ComputeStringSize(PlayerID1);
            }

            if (PlayerHandle1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(PlayerHandle1);
            }

            if (PasswordHash1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(PasswordHash1);
            }

            if (ServerToken1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(ServerToken1);
            }

            if (Version1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(Version1);
            }

            if (CRC1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(CRC1);
            }

            if (HeraldryDefJson1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(HeraldryDefJson1);
            }

            if (HeraldryJson1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(HeraldryJson1);
            }

            if (MPUnlockJson1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(MPUnlockJson1);
            }

            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(ConnectionHandshakeDataContract other)
        {
            // Merging from null does nothing.
            if (other == null)
            {
                return;
            }

            // Only non-empty fields overwrite the current values, so a merge can never clear a
            // field back to empty.
            if (other.PlayerID1.Length != 0)
            {
                PlayerID1 = other.PlayerID1;
            }

            if (other.PlayerHandle1.Length != 0)
            {
                PlayerHandle1 = other.PlayerHandle1;
            }

            if (other.PasswordHash1.Length != 0)
            {
                PasswordHash1 = other.PasswordHash1;
            }

            if (other.ServerToken1.Length != 0)
            {
                ServerToken1 = other.ServerToken1;
            }

            if (other.Version1.Length != 0)
            {
                Version1 = other.Version1;
            }

            if (other.CRC1.Length != 0)
            {
                CRC1 = other.CRC1;
            }

            if (other.HeraldryDefJson1.Length != 0)
            {
                HeraldryDefJson1 = other.HeraldryDefJson1;
            }

            if (other.HeraldryJson1.Length != 0)
            {
                HeraldryJson1 = other.HeraldryJson1;
            }

            if (other.MPUnlockJson1.Length != 0)
            {
                MPUnlockJson1 = other.MPUnlockJson1;
            }
        }

        /// <summary>
        /// Factory behind the static Parser; each parse creates a new empty instance and then fills
        /// it through MergeFrom(CodedInputStream).
        /// </summary>
        private static readonly MessageParser<ConnectionHandshakeDataContract> _parser =
            new MessageParser<ConnectionHandshakeDataContract>(() => { return new ConnectionHandshakeDataContract(); });

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of input, which ends the loop; if a tag appears twice,
            // the later value overwrites the earlier one.
            while ((tag = input.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    // Each case label is the tag WriteTo emits for that field, for example 10 for
                    // field 1 and 74 for field 9.
                    case 10u:
                        PlayerID1 = input.ReadString();
                        continue;
                    case 18u:
                        PlayerHandle1 = input.ReadString();
                        continue;
                    case 26u:
                        PasswordHash1 = input.ReadString();
                        continue;
                    case 34u:
                        ServerToken1 = input.ReadString();
                        continue;
                    case 42u:
                        Version1 = input.ReadString();
                        continue;
                    case 50u:
                        CRC1 = input.ReadString();
                        continue;
                    case 58u:
                        HeraldryDefJson1 = input.ReadString();
                        continue;
                    case 66u:
                        HeraldryJson1 = input.ReadString();
                        continue;
                    case 74u:
                        MPUnlockJson1 = input.ReadString();
                        continue;
                }

                // Any other tag, including a known field number arriving with a different wire
                // type, lands here and is skipped, so its data is dropped and not kept on the
                // instance.
                input.SkipLastField();
            }
        }
    }
}
