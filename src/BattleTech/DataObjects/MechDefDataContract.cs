#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

#region Messages
/// <summary>
/// Sealed message class: a null message field means the field is absent, and an empty string or a
/// zero integer means a scalar is unset, so none of these are written to the wire.
/// </summary>
public sealed class MechDefDataContract : pb::IMessage<MechDefDataContract> {
  /// <summary>
  /// The factory lambda gives each parse a fresh instance in its default state, so parsed data
  /// never mixes with an earlier message.
  /// </summary>
  private static readonly pb::MessageParser<MechDefDataContract> _parser = new pb::MessageParser<MechDefDataContract>(() => new MechDefDataContract());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<MechDefDataContract> Parser { get { return _parser; } }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up this message's descriptor by its position in the reflection file's message list, so
    // position 378 must line up with the order of that list.
    get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[378]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface member that forwards to the static descriptor, so generic IMessage code
    // sees the same descriptor as typed callers.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MechDefDataContract() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MechDefDataContract(MechDefDataContract other) : this() {
    // Each message field is cloned, so the copy shares no mutable submessages with the source, and
    // a null source field stays null; strings and integers are assigned directly because strings
    // are immutable.
    Locations1 = other.locations1_ != null ? other.Locations1.Clone() : null;
    Inventory1 = other.inventory1_ != null ? other.Inventory1.Clone() : null;
    Stats1 = other.stats1_ != null ? other.Stats1.Clone() : null;
    chassisID1_ = other.chassisID1_;
    battleValue1_ = other.battleValue1_;
    version1_ = other.version1_;
    simGameUID1_ = other.simGameUID1_;
    Description1 = other.description1_ != null ? other.Description1.Clone() : null;
    gUID1_ = other.gUID1_;
    MeleeWeaponRef1 = other.meleeWeaponRef1_ != null ? other.MeleeWeaponRef1.Clone() : null;
    DfaWeaponRef1 = other.dfaWeaponRef1_ != null ? other.DfaWeaponRef1.Clone() : null;
    ImaginaryLaserWeaponRef1 = other.imaginaryLaserWeaponRef1_ != null ? other.ImaginaryLaserWeaponRef1.Clone() : null;
    UnitRole1 = other.unitRole1_ != null ? other.UnitRole1.Clone() : null;
    heraldryID1_ = other.heraldryID1_;
    paintTextureID1_ = other.paintTextureID1_;
    prefabOverride1_ = other.prefabOverride1_;
    RequiredToSpawnCompanyTags1 = other.requiredToSpawnCompanyTags1_ != null ? other.RequiredToSpawnCompanyTags1.Clone() : null;
    MechTags1 = other.mechTags1_ != null ? other.MechTags1.Clone() : null;
    SerializableMechTags1 = other.serializableMechTags1_ != null ? other.SerializableMechTags1.Clone() : null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MechDefDataContract Clone() {
    // Deep copy through the copy constructor; changing a submessage of the clone leaves this
    // instance unchanged.
    return new MechDefDataContract(this);
  }

  /// <summary>Field number for the "locations_1" field.</summary>
  public const int Locations1FieldNumber = 1;
  /// <summary>
  /// Null marks the field as absent. The setter accepts null, and WriteTo, CalculateSize and
  /// GetHashCode all skip the field while it is null.
  /// </summary>
  private global::BattleTech.DataObjects.FlattenedArray locations1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.FlattenedArray Locations1 {
    get { return locations1_; }
    set {
      locations1_ = value;
    }
  }

  /// <summary>Field number for the "inventory_1" field.</summary>
  public const int Inventory1FieldNumber = 2;
  private global::BattleTech.DataObjects.FlattenedArray inventory1_;
  /// <summary>
  /// The Obsolete attribute only raises warnings for callers. The field is still copied, compared,
  /// hashed, written and read exactly like the non-obsolete ones.
  /// </summary>
  [global::System.ObsoleteAttribute()]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.FlattenedArray Inventory1 {
    get { return inventory1_; }
    set {
      inventory1_ = value;
    }
  }

