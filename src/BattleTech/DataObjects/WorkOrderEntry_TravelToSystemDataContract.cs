/*
 * Holds one protobuf message of nine fields (two ints, four strings and three nested messages) and
 * converts it to and from the protobuf wire format. Parsing goes through Parser, which builds an
 * empty instance and feeds it to MergeFrom(CodedInputStream). Writing goes through CalculateSize
 * and WriteTo, which skip every field still at its default and must agree on which fields they
 * emit. MergeFrom(other) overlays another instance's non-default values, and Clone copies through
 * the copy constructor. Equals and GetHashCode cover all nine fields, with nested messages
 * compared by their own Equals.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class WorkOrderEntry_TravelToSystemDataContract : pb::IMessage<WorkOrderEntry_TravelToSystemDataContract>, pb::IDeepCloneable<WorkOrderEntry_TravelToSystemDataContract> {
    /// <summary>
    /// Shared parser with no state of its own. Its factory returns a fresh empty instance for each
    /// parse, so parsed messages never share fields.
    /// </summary>
    private static readonly pb::MessageParser<WorkOrderEntry_TravelToSystemDataContract> _parser = new pb::MessageParser<WorkOrderEntry_TravelToSystemDataContract>(() => new WorkOrderEntry_TravelToSystemDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WorkOrderEntry_TravelToSystemDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this type's descriptor by position from the shared reflection class, so the index
      // must match this message's place in that descriptor's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[420]; }
    }

    /// <summary>
    /// The explicit interface member returns the same static descriptor, so code holding only an
    /// IMessage sees the same metadata as code using the class directly.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_TravelToSystemDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_TravelToSystemDataContract(WorkOrderEntry_TravelToSystemDataContract other) : this() {
      // Ints and strings are assigned directly, which is enough because strings are immutable.
      // Nested messages go through their own Clone so the copy does not hold the original's
      // sub-objects, and a null nested field stays null.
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
    public WorkOrderEntry_TravelToSystemDataContract Clone() {
      // Delegates to the copy constructor, so Clone and that constructor always produce the same
      // result.
      return new WorkOrderEntry_TravelToSystemDataContract(this);
    }

    /// <summary>Field number for the "PaidCost1" field.</summary>
    public const int PaidCost1FieldNumber = 1;
    /// <summary>
    /// The default value 0 counts as unset: WriteTo, CalculateSize, GetHashCode and MergeFrom all
    /// skip it.
    /// </summary>
    private int paidCost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PaidCost1 {
      get { return paidCost1_; }
      set {
        paidCost1_ = value;
      }
    }

    /// <summary>Field number for the "Cost1" field.</summary>
    public const int Cost1FieldNumber = 2;
    private int cost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Cost1 {
      get { return cost1_; }
      set {
        cost1_ = value;
      }
    }

    /// <summary>Field number for the "Type1" field.</summary>
    public const int Type1FieldNumber = 3;
    /// <summary>
    /// Null means the nested message is absent. This setter accepts null, unlike the string
    /// setters.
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
    public const int ID1FieldNumber = 4;
    private string iD1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ID1 {
      get { return iD1_; }
      set {
        // CheckNotNull throws on null, so the string fields are never null. That lets WriteTo,
        // CalculateSize and GetHashCode read Length without checks. The empty string is the unset
        // value.
        iD1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 5;
    private string description1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Description1 {
      get { return description1_; }
      set {
        description1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SubEntries1" field.</summary>
    public const int SubEntries1FieldNumber = 6;
    /// <summary>
    /// Marked Obsolete, so code that uses the property is warned at build time. It is still copied,
    /// compared, serialized and merged like the other fields.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray subEntries1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray SubEntries1 {
      get { return subEntries1_; }
      set {
        subEntries1_ = value;
      }
    }

    /// <summary>Field number for the "Parent1" field.</summary>
    public const int Parent1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass parent1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.NestedClass Parent1 {
      get { return parent1_; }
      set {
        parent1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 8;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ToastDescription1" field.</summary>
    public const int ToastDescription1FieldNumber = 9;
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
      // A value of another type becomes null through the as cast and so compares unequal.
      return Equals(other as WorkOrderEntry_TravelToSystemDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WorkOrderEntry_TravelToSystemDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PaidCost1 != other.PaidCost1) return false;
      if (Cost1 != other.Cost1) return false;
      // object.Equals treats two nulls as equal and one null as unequal before it calls the nested
      // type's Equals.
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
      // Starts at 1 and XORs in each non-default field, so default fields add nothing. For
      // example, setting only PaidCost1 = 5 gives 1 ^ 5 = 4, since an int hashes to itself. XOR
      // ignores order, so Cost1 = 5 alone also gives 4. That is allowed because only equal objects
      // must share a hash.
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
      // Each tag is the field number shifted left three bits plus the wire type. PaidCost1 is 1 <<
      // 3 | 0 = 8 for a varint, and Type1 is 3 << 3 | 2 = 26 for a length-delimited message.
      // Fields go out in field-number order and defaults are skipped, so a field set to 0 or empty
      // reads back the same as one never set.
      if (PaidCost1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(PaidCost1);
      }
      if (Cost1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Cost1);
      }
      if (type1_ != null) {
        output.WriteRawTag(26);
        // WriteMessage writes the nested message's length before its body, which is why
        // CalculateSize must be right for the nested type too.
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
      if (PaidCost1 != 0) {
        // Every tag here is below 128 and so fits in one varint byte, hence the 1. Each condition
        // mirrors WriteTo so the size matches the bytes written. For example, PaidCost1 = 5 costs
        // 1 + 1 = 2 bytes, while a negative int32 is sign-extended and costs 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PaidCost1);
      }
      if (Cost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cost1);
      }
      if (type1_ != null) {
        // ComputeMessageSize counts the length prefix as well as the nested body.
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
    public void MergeFrom(WorkOrderEntry_TravelToSystemDataContract other) {
      // A null source leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Only non-default source values overwrite, so merging can never reset a field to 0 or
      // empty.
      if (other.PaidCost1 != 0) {
        PaidCost1 = other.PaidCost1;
      }
      if (other.Cost1 != 0) {
        Cost1 = other.Cost1;
      }
      if (other.type1_ != null) {
        // A nested message is merged into the existing instance, created empty if absent, rather
        // than replaced. Sub-fields the source leaves at default keep their current values.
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
      // ReadTag returns 0 at the end of the input, which ends the loop. If a field appears twice,
      // the last value wins for scalars and strings, while messages merge into the existing
      // object.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped rather than kept, so they are lost if this instance is
            // written back out.
            input.SkipLastField();
            break;
          case 8: {
            PaidCost1 = input.ReadInt32();
            break;
          }
          case 16: {
            Cost1 = input.ReadInt32();
            break;
          }
          case 26: {
            // Reuses an existing nested object, so parsing into a populated instance merges into
            // it rather than replacing it.
            if (type1_ == null) {
              type1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(type1_);
            break;
          }
          case 34: {
            // Assigning through the property runs the setter's null check.
            ID1 = input.ReadString();
            break;
          }
          case 42: {
            Description1 = input.ReadString();
            break;
          }
          case 50: {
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
