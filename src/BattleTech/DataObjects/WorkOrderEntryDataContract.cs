/*
 * Holds one work order entry as a protocol-buffer message: two integer costs, a nested type
 * message, four strings, and two nested messages, SubEntries1 and Parent1, which carry
 * ObsoleteAttribute. Data leaves through WriteTo, with its size known from CalculateSize, and
 * returns through MergeFrom on a coded stream, normally via Parser. The tag values in the write
 * and read paths must agree field by field. Zero integers, empty strings and null messages are
 * defaults: they are never written, add nothing to the hash and are skipped by the object
 * MergeFrom.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  public sealed class WorkOrderEntryDataContract : pb::IMessage<WorkOrderEntryDataContract> {
    /// <summary>
    /// Shared by all callers. Its factory gives the empty instance that the library's parse methods
    /// fill through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<WorkOrderEntryDataContract> _parser = new pb::MessageParser<WorkOrderEntryDataContract>(() => new WorkOrderEntryDataContract());

    public const int PaidCost1FieldNumber = 1;
    /// <summary>
    /// Field 1, a plain int32. 0 is its default and is not written.
    /// </summary>
    private int paidCost1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WorkOrderEntryDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message by its position in the reflection descriptor's message list, so the
      // index has to stay in step with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[389]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntryDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntryDataContract(WorkOrderEntryDataContract other) : this() {
      // Integers and immutable strings are copied directly. Each non-null nested message gets its
      // own instance through Clone, and a null one stays null in the copy.
      paidCost1_ = other.paidCost1_;
      cost1_ = other.cost1_;
      Type1 = other.type1_ != null ? other.Type1.Clone() : null;
      iD1_ = other.iD1_;
      description1_ = other.description1_;
      SubEntries1 = other.subEntries1_ != null ? other.SubEntries1.Clone() : null;
      Parent1 = other.parent1_ != null ? other.Parent1.Clone() : null;
      gUID1_ = other.gUID1_;
      toastDescription1_ = other.toastDescription1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntryDataContract Clone() {
      return new WorkOrderEntryDataContract(this);
    }

    /// <summary>Field number for the "Cost1" field.</summary>
    public const int Cost1FieldNumber = 2;
    private int cost1_;

    /// <summary>Field number for the "Type1" field.</summary>
    public const int Type1FieldNumber = 3;
    private global::BattleTech.DataObjects.EnumMember type1_;

    /// <summary>Field number for the "ID1" field.</summary>
    public const int ID1FieldNumber = 4;
    /// <summary>
    /// Each string field starts as "" and its setter rejects null, so the Length checks further
    /// down never meet null.
    /// </summary>
    private string iD1_ = "";

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 5;
    private string description1_ = "";

    /// <summary>Field number for the "SubEntries1" field.</summary>
    public const int SubEntries1FieldNumber = 6;
    /// <summary>
    /// Stays null until set, merged or read, and null means absent. The merge and read paths create
    /// an empty instance before filling it.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray subEntries1_;

    /// <summary>Field number for the "Parent1" field.</summary>
    public const int Parent1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass parent1_;

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 8;
    private string gUID1_ = "";

    /// <summary>Field number for the "ToastDescription1" field.</summary>
    public const int ToastDescription1FieldNumber = 9;
    private string toastDescription1_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PaidCost1 {
      get { return paidCost1_; }
      set {
        paidCost1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Cost1 {
      get { return cost1_; }
      set {
        cost1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Type1 {
      get { return type1_; }
      set {
        type1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ID1 {
      get { return iD1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so assign "" to clear the field.
        iD1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Description1 {
      get { return description1_; }
      set {
        description1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray SubEntries1 {
      get { return subEntries1_; }
      set {
        subEntries1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.NestedClass Parent1 {
      get { return parent1_; }
      set {
        parent1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ToastDescription1 {
      get { return toastDescription1_; }
      set {
        toastDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as WorkOrderEntryDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WorkOrderEntryDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PaidCost1 != other.PaidCost1) return false;
      if (Cost1 != other.Cost1) return false;
      if (!object.Equals(Type1, other.Type1)) return false;
      // Strings compare by value with !=, so two distinct instances holding the same text are
      // equal.
      if (ID1 != other.ID1) return false;
      if (Description1 != other.Description1) return false;
      if (!object.Equals(SubEntries1, other.SubEntries1)) return false;
      if (!object.Equals(Parent1, other.Parent1)) return false;
      if (GUID1 != other.GUID1) return false;
      if (ToastDescription1 != other.ToastDescription1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hashes of set fields into a start value of 1. A zero cost, empty string or null
      // message adds nothing.
      int hash = 1;
      if (PaidCost1 != 0) hash ^= PaidCost1.GetHashCode();
      if (Cost1 != 0) hash ^= Cost1.GetHashCode();
      if (type1_ != null) hash ^= Type1.GetHashCode();
      if (ID1.Length != 0) hash ^= ID1.GetHashCode();
      if (Description1.Length != 0) hash ^= Description1.GetHashCode();
      if (subEntries1_ != null) hash ^= SubEntries1.GetHashCode();
      if (parent1_ != null) hash ^= Parent1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (ToastDescription1.Length != 0) hash ^= ToastDescription1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (PaidCost1 != 0) {
        // Tag 8 is field 1 with wire type 0, a varint: (1 << 3) | 0. Tag 16 is field 2 the same
        // way.
        output.WriteRawTag(8);
        output.WriteInt32(PaidCost1);
      }
      if (Cost1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Cost1);
      }
      if (type1_ != null) {
        // Tags 26, 34, 42, 50, 58, 66 and 74 are fields 3 to 9, all length-delimited: (n << 3) |
        // 2. For example, (4 << 3) | 2 = 34 for ID1.
        output.WriteRawTag(26);
        output.WriteMessage(Type1);
      }
      if (ID1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(ID1);
      }
      if (Description1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Description1);
      }
      if (subEntries1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(SubEntries1);
      }
      if (parent1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Parent1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(GUID1);
      }
      if (ToastDescription1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(ToastDescription1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // ComputeInt32Size gives the varint length, so the cost depends on the value. Example:
      // PaidCost1 = 150 takes 2 varint bytes plus 1 tag byte, 3 in all. A negative value takes 10
      // bytes because it is sign-extended to 64 bits.
      if (PaidCost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PaidCost1);
      }
      if (Cost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cost1);
      }
      if (type1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type1);
      }
      if (ID1.Length != 0) {
        // A string costs its tag byte, a length prefix and its UTF-8 bytes, so non-ASCII text
        // takes more bytes than its Length.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ID1);
      }
      if (Description1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Description1);
      }
      if (subEntries1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SubEntries1);
      }
      if (parent1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Parent1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (ToastDescription1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ToastDescription1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WorkOrderEntryDataContract other) {
      // A null source is a no-op.
      if (other == null) {
        return;
      }
      // Only non-zero integers overwrite. A 0 in the source cannot clear a cost, since 0 looks the
      // same as unset.
      if (other.PaidCost1 != 0) {
        PaidCost1 = other.PaidCost1;
      }
      if (other.Cost1 != 0) {
        Cost1 = other.Cost1;
      }
      if (other.type1_ != null) {
        if (type1_ == null) {
          type1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Type1.MergeFrom(other.Type1);
      }
      if (other.ID1.Length != 0) {
        ID1 = other.ID1;
      }
      if (other.Description1.Length != 0) {
        Description1 = other.Description1;
      }
      // A set nested message is merged into this entry's existing instance, created empty first if
      // null, rather than replacing it.
      if (other.subEntries1_ != null) {
        if (subEntries1_ == null) {
          subEntries1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SubEntries1.MergeFrom(other.SubEntries1);
      }
      if (other.parent1_ != null) {
        if (parent1_ == null) {
          parent1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Parent1.MergeFrom(other.Parent1);
      }
      // An empty source string leaves the current GUID1 as it is. The same holds for ID1,
      // Description1 and ToastDescription1.
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.ToastDescription1.Length != 0) {
        ToastDescription1 = other.ToastDescription1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which stops the loop. An unknown tag, or a
      // known field number with an unexpected wire type, falls to SkipLastField.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // ReadInt32 reads a varint. If the field appears again in the input it simply
            // overwrites, so the last value wins.
            PaidCost1 = input.ReadInt32();
            break;
          }
          case 16: {
            Cost1 = input.ReadInt32();
            break;
          }
          case 26: {
            if (type1_ == null) {
              type1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(type1_);
            break;
          }
          case 34: {
            ID1 = input.ReadString();
            break;
          }
          case 42: {
            Description1 = input.ReadString();
            break;
          }
          case 50: {
            // A repeated SubEntries1 in the input merges into the instance already read rather
            // than replacing it. Parent1 and Type1 behave the same way.
            if (subEntries1_ == null) {
              subEntries1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(subEntries1_);
            break;
          }
          case 58: {
            if (parent1_ == null) {
              parent1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(parent1_);
            break;
          }
          case 66: {
            GUID1 = input.ReadString();
            break;
          }
          case 74: {
            ToastDescription1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}
