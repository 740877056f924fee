/*
 * Holds one protobuf message of nine fields (two integers, four strings and three nested messages)
 * and implements the Google.Protobuf contract for it: parsing from a stream, writing back, sizing,
 * merging, deep cloning and value equality. Every serialization method follows the proto3 rule
 * that a field at its default (0, empty string or null message) is left off the wire. WriteTo,
 * CalculateSize and the stream MergeFrom must agree on the same tag for each field. CalculateSize
 * gives the byte count that WriteTo then produces, and the stream MergeFrom reverses WriteTo,
 * folding each tag it meets into the current instance.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
    /// <summary>
    /// Sealed message type; the static Parser builds fresh instances and fills them through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    public sealed class WorkOrderEntry_TravelJumpingDataContract : IMessage<WorkOrderEntry_TravelJumpingDataContract>, IMessage, IEquatable<WorkOrderEntry_TravelJumpingDataContract>, IDeepCloneable<WorkOrderEntry_TravelJumpingDataContract>
    {
        [DebuggerNonUserCode]
        public static MessageParser<WorkOrderEntry_TravelJumpingDataContract> Parser
        {
            get
            {
                // Shared parser instance created once in the static field at the end of the class;
                // its factory supplies an empty message to fill.
                return WorkOrderEntry_TravelJumpingDataContract._parser;
            }
        }

        [DebuggerNonUserCode]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get
            {
                // The descriptor is taken from position 419 in the message list of
                // DataObjectsReflection's file descriptor, so this index has to line up with that
                // descriptor for reflection and JSON formatting to describe this type.
                return DataObjectsReflection.Descriptor.MessageTypes[419];
            }
        }

        [DebuggerNonUserCode]
        Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor
        {
            get
            {
                // Explicit interface implementation that forwards to the static descriptor, so
                // callers holding a plain IMessage see the same one.
                return WorkOrderEntry_TravelJumpingDataContract.Descriptor;
            }
        }

        [DebuggerNonUserCode]
        public WorkOrderEntry_TravelJumpingDataContract()
        {
        }

        /// <summary>
        /// Deep copy: integers and strings are copied straight across, strings being immutable in
        /// .NET. Each nested message that is present gets its own Clone, so the copy never shares
        /// mutable sub-messages with the source, and a null sub-message stays null.
        /// </summary>
        [DebuggerNonUserCode]
        public WorkOrderEntry_TravelJumpingDataContract(WorkOrderEntry_TravelJumpingDataContract other) : this()
        {
            this.paidCost1_ = other.paidCost1_;
            this.cost1_ = other.cost1_;
            this.Type1 = ((other.type1_ != null) ? other.Type1.Clone() : null);
            this.iD1_ = other.iD1_;
            this.description1_ = other.description1_;
            this.SubEntries1 = ((other.subEntries1_ != null) ? other.SubEntries1.Clone() : null);
            this.Parent1 = ((other.parent1_ != null) ? other.Parent1.Clone() : null);
            this.gUID1_ = other.gUID1_;
            this.toastDescription1_ = other.toastDescription1_;
        }

        [DebuggerNonUserCode]
        public WorkOrderEntry_TravelJumpingDataContract Clone()
        {
            // Clone is deep because it goes through the copy constructor.
            return new WorkOrderEntry_TravelJumpingDataContract(this);
        }

        [DebuggerNonUserCode]
        public int PaidCost1
        {
            get
            {
                return this.paidCost1_;
            }
            set
            {
                this.paidCost1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public int Cost1
        {
            get
            {
                return this.cost1_;
            }
            set
            {
                this.cost1_ = value;
            }
        }

        /// <summary>
        /// Message-typed properties accept null, and null is how the field is marked absent: it is
        /// then skipped on write and ignored in merges.
        /// </summary>
        [DebuggerNonUserCode]
        public EnumMember Type1
        {
            get
            {
                return this.type1_;
            }
            set
            {
                this.type1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public string ID1
        {
            get
            {
                return this.iD1_;
            }
            set
            {
                // Null is rejected with an ArgumentNullException, so the string fields stay
                // non-null and the Length checks in GetHashCode, WriteTo, CalculateSize and
                // MergeFrom never meet null; clear a value by assigning an empty string instead.
                this.iD1_ = ProtoPreconditions.CheckNotNull<string>(value, "value");
            }
        }

        [DebuggerNonUserCode]
        public string Description1
        {
            get
            {
                return this.description1_;
            }
            set
            {
                this.description1_ = ProtoPreconditions.CheckNotNull<string>(value, "value");
            }
        }

        /// <summary>
        /// Marked Obsolete but still serialized, compared, hashed, cloned and merged like every
        /// other field.
        /// </summary>
        [DebuggerNonUserCode, Obsolete]
        public FlattenedArray SubEntries1
        {
            get
            {
                return this.subEntries1_;
            }
            set
            {
                this.subEntries1_ = value;
            }
        }

        [DebuggerNonUserCode, Obsolete]
        public NestedClass Parent1
        {
            get
            {
                return this.parent1_;
            }
            set
            {
                this.parent1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public string GUID1
        {
            get
            {
                return this.gUID1_;
            }
            set
            {
                this.gUID1_ = ProtoPreconditions.CheckNotNull<string>(value, "value");
            }
        }

        [DebuggerNonUserCode]
        public string ToastDescription1
        {
            get
            {
                return this.toastDescription1_;
            }
            set
            {
                this.toastDescription1_ = ProtoPreconditions.CheckNotNull<string>(value, "value");
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return this.Equals(other as WorkOrderEntry_TravelJumpingDataContract);
        }

        /// <summary>
        /// Compares field by field in field-number order and stops at the first difference. Nested
        /// messages go through object.Equals, so two nulls are equal and null against a present
        /// message is not; strings compare by value.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(WorkOrderEntry_TravelJumpingDataContract other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(other, this))
            {
                return true;
            }
            if (this.PaidCost1 != other.PaidCost1)
            {
                return false;
            }
            if (this.Cost1 != other.Cost1)
            {
                return false;
            }
            if (!object.Equals(this.Type1, other.Type1))
            {
                return false;
            }
            if (this.ID1 != other.ID1)
            {
                return false;
            }
            if (this.Description1 != other.Description1)
            {
                return false;
            }
            if (!object.Equals(this.SubEntries1, other.SubEntries1))
            {
                return false;
            }
            if (!object.Equals(this.Parent1, other.Parent1))
            {
                return false;
            }
            if (this.GUID1 != other.GUID1)
            {
                return false;
            }
            if (this.ToastDescription1 != other.ToastDescription1)
            {
                return false;
            }
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // The hash starts at 1 and XORs in only fields that differ from their default, so an
            // all-default instance hashes to 1; e.g. PaidCost1 = 5 with everything else default
            // gives 1 ^ 5 = 4. Equal instances hold equal field values and therefore equal hashes.
            int hash = 1;
            if (this.PaidCost1 != 0)
            {
                hash ^= this.PaidCost1.GetHashCode();
            }
            if (this.Cost1 != 0)
            {
                hash ^= this.Cost1.GetHashCode();
            }
            if (this.type1_ != null)
            {
                hash ^= this.Type1.GetHashCode();
            }
            if (this.ID1.Length != 0)
            {
                hash ^= this.ID1.GetHashCode();
            }
            if (this.Description1.Length != 0)
            {
                hash ^= this.Description1.GetHashCode();
            }
            if (this.subEntries1_ != null)
            {
                hash ^= this.SubEntries1.GetHashCode();
            }
            if (this.parent1_ != null)
            {
                hash ^= this.Parent1.GetHashCode();
            }
            if (this.GUID1.Length != 0)
            {
                hash ^= this.GUID1.GetHashCode();
            }
            if (this.ToastDescription1.Length != 0)
            {
                hash ^= this.ToastDescription1.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            // Produces JSON text meant for diagnostics, not a wire format.
            return JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes fields in ascending field number. Each raw tag is the field number shifted left
        /// three bits OR'd with the wire type; e.g. field 3 as a length-delimited message is (3
        /// &lt;&lt; 3) | 2 = 26, and field 1 as a varint is (1 &lt;&lt; 3) | 0 = 8.
        /// </summary>
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Zero is the default and is not written; a reader that finds no field 1 gets 0 back.
            if (this.PaidCost1 != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(this.PaidCost1);
            }
            if (this.Cost1 != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(this.Cost1);
            }
            if (this.type1_ != null)
            {
                output.WriteRawTag(26);
                // WriteMessage puts the nested message's length ahead of its bytes.
                output.WriteMessage(this.Type1);
            }
            if (this.ID1.Length != 0)
            {
                output.WriteRawTag(34);
                output.WriteString(this.ID1);
            }
            if (this.Description1.Length != 0)
            {
                output.WriteRawTag(42);
                output.WriteString(this.Description1);
            }
            if (this.subEntries1_ != null)
            {
                output.WriteRawTag(50);
                output.WriteMessage(this.SubEntries1);
            }
            if (this.parent1_ != null)
            {
                output.WriteRawTag(58);
                output.WriteMessage(this.Parent1);
            }
            if (this.GUID1.Length != 0)
            {
                output.WriteRawTag(66);
                output.WriteString(this.GUID1);
            }
            if (this.ToastDescription1.Length != 0)
            {
                output.WriteRawTag(74);
                output.WriteString(this.ToastDescription1);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Each field costs one tag byte plus its encoded payload, since every tag here is
            // below 128 and fits in a single varint byte. Example: Cost1 = 300 takes a two-byte
            // varint, adding 1 + 2 = 3; a negative int32 is sign-extended to ten bytes, so
            // PaidCost1 = -1 adds 11.
            int size = 0;
            if (this.PaidCost1 != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(this.PaidCost1);
            }
            if (this.Cost1 != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(this.Cost1);
            }
            if (this.type1_ != null)
            {
                // ComputeMessageSize already includes the length prefix ahead of the nested
                // message bytes.
                size += 1 + CodedOutputStream.ComputeMessageSize(this.Type1);
            }
            if (this.ID1.Length != 0)
            {
                // ComputeStringSize counts the UTF-8 bytes plus their length prefix, not the
                // character count.
                size += 1 + CodedOutputStream.ComputeStringSize(this.ID1);
            }
            if (this.Description1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(this.Description1);
            }
            if (this.subEntries1_ != null)
            {
                size += 1 + CodedOutputStream.ComputeMessageSize(this.SubEntries1);
            }
            if (this.parent1_ != null)
            {
                size += 1 + CodedOutputStream.ComputeMessageSize(this.Parent1);
            }
            if (this.GUID1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(this.GUID1);
            }
            if (this.ToastDescription1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(this.ToastDescription1);
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(WorkOrderEntry_TravelJumpingDataContract other)
        {
            // A null source leaves this instance unchanged.
            if (other == null)
            {
                return;
            }
            // Scalars and strings overwrite only when the source holds a non-default value, so a
            // merge here can never reset a field to 0 or to an empty string.
            if (other.PaidCost1 != 0)
            {
                this.PaidCost1 = other.PaidCost1;
            }
            if (other.Cost1 != 0)
            {
                this.Cost1 = other.Cost1;
            }
            if (other.type1_ != null)
            {
                // An empty target is created first so the source's nested fields merge into it
                // recursively instead of replacing an existing sub-message wholesale.
                if (this.type1_ == null)
                {
                    this.type1_ = new EnumMember();
                }
                this.Type1.MergeFrom(other.Type1);
            }
            if (other.ID1.Length != 0)
            {
                this.ID1 = other.ID1;
            }
            if (other.Description1.Length != 0)
            {
                this.Description1 = other.Description1;
            }
            if (other.subEntries1_ != null)
            {
                if (this.subEntries1_ == null)
                {
                    this.subEntries1_ = new FlattenedArray();
                }
                this.SubEntries1.MergeFrom(other.SubEntries1);
            }
            if (other.parent1_ != null)
            {
                if (this.parent1_ == null)
                {
                    this.parent1_ = new NestedClass();
                }
                this.Parent1.MergeFrom(other.Parent1);
            }
            if (other.GUID1.Length != 0)
            {
                this.GUID1 = other.GUID1;
            }
            if (other.ToastDescription1.Length != 0)
            {
                this.ToastDescription1 = other.ToastDescription1;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input or of the enclosing length limit, which
            // ends the loop.
            while ((tag = input.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    // If a scalar or string tag occurs more than once, the last value read wins.
                    case 8U:
                        this.PaidCost1 = input.ReadInt32();
                        break;
                    case 16U:
                        this.Cost1 = input.ReadInt32();
                        break;
                    case 26U:
                        // A repeated occurrence of a nested-message field merges into the instance
                        // already present, following protobuf's rule for embedded messages.
                        if (this.type1_ == null)
                        {
                            this.type1_ = new EnumMember();
                        }
                        input.ReadMessage(this.type1_);
                        break;
                    case 34U:
                        this.ID1 = input.ReadString();
                        break;
                    case 42U:
                        this.Description1 = input.ReadString();
                        break;
                    case 50U:
                        if (this.subEntries1_ == null)
                        {
                            this.subEntries1_ = new FlattenedArray();
                        }
                        input.ReadMessage(this.subEntries1_);
                        break;
                    case 58U:
                        if (this.parent1_ == null)
                        {
                            this.parent1_ = new NestedClass();
                        }
                        input.ReadMessage(this.parent1_);
                        break;
                    case 66U:
                        this.GUID1 = input.ReadString();
                        break;
                    case 74U:
                        this.ToastDescription1 = input.ReadString();
                        break;
                    default:
                        // Unrecognised tags are skipped and their data discarded; nothing is kept
                        // for re-serialization.
                        input.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// Field numbers match the tags used above (tag = number &lt;&lt; 3 | wire type), so 1
        /// pairs with 8 and 9 pairs with 74, that is (9 &lt;&lt; 3) | 2.
        /// </summary>
        public const int PaidCost1FieldNumber = 1;

        private int paidCost1_;

        public const int Cost1FieldNumber = 2;

        private int cost1_;

        public const int Type1FieldNumber = 3;

        /// <summary>
        /// Message fields start null, meaning absent.
        /// </summary>
        private EnumMember type1_;

        public const int ID1FieldNumber = 4;

        /// <summary>
        /// Strings start empty rather than null, which is the proto3 default the serialization
        /// methods test for.
        /// </summary>
        private string iD1_ = "";

        public const int Description1FieldNumber = 5;

        private string description1_ = "";

        public const int SubEntries1FieldNumber = 6;

        private FlattenedArray subEntries1_;

        public const int Parent1FieldNumber = 7;

        private NestedClass parent1_;

        public const int GUID1FieldNumber = 8;

        private string gUID1_ = "";

        public const int ToastDescription1FieldNumber = 9;

        private string toastDescription1_ = "";

        /// <summary>
        /// Created once per type; the factory lambda gives the parser a fresh empty instance for
        /// every parse.
        /// </summary>
        private static readonly MessageParser<WorkOrderEntry_TravelJumpingDataContract> _parser = new MessageParser<WorkOrderEntry_TravelJumpingDataContract>(() => new WorkOrderEntry_TravelJumpingDataContract());
    }
}
