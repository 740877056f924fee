/*
 * Stores a thirteen-field work-order record as a protobuf message and converts it to and from
 * binary form. It holds Type1, ID1, Description1, ToastDescription1, PaidCost1, Cost1 and GUID1 as
 * fields 1 to 7. Fields 8 to 13 add IsMechLabComplete1, MechID1, CBillCost1, a second nested
 * EnumMember in Location1, and DesiredFrontArmor1 and DesiredRearArmor1. WriteTo and CalculateSize
 * walk the fields in number order under the same non-default tests, and
 * MergeFrom(CodedInputStream) reverses WriteTo by dispatching on each tag. Parser supplies the
 * empty instance that reading fills. Null, empty string, zero and false all mean "absent", and the
 * setters keep strings non-null.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// WorkOrderEntry_ModifyMechArmor.cs
  ///  Data used to Serialize/Deserialize data in the WorkOrderEntry_ModifyMechArmor.cs
  /// </summary>
  public sealed partial class WorkOrderEntry_ModifyMechArmorDataContract : pb::IMessage<WorkOrderEntry_ModifyMechArmorDataContract> {
    /// <summary>
    /// A single static parser serves every parse. Its lambda creates a blank instance that
    /// MergeFrom(CodedInputStream) then populates, so unset fields keep the defaults declared
    /// below.
    /// </summary>
    private static readonly pb::MessageParser<WorkOrderEntry_ModifyMechArmorDataContract> _parser = new pb::MessageParser<WorkOrderEntry_ModifyMechArmorDataContract>(() => new WorkOrderEntry_ModifyMechArmorDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WorkOrderEntry_ModifyMechArmorDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's descriptor by its position in the MessageTypes list of
      // DataObjectsReflection.Descriptor. The index has to match that position, or reflection and
      // ToString would describe a different message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[409]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_ModifyMechArmorDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_ModifyMechArmorDataContract(WorkOrderEntry_ModifyMechArmorDataContract other) : this() {
      // Both message fields, Type1 and Location1, are cloned so the copy holds its own nested
      // objects, and each null stays null. Strings, ints and the bool are copied directly, since
      // strings are immutable and the rest are value types.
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
      Location1 = other.location1_ != null ? other.Location1.Clone() : null;
      desiredFrontArmor1_ = other.desiredFrontArmor1_;
      desiredRearArmor1_ = other.desiredRearArmor1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkOrderEntry_ModifyMechArmorDataContract Clone() {
      // Clone delegates to the copy constructor, so Type1 and Location1 are cloned while every
      // other value is copied as is.
      return new WorkOrderEntry_ModifyMechArmorDataContract(this);
    }

    /// <summary>Field number for the "Type1" field.</summary>
    public const int Type1FieldNumber = 1;
    /// <summary>
    /// Null marks the field as absent. Every member that reads it tests for null first, and
    /// MergeFrom creates an instance when one is needed.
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
    /// The empty-string start and the CheckNotNull setter keep ID1 non-null. The .Length tests
    /// throughout the class depend on this, and the same holds for every string field here.
    /// </summary>
    private string iD1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ID1 {
      get { return iD1_; }
      set {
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
    /// Zero is the unset value, so it is never written, hashed or merged over a stored value. The
    /// same holds for every int field here.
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
    /// False is the default and counts as absent, so only true is ever written, hashed or merged. A
    /// merge cannot turn a true back to false.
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
    /// <summary>
    /// Serialized as an int32 varint like the other counts. Being field 10, its tag is 10*8+0 = 80.
    /// </summary>
    private int cBillCost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CBillCost1 {
      get { return cBillCost1_; }
      set {
        cBillCost1_ = value;
      }
    }

    /// <summary>Field number for the "Location1" field.</summary>
    public const int Location1FieldNumber = 11;
    /// <summary>
    /// The second nested message field. It follows the same rules as Type1: null means absent,
    /// copies clone it, and merges combine into an existing instance.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember location1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Location1 {
      get { return location1_; }
      set {
        location1_ = value;
      }
    }

    /// <summary>Field number for the "DesiredFrontArmor1" field.</summary>
    public const int DesiredFrontArmor1FieldNumber = 12;
    private int desiredFrontArmor1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DesiredFrontArmor1 {
      get { return desiredFrontArmor1_; }
      set {
        desiredFrontArmor1_ = value;
      }
    }

    /// <summary>Field number for the "DesiredRearArmor1" field.</summary>
    public const int DesiredRearArmor1FieldNumber = 13;
    /// <summary>
    /// Field 13 is the highest number here. Its tag, 13*8+0 = 104, is still below 128, so it fits
    /// in one byte like all the others.
    /// </summary>
    private int desiredRearArmor1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DesiredRearArmor1 {
      get { return desiredRearArmor1_; }
      set {
        desiredRearArmor1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast gives null for any other type, so such objects compare unequal.
      return Equals(other as WorkOrderEntry_ModifyMechArmorDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WorkOrderEntry_ModifyMechArmorDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares all thirteen fields. The two message fields use object.Equals, which treats two
      // nulls as equal and one null as unequal, and the strings compare by value.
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
      if (!object.Equals(Location1, other.Location1)) return false;
      if (DesiredFrontArmor1 != other.DesiredFrontArmor1) return false;
      if (DesiredRearArmor1 != other.DesiredRearArmor1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Seeds with 1 and XORs in only the non-default fields, matching WriteTo's presence tests.
      // Messages that Equals reports equal share the same set of default fields, so their hashes
      // agree.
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
      if (location1_ != null) hash ^= Location1.GetHashCode();
      if (DesiredFrontArmor1 != 0) hash ^= DesiredFrontArmor1.GetHashCode();
      if (DesiredRearArmor1 != 0) hash ^= DesiredRearArmor1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text through JsonFormatter for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each present field gets a one-byte tag of field number * 8 + wire type, then its value.
      // Message and string fields use type 2 (10, 18, 26, 34, 58, 74, 90), and ints and the bool
      // use varint type 0 (40, 48, 64, 80, 96, 104).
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
      // A bool is a varint of 0 or 1. Because false is skipped, only a 1 ever follows tag 64.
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
      // Location1 is written after CBillCost1 and before the armor values because output follows
      // field-number order. WriteMessage prefixes the nested bytes with their length.
      if (location1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(Location1);
      }
      if (DesiredFrontArmor1 != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(DesiredFrontArmor1);
      }
      if (DesiredRearArmor1 != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(DesiredRearArmor1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field adds one tag byte plus its encoded size, under the same conditions as
      // WriteTo. If the two disagree, a buffer sized from this count would not match what is
      // written.
      int size = 0;
      if (type1_ != null) {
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
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PaidCost1);
      }
      if (Cost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cost1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (IsMechLabComplete1 != false) {
        // A true bool is always one tag byte plus one value byte, so no library call is needed.
        size += 1 + 1;
      }
      if (MechID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechID1);
      }
      if (CBillCost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CBillCost1);
      }
      if (location1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Location1);
      }
      // Example: DesiredFrontArmor1 = 200 adds 1 + 2 = 3, since 200 needs two varint bytes. A
      // negative value is sign-extended to ten bytes and adds 11.
      if (DesiredFrontArmor1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DesiredFrontArmor1);
      }
      if (DesiredRearArmor1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DesiredRearArmor1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WorkOrderEntry_ModifyMechArmorDataContract other) {
      // A null source is ignored.
      if (other == null) {
        return;
      }
      // The nested Type1 is created when this side has none and then merged, not replaced, so its
      // existing values survive wherever the source holds defaults. Location1 below follows the
      // same pattern.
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
      if (other.ToastDescription1.Length != 0) {
        ToastDescription1 = other.ToastDescription1;
      }
      if (other.PaidCost1 != 0) {
        PaidCost1 = other.PaidCost1;
      }
      if (other.Cost1 != 0) {
        Cost1 = other.Cost1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      // Only a true source value is copied. Merging a source with false leaves a true
      // IsMechLabComplete1 in place.
      if (other.IsMechLabComplete1 != false) {
        IsMechLabComplete1 = other.IsMechLabComplete1;
      }
      if (other.MechID1.Length != 0) {
        MechID1 = other.MechID1;
      }
      // Only non-zero values overwrite. With this.CBillCost1 = 750 and other.CBillCost1 = 0,
      // CBillCost1 stays 750.
      if (other.CBillCost1 != 0) {
        CBillCost1 = other.CBillCost1;
      }
      if (other.location1_ != null) {
        if (location1_ == null) {
          location1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Location1.MergeFrom(other.Location1);
      }
      if (other.DesiredFrontArmor1 != 0) {
        DesiredFrontArmor1 = other.DesiredFrontArmor1;
      }
      if (other.DesiredRearArmor1 != 0) {
        DesiredRearArmor1 = other.DesiredRearArmor1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input. Tags can arrive in any order
      // or repeat, and later scalar values overwrite earlier ones.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not matched below, such as those for field numbers above 13, have their value
            // skipped so the rest of the message still parses.
            input.SkipLastField();
            break;
          case 10: {
            // Allocates Type1 on first sight and reuses it, so repeated field-1 entries merge into
            // one object.
            if (type1_ == null) {
              type1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(type1_);
            break;
          }
          case 18: {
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
            // ReadBool treats any non-zero varint as true. The setter stores false too, so a false
            // on the wire overwrites a true read earlier.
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
            // Location1 is handled like Type1: it is created once, and any further field-11
            // entries are merged into the same instance.
            if (location1_ == null) {
              location1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(location1_);
            break;
          }
          case 96: {
            DesiredFrontArmor1 = input.ReadInt32();
            break;
          }
          case 104: {
            // Tag 104 is the last case. Anything after it in the input either matches an earlier
            // case or falls to the skip in the default branch.
            DesiredRearArmor1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
