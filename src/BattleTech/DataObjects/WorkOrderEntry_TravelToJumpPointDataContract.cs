/*
 * Represents one protobuf message with nine fields, numbered 1 to 9, and implements the
 * Google.Protobuf message contract for it: stream parsing, writing, size calculation, merging,
 * deep cloning and value equality. Its field layout, tags and defaults match
 * WorkOrderEntry_TravelJumpingDataContract exactly. The two differ only in type and descriptor
 * index, so bytes written by one parse field for field into the other. Defaults (0, empty string,
 * null message) are never written, and a stream parse layers each incoming field over what the
 * instance already holds.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
    /// <summary>
    /// The static Parser returns instances that MergeFrom(CodedInputStream) fills from bytes;
    /// construction otherwise yields all-default fields.
    /// </summary>
    public sealed class WorkOrderEntry_TravelToJumpPointDataContract : IMessage<WorkOrderEntry_TravelToJumpPointDataContract>, IMessage, IEquatable<WorkOrderEntry_TravelToJumpPointDataContract>, IDeepCloneable<WorkOrderEntry_TravelToJumpPointDataContract>
    {
        [DebuggerNonUserCode]
        public static MessageParser<WorkOrderEntry_TravelToJumpPointDataContract> Parser
        {
            get
            {
                return WorkOrderEntry_TravelToJumpPointDataContract._parser;
            }
        }

        [DebuggerNonUserCode]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get
            {
                // Index 418 in DataObjectsReflection's message list; the position has to stay in
                // step with that descriptor for reflection-based tools such as JsonFormatter to
                // describe this type.
                return DataObjectsReflection.Descriptor.MessageTypes[418];
            }
        }

        [DebuggerNonUserCode]
        Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor
        {
            get
            {
                // Lets code that holds only the IMessage interface reach the same static
                // descriptor.
                return WorkOrderEntry_TravelToJumpPointDataContract.Descriptor;
            }
        }

        [DebuggerNonUserCode]
        public WorkOrderEntry_TravelToJumpPointDataContract()
        {
        }

        /// <summary>
        /// Nested messages are cloned one by one so edits to the copy do not reach the source.
        /// Integers and immutable strings are assigned directly, and absent sub-messages remain
        /// null.
        /// </summary>
        [DebuggerNonUserCode]
        public WorkOrderEntry_TravelToJumpPointDataContract(WorkOrderEntry_TravelToJumpPointDataContract other) : this()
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
        public WorkOrderEntry_TravelToJumpPointDataContract Clone()
        {
            // The result is a deep copy because it goes through the copy constructor.
            return new WorkOrderEntry_TravelToJumpPointDataContract(this);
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
        /// Null is accepted here and means the field is not set; WriteTo, CalculateSize and both
        /// MergeFrom overloads test the backing field for null.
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
                // CheckNotNull throws ArgumentNullException on null, keeping every string field
                // non-null; an empty string is the unset value.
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
        /// Though marked Obsolete, this field still takes part in equality, hashing, cloning and
        /// serialization.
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
            return this.Equals(other as WorkOrderEntry_TravelToJumpPointDataContract);
        }

        /// <summary>
        /// Two instances are equal only when all nine fields match. object.Equals treats two absent
        /// sub-messages as equal and otherwise delegates to the nested type's Equals.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(WorkOrderEntry_TravelToJumpPointDataContract other)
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
            // Starts from 1 and XORs in the hash of each non-default field, leaving defaults out
            // just as WriteTo does. For example, Cost1 = 6 alone yields 1 ^ 6 = 7, while PaidCost1
            // = 3 together with Cost1 = 3 cancel back to 1 ^ 3 ^ 3 = 1.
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
            // JSON for logs and debugging, built from the descriptor.
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Output order follows field numbers 1 through 9. Each tag is (field number << 3) |
            // wire type, with 0 for varints and 2 for length-delimited data, so field 4 as a
            // string is (4 << 3) | 2 = 34.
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
            // A nested message is written whenever it is present, length-prefixed, even if all its
            // own fields are default, so an empty sub-message still costs two bytes (tag plus a
            // zero length).
            if (this.type1_ != null)
            {
                output.WriteRawTag(26);
                output.WriteMessage(this.Type1);
            }
            // An empty string is the default and is omitted.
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
            // Mirrors WriteTo condition for condition, so the result equals the number of bytes
            // WriteTo emits. Every tag here fits in one byte; e.g. ID1 = "abc" adds 1 tag byte + 1
            // length byte + 3 data bytes = 5.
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
                size += 1 + CodedOutputStream.ComputeMessageSize(this.Type1);
            }
            if (this.ID1.Length != 0)
            {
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
        public void MergeFrom(WorkOrderEntry_TravelToJumpPointDataContract other)
        {
            // Merging from null does nothing.
            if (other == null)
            {
                return;
            }
            // Only non-default source values overwrite, so a zero or empty source field keeps the
            // current value; for example, merging Cost1 = 0 into an instance with Cost1 = 40
            // leaves 40.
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
                // Creates an empty sub-message when none exists, so the source's nested fields can
                // be merged in field by field.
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
            // Reads tags until ReadTag yields 0, which signals the end of the current input or
            // message limit.
            while ((tag = input.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    // When a scalar or string tag appears more than once, the later value
                    // overwrites the earlier one.
                    case 8U:
                        this.PaidCost1 = input.ReadInt32();
                        break;
                    case 16U:
                        this.Cost1 = input.ReadInt32();
                        break;
                    // Repeated nested-message tags merge into the existing instance rather than
                    // replacing it.
                    case 26U:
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
                        // Unknown fields are skipped and dropped, so they do not survive a
                        // parse-and-write round trip.
                        input.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// Numbers 1 to 9 correspond to the tags 8, 16, 26, 34, 42, 50, 58, 66 and 74 used by the
        /// serialization methods.
        /// </summary>
        public const int PaidCost1FieldNumber = 1;

        private int paidCost1_;

        public const int Cost1FieldNumber = 2;

        private int cost1_;

        public const int Type1FieldNumber = 3;

        /// <summary>
        /// Null means the sub-message is absent.
        /// </summary>
        private EnumMember type1_;

        public const int ID1FieldNumber = 4;

        /// <summary>
        /// The empty-string initial value is the proto3 default and keeps the Length checks free of
        /// null.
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
        /// A single parser per type, built when the class is initialised; its lambda returns a
        /// fresh empty message for each parse.
        /// </summary>
        private static readonly MessageParser<WorkOrderEntry_TravelToJumpPointDataContract> _parser = new MessageParser<WorkOrderEntry_TravelToJumpPointDataContract>(() => new WorkOrderEntry_TravelToJumpPointDataContract());
    }
}
