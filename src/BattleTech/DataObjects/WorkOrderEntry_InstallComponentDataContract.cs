/*
 * Carries eighteen fields as one protobuf message: strings, int32 amounts and a slot number, one
 * flag, and nested EnumMember and NestedClass messages. Strings start empty and reject null.
 * Nested messages start null, and null marks them as absent. Every method walks the fields in
 * field-number order with the same presence test. CalculateSize must add exactly the bytes WriteTo
 * emits, because that size becomes the length prefix when this message is written nested inside
 * another.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// WorkOrderEntry_InstallComponent.cs
  ///  Data used to Serialize/Deserialize data in the WorkOrderEntry_InstallComponent.cs
  /// </summary>
  public sealed partial class WorkOrderEntry_InstallComponentDataContract : pb::IMessage<WorkOrderEntry_InstallComponentDataContract> {
    /// <summary>
    /// Parser.ParseFrom takes a fresh instance from this factory and fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<WorkOrderEntry_InstallComponentDataContract> _parser = new pb::MessageParser<WorkOrderEntry_InstallComponentDataContract>(() => new WorkOrderEntry_InstallComponentDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WorkOrderEntry_InstallComponentDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the schema by position in the shared reflection descriptor; the index must match
      // where this message is registered there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[409]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_InstallComponentDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_InstallComponentDataContract(WorkOrderEntry_InstallComponentDataContract other) : this() {
      // Each nested message is cloned so the copy owns its instances. Strings and numbers are
      // assigned directly because they are immutable or value types.
      Type1 = other.type1_ != null ? other.Type1.Clone() : null;
      iD1_ = other.iD1_;
      description1_ = other.description1_;
      toastDescription1_ = other.toastDescription1_;
      paidCost1_ = other.paidCost1_;
      cost1_ = other.cost1_;
      gUID1_ = other.gUID1_;
      isMechLabComplete1_ = other.isMechLabComplete1_;
      mechID1_ = other.mechID1_;
      cBillCost1_ = other.cBillCost1_;
      mechComponentID1_ = other.mechComponentID1_;
      ComponentType1 = other.componentType1_ != null ? other.ComponentType1.Clone() : null;
      componentSimGameUID1_ = other.componentSimGameUID1_;
      DamageLevel1 = other.damageLevel1_ != null ? other.DamageLevel1.Clone() : null;
      DesiredLocation1 = other.desiredLocation1_ != null ? other.DesiredLocation1.Clone() : null;
      PreviousLocation1 = other.previousLocation1_ != null ? other.PreviousLocation1.Clone() : null;
      hardpointSlot1_ = other.hardpointSlot1_;
      MechComponentRef1 = other.mechComponentRef1_ != null ? other.MechComponentRef1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_InstallComponentDataContract Clone() {
      return new WorkOrderEntry_InstallComponentDataContract(this);
    }

    /// <summary>Field number for the "Type1" field.</summary>
    public const int Type1FieldNumber = 1;
    /// <summary>
    /// Null until set or read; while null, field 1 is skipped by every method below.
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
    public const int ID1FieldNumber = 2;
    /// <summary>
    /// Strings start empty, never null, so the Length checks later need no null test.
    /// </summary>
    private string iD1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ID1 {
      get { return iD1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps that rule in place.
        iD1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 3;
    private string description1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Description1 {
      get { return description1_; }
      set {
        description1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ToastDescription1" field.</summary>
    public const int ToastDescription1FieldNumber = 4;
    private string toastDescription1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ToastDescription1 {
      get { return toastDescription1_; }
      set {
        toastDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PaidCost1" field.</summary>
    public const int PaidCost1FieldNumber = 5;
    /// <summary>
    /// A plain int32 that accepts negative values, which cost ten bytes on the wire.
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
    public const int Cost1FieldNumber = 6;
    private int cost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Cost1 {
      get { return cost1_; }
      set {
        cost1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 7;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsMechLabComplete1" field.</summary>
    public const int IsMechLabComplete1FieldNumber = 8;
    /// <summary>
    /// Defaults to false, which is also how an absent field reads back.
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

    /// <summary>Field number for the "CBillCost1" field.</summary>
    public const int CBillCost1FieldNumber = 10;
    private int cBillCost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CBillCost1 {
      get { return cBillCost1_; }
      set {
        cBillCost1_ = value;
      }
    }

    /// <summary>Field number for the "MechComponentID1" field.</summary>
    public const int MechComponentID1FieldNumber = 11;
    private string mechComponentID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MechComponentID1 {
      get { return mechComponentID1_; }
      set {
        mechComponentID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ComponentType1" field.</summary>
    public const int ComponentType1FieldNumber = 12;
    private global::BattleTech.DataObjects.EnumMember componentType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ComponentType1 {
      get { return componentType1_; }
      set {
        componentType1_ = value;
      }
    }

    /// <summary>Field number for the "ComponentSimGameUID1" field.</summary>
    public const int ComponentSimGameUID1FieldNumber = 13;
    private string componentSimGameUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ComponentSimGameUID1 {
      get { return componentSimGameUID1_; }
      set {
        componentSimGameUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DamageLevel1" field.</summary>
    public const int DamageLevel1FieldNumber = 14;
    private global::BattleTech.DataObjects.EnumMember damageLevel1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember DamageLevel1 {
      get { return damageLevel1_; }
      set {
        damageLevel1_ = value;
      }
    }

    /// <summary>Field number for the "DesiredLocation1" field.</summary>
    public const int DesiredLocation1FieldNumber = 15;
    private global::BattleTech.DataObjects.EnumMember desiredLocation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember DesiredLocation1 {
      get { return desiredLocation1_; }
      set {
        desiredLocation1_ = value;
      }
    }

    /// <summary>Field number for the "PreviousLocation1" field.</summary>
    public const int PreviousLocation1FieldNumber = 16;
    private global::BattleTech.DataObjects.EnumMember previousLocation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember PreviousLocation1 {
      get { return previousLocation1_; }
      set {
        previousLocation1_ = value;
      }
    }

    /// <summary>Field number for the "HardpointSlot1" field.</summary>
    public const int HardpointSlot1FieldNumber = 17;
    private int hardpointSlot1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HardpointSlot1 {
      get { return hardpointSlot1_; }
      set {
        hardpointSlot1_ = value;
      }
    }

    /// <summary>Field number for the "MechComponentRef1" field.</summary>
    public const int MechComponentRef1FieldNumber = 18;
    /// <summary>
    /// Unlike its neighbours this field holds a NestedClass, but it follows the same rule that null
    /// means absent.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass mechComponentRef1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass MechComponentRef1 {
      get { return mechComponentRef1_; }
      set {
        mechComponentRef1_ = value;
      }
    }

    /// <summary>
    /// The as cast turns an object of any other type into null, which the typed overload then
    /// rejects.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as WorkOrderEntry_InstallComponentDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WorkOrderEntry_InstallComponentDataContract other) {
      // Null is never equal, and the same reference is equal without any field being checked.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in field-number order and the first difference returns false. For
      // nested fields, object.Equals treats two absent values as equal and otherwise defers to the
      // nested type's Equals.
      if (!object.Equals(Type1, other.Type1)) return false;
      if (ID1 != other.ID1) return false;
      if (Description1 != other.Description1) return false;
      if (ToastDescription1 != other.ToastDescription1) return false;
      if (PaidCost1 != other.PaidCost1) return false;
      if (Cost1 != other.Cost1) return false;
      if (GUID1 != other.GUID1) return false;
      if (IsMechLabComplete1 != other.IsMechLabComplete1) return false;
      if (MechID1 != other.MechID1) return false;
      if (CBillCost1 != other.CBillCost1) return false;
      if (MechComponentID1 != other.MechComponentID1) return false;
      if (!object.Equals(ComponentType1, other.ComponentType1)) return false;
      if (ComponentSimGameUID1 != other.ComponentSimGameUID1) return false;
      if (!object.Equals(DamageLevel1, other.DamageLevel1)) return false;
      if (!object.Equals(DesiredLocation1, other.DesiredLocation1)) return false;
      if (!object.Equals(PreviousLocation1, other.PreviousLocation1)) return false;
      if (HardpointSlot1 != other.HardpointSlot1) return false;
      if (!object.Equals(MechComponentRef1, other.MechComponentRef1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR over the hash of every non-default field from a seed of 1; skipping defaults keeps a
      // fresh instance at 1.
      int hash = 1;
      if (type1_ != null) hash ^= Type1.GetHashCode();
      if (ID1.Length != 0) hash ^= ID1.GetHashCode();
      if (Description1.Length != 0) hash ^= Description1.GetHashCode();
      if (ToastDescription1.Length != 0) hash ^= ToastDescription1.GetHashCode();
      if (PaidCost1 != 0) hash ^= PaidCost1.GetHashCode();
      if (Cost1 != 0) hash ^= Cost1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (IsMechLabComplete1 != false) hash ^= IsMechLabComplete1.GetHashCode();
      if (MechID1.Length != 0) hash ^= MechID1.GetHashCode();
      if (CBillCost1 != 0) hash ^= CBillCost1.GetHashCode();
      if (MechComponentID1.Length != 0) hash ^= MechComponentID1.GetHashCode();
      if (componentType1_ != null) hash ^= ComponentType1.GetHashCode();
      if (ComponentSimGameUID1.Length != 0) hash ^= ComponentSimGameUID1.GetHashCode();
      if (damageLevel1_ != null) hash ^= DamageLevel1.GetHashCode();
      if (desiredLocation1_ != null) hash ^= DesiredLocation1.GetHashCode();
      if (previousLocation1_ != null) hash ^= PreviousLocation1.GetHashCode();
      if (HardpointSlot1 != 0) hash ^= HardpointSlot1.GetHashCode();
      if (mechComponentRef1_ != null) hash ^= MechComponentRef1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each tag is field number * 8 + wire type, with 0 for int32 and bool varints and 2 for
    /// strings and nested messages. ID1, field 2, gets 2 * 8 + 2 = 18, and PaidCost1, field 5, gets
    /// 5 * 8 + 0 = 40.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A nested message is written whenever it is non-null, even with nothing but defaults: an
      // empty Type1 still emits tag 10 and a zero length byte.
      if (type1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Type1);
      }
      if (ID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ID1);
      }
      if (Description1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Description1);
      }
      if (ToastDescription1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(ToastDescription1);
      }
      if (PaidCost1 != 0) {
        output.WriteRawTag(40);
        // WriteInt32 writes a varint, and a negative value is sign-extended to ten bytes.
        output.WriteInt32(PaidCost1);
      }
      if (Cost1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Cost1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(GUID1);
      }
      if (IsMechLabComplete1 != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsMechLabComplete1);
      }
      if (MechID1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(MechID1);
      }
      if (CBillCost1 != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(CBillCost1);
      }
      if (MechComponentID1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(MechComponentID1);
      }
      if (componentType1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(ComponentType1);
      }
      if (ComponentSimGameUID1.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(ComponentSimGameUID1);
      }
      if (damageLevel1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(DamageLevel1);
      }
      if (desiredLocation1_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(DesiredLocation1);
      }
      if (previousLocation1_ != null) {
        // Field 16 with wire type 2 gives 16 * 8 + 2 = 130, which is over 127 and so needs two
        // varint bytes: the low seven bits (2) with the continuation bit set, which is 130, and
        // then 1.
        output.WriteRawTag(130, 1);
        output.WriteMessage(PreviousLocation1);
      }
      if (HardpointSlot1 != 0) {
        // Field 17 as a varint is 17 * 8 = 136, which is sent as 136 and then 1.
        output.WriteRawTag(136, 1);
        output.WriteInt32(HardpointSlot1);
      }
      if (mechComponentRef1_ != null) {
        // Field 18 as a nested message is 18 * 8 + 2 = 146, which is sent as 146 and then 1.
        output.WriteRawTag(146, 1);
        output.WriteMessage(MechComponentRef1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each term is the tag bytes plus the encoded size of the value, under the same conditions
      // WriteTo uses.
      int size = 0;
      if (type1_ != null) {
        // An empty nested message still counts 1 + 1: its tag byte and a zero length byte.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type1);
      }
      if (ID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ID1);
      }
      if (Description1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Description1);
      }
      if (ToastDescription1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ToastDescription1);
      }
      if (PaidCost1 != 0) {
        // ComputeInt32Size counts the varint: 300 needs 2 bytes, so this adds 3, and any negative
        // value adds 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PaidCost1);
      }
      if (Cost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cost1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (IsMechLabComplete1 != false) {
        // A true flag costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (MechID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechID1);
      }
      if (CBillCost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CBillCost1);
      }
      if (MechComponentID1.Length != 0) {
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
      if (desiredLocation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DesiredLocation1);
      }
      if (previousLocation1_ != null) {
        // Fields 16 to 18 start from 2 because their tags take two bytes.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PreviousLocation1);
      }
      if (HardpointSlot1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(HardpointSlot1);
      }
      if (mechComponentRef1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MechComponentRef1);
      }
      return size;
    }

    /// <summary>
    /// Copies only the source's non-default fields: strings when non-empty, numbers when non-zero
    /// and the flag when true, so a zero or empty source value never clears ours. Nested messages
    /// are merged into our own instance, which is created first if missing, rather than shared with
    /// the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WorkOrderEntry_InstallComponentDataContract other) {
      if (other == null) {
        return;
      }
      // When ours is absent a new empty instance is made first, so the merge never aliases the
      // source's object.
      if (other.type1_ != null) {
        if (type1_ == null) {
          type1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        // Merges into the nested instance, so any of its fields the source leaves unset keep their
        // old values.
        Type1.MergeFrom(other.Type1);
      }
      if (other.ID1.Length != 0) {
        ID1 = other.ID1;
      }
      if (other.Description1.Length != 0) {
        Description1 = other.Description1;
      }
      if (other.ToastDescription1.Length != 0) {
        ToastDescription1 = other.ToastDescription1;
      }
      // A source PaidCost1 of 0 leaves ours alone: merging 0 into 150 keeps 150.
      if (other.PaidCost1 != 0) {
        PaidCost1 = other.PaidCost1;
      }
      if (other.Cost1 != 0) {
        Cost1 = other.Cost1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.IsMechLabComplete1 != false) {
        IsMechLabComplete1 = other.IsMechLabComplete1;
      }
      if (other.MechID1.Length != 0) {
        MechID1 = other.MechID1;
      }
      if (other.CBillCost1 != 0) {
        CBillCost1 = other.CBillCost1;
      }
      if (other.MechComponentID1.Length != 0) {
        MechComponentID1 = other.MechComponentID1;
      }
      if (other.componentType1_ != null) {
        if (componentType1_ == null) {
          componentType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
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
      if (other.desiredLocation1_ != null) {
        if (desiredLocation1_ == null) {
          desiredLocation1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DesiredLocation1.MergeFrom(other.DesiredLocation1);
      }
      if (other.previousLocation1_ != null) {
        if (previousLocation1_ == null) {
          previousLocation1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        PreviousLocation1.MergeFrom(other.PreviousLocation1);
      }
      if (other.HardpointSlot1 != 0) {
        HardpointSlot1 = other.HardpointSlot1;
      }
      if (other.mechComponentRef1_ != null) {
        if (mechComponentRef1_ == null) {
          mechComponentRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MechComponentRef1.MergeFrom(other.MechComponentRef1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of the input or of the current nested length, and
      // each case reads the value type that matches its tag.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags, and known field numbers that arrive with a different wire type, are
            // skipped and not stored, so serializing again drops them.
            input.SkipLastField();
            break;
          case 10: {
            // A nested field is created the first time it appears and merged into on repeats, so
            // two occurrences of field 1 combine instead of the second replacing the first.
            if (type1_ == null) {
              type1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(type1_);
            break;
          }
          case 18: {
            // String and number fields overwrite, so the last occurrence wins.
            ID1 = input.ReadString();
            break;
          }
          case 26: {
            Description1 = input.ReadString();
            break;
          }
          case 34: {
            ToastDescription1 = input.ReadString();
            break;
          }
          case 40: {
            PaidCost1 = input.ReadInt32();
            break;
          }
          case 48: {
            Cost1 = input.ReadInt32();
            break;
          }
          case 58: {
            GUID1 = input.ReadString();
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
          case 80: {
            CBillCost1 = input.ReadInt32();
            break;
          }
          case 90: {
            MechComponentID1 = input.ReadString();
            break;
          }
          case 98: {
            if (componentType1_ == null) {
              componentType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(componentType1_);
            break;
          }
          case 106: {
            ComponentSimGameUID1 = input.ReadString();
            break;
          }
          case 114: {
            if (damageLevel1_ == null) {
              damageLevel1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(damageLevel1_);
            break;
          }
          case 122: {
            if (desiredLocation1_ == null) {
              desiredLocation1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(desiredLocation1_);
            break;
          }
          // ReadTag returns the whole decoded varint, so the two-byte tags that WriteTo emits
          // arrive here as 130, 136 and 146.
          case 130: {
            if (previousLocation1_ == null) {
              previousLocation1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(previousLocation1_);
            break;
          }
          case 136: {
            HardpointSlot1 = input.ReadInt32();
            break;
          }
          // MechComponentRef1 takes the same create-then-merge path as the EnumMember fields.
          case 146: {
            if (mechComponentRef1_ == null) {
              mechComponentRef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(mechComponentRef1_);
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
