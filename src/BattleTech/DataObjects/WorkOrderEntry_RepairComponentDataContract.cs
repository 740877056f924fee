#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// Sealed message type whose equality, hashing, size and wire layout all depend on the same
  /// sixteen backing fields, so adding a field means touching every method below in the same field
  /// order.
  /// </summary>
  public sealed class WorkOrderEntry_RepairComponentDataContract : pb::IMessage<WorkOrderEntry_RepairComponentDataContract> {
    /// <summary>
    /// Shared parser whose factory hands out a fresh, all-default instance for each parse; the
    /// parsed bytes are then merged into that empty object.
    /// </summary>
    private static readonly pb::MessageParser<WorkOrderEntry_RepairComponentDataContract> _parser = new pb::MessageParser<WorkOrderEntry_RepairComponentDataContract>(() => new WorkOrderEntry_RepairComponentDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WorkOrderEntry_RepairComponentDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the message up by position in the DataObjectsReflection file descriptor, so the
      // index must match this message's place in that descriptor.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[412]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_RepairComponentDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_RepairComponentDataContract(WorkOrderEntry_RepairComponentDataContract other) : this() {
      cBillCost1_ = other.cBillCost1_;
      paidCost1_ = other.paidCost1_;
      cost1_ = other.cost1_;
      mechComponentID1_ = other.mechComponentID1_;
      // The null check reads the backing field; a null message field stays null in the copy rather
      // than becoming an empty instance.
      ComponentType1 = other.componentType1_ != null ? other.ComponentType1.Clone() : null;
      componentSimGameUID1_ = other.componentSimGameUID1_;
      DamageLevel1 = other.damageLevel1_ != null ? other.DamageLevel1.Clone() : null;
      isMechLabComplete1_ = other.isMechLabComplete1_;
      mechID1_ = other.mechID1_;
      Type1 = other.type1_ != null ? other.Type1.Clone() : null;
      iD1_ = other.iD1_;
      description1_ = other.description1_;
      // SubEntries1 and Parent1 are marked Obsolete, yet they are still cloned, compared, hashed
      // and serialized like every other field.
      SubEntries1 = other.subEntries1_ != null ? other.SubEntries1.Clone() : null;
      Parent1 = other.parent1_ != null ? other.Parent1.Clone() : null;
      gUID1_ = other.gUID1_;
      toastDescription1_ = other.toastDescription1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_RepairComponentDataContract Clone() {
      // Returns a new instance built by the copy constructor above, so later edits to the clone's
      // nested messages do not touch this object's instances.
      return new WorkOrderEntry_RepairComponentDataContract(this);
    }

    /// <summary>Field number for the "CBillCost1" field.</summary>
    public const int CBillCost1FieldNumber = 1;
    /// <summary>
    /// Int32 field number 1; a value of 0 is the default and is left out of the output entirely.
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

    /// <summary>Field number for the "MechComponentID1" field.</summary>
    public const int MechComponentID1FieldNumber = 4;
    /// <summary>
    /// String fields start as "" rather than null, which lets Equals, GetHashCode and WriteTo read
    /// .Length without null checks.
    /// </summary>
    private string mechComponentID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MechComponentID1 {
      get { return mechComponentID1_; }
      set {
        // CheckNotNull throws on null, so the "" default invariant holds; use "" to clear the
        // value.
        mechComponentID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ComponentType1" field.</summary>
    public const int ComponentType1FieldNumber = 5;
    /// <summary>
    /// Message fields have no default instance and stay null until assigned or merged in; null
    /// means the field is absent and is not written.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember componentType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ComponentType1 {
      get { return componentType1_; }
      set {
        componentType1_ = value;
      }
    }

    /// <summary>Field number for the "ComponentSimGameUID1" field.</summary>
    public const int ComponentSimGameUID1FieldNumber = 6;
    private string componentSimGameUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ComponentSimGameUID1 {
      get { return componentSimGameUID1_; }
      set {
        componentSimGameUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DamageLevel1" field.</summary>
    public const int DamageLevel1FieldNumber = 7;
    private global::BattleTech.DataObjects.EnumMember damageLevel1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember DamageLevel1 {
      get { return damageLevel1_; }
      set {
        damageLevel1_ = value;
      }
    }

    /// <summary>Field number for the "IsMechLabComplete1" field.</summary>
    public const int IsMechLabComplete1FieldNumber = 8;
    /// <summary>
    /// Bool field 8; only true is written, so false and unset look the same after a round trip.
    /// </summary>
    private bool isMechLabComplete1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsMechLabComplete1 {
      get { return isMechLabComplete1_; }
      set {
        isMechLabComplete1_ = value;
      }
    }

    /// <summary>Field number for the "MechID1" field.</summary>
    public const int MechID1FieldNumber = 9;
    private string mechID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MechID1 {
      get { return mechID1_; }
      set {
        mechID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Type1" field.</summary>
    public const int Type1FieldNumber = 10;
    private global::BattleTech.DataObjects.EnumMember type1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Type1 {
      get { return type1_; }
      set {
        type1_ = value;
      }
    }

    /// <summary>Field number for the "ID1" field.</summary>
    public const int ID1FieldNumber = 11;
    private string iD1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ID1 {
      get { return iD1_; }
      set {
        iD1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 12;
    private string description1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Description1 {
      get { return description1_; }
      set {
        description1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SubEntries1" field.</summary>
    public const int SubEntries1FieldNumber = 13;
    /// <summary>
    /// Obsolete nested FlattenedArray at field 13; any use outside this file draws an obsolete
    /// warning.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray subEntries1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SubEntries1 {
      get { return subEntries1_; }
      set {
        subEntries1_ = value;
      }
    }

    /// <summary>Field number for the "Parent1" field.</summary>
    public const int Parent1FieldNumber = 14;
    /// <summary>
    /// Obsolete nested NestedClass at field 14, handled like the other message fields (null when
    /// absent, merged in place when read).
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass parent1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass Parent1 {
      get { return parent1_; }
      set {
        parent1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 15;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ToastDescription1" field.</summary>
    public const int ToastDescription1FieldNumber = 16;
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
      // Casting with as turns any non-matching type into null, which the typed overload treats as
      // unequal.
      return Equals(other as WorkOrderEntry_RepairComponentDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WorkOrderEntry_RepairComponentDataContract other) {
      // A null argument is unequal, and the same reference short-circuits to true before any field
      // is compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (CBillCost1 != other.CBillCost1) return false;
      if (PaidCost1 != other.PaidCost1) return false;
      if (Cost1 != other.Cost1) return false;
      // String != in C# compares contents, not references, so two separately read equal strings
      // compare equal.
      if (MechComponentID1 != other.MechComponentID1) return false;
      // Static object.Equals treats two nulls as equal and one null as unequal, and otherwise
      // delegates to the nested message's own Equals.
      if (!object.Equals(ComponentType1, other.ComponentType1)) return false;
      if (ComponentSimGameUID1 != other.ComponentSimGameUID1) return false;
      if (!object.Equals(DamageLevel1, other.DamageLevel1)) return false;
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
      // XORs the hashes of only the non-default fields onto a seed of 1, matching Equals, which
      // treats default values the same as unset. For example, CBillCost1 = 5 with all else default
      // gives 1 ^ 5 = 4.
      int hash = 1;
      // Skipping zero keeps an instance with CBillCost1 = 0 hashing the same as a fresh one,
      // consistent with Equals.
      if (CBillCost1 != 0) hash ^= CBillCost1.GetHashCode();
      if (PaidCost1 != 0) hash ^= PaidCost1.GetHashCode();
      if (Cost1 != 0) hash ^= Cost1.GetHashCode();
      // Only non-empty strings contribute, mirroring the "" default used by the string properties.
      if (MechComponentID1.Length != 0) hash ^= MechComponentID1.GetHashCode();
      if (componentType1_ != null) hash ^= ComponentType1.GetHashCode();
      if (ComponentSimGameUID1.Length != 0) hash ^= ComponentSimGameUID1.GetHashCode();
      if (damageLevel1_ != null) hash ^= DamageLevel1.GetHashCode();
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
      // Renders the message as JSON for debugging; this output is not the binary wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes fields in ascending field-number order, each preceded by its tag, which is (field
      // number << 3) | wire type.
      if (CBillCost1 != 0) {
        // Tag 8 = (1 << 3) | 0: field 1 with wire type 0, the varint encoding used for int32.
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
      if (MechComponentID1.Length != 0) {
        // Tag 34 = (4 << 3) | 2: field 4 with wire type 2, length-delimited, which covers both
        // strings and nested messages.
        output.WriteRawTag(34);
        output.WriteString(MechComponentID1);
      }
      // Nested messages are written whenever they are non-null, even if every field inside them is
      // at its default.
      if (componentType1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ComponentType1);
      }
      if (ComponentSimGameUID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ComponentSimGameUID1);
      }
      if (damageLevel1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(DamageLevel1);
      }
      // Tag 64 = (8 << 3) | 0, a varint bool; reached only when the value is true.
      if (IsMechLabComplete1 != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsMechLabComplete1);
      }
      if (MechID1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(MechID1);
      }
      if (type1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Type1);
      }
      if (ID1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(ID1);
      }
      if (Description1.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(Description1);
      }
      if (subEntries1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(SubEntries1);
      }
      if (parent1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(Parent1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(GUID1);
      }
      if (ToastDescription1.Length != 0) {
        // Field 16 needs a two-byte tag: (16 << 3) | 2 = 130 is too large for one varint byte, so
        // it encodes as 0x82 followed by 0x01.
        output.WriteRawTag(130, 1);
        output.WriteString(ToastDescription1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must produce exactly the byte count WriteTo emits, because length-prefixed nesting relies
      // on it; every condition here mirrors one in WriteTo.
      int size = 0;
      if (CBillCost1 != 0) {
        // 1 byte for the tag, since field numbers 1 through 15 fit in a single tag byte, plus the
        // varint length of the value; negative int32 values take ten bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CBillCost1);
      }
      if (PaidCost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PaidCost1);
      }
      if (Cost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cost1);
      }
      if (MechComponentID1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so "abc" costs 1 + 1 +
        // 3 = 5 bytes in total.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechComponentID1);
      }
      if (componentType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ComponentType1);
      }
      if (ComponentSimGameUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ComponentSimGameUID1);
      }
      if (damageLevel1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DamageLevel1);
      }
      if (IsMechLabComplete1 != false) {
        // One tag byte plus one byte for the encoded true value.
        size += 1 + 1;
      }
      if (MechID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechID1);
      }
      if (type1_ != null) {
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
        // 2 tag bytes here, matching the two-byte tag WriteTo writes for field 16.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ToastDescription1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WorkOrderEntry_RepairComponentDataContract other) {
      // Merging a null message is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can set a field but can never reset it to 0,
      // "" or false.
      if (other.CBillCost1 != 0) {
        CBillCost1 = other.CBillCost1;
      }
      if (other.PaidCost1 != 0) {
        PaidCost1 = other.PaidCost1;
      }
      if (other.Cost1 != 0) {
        Cost1 = other.Cost1;
      }
      if (other.MechComponentID1.Length != 0) {
        MechComponentID1 = other.MechComponentID1;
      }
      // Nested messages are merged recursively instead of replaced: an empty instance is created
      // first when this side has none, then the other side's fields are merged into it.
      if (other.componentType1_ != null) {
        if (componentType1_ == null) {
          componentType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        // Any non-null value already in this nested field keeps its fields unless the other side
        // supplies non-default values for them.
        ComponentType1.MergeFrom(other.ComponentType1);
      }
      if (other.ComponentSimGameUID1.Length != 0) {
        ComponentSimGameUID1 = other.ComponentSimGameUID1;
      }
      if (other.damageLevel1_ != null) {
        if (damageLevel1_ == null) {
          damageLevel1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DamageLevel1.MergeFrom(other.DamageLevel1);
      }
      // Can only switch the flag on; a false in the other message leaves this value unchanged.
      if (other.IsMechLabComplete1 != false) {
        IsMechLabComplete1 = other.IsMechLabComplete1;
      }
      if (other.MechID1.Length != 0) {
        MechID1 = other.MechID1;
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
      // Reads tags until ReadTag returns 0, meaning the end of the input or of the enclosing
      // length-limited message, so a caller can merge several encoded chunks in sequence.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags, including a known field number sent with an unexpected wire type, are
            // skipped and not kept, so they are lost when the message is written back out.
            input.SkipLastField();
            break;
          // Each case value is the full tag from WriteTo; a repeated scalar field is simply
          // overwritten, so the last occurrence wins.
          case 8: {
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
          case 34: {
            MechComponentID1 = input.ReadString();
            break;
          }
          case 42: {
            // Reuses an existing instance so a field that appears more than once is merged into
            // one object, matching MergeFrom(other).
            if (componentType1_ == null) {
              componentType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            // ReadMessage reads the length prefix and limits parsing of the nested message to that
            // many bytes.
            input.ReadMessage(componentType1_);
            break;
          }
          case 50: {
            ComponentSimGameUID1 = input.ReadString();
            break;
          }
          case 58: {
            if (damageLevel1_ == null) {
              damageLevel1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(damageLevel1_);
            break;
          }
          case 64: {
            IsMechLabComplete1 = input.ReadBool();
            break;
          }
          case 74: {
            MechID1 = input.ReadString();
            break;
          }
          case 82: {
            if (type1_ == null) {
              type1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(type1_);
            break;
          }
          case 90: {
            ID1 = input.ReadString();
            break;
          }
          case 98: {
            Description1 = input.ReadString();
            break;
          }
          case 106: {
            if (subEntries1_ == null) {
              subEntries1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(subEntries1_);
            break;
          }
          case 114: {
            if (parent1_ == null) {
              parent1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(parent1_);
            break;
          }
          case 122: {
            GUID1 = input.ReadString();
            break;
          }
          // ReadTag returns the decoded varint, so the two-byte tag 0x82 0x01 arrives here as the
          // single value 130.
          case 130: {
            ToastDescription1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
  #endregion
}
