/*
 * Defines three message classes for the Google.Protobuf runtime, each holding a fixed set of
 * fields and implementing IMessage so that parsers, formatters and reflection can handle it. Each
 * class links to its schema through a descriptor taken by position from DataObjectsReflection,
 * builds empty instances through a static parser, and converts to and from the protobuf binary
 * format with paired WriteTo, CalculateSize and MergeFrom methods. Fields that hold their default
 * value (zero, false, empty string or null message) are never written, are skipped by hashing, and
 * never overwrite data during a merge. No state is shared between instances; the only static
 * members are the parser and the descriptor lookup.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {
  #region Messages
  /// <summary>
  /// Message with five nested EnumMember fields (numbers 1 to 5) and two string fields (numbers 6
  /// and 7); nested fields stay null until set, merged or read, while the strings start empty.
  /// </summary>
  public sealed class FloatieEffectDataDataContract : IMessage<FloatieEffectDataDataContract> {
    /// <summary>
    /// Shared parser whose factory returns a new empty instance; the parser's ParseFrom methods
    /// fill that instance through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly MessageParser<FloatieEffectDataDataContract> _parser = new MessageParser<FloatieEffectDataDataContract>(() => new FloatieEffectDataDataContract());
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageParser<FloatieEffectDataDataContract> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's schema by its position in the reflection file's MessageTypes list,
      // so the index must match the message's place in that descriptor or reflection and JSON
      // formatting will describe the wrong message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[624]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public FloatieEffectDataDataContract() {
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public FloatieEffectDataDataContract(FloatieEffectDataDataContract other) : this() {
      // Calls Clone on each non-null nested message instead of copying the reference, and keeps
      // null where the source has null, so presence is preserved in the copy.
      TargetCollection1 = other.targetCollection1_ != null ? other.TargetCollection1.Clone() : null;
      TargetWeaponCategory1 = other.targetWeaponCategory1_ != null ? other.TargetWeaponCategory1.Clone() : null;
      TargetWeaponType1 = other.targetWeaponType1_ != null ? other.TargetWeaponType1.Clone() : null;
      TargetAmmoCategory1 = other.targetAmmoCategory1_ != null ? other.TargetAmmoCategory1.Clone() : null;
      TargetWeaponSubType1 = other.targetWeaponSubType1_ != null ? other.TargetWeaponSubType1.Clone() : null;
      // Strings are immutable, so copying the reference is enough; the fields are assigned
      // directly and skip the setter's null check, which the source's own setter has already
      // enforced.
      targetAmmoCategoryID1_ = other.targetAmmoCategoryID1_;
      targetWeaponCategoryID1_ = other.targetWeaponCategoryID1_;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public FloatieEffectDataDataContract Clone() {
      return new FloatieEffectDataDataContract(this);
    }

    /// <summary>
    /// Field numbers give the wire tags used below: tag = (field number &lt;&lt; 3) | wire type, so
    /// field 1 as a length-delimited message (type 2) becomes 10, and field 5 becomes 42.
    /// </summary>
    public const int TargetCollection1FieldNumber = 1;
    private global::BattleTech.DataObjects.EnumMember targetCollection1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.EnumMember TargetCollection1 {
      get { return targetCollection1_; }
      set {
        targetCollection1_ = value;
      }
    }

    public const int TargetWeaponCategory1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember targetWeaponCategory1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.EnumMember TargetWeaponCategory1 {
      get { return targetWeaponCategory1_; }
      set {
        targetWeaponCategory1_ = value;
      }
    }

    public const int TargetWeaponType1FieldNumber = 3;
    private global::BattleTech.DataObjects.EnumMember targetWeaponType1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.EnumMember TargetWeaponType1 {
      get { return targetWeaponType1_; }
      set {
        targetWeaponType1_ = value;
      }
    }

    public const int TargetAmmoCategory1FieldNumber = 4;
    private global::BattleTech.DataObjects.EnumMember targetAmmoCategory1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.EnumMember TargetAmmoCategory1 {
      get { return targetAmmoCategory1_; }
      set {
        targetAmmoCategory1_ = value;
      }
    }

    public const int TargetWeaponSubType1FieldNumber = 5;
    private global::BattleTech.DataObjects.EnumMember targetWeaponSubType1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.EnumMember TargetWeaponSubType1 {
      get { return targetWeaponSubType1_; }
      set {
        targetWeaponSubType1_ = value;
      }
    }

    public const int TargetAmmoCategoryID1FieldNumber = 6;
    /// <summary>
    /// Starts as an empty string and, through the setter, can never become null; empty is treated
    /// as "not set" when writing, hashing and merging.
    /// </summary>
    private string targetAmmoCategoryID1_ = "";
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string TargetAmmoCategoryID1 {
      get { return targetAmmoCategoryID1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for a null value, so
        // callers must pass "" rather than null to clear the field.
        targetAmmoCategoryID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TargetWeaponCategoryID1FieldNumber = 7;
    private string targetWeaponCategoryID1_ = "";
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string TargetWeaponCategoryID1 {
      get { return targetWeaponCategoryID1_; }
      set {
        targetWeaponCategoryID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as FloatieEffectDataDataContract);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(FloatieEffectDataDataContract other) {
      // A null argument is never equal, and the same reference is equal without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals returns true when both sides are null and false when only one is, and
      // otherwise defers to the nested message's own Equals.
      if (!object.Equals(TargetCollection1, other.TargetCollection1)) return false;
      if (!object.Equals(TargetWeaponCategory1, other.TargetWeaponCategory1)) return false;
      if (!object.Equals(TargetWeaponType1, other.TargetWeaponType1)) return false;
      if (!object.Equals(TargetAmmoCategory1, other.TargetAmmoCategory1)) return false;
      if (!object.Equals(TargetWeaponSubType1, other.TargetWeaponSubType1)) return false;
      if (TargetAmmoCategoryID1 != other.TargetAmmoCategoryID1) return false;
      if (TargetWeaponCategoryID1 != other.TargetWeaponCategoryID1) return false;
      return true;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so two messages that Equals
      // treats as equal produce the same value; because XOR cancels, equal values in two fields,
      // such as the same text in both string fields, leave the hash at 1.
      int hash = 1;
      if (targetCollection1_ != null) hash ^= TargetCollection1.GetHashCode();
      if (targetWeaponCategory1_ != null) hash ^= TargetWeaponCategory1.GetHashCode();
      if (targetWeaponType1_ != null) hash ^= TargetWeaponType1.GetHashCode();
      if (targetAmmoCategory1_ != null) hash ^= TargetAmmoCategory1.GetHashCode();
      if (targetWeaponSubType1_ != null) hash ^= TargetWeaponSubType1.GetHashCode();
      // An empty string is skipped so it hashes the same as an unset field, matching Equals, where
      // two empty strings compare equal.
      if (TargetAmmoCategoryID1.Length != 0) hash ^= TargetAmmoCategoryID1.GetHashCode();
      if (TargetWeaponCategoryID1.Length != 0) hash ^= TargetWeaponCategoryID1.GetHashCode();
      return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes fields in ascending field-number order and only when set; a null nested message
      // produces no bytes, so it reads back as null.
      if (targetCollection1_ != null) {
        // Raw tag 10 is field 1 with wire type 2; WriteMessage then writes the nested message's
        // length prefix followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(TargetCollection1);
      }
      if (targetWeaponCategory1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(TargetWeaponCategory1);
      }
      if (targetWeaponType1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(TargetWeaponType1);
      }
      if (targetAmmoCategory1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(TargetAmmoCategory1);
      }
      if (targetWeaponSubType1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(TargetWeaponSubType1);
      }
      // Empty strings are omitted, so a round trip turns both "" and a never-set field into "".
      if (TargetAmmoCategoryID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(TargetAmmoCategoryID1);
      }
      if (TargetWeaponCategoryID1.Length != 0) {
        // Tag 58 is (7 << 3) | 2, the length-delimited tag for field 7.
        output.WriteRawTag(58);
        output.WriteString(TargetWeaponCategoryID1);
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Counts exactly the bytes WriteTo will emit; the library's serialization helpers size their
      // buffer from this result before calling WriteTo, so both methods must skip and count the
      // same fields.
      int size = 0;
      if (targetCollection1_ != null) {
        // One byte for the tag, since every field number here is below 16 and its tag fits in a
        // single varint byte, plus ComputeMessageSize, which includes the nested message's length
        // prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetCollection1);
      }
      if (targetWeaponCategory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetWeaponCategory1);
      }
      if (targetWeaponType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetWeaponType1);
      }
      if (targetAmmoCategory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetAmmoCategory1);
      }
      if (targetWeaponSubType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetWeaponSubType1);
      }
      if (TargetAmmoCategoryID1.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus its varint length prefix; for
        // example "AC10" takes 1 + 4 = 5 bytes, plus 1 for the tag, giving 6.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetAmmoCategoryID1);
      }
      if (TargetWeaponCategoryID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetWeaponCategoryID1);
      }
      return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(FloatieEffectDataDataContract other) {
      // Merging from null leaves this instance unchanged.
      if (other == null) {
        return;
      }
      if (other.targetCollection1_ != null) {
        // Creates an empty nested message only when this side has none, then merges into it, so
        // fields already set here survive unless the other message sets them too.
        if (targetCollection1_ == null) {
          targetCollection1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TargetCollection1.MergeFrom(other.TargetCollection1);
      }
      if (other.targetWeaponCategory1_ != null) {
        if (targetWeaponCategory1_ == null) {
          targetWeaponCategory1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TargetWeaponCategory1.MergeFrom(other.TargetWeaponCategory1);
      }
      if (other.targetWeaponType1_ != null) {
        if (targetWeaponType1_ == null) {
          targetWeaponType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TargetWeaponType1.MergeFrom(other.TargetWeaponType1);
      }
      if (other.targetAmmoCategory1_ != null) {
        if (targetAmmoCategory1_ == null) {
          targetAmmoCategory1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TargetAmmoCategory1.MergeFrom(other.TargetAmmoCategory1);
      }
      if (other.targetWeaponSubType1_ != null) {
        if (targetWeaponSubType1_ == null) {
          targetWeaponSubType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TargetWeaponSubType1.MergeFrom(other.TargetWeaponSubType1);
      }
      // A non-empty string replaces the current one; an empty one is ignored, so a merge can never
      // clear a string back to "".
      if (other.TargetAmmoCategoryID1.Length != 0) {
        TargetAmmoCategoryID1 = other.TargetAmmoCategoryID1;
      }
      if (other.TargetWeaponCategoryID1.Length != 0) {
        TargetWeaponCategoryID1 = other.TargetWeaponCategoryID1;
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are skipped and discarded, because the class keeps no store for
            // unknown fields, so writing the message again drops them.
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once in the input, each occurrence is merged into the
            // same nested instance rather than replacing it.
            if (targetCollection1_ == null) {
              targetCollection1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(targetCollection1_);
            break;
          }
          case 18: {
            if (targetWeaponCategory1_ == null) {
              targetWeaponCategory1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(targetWeaponCategory1_);
            break;
          }
          case 26: {
            if (targetWeaponType1_ == null) {
              targetWeaponType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(targetWeaponType1_);
            break;
          }
          case 34: {
            if (targetAmmoCategory1_ == null) {
              targetAmmoCategory1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(targetAmmoCategory1_);
            break;
          }
          case 42: {
            if (targetWeaponSubType1_ == null) {
              targetWeaponSubType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(targetWeaponSubType1_);
            break;
          }
          case 50: {
            // Each occurrence of a string field replaces the previous value, so the last one in
            // the input wins.
            TargetAmmoCategoryID1 = input.ReadString();
            break;
          }
          case 58: {
            TargetWeaponCategoryID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with two int32 fields, DamagePerTick1 (field 1) and HeatPerTick1 (field 2), both
  /// written as varints and omitted when zero.
  /// </summary>
  public sealed class ActorBurningEffectDataDataContract : IMessage<ActorBurningEffectDataDataContract> {
    private static readonly MessageParser<ActorBurningEffectDataDataContract> _parser = new MessageParser<ActorBurningEffectDataDataContract>(() => new ActorBurningEffectDataDataContract());
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageParser<ActorBurningEffectDataDataContract> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Schema lookup by position in the same MessageTypes list, at the index following the
      // previous message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[625]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActorBurningEffectDataDataContract() {
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActorBurningEffectDataDataContract(ActorBurningEffectDataDataContract other) : this() {
      // Both fields are value types, so the copy shares nothing with the source.
      damagePerTick1_ = other.damagePerTick1_;
      heatPerTick1_ = other.heatPerTick1_;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActorBurningEffectDataDataContract Clone() {
      return new ActorBurningEffectDataDataContract(this);
    }

    public const int DamagePerTick1FieldNumber = 1;
    private int damagePerTick1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int DamagePerTick1 {
      get { return damagePerTick1_; }
      set {
        damagePerTick1_ = value;
      }
    }

    public const int HeatPerTick1FieldNumber = 2;
    private int heatPerTick1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int HeatPerTick1 {
      get { return heatPerTick1_; }
      set {
        heatPerTick1_ = value;
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ActorBurningEffectDataDataContract);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ActorBurningEffectDataDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DamagePerTick1 != other.DamagePerTick1) return false;
      if (HeatPerTick1 != other.HeatPerTick1) return false;
      return true;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Zero values are skipped, so a default instance hashes to 1.
      if (DamagePerTick1 != 0) hash ^= DamagePerTick1.GetHashCode();
      if (HeatPerTick1 != 0) hash ^= HeatPerTick1.GetHashCode();
      return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (DamagePerTick1 != 0) {
        // Tag 8 is (1 << 3) | 0, field 1 with the varint wire type; tag 16 below is the same for
        // field 2.
        output.WriteRawTag(8);
        output.WriteInt32(DamagePerTick1);
      }
      if (HeatPerTick1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(HeatPerTick1);
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (DamagePerTick1 != 0) {
        // ComputeInt32Size gives the varint length: 5 takes 1 byte (total 2 with the tag), 300
        // takes 2 bytes, and any negative value is sign-extended to 64 bits and takes 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DamagePerTick1);
      }
      if (HeatPerTick1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HeatPerTick1);
      }
      return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ActorBurningEffectDataDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-zero values are copied, so merging cannot reset a field to 0; assign the property
      // directly for that.
      if (other.DamagePerTick1 != 0) {
        DamagePerTick1 = other.DamagePerTick1;
      }
      if (other.HeatPerTick1 != 0) {
        HeatPerTick1 = other.HeatPerTick1;
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // A repeated field number in the input overwrites the earlier value.
            DamagePerTick1 = input.ReadInt32();
            break;
          }
          case 16: {
            HeatPerTick1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with seven fields: the string VfxName1, the int32 Location1, four bools and the float
  /// Duration1, each omitted from the output while it holds its default.
  /// </summary>
  public sealed class VFXEffectDataDataContract : IMessage<VFXEffectDataDataContract> {
    private static readonly MessageParser<VFXEffectDataDataContract> _parser = new MessageParser<VFXEffectDataDataContract>(() => new VFXEffectDataDataContract());
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageParser<VFXEffectDataDataContract> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[626]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public VFXEffectDataDataContract() {
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public VFXEffectDataDataContract(VFXEffectDataDataContract other) : this() {
      // Every field is a value type or an immutable string, so direct assignment is a complete
      // copy.
      vfxName1_ = other.vfxName1_;
      attachToImpactPoint1_ = other.attachToImpactPoint1_;
      location1_ = other.location1_;
      isAttached1_ = other.isAttached1_;
      facesAttacker1_ = other.facesAttacker1_;
      isOneShot1_ = other.isOneShot1_;
      duration1_ = other.duration1_;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public VFXEffectDataDataContract Clone() {
      return new VFXEffectDataDataContract(this);
    }

    public const int VfxName1FieldNumber = 1;
    /// <summary>
    /// Empty by default and kept non-null by the setter's CheckNotNull call.
    /// </summary>
    private string vfxName1_ = "";
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string VfxName1 {
      get { return vfxName1_; }
      set {
        vfxName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AttachToImpactPoint1FieldNumber = 2;
    private bool attachToImpactPoint1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool AttachToImpactPoint1 {
      get { return attachToImpactPoint1_; }
      set {
        attachToImpactPoint1_ = value;
      }
    }

    public const int Location1FieldNumber = 3;
    private int location1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Location1 {
      get { return location1_; }
      set {
        location1_ = value;
      }
    }

    public const int IsAttached1FieldNumber = 4;
    private bool isAttached1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsAttached1 {
      get { return isAttached1_; }
      set {
        isAttached1_ = value;
      }
    }

    public const int FacesAttacker1FieldNumber = 5;
    private bool facesAttacker1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool FacesAttacker1 {
      get { return facesAttacker1_; }
      set {
        facesAttacker1_ = value;
      }
    }

    public const int IsOneShot1FieldNumber = 6;
    private bool isOneShot1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsOneShot1 {
      get { return isOneShot1_; }
      set {
        isOneShot1_ = value;
      }
    }

    public const int Duration1FieldNumber = 7;
    /// <summary>
    /// A float sent as a fixed 4-byte value (wire type 5), not as a varint.
    /// </summary>
    private float duration1_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public float Duration1 {
      get { return duration1_; }
      set {
        duration1_ = value;
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as VFXEffectDataDataContract);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(VFXEffectDataDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (VfxName1 != other.VfxName1) return false;
      if (AttachToImpactPoint1 != other.AttachToImpactPoint1) return false;
      if (Location1 != other.Location1) return false;
      if (IsAttached1 != other.IsAttached1) return false;
      if (FacesAttacker1 != other.FacesAttacker1) return false;
      if (IsOneShot1 != other.IsOneShot1) return false;
      // Compares the floats with the != operator, so the values must match exactly; values that
      // differ only by rounding are not equal.
      if (Duration1 != other.Duration1) return false;
      return true;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (VfxName1.Length != 0) hash ^= VfxName1.GetHashCode();
      // Only true bools are folded into the hash, so false and unset hash identically.
      if (AttachToImpactPoint1 != false) hash ^= AttachToImpactPoint1.GetHashCode();
      if (Location1 != 0) hash ^= Location1.GetHashCode();
      if (IsAttached1 != false) hash ^= IsAttached1.GetHashCode();
      if (FacesAttacker1 != false) hash ^= FacesAttacker1.GetHashCode();
      if (IsOneShot1 != false) hash ^= IsOneShot1.GetHashCode();
      // Compared against 0F; any other value contributes Single.GetHashCode to the XOR.
      if (Duration1 != 0F) hash ^= Duration1.GetHashCode();
      return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (VfxName1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(VfxName1);
      }
      // Bools are written only when true; false is the default and is left out of the output
      // entirely.
      if (AttachToImpactPoint1 != false) {
        output.WriteRawTag(16);
        output.WriteBool(AttachToImpactPoint1);
      }
      if (Location1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Location1);
      }
      if (IsAttached1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsAttached1);
      }
      if (FacesAttacker1 != false) {
        output.WriteRawTag(40);
        output.WriteBool(FacesAttacker1);
      }
      if (IsOneShot1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsOneShot1);
      }
      if (Duration1 != 0F) {
        // Tag 61 is (7 << 3) | 5, field 7 as fixed32, followed by the four bytes of the float.
        output.WriteRawTag(61);
        output.WriteFloat(Duration1);
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (VfxName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(VfxName1);
      }
      if (AttachToImpactPoint1 != false) {
        // One tag byte plus one byte, since a true bool is always encoded as the single varint
        // byte 1.
        size += 1 + 1;
      }
      if (Location1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Location1);
      }
      if (IsAttached1 != false) {
        size += 1 + 1;
      }
      if (FacesAttacker1 != false) {
        size += 1 + 1;
      }
      if (IsOneShot1 != false) {
        size += 1 + 1;
      }
      if (Duration1 != 0F) {
        // One tag byte plus a fixed four bytes, whatever the value; for example, Duration1 = 2.5
        // adds 5 bytes.
        size += 1 + 4;
      }
      return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(VFXEffectDataDataContract other) {
      if (other == null) {
        return;
      }
      if (other.VfxName1.Length != 0) {
        VfxName1 = other.VfxName1;
      }
      // Only a true value is carried over, so merging can set a bool but never clear one.
      if (other.AttachToImpactPoint1 != false) {
        AttachToImpactPoint1 = other.AttachToImpactPoint1;
      }
      if (other.Location1 != 0) {
        Location1 = other.Location1;
      }
      if (other.IsAttached1 != false) {
        IsAttached1 = other.IsAttached1;
      }
      if (other.FacesAttacker1 != false) {
        FacesAttacker1 = other.FacesAttacker1;
      }
      if (other.IsOneShot1 != false) {
        IsOneShot1 = other.IsOneShot1;
      }
      // Only a non-zero duration replaces the current value.
      if (other.Duration1 != 0F) {
        Duration1 = other.Duration1;
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Assigned through the property, so the setter's null check applies; a later
            // occurrence of tag 10 replaces this value.
            VfxName1 = input.ReadString();
            break;
          }
          case 16: {
            AttachToImpactPoint1 = input.ReadBool();
            break;
          }
          case 24: {
            Location1 = input.ReadInt32();
            break;
          }
          case 32: {
            IsAttached1 = input.ReadBool();
            break;
          }
          case 40: {
            FacesAttacker1 = input.ReadBool();
            break;
          }
          case 48: {
            IsOneShot1 = input.ReadBool();
            break;
          }
          case 61: {
            // Reads four bytes for tag 61; if the tag arrives with another wire type it falls to
            // the default branch and is skipped.
            Duration1 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