  /// <summary>Field number for the "stats_1" field.</summary>
  public const int Stats1FieldNumber = 3;
  private global::BattleTech.DataObjects.NestedClass stats1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass Stats1 {
    get { return stats1_; }
    set {
      stats1_ = value;
    }
  }

  /// <summary>Field number for the "chassisID_1" field.</summary>
  public const int ChassisID1FieldNumber = 4;
  /// <summary>
  /// String fields start as "" rather than null, and their setters reject null, so the Length
  /// checks elsewhere never meet a null string.
  /// </summary>
  private string chassisID1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ChassisID1 {
    get { return chassisID1_; }
    set {
      // CheckNotNull throws ArgumentNullException when given null; assign "" to clear the field
      // instead.
      chassisID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "battleValue_1" field.</summary>
  public const int BattleValue1FieldNumber = 5;
  /// <summary>
  /// Zero counts as unset: it is not written, not hashed and not merged. A value explicitly set to
  /// 0 therefore cannot be told apart from an unset one after a round trip.
  /// </summary>
  private int battleValue1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BattleValue1 {
    get { return battleValue1_; }
    set {
      battleValue1_ = value;
    }
  }

  /// <summary>Field number for the "version_1" field.</summary>
  public const int Version1FieldNumber = 6;
  private int version1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Version1 {
    get { return version1_; }
    set {
      version1_ = value;
    }
  }

  /// <summary>Field number for the "simGameUID_1" field.</summary>
  public const int SimGameUID1FieldNumber = 7;
  private string simGameUID1_ = "";
  [global::System.ObsoleteAttribute()]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string SimGameUID1 {
    get { return simGameUID1_; }
    set {
      simGameUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "description_1" field.</summary>
  public const int Description1FieldNumber = 8;
  /// <summary>
  /// Null means absent; when a merge or parse finds this field in the input, an empty NestedClass
  /// is created first and the data is merged into it.
  /// </summary>
  private global::BattleTech.DataObjects.NestedClass description1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass Description1 {
    get { return description1_; }
    set {
      description1_ = value;
    }
  }

  /// <summary>Field number for the "GUID_1" field.</summary>
  public const int GUID1FieldNumber = 9;
  private string gUID1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GUID1 {
    get { return gUID1_; }
    set {
      gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "meleeWeaponRef_1" field.</summary>
  public const int MeleeWeaponRef1FieldNumber = 10;
  private global::BattleTech.DataObjects.NestedClass meleeWeaponRef1_;
  [global::System.ObsoleteAttribute()]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass MeleeWeaponRef1 {
    get { return meleeWeaponRef1_; }
    set {
      meleeWeaponRef1_ = value;
    }
  }

  /// <summary>Field number for the "dfaWeaponRef_1" field.</summary>
  public const int DfaWeaponRef1FieldNumber = 11;
  private global::BattleTech.DataObjects.NestedClass dfaWeaponRef1_;
  [global::System.ObsoleteAttribute()]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass DfaWeaponRef1 {
    get { return dfaWeaponRef1_; }
    set {
      dfaWeaponRef1_ = value;
    }
  }

  /// <summary>Field number for the "imaginaryLaserWeaponRef_1" field.</summary>
  public const int ImaginaryLaserWeaponRef1FieldNumber = 12;
  private global::BattleTech.DataObjects.NestedClass imaginaryLaserWeaponRef1_;
  [global::System.ObsoleteAttribute()]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass ImaginaryLaserWeaponRef1 {
    get { return imaginaryLaserWeaponRef1_; }
    set {
      imaginaryLaserWeaponRef1_ = value;
    }
  }

  /// <summary>Field number for the "UnitRole_1" field.</summary>
  public const int UnitRole1FieldNumber = 13;
  /// <summary>
  /// The unit role is held as an EnumMember submessage rather than a plain integer, so it merges
  /// recursively like the other message fields.
  /// </summary>
  private global::BattleTech.DataObjects.EnumMember unitRole1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.EnumMember UnitRole1 {
    get { return unitRole1_; }
    set {
      unitRole1_ = value;
    }
  }

  /// <summary>Field number for the "heraldryID_1" field.</summary>
  public const int HeraldryID1FieldNumber = 14;
  private string heraldryID1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string HeraldryID1 {
    get { return heraldryID1_; }
    set {
      heraldryID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "paintTextureID_1" field.</summary>
  public const int PaintTextureID1FieldNumber = 15;
  private string paintTextureID1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PaintTextureID1 {
    get { return paintTextureID1_; }
    set {
      paintTextureID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "prefabOverride_1" field.</summary>
  public const int PrefabOverride1FieldNumber = 16;
  /// <summary>
  /// Field 16 is the first field whose tag needs two bytes on the wire; see WriteTo and
  /// CalculateSize.
  /// </summary>
  private string prefabOverride1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PrefabOverride1 {
    get { return prefabOverride1_; }
    set {
      prefabOverride1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "requiredToSpawnCompanyTags_1" field.</summary>
  public const int RequiredToSpawnCompanyTags1FieldNumber = 17;
  private global::BattleTech.DataObjects.NestedClass requiredToSpawnCompanyTags1_;
  [global::System.ObsoleteAttribute()]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass RequiredToSpawnCompanyTags1 {
    get { return requiredToSpawnCompanyTags1_; }
    set {
      requiredToSpawnCompanyTags1_ = value;
    }
  }

  /// <summary>Field number for the "mechTags_1" field.</summary>
  public const int MechTags1FieldNumber = 18;
  private global::BattleTech.DataObjects.NestedClass mechTags1_;
  [global::System.ObsoleteAttribute()]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass MechTags1 {
    get { return mechTags1_; }
    set {
      mechTags1_ = value;
    }
  }

  /// <summary>Field number for the "SerializableMechTags_1" field.</summary>
  public const int SerializableMechTags1FieldNumber = 19;
  private global::BattleTech.DataObjects.FlattenedArray serializableMechTags1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.FlattenedArray SerializableMechTags1 {
    get { return serializableMechTags1_; }
    set {
      serializableMechTags1_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The `as` cast yields null for other types, and the typed overload returns false for null.
    return Equals(other as MechDefDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(MechDefDataContract other) {
    // A null argument is never equal, even though a null field inside a message counts as absent.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // Same reference: skips the field-by-field comparison.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and one null as unequal; otherwise it defers to the
    // submessage's own Equals, so the comparison goes deep.
    if (!object.Equals(Locations1, other.Locations1)) return false;
    if (!object.Equals(Inventory1, other.Inventory1)) return false;
    if (!object.Equals(Stats1, other.Stats1)) return false;
    // Strings compare by value with ==; the setters keep them non-null.
    if (ChassisID1 != other.ChassisID1) return false;
    if (BattleValue1 != other.BattleValue1) return false;
    if (Version1 != other.Version1) return false;
    if (SimGameUID1 != other.SimGameUID1) return false;
    if (!object.Equals(Description1, other.Description1)) return false;
    if (GUID1 != other.GUID1) return false;
    if (!object.Equals(MeleeWeaponRef1, other.MeleeWeaponRef1)) return false;
    if (!object.Equals(DfaWeaponRef1, other.DfaWeaponRef1)) return false;
    if (!object.Equals(ImaginaryLaserWeaponRef1, other.ImaginaryLaserWeaponRef1)) return false;
    if (!object.Equals(UnitRole1, other.UnitRole1)) return false;
    if (HeraldryID1 != other.HeraldryID1) return false;
    if (PaintTextureID1 != other.PaintTextureID1) return false;
    if (PrefabOverride1 != other.PrefabOverride1) return false;
    if (!object.Equals(RequiredToSpawnCompanyTags1, other.RequiredToSpawnCompanyTags1)) return false;
    if (!object.Equals(MechTags1, other.MechTags1)) return false;
    if (!object.Equals(SerializableMechTags1, other.SerializableMechTags1)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each field that differs from its default. A field left
    // at its default adds nothing, so equal messages produce equal hashes.
    int hash = 1;
    if (locations1_ != null) hash ^= Locations1.GetHashCode();
    if (inventory1_ != null) hash ^= Inventory1.GetHashCode();
    if (stats1_ != null) hash ^= Stats1.GetHashCode();
    if (ChassisID1.Length != 0) hash ^= ChassisID1.GetHashCode();
    if (BattleValue1 != 0) hash ^= BattleValue1.GetHashCode();
    if (Version1 != 0) hash ^= Version1.GetHashCode();
    if (SimGameUID1.Length != 0) hash ^= SimGameUID1.GetHashCode();
    if (description1_ != null) hash ^= Description1.GetHashCode();
    if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
    if (meleeWeaponRef1_ != null) hash ^= MeleeWeaponRef1.GetHashCode();
    if (dfaWeaponRef1_ != null) hash ^= DfaWeaponRef1.GetHashCode();
    if (imaginaryLaserWeaponRef1_ != null) hash ^= ImaginaryLaserWeaponRef1.GetHashCode();
    if (unitRole1_ != null) hash ^= UnitRole1.GetHashCode();
    if (HeraldryID1.Length != 0) hash ^= HeraldryID1.GetHashCode();
    if (PaintTextureID1.Length != 0) hash ^= PaintTextureID1.GetHashCode();
    if (PrefabOverride1.Length != 0) hash ^= PrefabOverride1.GetHashCode();
    if (requiredToSpawnCompanyTags1_ != null) hash ^= RequiredToSpawnCompanyTags1.GetHashCode();
    if (mechTags1_ != null) hash ^= MechTags1.GetHashCode();
    if (serializableMechTags1_ != null) hash ^= SerializableMechTags1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Formats the message as JSON for diagnostics; the output is meant for logs and debugging, not
    // for storage.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields are written in ascending field-number order. Each tag is the field number times 8
    // plus the wire type; for example, field 1 as length-delimited (wire type 2) gives 1*8+2 = 10.
    if (locations1_ != null) {
      output.WriteRawTag(10);
      // WriteMessage writes the submessage's length as a varint and then its bytes.
      output.WriteMessage(Locations1);
    }
    if (inventory1_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Inventory1);
    }
    if (stats1_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Stats1);
    }
    if (ChassisID1.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(ChassisID1);
    }
    if (BattleValue1 != 0) {
      // Integer fields use wire type 0 (varint): field 5 gives 5*8+0 = 40.
      output.WriteRawTag(40);
      output.WriteInt32(BattleValue1);
    }
    if (Version1 != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(Version1);
    }
    if (SimGameUID1.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(SimGameUID1);
    }
    if (description1_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(Description1);
    }
    if (GUID1.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(GUID1);
    }
    if (meleeWeaponRef1_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(MeleeWeaponRef1);
    }
    if (dfaWeaponRef1_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(DfaWeaponRef1);
    }
    if (imaginaryLaserWeaponRef1_ != null) {
      output.WriteRawTag(98);
      output.WriteMessage(ImaginaryLaserWeaponRef1);
    }
    if (unitRole1_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(UnitRole1);
    }
    if (HeraldryID1.Length != 0) {
      output.WriteRawTag(114);
      output.WriteString(HeraldryID1);
    }
    if (PaintTextureID1.Length != 0) {
      output.WriteRawTag(122);
      output.WriteString(PaintTextureID1);
    }
    if (PrefabOverride1.Length != 0) {
      // Field 16 gives 16*8+2 = 130, which does not fit in seven bits, so the tag is a two-byte
      // varint: low seven bits 2 with the continuation bit set make 130, and the remaining 130>>7
      // = 1 makes the second byte.
      output.WriteRawTag(130, 1);
      output.WriteString(PrefabOverride1);
    }
    if (requiredToSpawnCompanyTags1_ != null) {
      // Field 17 gives 17*8+2 = 138, encoded as 138 and then 1 by the same split.
      output.WriteRawTag(138, 1);
      output.WriteMessage(RequiredToSpawnCompanyTags1);
    }
    if (mechTags1_ != null) {
      output.WriteRawTag(146, 1);
      output.WriteMessage(MechTags1);
    }
    if (serializableMechTags1_ != null) {
      output.WriteRawTag(154, 1);
      output.WriteMessage(SerializableMechTags1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Mirrors WriteTo field for field. Any change to which fields WriteTo emits must be made here
    // too, or the computed length will not match the written bytes.
    int size = 0;
    if (locations1_ != null) {
      // One byte for the tag (every tag of fields 1–15 is at most 122, under 128) plus the
      // submessage's size including its length prefix.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Locations1);
    }
    if (inventory1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Inventory1);
    }
    if (stats1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Stats1);
    }
    if (ChassisID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ChassisID1);
    }
    if (BattleValue1 != 0) {
      // ComputeInt32Size counts the varint bytes; a negative int32 is sign-extended and takes ten
      // bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BattleValue1);
    }
    if (Version1 != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
    }
    if (SimGameUID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SimGameUID1);
    }
    if (description1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description1);
    }
    if (GUID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
    }
    if (meleeWeaponRef1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MeleeWeaponRef1);
    }
    if (dfaWeaponRef1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DfaWeaponRef1);
    }
    if (imaginaryLaserWeaponRef1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ImaginaryLaserWeaponRef1);
    }
    if (unitRole1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnitRole1);
    }
    if (HeraldryID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(HeraldryID1);
    }
    if (PaintTextureID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(PaintTextureID1);
    }
    if (PrefabOverride1.Length != 0) {
      // Two tag bytes for fields 16–19, matching the two-byte raw tags in WriteTo.
      size += 2 + pb::CodedOutputStream.ComputeStringSize(PrefabOverride1);
    }
    if (requiredToSpawnCompanyTags1_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(RequiredToSpawnCompanyTags1);
    }
    if (mechTags1_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MechTags1);
    }
    if (serializableMechTags1_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerializableMechTags1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(MechDefDataContract other) {
    // Merging from null leaves this instance unchanged.
    if (other == null) {
      return;
    }
    if (other.locations1_ != null) {
      // An existing submessage is merged into in place, not replaced, so fields set only on this
      // side survive; when the field is missing here, an empty instance is created first to
      // receive the merge.
      if (locations1_ == null) {
        locations1_ = new global::BattleTech.DataObjects.FlattenedArray();
      }
      Locations1.MergeFrom(other.Locations1);
    }
    if (other.inventory1_ != null) {
      if (inventory1_ == null) {
        inventory1_ = new global::BattleTech.DataObjects.FlattenedArray();
      }
      Inventory1.MergeFrom(other.Inventory1);
    }
    if (other.stats1_ != null) {
      if (stats1_ == null) {
        stats1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      Stats1.MergeFrom(other.Stats1);
    }
    // A scalar is overwritten only when the source value is non-default, so an empty string or
    // zero in the source can never clear a value already set here.
    if (other.ChassisID1.Length != 0) {
      ChassisID1 = other.ChassisID1;
    }
    // Example: if this holds 120 and the source holds 0, the result stays 120; if the source holds
    // 95, the result becomes 95.
    if (other.BattleValue1 != 0) {
      BattleValue1 = other.BattleValue1;
    }
    if (other.Version1 != 0) {
      Version1 = other.Version1;
    }
    if (other.SimGameUID1.Length != 0) {
      SimGameUID1 = other.SimGameUID1;
    }
    if (other.description1_ != null) {
      if (description1_ == null) {
        description1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      Description1.MergeFrom(other.Description1);
    }
    if (other.GUID1.Length != 0) {
      GUID1 = other.GUID1;
    }
    if (other.meleeWeaponRef1_ != null) {
      if (meleeWeaponRef1_ == null) {
        meleeWeaponRef1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      MeleeWeaponRef1.MergeFrom(other.MeleeWeaponRef1);
    }
    if (other.dfaWeaponRef1_ != null) {
      if (dfaWeaponRef1_ == null) {
        dfaWeaponRef1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      DfaWeaponRef1.MergeFrom(other.DfaWeaponRef1);
    }
    if (other.imaginaryLaserWeaponRef1_ != null) {
      if (imaginaryLaserWeaponRef1_ == null) {
        imaginaryLaserWeaponRef1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      ImaginaryLaserWeaponRef1.MergeFrom(other.ImaginaryLaserWeaponRef1);
    }
    if (other.unitRole1_ != null) {
      if (unitRole1_ == null) {
        unitRole1_ = new global::BattleTech.DataObjects.EnumMember();
      }
      UnitRole1.MergeFrom(other.UnitRole1);
    }
    if (other.HeraldryID1.Length != 0) {
      HeraldryID1 = other.HeraldryID1;
    }
    if (other.PaintTextureID1.Length != 0) {
      PaintTextureID1 = other.PaintTextureID1;
    }
    if (other.PrefabOverride1.Length != 0) {
      PrefabOverride1 = other.PrefabOverride1;
    }
    if (other.requiredToSpawnCompanyTags1_ != null) {
      if (requiredToSpawnCompanyTags1_ == null) {
        requiredToSpawnCompanyTags1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      RequiredToSpawnCompanyTags1.MergeFrom(other.RequiredToSpawnCompanyTags1);
    }
    if (other.mechTags1_ != null) {
      if (mechTags1_ == null) {
        mechTags1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      MechTags1.MergeFrom(other.MechTags1);
    }
    if (other.serializableMechTags1_ != null) {
      if (serializableMechTags1_ == null) {
        serializableMechTags1_ = new global::BattleTech.DataObjects.FlattenedArray();
      }
      SerializableMechTags1.MergeFrom(other.SerializableMechTags1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, or at the end of the current nested length limit,
    // which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
      default:
        // Unknown tags are skipped, and so is a known field number arriving with an unexpected
        // wire type (field 1 as varint would be tag 8). Skipped data is dropped, not kept.
        input.SkipLastField();
        break;
      case 10: {
        // If the same message field appears more than once, later occurrences merge into the
        // instance already built, following protobuf's rule for repeated singular messages.
        if (locations1_ == null) {
          locations1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        input.ReadMessage(locations1_);
        break;
      }
      case 18: {
        if (inventory1_ == null) {
          inventory1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        input.ReadMessage(inventory1_);
        break;
      }
      case 26: {
        if (stats1_ == null) {
          stats1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(stats1_);
        break;
      }
      case 34: {
        // For scalar fields the last occurrence wins. The value goes through the property setter,
        // which is safe here because ReadString never returns null.
        ChassisID1 = input.ReadString();
        break;
      }
      case 40: {
        // Reads a varint as int32; a value written as a ten-byte negative number comes back
        // negative.
        BattleValue1 = input.ReadInt32();
        break;
      }
      case 48: {
        Version1 = input.ReadInt32();
        break;
      }
      case 58: {
        SimGameUID1 = input.ReadString();
        break;
      }
      case 66: {
        if (description1_ == null) {
          description1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(description1_);
        break;
      }
      case 74: {
        GUID1 = input.ReadString();
        break;
      }
      case 82: {
        if (meleeWeaponRef1_ == null) {
          meleeWeaponRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(meleeWeaponRef1_);
        break;
      }
      case 90: {
        if (dfaWeaponRef1_ == null) {
          dfaWeaponRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(dfaWeaponRef1_);
        break;
      }
      case 98: {
        if (imaginaryLaserWeaponRef1_ == null) {
          imaginaryLaserWeaponRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(imaginaryLaserWeaponRef1_);
        break;
      }
      case 106: {
        if (unitRole1_ == null) {
          unitRole1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        input.ReadMessage(unitRole1_);
        break;
      }
      case 114: {
        HeraldryID1 = input.ReadString();
        break;
      }
      case 122: {
        PaintTextureID1 = input.ReadString();
        break;
      }
      // 130 is the full decoded value of the two-byte tag 130, 1 that WriteTo emits for field 16,
      // not the value of its first byte alone.
      case 130: {
        PrefabOverride1 = input.ReadString();
        break;
      }
      // Tag 138 is field 17, length-delimited, decoded from the two bytes 138, 1.
      case 138: {
        if (requiredToSpawnCompanyTags1_ == null) {
          requiredToSpawnCompanyTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(requiredToSpawnCompanyTags1_);
        break;
      }
      case 146: {
        if (mechTags1_ == null) {
          mechTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(mechTags1_);
        break;
      }
      case 154: {
        // Field 19, tag 19*8+2 = 154, is the last field; like the other message fields, it is
        // created lazily before being read into.
        if (serializableMechTags1_ == null) {
          serializableMechTags1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        input.ReadMessage(serializableMechTags1_);
        break;
      }
    }
    }
  }

}

#endregion

}

#endregion Designer generated code
