/*
 * Holds one star system's state as a Protocol Buffers message and converts it to and from the
 * binary wire format. Twenty-two fields, each with its own field number, sit in private backing
 * fields. Strings default to empty, numbers to zero and the bool to false; nested FlattenedArray
 * and NestedClass messages default to null, which means absent. WriteTo and CalculateSize walk the
 * fields in the same order and must agree byte for byte, because the library uses the computed
 * size to length-prefix this message when it is nested in another. Parsing goes through Parser,
 * which makes an empty instance and fills it with MergeFrom over a CodedInputStream.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// Data contract that defines a Star System
  /// </summary>
  public sealed class StarSystemDataContract : pb::IMessage<StarSystemDataContract> {
    /// <summary>
    /// One shared parser for the type; its factory lambda builds a fresh empty instance for each
    /// parse, and the library then fills that instance through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<StarSystemDataContract> _parser = new pb::MessageParser<StarSystemDataContract>(() => new StarSystemDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StarSystemDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message type by its position in the generated file descriptor's list of message
      // types, so the index has to match where this message sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[424]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit IMessage member that forwards to the static descriptor, so reflection on an
      // instance and reflection on the type return the same descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StarSystemDataContract() {
    }

    /// <summary>
    /// Copy constructor used by Clone. Strings and scalars are assigned directly. Each nested
    /// message that is set is replaced by the result of its own Clone, and a null nested message
    /// stays null, so absent fields stay absent in the copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StarSystemDataContract(StarSystemDataContract other) : this() {
      systemID1_ = other.systemID1_;
      AvailablePilots1 = other.availablePilots1_ != null ? other.AvailablePilots1.Clone() : null;
      AvailableMedTechs1 = other.availableMedTechs1_ != null ? other.AvailableMedTechs1.Clone() : null;
      AvailableMechTechs1 = other.availableMechTechs1_ != null ? other.AvailableMechTechs1.Clone() : null;
      Shop1 = other.shop1_ != null ? other.Shop1.Clone() : null;
      Stats1 = other.stats1_ != null ? other.Stats1.Clone() : null;
      Tags1 = other.tags1_ != null ? other.Tags1.Clone() : null;
      daysElapsed1_ = other.daysElapsed1_;
      curMaxContracts1_ = other.curMaxContracts1_;
      missionsCompleted1_ = other.missionsCompleted1_;
      curMaxBreadcrumbs1_ = other.curMaxBreadcrumbs1_;
      simGameUID1_ = other.simGameUID1_;
      lastRefreshDay1_ = other.lastRefreshDay1_;
      gUID1_ = other.gUID1_;
      ActiveSystemContracts1 = other.activeSystemContracts1_ != null ? other.ActiveSystemContracts1.Clone() : null;
      ActiveSystemBreadcrumbs1 = other.activeSystemBreadcrumbs1_ != null ? other.ActiveSystemBreadcrumbs1.Clone() : null;
      name1_ = other.name1_;
      iD1_ = other.iD1_;
      PermanentRonin1 = other.permanentRonin1_ != null ? other.PermanentRonin1.Clone() : null;
      curBreadcrumbOverride1_ = other.curBreadcrumbOverride1_;
      initialContractsFetched1_ = other.initialContractsFetched1_;
      LastPilotAdded1 = other.lastPilotAdded1_ != null ? other.LastPilotAdded1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StarSystemDataContract Clone() {
      // Delegates to the copy constructor, so any field added to the message must also be copied
      // there or clones will silently lose it.
      return new StarSystemDataContract(this);
    }

    /// <summary>Field number for the "SystemID_1" field.</summary>
    public const int SystemID1FieldNumber = 1;
    /// <summary>
    /// String fields start as empty rather than null. Empty is the proto3 default, and WriteTo,
    /// CalculateSize, GetHashCode and MergeFrom all test for it with Length != 0.
    /// </summary>
    private string systemID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SystemID1 {
      get { return systemID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so the backing string is never null
        // and the Length checks elsewhere cannot fail on a null reference. To clear the field,
        // assign an empty string.
        systemID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AvailablePilots_1" field.</summary>
    public const int AvailablePilots1FieldNumber = 2;
    /// <summary>
    /// Nested message fields start null, meaning absent. They are written, sized, hashed and merged
    /// only when non-null. The setter does no null check, so assigning null is how such a field is
    /// cleared.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray availablePilots1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray AvailablePilots1 {
      get { return availablePilots1_; }
      set {
        availablePilots1_ = value;
      }
    }

    /// <summary>Field number for the "AvailableMedTechs_1" field.</summary>
    public const int AvailableMedTechs1FieldNumber = 3;
    private global::BattleTech.DataObjects.FlattenedArray availableMedTechs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray AvailableMedTechs1 {
      get { return availableMedTechs1_; }
      set {
        availableMedTechs1_ = value;
      }
    }

    /// <summary>Field number for the "AvailableMechTechs_1" field.</summary>
    public const int AvailableMechTechs1FieldNumber = 4;
    private global::BattleTech.DataObjects.FlattenedArray availableMechTechs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray AvailableMechTechs1 {
      get { return availableMechTechs1_; }
      set {
        availableMechTechs1_ = value;
      }
    }

    /// <summary>Field number for the "Shop_1" field.</summary>
    public const int Shop1FieldNumber = 5;
    /// <summary>
    /// Marked obsolete for callers, yet it is still copied, compared, hashed, written and parsed as
    /// field 5 like every other nested message.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass shop1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.NestedClass Shop1 {
      get { return shop1_; }
      set {
        shop1_ = value;
      }
    }

    /// <summary>Field number for the "Stats_1" field.</summary>
    public const int Stats1FieldNumber = 6;
    /// <summary>
    /// Field 6; like every nested field here, it is merged in place by both MergeFrom overloads
    /// rather than replaced.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass stats1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Stats1 {
      get { return stats1_; }
      set {
        stats1_ = value;
      }
    }

    /// <summary>Field number for the "Tags_1" field.</summary>
    public const int Tags1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass tags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Tags1 {
      get { return tags1_; }
      set {
        tags1_ = value;
      }
    }

    /// <summary>Field number for the "DaysElapsed_1" field.</summary>
    public const int DaysElapsed1FieldNumber = 8;
    /// <summary>
    /// Obsolete for callers but still part of the wire format as field 8, written as a varint
    /// whenever it is non-zero.
    /// </summary>
    private int daysElapsed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public int DaysElapsed1 {
      get { return daysElapsed1_; }
      set {
        daysElapsed1_ = value;
      }
    }

    /// <summary>Field number for the "CurMaxContracts_1" field.</summary>
    public const int CurMaxContracts1FieldNumber = 9;
    /// <summary>
    /// The only float field. It travels as a fixed four-byte value (wire type 5), while the int
    /// fields are varints whose byte count depends on the value.
    /// </summary>
    private float curMaxContracts1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CurMaxContracts1 {
      get { return curMaxContracts1_; }
      set {
        curMaxContracts1_ = value;
      }
    }

    /// <summary>Field number for the "MissionsCompleted_1" field.</summary>
    public const int MissionsCompleted1FieldNumber = 10;
    /// <summary>
    /// Varint field 10; it is omitted from the output when zero, so a reader cannot tell zero from
    /// unset.
    /// </summary>
    private int missionsCompleted1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MissionsCompleted1 {
      get { return missionsCompleted1_; }
      set {
        missionsCompleted1_ = value;
      }
    }

    /// <summary>Field number for the "CurMaxBreadcrumbs_1" field.</summary>
    public const int CurMaxBreadcrumbs1FieldNumber = 11;
    private int curMaxBreadcrumbs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurMaxBreadcrumbs1 {
      get { return curMaxBreadcrumbs1_; }
      set {
        curMaxBreadcrumbs1_ = value;
      }
    }

    /// <summary>Field number for the "SimGameUID_1" field.</summary>
    public const int SimGameUID1FieldNumber = 12;
    /// <summary>
    /// Obsolete string field 12, still written whenever it is non-empty and still subject to the
    /// same null check as the other strings.
    /// </summary>
    private string simGameUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string SimGameUID1 {
      get { return simGameUID1_; }
      set {
        simGameUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LastRefreshDay_1" field.</summary>
    public const int LastRefreshDay1FieldNumber = 13;
    private int lastRefreshDay1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastRefreshDay1 {
      get { return lastRefreshDay1_; }
      set {
        lastRefreshDay1_ = value;
      }
    }

    /// <summary>Field number for the "GUID_1" field.</summary>
    public const int GUID1FieldNumber = 14;
    /// <summary>
    /// String field 14; an empty value is neither written nor hashed, and merging an empty value
    /// leaves the target unchanged.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActiveSystemContracts_1" field.</summary>
    public const int ActiveSystemContracts1FieldNumber = 15;
    /// <summary>
    /// Field 15 is the last one whose tag fits in one byte; the fields after it need two tag bytes.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray activeSystemContracts1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ActiveSystemContracts1 {
      get { return activeSystemContracts1_; }
      set {
        activeSystemContracts1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveSystemBreadcrumbs_1" field.</summary>
    public const int ActiveSystemBreadcrumbs1FieldNumber = 16;
    private global::BattleTech.DataObjects.FlattenedArray activeSystemBreadcrumbs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ActiveSystemBreadcrumbs1 {
      get { return activeSystemBreadcrumbs1_; }
      set {
        activeSystemBreadcrumbs1_ = value;
      }
    }

    /// <summary>Field number for the "Name_1" field.</summary>
    public const int Name1FieldNumber = 17;
    /// <summary>
    /// Field 17, the first string field with a two-byte tag, which CalculateSize counts as 2 rather
    /// than 1.
    /// </summary>
    private string name1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name1 {
      get { return name1_; }
      set {
        name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ID_1" field.</summary>
    public const int ID1FieldNumber = 18;
    private string iD1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ID1 {
      get { return iD1_; }
      set {
        iD1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PermanentRonin_1" field.</summary>
    public const int PermanentRonin1FieldNumber = 19;
    private global::BattleTech.DataObjects.FlattenedArray permanentRonin1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray PermanentRonin1 {
      get { return permanentRonin1_; }
      set {
        permanentRonin1_ = value;
      }
    }

    /// <summary>Field number for the "CurBreadcrumbOverride_1" field.</summary>
    public const int CurBreadcrumbOverride1FieldNumber = 20;
    private int curBreadcrumbOverride1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurBreadcrumbOverride1 {
      get { return curBreadcrumbOverride1_; }
      set {
        curBreadcrumbOverride1_ = value;
      }
    }

    /// <summary>Field number for the "InitialContractsFetched_1" field.</summary>
    public const int InitialContractsFetched1FieldNumber = 21;
    /// <summary>
    /// Defaults to false and is written only when true, so false and unset look the same on the
    /// wire.
    /// </summary>
    private bool initialContractsFetched1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool InitialContractsFetched1 {
      get { return initialContractsFetched1_; }
      set {
        initialContractsFetched1_ = value;
      }
    }

    /// <summary>Field number for the "LastPilotAdded_1" field.</summary>
    public const int LastPilotAdded1FieldNumber = 22;
    /// <summary>
    /// Field 22, the last field; its tag 178 is written as two bytes.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass lastPilotAdded1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LastPilotAdded1 {
      get { return lastPilotAdded1_; }
      set {
        lastPilotAdded1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any object that is not a StarSystemDataContract into null, which the
      // typed overload then reports as unequal.
      return Equals(other as StarSystemDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StarSystemDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Identity short-cut. After it, fields are compared in field-number order and the first
      // difference returns false.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SystemID1 != other.SystemID1) return false;
      // object.Equals counts two nulls as equal and null against a set message as unequal; when
      // both are set it defers to the nested message's own Equals.
      if (!object.Equals(AvailablePilots1, other.AvailablePilots1)) return false;
      if (!object.Equals(AvailableMedTechs1, other.AvailableMedTechs1)) return false;
      if (!object.Equals(AvailableMechTechs1, other.AvailableMechTechs1)) return false;
      if (!object.Equals(Shop1, other.Shop1)) return false;
      if (!object.Equals(Stats1, other.Stats1)) return false;
      if (!object.Equals(Tags1, other.Tags1)) return false;
      if (DaysElapsed1 != other.DaysElapsed1) return false;
      if (CurMaxContracts1 != other.CurMaxContracts1) return false;
      if (MissionsCompleted1 != other.MissionsCompleted1) return false;
      if (CurMaxBreadcrumbs1 != other.CurMaxBreadcrumbs1) return false;
      if (SimGameUID1 != other.SimGameUID1) return false;
      if (LastRefreshDay1 != other.LastRefreshDay1) return false;
      if (GUID1 != other.GUID1) return false;
      if (!object.Equals(ActiveSystemContracts1, other.ActiveSystemContracts1)) return false;
      if (!object.Equals(ActiveSystemBreadcrumbs1, other.ActiveSystemBreadcrumbs1)) return false;
      if (Name1 != other.Name1) return false;
      if (ID1 != other.ID1) return false;
      if (!object.Equals(PermanentRonin1, other.PermanentRonin1)) return false;
      if (CurBreadcrumbOverride1 != other.CurBreadcrumbOverride1) return false;
      if (InitialContractsFetched1 != other.InitialContractsFetched1) return false;
      if (!object.Equals(LastPilotAdded1, other.LastPilotAdded1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that differs from its default, so default
      // fields add nothing. For example, a message with only ID1 set hashes to 1 ^
      // ID1.GetHashCode(). Messages that Equals calls equal have equal field values and therefore
      // equal hashes.
      int hash = 1;
      if (SystemID1.Length != 0) hash ^= SystemID1.GetHashCode();
      if (availablePilots1_ != null) hash ^= AvailablePilots1.GetHashCode();
      if (availableMedTechs1_ != null) hash ^= AvailableMedTechs1.GetHashCode();
      if (availableMechTechs1_ != null) hash ^= AvailableMechTechs1.GetHashCode();
      if (shop1_ != null) hash ^= Shop1.GetHashCode();
      if (stats1_ != null) hash ^= Stats1.GetHashCode();
      if (tags1_ != null) hash ^= Tags1.GetHashCode();
      if (DaysElapsed1 != 0) hash ^= DaysElapsed1.GetHashCode();
      if (CurMaxContracts1 != 0F) hash ^= CurMaxContracts1.GetHashCode();
      if (MissionsCompleted1 != 0) hash ^= MissionsCompleted1.GetHashCode();
      if (CurMaxBreadcrumbs1 != 0) hash ^= CurMaxBreadcrumbs1.GetHashCode();
      if (SimGameUID1.Length != 0) hash ^= SimGameUID1.GetHashCode();
      if (LastRefreshDay1 != 0) hash ^= LastRefreshDay1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (activeSystemContracts1_ != null) hash ^= ActiveSystemContracts1.GetHashCode();
      if (activeSystemBreadcrumbs1_ != null) hash ^= ActiveSystemBreadcrumbs1.GetHashCode();
      if (Name1.Length != 0) hash ^= Name1.GetHashCode();
      if (ID1.Length != 0) hash ^= ID1.GetHashCode();
      if (permanentRonin1_ != null) hash ^= PermanentRonin1.GetHashCode();
      if (CurBreadcrumbOverride1 != 0) hash ^= CurBreadcrumbOverride1.GetHashCode();
      if (InitialContractsFetched1 != false) hash ^= InitialContractsFetched1.GetHashCode();
      if (lastPilotAdded1_ != null) hash ^= LastPilotAdded1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text through the library's diagnostic formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is the field number shifted left three bits, plus the wire type. Here 10 = 1
      // << 3 | 2, which is field 1, length-delimited. Fields at their default are skipped
      // entirely, and a reader then sees them at the same default.
      if (SystemID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(SystemID1);
      }
      if (availablePilots1_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the nested message's length, taken from its CalculateSize, and then
        // its bytes. Tag 18 is field 2 with wire type 2.
        output.WriteMessage(AvailablePilots1);
      }
      if (availableMedTechs1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(AvailableMedTechs1);
      }
      if (availableMechTechs1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(AvailableMechTechs1);
      }
      if (shop1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Shop1);
      }
      if (stats1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Stats1);
      }
      if (tags1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Tags1);
      }
      if (DaysElapsed1 != 0) {
        // Tag 64 = 8 << 3 | 0, which is field 8 as a varint.
        output.WriteRawTag(64);
        output.WriteInt32(DaysElapsed1);
      }
      if (CurMaxContracts1 != 0F) {
        // Tag 77 = 9 << 3 | 5, which is field 9 as a fixed 32-bit value, matching the float
        // encoding.
        output.WriteRawTag(77);
        output.WriteFloat(CurMaxContracts1);
      }
      if (MissionsCompleted1 != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(MissionsCompleted1);
      }
      if (CurMaxBreadcrumbs1 != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(CurMaxBreadcrumbs1);
      }
      if (SimGameUID1.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(SimGameUID1);
      }
      if (LastRefreshDay1 != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(LastRefreshDay1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(GUID1);
      }
      if (activeSystemContracts1_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(ActiveSystemContracts1);
      }
      if (activeSystemBreadcrumbs1_ != null) {
        // From field 16 on, the tag value reaches 128 or more and needs two varint bytes. For
        // example, 16 << 3 | 2 = 130 is encoded as 0x82 0x01, which is why the bytes 130 and 1 are
        // passed here.
        output.WriteRawTag(130, 1);
        output.WriteMessage(ActiveSystemBreadcrumbs1);
      }
      if (Name1.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(Name1);
      }
      if (ID1.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(ID1);
      }
      if (permanentRonin1_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(PermanentRonin1);
      }
      if (CurBreadcrumbOverride1 != 0) {
        // Tag 160 = 20 << 3 | 0, written as the two varint bytes 160 and 1.
        output.WriteRawTag(160, 1);
        output.WriteInt32(CurBreadcrumbOverride1);
      }
      if (InitialContractsFetched1 != false) {
        // Tag 168 = 21 << 3 | 0. The bool then follows as a single varint byte holding 1.
        output.WriteRawTag(168, 1);
        output.WriteBool(InitialContractsFetched1);
      }
      if (lastPilotAdded1_ != null) {
        // Tag 178 = 22 << 3 | 2, which is field 22 length-delimited.
        output.WriteRawTag(178, 1);
        output.WriteMessage(LastPilotAdded1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must mirror WriteTo field by field. Each set field costs its tag bytes plus its encoded
      // value. A field added to one method and not the other makes length prefixes disagree with
      // the bytes actually written.
      int size = 0;
      if (SystemID1.Length != 0) {
        // The 1 counts the tag byte. ComputeStringSize adds the length prefix and the UTF-8 bytes,
        // so an ID of "abc" costs 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SystemID1);
      }
      if (availablePilots1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AvailablePilots1);
      }
      if (availableMedTechs1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AvailableMedTechs1);
      }
      if (availableMechTechs1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AvailableMechTechs1);
      }
      if (shop1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Shop1);
      }
      if (stats1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Stats1);
      }
      if (tags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Tags1);
      }
      if (DaysElapsed1 != 0) {
        // Varint size depends on the value: 0 to 127 take one byte, 300 takes two, and a negative
        // int32 is sign-extended to ten bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DaysElapsed1);
      }
      if (CurMaxContracts1 != 0F) {
        // The tag byte plus a fixed four-byte float, five bytes whatever the value.
        size += 1 + 4;
      }
      if (MissionsCompleted1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MissionsCompleted1);
      }
      if (CurMaxBreadcrumbs1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurMaxBreadcrumbs1);
      }
      if (SimGameUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SimGameUID1);
      }
      if (LastRefreshDay1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastRefreshDay1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (activeSystemContracts1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActiveSystemContracts1);
      }
      if (activeSystemBreadcrumbs1_ != null) {
        // Fields 16 and up cost two tag bytes, matching the two-byte raw tags in WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ActiveSystemBreadcrumbs1);
      }
      if (Name1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Name1);
      }
      if (ID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ID1);
      }
      if (permanentRonin1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PermanentRonin1);
      }
      if (CurBreadcrumbOverride1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(CurBreadcrumbOverride1);
      }
      if (InitialContractsFetched1 != false) {
        // Two tag bytes plus one byte for the true value, three bytes in all.
        size += 2 + 1;
      }
      if (lastPilotAdded1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastPilotAdded1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(StarSystemDataContract other) {
      // A null source is ignored and leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Strings and scalars are copied only when the source value is not the default. A merge can
      // therefore set a field but never reset it to empty, zero or false; to clear a field, assign
      // it directly.
      if (other.SystemID1.Length != 0) {
        SystemID1 = other.SystemID1;
      }
      if (other.availablePilots1_ != null) {
        // A missing nested message is first created empty so the source can be merged into it. An
        // existing one is merged into in place rather than replaced, which combines the two nested
        // messages instead of overwriting one with the other.
        if (availablePilots1_ == null) {
          availablePilots1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AvailablePilots1.MergeFrom(other.AvailablePilots1);
      }
      if (other.availableMedTechs1_ != null) {
        if (availableMedTechs1_ == null) {
          availableMedTechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AvailableMedTechs1.MergeFrom(other.AvailableMedTechs1);
      }
      if (other.availableMechTechs1_ != null) {
        if (availableMechTechs1_ == null) {
          availableMechTechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AvailableMechTechs1.MergeFrom(other.AvailableMechTechs1);
      }
      if (other.shop1_ != null) {
        if (shop1_ == null) {
          shop1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Shop1.MergeFrom(other.Shop1);
      }
      if (other.stats1_ != null) {
        if (stats1_ == null) {
          stats1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Stats1.MergeFrom(other.Stats1);
      }
      if (other.tags1_ != null) {
        if (tags1_ == null) {
          tags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Tags1.MergeFrom(other.Tags1);
      }
      if (other.DaysElapsed1 != 0) {
        DaysElapsed1 = other.DaysElapsed1;
      }
      if (other.CurMaxContracts1 != 0F) {
        CurMaxContracts1 = other.CurMaxContracts1;
      }
      if (other.MissionsCompleted1 != 0) {
        MissionsCompleted1 = other.MissionsCompleted1;
      }
      if (other.CurMaxBreadcrumbs1 != 0) {
        CurMaxBreadcrumbs1 = other.CurMaxBreadcrumbs1;
      }
      if (other.SimGameUID1.Length != 0) {
        SimGameUID1 = other.SimGameUID1;
      }
      if (other.LastRefreshDay1 != 0) {
        LastRefreshDay1 = other.LastRefreshDay1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.activeSystemContracts1_ != null) {
        if (activeSystemContracts1_ == null) {
          activeSystemContracts1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ActiveSystemContracts1.MergeFrom(other.ActiveSystemContracts1);
      }
      if (other.activeSystemBreadcrumbs1_ != null) {
        if (activeSystemBreadcrumbs1_ == null) {
          activeSystemBreadcrumbs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ActiveSystemBreadcrumbs1.MergeFrom(other.ActiveSystemBreadcrumbs1);
      }
      if (other.Name1.Length != 0) {
        Name1 = other.Name1;
      }
      if (other.ID1.Length != 0) {
        ID1 = other.ID1;
      }
      if (other.permanentRonin1_ != null) {
        if (permanentRonin1_ == null) {
          permanentRonin1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PermanentRonin1.MergeFrom(other.PermanentRonin1);
      }
      if (other.CurBreadcrumbOverride1 != 0) {
        CurBreadcrumbOverride1 = other.CurBreadcrumbOverride1;
      }
      if (other.InitialContractsFetched1 != false) {
        InitialContractsFetched1 = other.InitialContractsFetched1;
      }
      if (other.lastPilotAdded1_ != null) {
        if (lastPilotAdded1_ == null) {
          lastPilotAdded1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LastPilotAdded1.MergeFrom(other.LastPilotAdded1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each case matches a tag
      // value that WriteTo emits. Two-byte tags arrive already decoded, so field 16 is seen here
      // as 130, not as its raw bytes.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags this message does not know are skipped and dropped. They are not stored, so
          // writing the message back out loses them.
          input.SkipLastField();
          break;
        case 10: {
          // When a string or scalar field appears more than once in the stream, each read
          // overwrites the last, so the final occurrence wins.
          SystemID1 = input.ReadString();
          break;
        }
        case 18: {
          // When the same nested field appears more than once, later occurrences merge into the
          // instance built from earlier ones, following the wire format's merge rule.
          if (availablePilots1_ == null) {
            availablePilots1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          input.ReadMessage(availablePilots1_);
          break;
        }
        case 26: {
          if (availableMedTechs1_ == null) {
            availableMedTechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          input.ReadMessage(availableMedTechs1_);
          break;
        }
        case 34: {
          if (availableMechTechs1_ == null) {
            availableMechTechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          input.ReadMessage(availableMechTechs1_);
          break;
        }
        case 42: {
          if (shop1_ == null) {
            shop1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(shop1_);
          break;
        }
        case 50: {
          if (stats1_ == null) {
            stats1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(stats1_);
          break;
        }
        case 58: {
          if (tags1_ == null) {
            tags1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(tags1_);
          break;
        }
        case 64: {
          DaysElapsed1 = input.ReadInt32();
          break;
        }
        case 77: {
          // Reads four fixed bytes, matching wire type 5 in tag 77.
          CurMaxContracts1 = input.ReadFloat();
          break;
        }
        case 80: {
          MissionsCompleted1 = input.ReadInt32();
          break;
        }
        case 88: {
          CurMaxBreadcrumbs1 = input.ReadInt32();
          break;
        }
        case 98: {
          SimGameUID1 = input.ReadString();
          break;
        }
        case 104: {
          LastRefreshDay1 = input.ReadInt32();
          break;
        }
        case 114: {
          GUID1 = input.ReadString();
          break;
        }
        case 122: {
          if (activeSystemContracts1_ == null) {
            activeSystemContracts1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          input.ReadMessage(activeSystemContracts1_);
          break;
        }
        case 130: {
          if (activeSystemBreadcrumbs1_ == null) {
            activeSystemBreadcrumbs1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          input.ReadMessage(activeSystemBreadcrumbs1_);
          break;
        }
        case 138: {
          Name1 = input.ReadString();
          break;
        }
        case 146: {
          ID1 = input.ReadString();
          break;
        }
        case 154: {
          if (permanentRonin1_ == null) {
            permanentRonin1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          input.ReadMessage(permanentRonin1_);
          break;
        }
        case 160: {
          CurBreadcrumbOverride1 = input.ReadInt32();
          break;
        }
        case 168: {
          // Any non-zero varint reads as true.
          InitialContractsFetched1 = input.ReadBool();
          break;
        }
        case 178: {
          // Field 22 follows the same create-then-merge pattern as the other nested messages, so
          // an existing LastPilotAdded1 is merged into rather than replaced.
          if (lastPilotAdded1_ == null) {
            lastPilotAdded1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(lastPilotAdded1_);
          break;
        }
      }
      }
    }

  }

}
