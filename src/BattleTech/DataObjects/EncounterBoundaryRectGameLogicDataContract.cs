/*
 * Holds the state of one encounter object as a protobuf message: two strings, a byte blob, four
 * flags and five sub-messages of type NestedClass. Strings and bytes reject null and count as
 * unset when empty. The sub-messages may be null, and null means unset. Every method treats those
 * unset values the same way: WriteTo and CalculateSize leave them out, both MergeFrom overloads
 * leave them alone, and GetHashCode skips them. Sub-messages are merged into existing instances,
 * which are created on demand, and are deep-cloned by the copy constructor. Parser and Descriptor
 * connect the type to the library's parsing and reflection.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects;

public sealed class EncounterBoundaryRectGameLogicDataContract : pb::IMessage<EncounterBoundaryRectGameLogicDataContract>
{
    /// <summary>
    /// These numbers set the wire tags used below: strings, bytes and sub-messages are
    /// length-delimited, giving (n &lt;&lt; 3) | 2, and the flags are varints, giving n &lt;&lt; 3.
    /// Because every number is at most 15, each tag fits in one byte, which is why CalculateSize
    /// adds 1 per field.
    /// </summary>
    public const int EncounterObjectGuid1FieldNumber = 1;
    public const int EncounterTags1FieldNumber = 2;
    public const int Position1FieldNumber = 3;
    public const int LocalPosition1FieldNumber = 4;
    public const int Rotation1FieldNumber = 5;
    public const int EncounterObjectName1FieldNumber = 6;
    public const int MachineBytes1FieldNumber = 7;
    public const int MessageMemory1FieldNumber = 8;
    public const int SubscribedToSignals1FieldNumber = 9;
    public const int SubscribedToMessages1FieldNumber = 10;
    public const int SavedMessageMemory1FieldNumber = 11;
    public const int BuiltItemRegistry1FieldNumber = 12;

    private string encounterObjectGuid1_ = "";
    /// <summary>
    /// These sub-message fields start null, meaning absent; code reading them through the
    /// properties must handle null.
    /// </summary>
    private NestedClass encounterTags1_ = null;
    private NestedClass position1_ = null;
    private NestedClass localPosition1_ = null;
    private NestedClass rotation1_ = null;
    private string encounterObjectName1_ = "";
    /// <summary>
    /// ByteString.Empty is the unset value for the byte blob, and the setter refuses null.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    private NestedClass messageMemory1_ = null;
    /// <summary>
    /// The flags default to false, and false is treated as unset, so it is never written.
    /// </summary>
    private bool subscribedToSignals1_;
    private bool subscribedToMessages1_;
    private bool savedMessageMemory1_;
    private bool builtItemRegistry1_;

    public string EncounterObjectGuid1
    {
        get
        {
            return encounterObjectGuid1_;
        }
        set
        {
            encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull<string>(value, "value");
        }
    }

    public NestedClass EncounterTags1
    {
        get
        {
            return encounterTags1_;
        }
        set
        {
            // Unlike the string setters, this setter accepts null, and assigning null removes the
            // sub-message from output and equality.
            encounterTags1_ = value;
        }
    }

    public NestedClass Position1
    {
        get
        {
            return position1_;
        }
        set
        {
            position1_ = value;
        }
    }

    public NestedClass LocalPosition1
    {
        get
        {
            return localPosition1_;
        }
        set
        {
            localPosition1_ = value;
        }
    }

    public NestedClass Rotation1
    {
        get
        {
            return rotation1_;
        }
        set
        {
            rotation1_ = value;
        }
    }

    public string EncounterObjectName1
    {
        get
        {
            return encounterObjectName1_;
        }
        set
        {
            encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull<string>(value, "value");
        }
    }

    public pb::ByteString MachineBytes1
    {
        get
        {
            return machineBytes1_;
        }
        set
        {
            // ByteString is immutable, so the instance is stored as given without copying.
            machineBytes1_ = pb::ProtoPreconditions.CheckNotNull<pb::ByteString>(value, "value");
        }
    }

    public NestedClass MessageMemory1
    {
        get
        {
            return messageMemory1_;
        }
        set
        {
            messageMemory1_ = value;
        }
    }

    public bool SubscribedToSignals1
    {
        get
        {
            return subscribedToSignals1_;
        }
        set
        {
            subscribedToSignals1_ = value;
        }
    }

    public bool SubscribedToMessages1
    {
        get
        {
            return subscribedToMessages1_;
        }
        set
        {
            subscribedToMessages1_ = value;
        }
    }

    public bool SavedMessageMemory1
    {
        get
        {
            return savedMessageMemory1_;
        }
        set
        {
            savedMessageMemory1_ = value;
        }
    }

    public bool BuiltItemRegistry1
    {
        get
        {
            return builtItemRegistry1_;
        }
        set
        {
            builtItemRegistry1_ = value;
        }
    }

    public override bool Equals(object other)
    {
        return this.Equals(other as EncounterBoundaryRectGameLogicDataContract);
    }

    public bool Equals(EncounterBoundaryRectGameLogicDataContract other)
    {
        if (other == null)
        {
            return false;
        }

        if (object.ReferenceEquals(other, this))
        {
            return true;
        }

        // object.Equals is true when both sides are null and otherwise calls NestedClass.Equals,
        // so sub-messages compare by content; ByteString == compares bytes, not references.
        return this.EncounterObjectGuid1 == other.EncounterObjectGuid1 && object.Equals(this.EncounterTags1, other.EncounterTags1) && object.Equals(this.Position1, other.Position1) && object.Equals(this.LocalPosition1, other.LocalPosition1) && object.Equals(this.Rotation1, other.Rotation1) && this.EncounterObjectName1 == other.EncounterObjectName1 && this.MachineBytes1 == other.MachineBytes1 && object.Equals(this.MessageMemory1, other.MessageMemory1) && this.SubscribedToSignals1 == other.SubscribedToSignals1 && this.SubscribedToMessages1 == other.SubscribedToMessages1 && this.SavedMessageMemory1 == other.SavedMessageMemory1 && this.BuiltItemRegistry1 == other.BuiltItemRegistry1;
    }

    public override int GetHashCode()
    {
        int hash = 1;
        // The hash XORs in only the set fields, starting from 1, so default fields leave it
        // unchanged and instances that are equal under Equals hash alike.
        if (this.EncounterObjectGuid1.Length != 0)
        {
            hash ^= this.EncounterObjectGuid1.GetHashCode();
        }
        // Null is tested on the backing field before the property is read, so an unset sub-message
        // contributes nothing to the hash.
        if (this.encounterTags1_ != null)
        {
            hash ^= this.EncounterTags1.GetHashCode();
        }
        if (this.position1_ != null)
        {
            hash ^= this.Position1.GetHashCode();
        }
        if (this.localPosition1_ != null)
        {
            hash ^= this.LocalPosition1.GetHashCode();
        }
        if (this.rotation1_ != null)
        {
            hash ^= this.Rotation1.GetHashCode();
        }
        if (this.EncounterObjectName1.Length != 0)
        {
            hash ^= this.EncounterObjectName1.GetHashCode();
        }
        if (this.MachineBytes1.Length != 0)
        {
            hash ^= this.MachineBytes1.GetHashCode();
        }
        if (this.messageMemory1_ != null)
        {
            hash ^= this.MessageMemory1.GetHashCode();
        }
        // For a set flag, true.GetHashCode() is 1, so each set flag toggles the lowest bit of the
        // hash.
        if (this.SubscribedToSignals1)
        {
            hash ^= this.SubscribedToSignals1.GetHashCode();
        }
        if (this.SubscribedToMessages1)
        {
            hash ^= this.SubscribedToMessages1.GetHashCode();
        }
        if (this.SavedMessageMemory1)
        {
            hash ^= this.SavedMessageMemory1.GetHashCode();
        }
        if (this.BuiltItemRegistry1)
        {
            hash ^= this.BuiltItemRegistry1.GetHashCode();
        }
        return hash;
    }

    public override string ToString()
    {
        return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output)
    {
        // Fields are written in field-number order, and each is skipped when it holds its unset
        // value.
        if (this.EncounterObjectGuid1.Length != 0)
        {
            output.WriteRawTag(10);
            output.WriteString(this.EncounterObjectGuid1);
        }
        if (this.encounterTags1_ != null)
        {
            // WriteMessage writes the sub-message's length and then its bytes, so the tag comes
            // first, then the length, then the content.
            output.WriteRawTag(18);
            output.WriteMessage(this.EncounterTags1);
        }
        if (this.position1_ != null)
        {
            output.WriteRawTag(26);
            output.WriteMessage(this.Position1);
        }
        if (this.localPosition1_ != null)
        {
            output.WriteRawTag(34);
            output.WriteMessage(this.LocalPosition1);
        }
        if (this.rotation1_ != null)
        {
            output.WriteRawTag(42);
            output.WriteMessage(this.Rotation1);
        }
        if (this.EncounterObjectName1.Length != 0)
        {
            output.WriteRawTag(50);
            output.WriteString(this.EncounterObjectName1);
        }
        if (this.MachineBytes1.Length != 0)
        {
            // 58 is (7 << 3) | 2, the length-delimited tag for the byte blob.
            output.WriteRawTag(58);
            output.WriteBytes(this.MachineBytes1);
        }
        if (this.messageMemory1_ != null)
        {
            output.WriteRawTag(66);
            output.WriteMessage(this.MessageMemory1);
        }
        if (this.SubscribedToSignals1)
        {
            // 72 is (9 << 3) | 0, a varint tag; 80, 88 and 96 below are fields 10 to 12 in the
            // same form.
            output.WriteRawTag(72);
            output.WriteBool(this.SubscribedToSignals1);
        }
        if (this.SubscribedToMessages1)
        {
            output.WriteRawTag(80);
            output.WriteBool(this.SubscribedToMessages1);
        }
        if (this.SavedMessageMemory1)
        {
            output.WriteRawTag(88);
            output.WriteBool(this.SavedMessageMemory1);
        }
        if (this.BuiltItemRegistry1)
        {
            output.WriteRawTag(96);
            output.WriteBool(this.BuiltItemRegistry1);
        }
    }

    public int CalculateSize()
    {
        int size = 0;
        if (this.EncounterObjectGuid1.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(this.EncounterObjectGuid1);
        }
        if (this.encounterTags1_ != null)
        {
            // ComputeMessageSize counts the length prefix plus the sub-message's own
            // CalculateSize, so this total depends on NestedClass sizing itself correctly.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(this.EncounterTags1);
        }
        if (this.position1_ != null)
        {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(this.Position1);
        }
        if (this.localPosition1_ != null)
        {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(this.LocalPosition1);
        }
        if (this.rotation1_ != null)
        {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(this.Rotation1);
        }
        if (this.EncounterObjectName1.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(this.EncounterObjectName1);
        }
        if (this.MachineBytes1.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeBytesSize(this.MachineBytes1);
        }
        if (this.messageMemory1_ != null)
        {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(this.MessageMemory1);
        }
        if (this.SubscribedToSignals1)
        {
            // A true flag takes 2 bytes: one tag byte and a one-byte varint holding 1.
            size += 2;
        }
        if (this.SubscribedToMessages1)
        {
            size += 2;
        }
        if (this.SavedMessageMemory1)
        {
            size += 2;
        }
        if (this.BuiltItemRegistry1)
        {
            size += 2;
        }
        return size;
    }

    public void MergeFrom(EncounterBoundaryRectGameLogicDataContract other)
    {
        if (other == null)
        {
            return;
        }
        if (other.EncounterObjectGuid1.Length != 0)
        {
            this.EncounterObjectGuid1 = other.EncounterObjectGuid1;
        }
        // An absent target sub-message is created empty and then merged into, while an existing
        // one is merged field by field rather than replaced, so values already set in this
        // instance survive unless other overrides them.
        if (other.encounterTags1_ != null)
        {
            if (this.encounterTags1_ == null)
            {
                this.encounterTags1_ = new NestedClass();
            }
            this.EncounterTags1.MergeFrom(other.EncounterTags1);
        }
        if (other.position1_ != null)
        {
            if (this.position1_ == null)
            {
                this.position1_ = new NestedClass();
            }
            this.Position1.MergeFrom(other.Position1);
        }
        if (other.localPosition1_ != null)
        {
            if (this.localPosition1_ == null)
            {
                this.localPosition1_ = new NestedClass();
            }
            this.LocalPosition1.MergeFrom(other.LocalPosition1);
        }
        if (other.rotation1_ != null)
        {
            if (this.rotation1_ == null)
            {
                this.rotation1_ = new NestedClass();
            }
            this.Rotation1.MergeFrom(other.Rotation1);
        }
        if (other.EncounterObjectName1.Length != 0)
        {
            this.EncounterObjectName1 = other.EncounterObjectName1;
        }
        if (other.MachineBytes1.Length != 0)
        {
            // An empty ByteString in other is ignored, so merging cannot clear the blob.
            this.MachineBytes1 = other.MachineBytes1;
        }
        if (other.messageMemory1_ != null)
        {
            if (this.messageMemory1_ == null)
            {
                this.messageMemory1_ = new NestedClass();
            }
            this.MessageMemory1.MergeFrom(other.MessageMemory1);
        }
        // Only true is copied, so a merge can turn a flag on but never turn it off.
        if (other.SubscribedToSignals1)
        {
            this.SubscribedToSignals1 = other.SubscribedToSignals1;
        }
        if (other.SubscribedToMessages1)
        {
            this.SubscribedToMessages1 = other.SubscribedToMessages1;
        }
        if (other.SavedMessageMemory1)
        {
            this.SavedMessageMemory1 = other.SavedMessageMemory1;
        }
        if (other.BuiltItemRegistry1)
        {
            this.BuiltItemRegistry1 = other.BuiltItemRegistry1;
        }
    }

    public void MergeFrom(pb::CodedInputStream input)
    {
        uint tag;
        // The loop runs until ReadTag returns 0 at the end of input. A string, bytes or flag field
        // that appears more than once keeps its last value.
        while ((tag = input.ReadTag()) != 0U)
        {
            switch (tag)
            {
                case 10U:
                    {
                        this.EncounterObjectGuid1 = input.ReadString();
                        break;
                    }
                case 18U:
                    {
                        // When a sub-message tag repeats, ReadMessage merges into the existing
                        // instance instead of replacing it, so fields read earlier are kept unless
                        // they are overwritten.
                        if (this.encounterTags1_ == null)
                        {
                            this.encounterTags1_ = new NestedClass();
                        }
                        input.ReadMessage(this.encounterTags1_);
                        break;
                    }
                case 26U:
                    {
                        if (this.position1_ == null)
                        {
                            this.position1_ = new NestedClass();
                        }
                        input.ReadMessage(this.position1_);
                        break;
                    }
                case 34U:
                    {
                        if (this.localPosition1_ == null)
                        {
                            this.localPosition1_ = new NestedClass();
                        }
                        input.ReadMessage(this.localPosition1_);
                        break;
                    }
                case 42U:
                    {
                        if (this.rotation1_ == null)
                        {
                            this.rotation1_ = new NestedClass();
                        }
                        input.ReadMessage(this.rotation1_);
                        break;
                    }
                case 50U:
                    {
                        this.EncounterObjectName1 = input.ReadString();
                        break;
                    }
                case 58U:
                    {
                        // ReadBytes returns a new ByteString, so the stored value does not share
                        // the input buffer.
                        this.MachineBytes1 = input.ReadBytes();
                        break;
                    }
                case 66U:
                    {
                        if (this.messageMemory1_ == null)
                        {
                            this.messageMemory1_ = new NestedClass();
                        }
                        input.ReadMessage(this.messageMemory1_);
                        break;
                    }
                case 72U:
                    {
                        this.SubscribedToSignals1 = input.ReadBool();
                        break;
                    }
                case 80U:
                    {
                        this.SubscribedToMessages1 = input.ReadBool();
                        break;
                    }
                case 88U:
                    {
                        this.SavedMessageMemory1 = input.ReadBool();
                        break;
                    }
                case 96U:
                    {
                        this.BuiltItemRegistry1 = input.ReadBool();
                        break;
                    }
                default:
                    {
                        // Unknown tags are skipped and not retained, so re-serializing drops them.
                        input.SkipLastField();
                        break;
                    }
            }
        }
    }

    private static readonly pb::MessageParser<EncounterBoundaryRectGameLogicDataContract> _parser = new pb::MessageParser<EncounterBoundaryRectGameLogicDataContract>(() => new EncounterBoundaryRectGameLogicDataContract());

    public static pb::MessageParser<EncounterBoundaryRectGameLogicDataContract> Parser
    {
        get
        {
            return _parser;
        }
    }

    public static MessageDescriptor Descriptor
    {
        get
        {
            // Returns this message's descriptor by its position in the DataObjectsReflection file
            // descriptor's message list, which must match the real layout.
            return DataObjectsReflection.Descriptor.MessageTypes[318];
        }
    }

    MessageDescriptor pb::IMessage.Descriptor
    {
        get
        {
            return Descriptor;
        }
    }

    public EncounterBoundaryRectGameLogicDataContract Clone()
    {
        return new EncounterBoundaryRectGameLogicDataContract(this);
    }

    public EncounterBoundaryRectGameLogicDataContract()
    {
    }

    public EncounterBoundaryRectGameLogicDataContract(EncounterBoundaryRectGameLogicDataContract other) : this()
    {
        this.encounterObjectGuid1_ = other.encounterObjectGuid1_;
        // Sub-messages are deep-cloned so that changes to the copy do not reach the source, and
        // null stays null.
        this.EncounterTags1 = ((other.encounterTags1_ != null) ? other.EncounterTags1.Clone() : null);
        this.Position1 = ((other.position1_ != null) ? other.Position1.Clone() : null);
        this.LocalPosition1 = ((other.localPosition1_ != null) ? other.LocalPosition1.Clone() : null);
        this.Rotation1 = ((other.rotation1_ != null) ? other.Rotation1.Clone() : null);
        this.encounterObjectName1_ = other.encounterObjectName1_;
        // Strings and ByteString are immutable, so sharing them keeps the copy independent; other
        // must not be null.
        this.machineBytes1_ = other.machineBytes1_;
        this.MessageMemory1 = ((other.messageMemory1_ != null) ? other.MessageMemory1.Clone() : null);
        this.subscribedToSignals1_ = other.subscribedToSignals1_;
        this.subscribedToMessages1_ = other.subscribedToMessages1_;
        this.savedMessageMemory1_ = other.savedMessageMemory1_;
        this.builtItemRegistry1_ = other.builtItemRegistry1_;
    }
}
