/*
 * A protobuf message holding one work order entry: three int costs, a completion flag, several
 * strings, and three nested messages (EnumMember, FlattenedArray and NestedClass). The static
 * Parser builds an empty instance and fills it through MergeFrom(CodedInputStream), which
 * dispatches on wire tags. WriteTo and CalculateSize both skip fields left at their default (zero,
 * false, empty string, null message), so the two must stay in step or the computed size will not
 * match the bytes written. Clone performs a deep copy of the nested messages, and Equals and
 * GetHashCode compare the message field by field.
 */
using pb = Google.Protobuf;
using pbc = Google.Protobuf.Collections;
using pbr = Google.Protobuf.Reflection;
using scg = System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class WorkOrderEntry_MechLabDataContract : pb::IMessage<WorkOrderEntry_MechLabDataContract> {
    /// <summary>
    /// The factory only creates an empty message; all field values come from the
    /// MergeFrom(CodedInputStream) call that the parser makes afterwards.
    /// </summary>
    private static readonly pb::MessageParser<WorkOrderEntry_MechLabDataContract> _parser = new pb::MessageParser<WorkOrderEntry_MechLabDataContract>(() => new WorkOrderEntry_MechLabDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WorkOrderEntry_MechLabDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index selects this message's entry among the message types of the generated reflection
      // descriptor, so it must match this message's position there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[409]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_MechLabDataContract() {
    }

    /// <summary>
    /// Ints, the bool and strings are copied by assignment, which is enough because strings are
    /// immutable. The three nested messages are cloned so the copy shares no mutable sub-object
    /// with the source, and a null nested message stays null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_MechLabDataContract(WorkOrderEntry_MechLabDataContract other) : this() {
      cBillCost1_ = other.cBillCost1_;
      paidCost1_ = other.paidCost1_;
      cost1_ = other.cost1_;
      isMechLabComplete1_ = other.isMechLabComplete1_;
      mechID1_ = other.mechID1_;
      Type1 = other.type1_ != null ? other.Type1.Clone() : null;
      iD1_ = other.iD1_;
      description1_ = other.description1_;
      SubEntries1 = other.subEntries1_ != null ? other.SubEntries1.Clone() : null;
      Parent1 = other.parent1_ != null ? other.Parent1.Clone() : null;
      gUID1_ = other.gUID1_;
      toastDescription1_ = other.toastDescription1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_MechLabDataContract Clone() {
      return new WorkOrderEntry_MechLabDataContract(this);
    }

    /// <summary>Field number for the "CBillCost1" field.</summary>
    public const int CBillCost1FieldNumber = 1;
    /// <summary>
    /// The int fields default to 0, and 0 also means the field is neither written nor hashed, nor
    /// merged over an existing value.
    /// </summary>
    private int cBillCost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CBillCost1 {
      get { return cBillCost1_; }
      set {
        cBillCost1_ = value;
      }
    }

    /// <summary>Field number for the "PaidCost1" field.</summary>
    public const int PaidCost1FieldNumber = 2;
    private int paidCost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PaidCost1 {
      get { return paidCost1_; }
      set {
        paidCost1_ = value;
      }
    }

    /// <summary>Field number for the "Cost1" field.</summary>
    public const int Cost1FieldNumber = 3;
    private int cost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Cost1 {
      get { return cost1_; }
      set {
        cost1_ = value;
      }
    }

    /// <summary>Field number for the "IsMechLabComplete1" field.</summary>
    public const int IsMechLabComplete1FieldNumber = 4;
    private bool isMechLabComplete1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsMechLabComplete1 {
      get { return isMechLabComplete1_; }
      set {
        isMechLabComplete1_ = value;
      }
    }

    /// <summary>Field number for the "MechID1" field.</summary>
    public const int MechID1FieldNumber = 5;
    /// <summary>
    /// The string fields start as "" and their setters reject null through CheckNotNull. This is
    /// why the Length checks in GetHashCode, WriteTo and CalculateSize can never meet a null.
    /// </summary>
    private string mechID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MechID1 {
      get { return mechID1_; }
      set {
        mechID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Type1" field.</summary>
    public const int Type1FieldNumber = 6;
    /// <summary>
    /// Unlike the strings, the message-typed fields accept null, and null is the marker for an
    /// absent field in every method below.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember type1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Type1 {
      get { return type1_; }
      set {
        type1_ = value;
      }
    }

    /// <summary>Field number for the "ID1" field.</summary>
    public const int ID1FieldNumber = 7;
    private string iD1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ID1 {
      get { return iD1_; }
      set {
        iD1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 8;
    private string description1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Description1 {
      get { return description1_; }
      set {
        description1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SubEntries1" field.</summary>
    public const int SubEntries1FieldNumber = 9;
    private global::BattleTech.DataObjects.FlattenedArray subEntries1_;
    /// <summary>
    /// The ObsoleteAttribute only makes other callers get a compiler warning. The field is still
    /// copied, compared, merged and serialized like the others.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SubEntries1 {
      get { return subEntries1_; }
      set {
        subEntries1_ = value;
      }
    }

    /// <summary>Field number for the "Parent1" field.</summary>
    public const int Parent1FieldNumber = 10;
    private global::BattleTech.DataObjects.NestedClass parent1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Parent1 {
      get { return parent1_; }
      set {
        parent1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 11;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ToastDescription1" field.</summary>
    public const int ToastDescription1FieldNumber = 12;
    private string toastDescription1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ToastDescription1 {
      get { return toastDescription1_; }
      set {
        toastDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as WorkOrderEntry_MechLabDataContract);
    }

    /// <summary>
    /// Reference checks come first as shortcuts. Strings compare by value with !=, and
    /// object.Equals treats two null nested messages as equal but one null and one set as unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WorkOrderEntry_MechLabDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (CBillCost1 != other.CBillCost1) return false;
      if (PaidCost1 != other.PaidCost1) return false;
      if (Cost1 != other.Cost1) return false;
      if (IsMechLabComplete1 != other.IsMechLabComplete1) return false;
      if (MechID1 != other.MechID1) return false;
      if (!object.Equals(Type1, other.Type1)) return false;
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
      // The hash starts at 1 and XORs in only non-default fields, so an all-default message hashes
      // to 1. Equal messages get equal hashes because both skip the same defaults.
      int hash = 1;
      if (CBillCost1 != 0) hash ^= CBillCost1.GetHashCode();
      if (PaidCost1 != 0) hash ^= PaidCost1.GetHashCode();
      if (Cost1 != 0) hash ^= Cost1.GetHashCode();
      if (IsMechLabComplete1 != false) hash ^= IsMechLabComplete1.GetHashCode();
      if (MechID1.Length != 0) hash ^= MechID1.GetHashCode();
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
      // This returns a JSON rendering for debugging, not a form meant for parsing back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are emitted in ascending field number, each as a tag followed by its value. A tag
      // is the field number shifted left 3, ORed with the wire type: for CBillCost1, 1<<3 | 0
      // (varint) = 8.
      if (CBillCost1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CBillCost1);
      }
      if (PaidCost1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(PaidCost1);
      }
      if (Cost1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Cost1);
      }
      if (IsMechLabComplete1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsMechLabComplete1);
      }
      if (MechID1.Length != 0) {
        // The tag here is 5<<3 | 2 = 42; wire type 2 marks a length-delimited value, which is used
        // for both strings and nested messages.
        output.WriteRawTag(42);
        output.WriteString(MechID1);
      }
      if (type1_ != null) {
        output.WriteRawTag(50);
        // WriteMessage writes the nested message's length before its body, so a reader can tell
        // where it ends.
        output.WriteMessage(Type1);
      }
      if (ID1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(ID1);
      }
      if (Description1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(Description1);
      }
      if (subEntries1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(SubEntries1);
      }
      if (parent1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Parent1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(GUID1);
      }
      if (ToastDescription1.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(ToastDescription1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Every tag here is below 128, so each one costs exactly 1 byte as a varint, hence the
      // constant 1 before each value size. A negative int such as -1 is sign-extended to 64 bits
      // and takes 10 bytes, so CBillCost1 = -1 adds 11 bytes.
      int size = 0;
      if (CBillCost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CBillCost1);
      }
      if (PaidCost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PaidCost1);
      }
      if (Cost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cost1);
      }
      if (IsMechLabComplete1 != false) {
        // A true bool encodes as the single varint byte 1, plus 1 byte for its tag.
        size += 1 + 1;
      }
      if (MechID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechID1);
      }
      if (type1_ != null) {
        // ComputeMessageSize already includes the nested message's length prefix, matching what
        // WriteMessage emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type1);
      }
      if (ID1.Length != 0) {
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
    public void MergeFrom(WorkOrderEntry_MechLabDataContract other) {
      // A null source is ignored. Scalars and strings overwrite only when the source value is
      // non-default, so a default can never clear a value here: with this.Cost1 = 5 and
      // other.Cost1 = 0, Cost1 stays 5. Nested messages are merged recursively into an existing
      // instance, and an empty one is created first if none exists.
      if (other == null) {
        return;
      }
      if (other.CBillCost1 != 0) {
        CBillCost1 = other.CBillCost1;
      }
      if (other.PaidCost1 != 0) {
        PaidCost1 = other.PaidCost1;
      }
      if (other.Cost1 != 0) {
        Cost1 = other.Cost1;
      }
      if (other.IsMechLabComplete1 != false) {
        IsMechLabComplete1 = other.IsMechLabComplete1;
      }
      if (other.MechID1.Length != 0) {
        MechID1 = other.MechID1;
      }
      if (other.type1_ != null) {
        if (type1_ == null) {
          Type1 = new global::BattleTech.DataObjects.EnumMember();
        }
        Type1.MergeFrom(other.Type1);
      }
      if (other.ID1.Length != 0) {
        ID1 = other.ID1;
      }
      if (other.Description1.Length != 0) {
        Description1 = other.Description1;
      }
      if (other.subEntries1_ != null) {
        if (subEntries1_ == null) {
          SubEntries1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SubEntries1.MergeFrom(other.SubEntries1);
      }
      if (other.parent1_ != null) {
        if (parent1_ == null) {
          Parent1 = new global::BattleTech.DataObjects.NestedClass();
        }
        Parent1.MergeFrom(other.Parent1);
      }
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
      // ReadTag returns 0 at the end of the stream or of the current length limit, which ends the
      // loop. Unrecognised tags, including a known field sent with an unexpected wire type, fall
      // to default and are skipped rather than kept.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // If a scalar field occurs more than once in the input, each read overwrites the
            // previous value, so the last occurrence wins.
            CBillCost1 = input.ReadInt32();
            break;
          }
          case 16: {
            PaidCost1 = input.ReadInt32();
            break;
          }
          case 24: {
            Cost1 = input.ReadInt32();
            break;
          }
          case 32: {
            IsMechLabComplete1 = input.ReadBool();
            break;
          }
          case 42: {
            // ReadString returns a decoded string, never null, so the CheckNotNull in the setter
            // passes.
            MechID1 = input.ReadString();
            break;
          }
          case 50: {
            // The backing field is created before reading so that ReadMessage merges into it. A
            // second occurrence of tag 50 therefore merges into the existing EnumMember instead of
            // replacing it.
            if (type1_ == null) {
              type1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(type1_);
            break;
          }
          case 58: {
            ID1 = input.ReadString();
            break;
          }
          case 66: {
            Description1 = input.ReadString();
            break;
          }
          case 74: {
            // Tag 74 is field 9 with wire type 2. As with Type1, repeated occurrences merge into
            // one FlattenedArray.
            if (subEntries1_ == null) {
              subEntries1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(subEntries1_);
            break;
          }
          case 82: {
            // Tag 82 is field 10. The NestedClass instance is created once and then filled or
            // merged by every later occurrence.
            if (parent1_ == null) {
              parent1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(parent1_);
            break;
          }
          case 90: {
            GUID1 = input.ReadString();
            break;
          }
          case 98: {
            // Tag 98 is field 12 (12<<3 | 2), the highest field number, whose tag still fits in
            // one byte.
            ToastDescription1 = input.ReadString();
            break;
          }
        }
      }
    }
  }

  #endregion
}
