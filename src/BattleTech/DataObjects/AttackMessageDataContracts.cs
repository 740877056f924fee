/*
 * Defines four protocol buffer message classes for attack and damage events. Each is read from and
 * written to the binary wire format through Google.Protobuf's CodedInputStream and
 * CodedOutputStream. Three classes carry only a message index. The damage message adds a float
 * amount, three nested EnumMember locations and three string identifiers. Each class pairs a
 * static parser and a descriptor, looked up by position in DataObjectsReflection, with clone,
 * equality, hashing, size, write and merge methods. Fields at their default value (0, empty
 * string, null) are skipped by WriteTo, CalculateSize, GetHashCode and MergeFrom(other) alike, so
 * these methods must keep testing the same conditions.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  ///Granular messages
  /// </summary>
  public sealed class AttackSequenceGroupEndMessageDataContract : pb::IMessage<AttackSequenceGroupEndMessageDataContract>, pb::IDeepCloneable<AttackSequenceGroupEndMessageDataContract> {
    /// <summary>
    /// The factory yields an empty instance, and Parser.ParseFrom fills it through
    /// MergeFrom(CodedInputStream), so parsing and merging share one reading path.
    /// </summary>
    private static readonly pb::MessageParser<AttackSequenceGroupEndMessageDataContract> _parser = new pb::MessageParser<AttackSequenceGroupEndMessageDataContract>(() => new AttackSequenceGroupEndMessageDataContract());
    /// <summary>
    /// Field number 1 with wire type 0 (varint) gives the tag byte used below: (1 &lt;&lt; 3) | 0 =
    /// 8.
    /// </summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AttackSequenceGroupEndMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 151 is this message's position in the reflection descriptor's list of message types;
      // reordering messages in the schema would change which descriptor this returns.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[151]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AttackSequenceGroupEndMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AttackSequenceGroupEndMessageDataContract(AttackSequenceGroupEndMessageDataContract other) : this() {
      // Copying the one int is the whole deep copy, as the message holds no nested or reference
      // fields.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AttackSequenceGroupEndMessageDataContract Clone() {
      return new AttackSequenceGroupEndMessageDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A value of any other type becomes null through 'as', so the typed overload returns false
      // for it.
      return Equals(other as AttackSequenceGroupEndMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AttackSequenceGroupEndMessageDataContract other) {
      // A null argument is never equal; the reference check after it only short-circuits comparing
      // an instance with itself.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and XORs in only non-zero fields, so a default instance hashes to 1
      // and field-by-field equal messages hash alike.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the proto3 default and is left off the wire entirely; a reader sees the absent
      // field as 0 anyway, so an all-default message serializes to zero bytes.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint length of the value: MessageIndex1 = 300 needs 2 varint
        // bytes, giving 3, while any negative value takes 10 varint bytes, giving 11. This must
        // stay in step with WriteTo, since callers size buffers from it.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AttackSequenceGroupEndMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only a non-zero index overwrites, so merging a default instance changes nothing and a
      // merge can never reset the index to 0.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input or of the current length limit, ending the loop; a
      // field that appears twice keeps its last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not handled here, including field 1 sent with another wire type, are skipped
            // and not stored, so re-serializing drops them.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same single-field layout as the group-end message, so the two produce identical bytes and only
  /// the parser a reader picks tells them apart.
  /// </summary>
  public sealed class AttackSequenceEndMessageDataContract : pb::IMessage<AttackSequenceEndMessageDataContract>, pb::IDeepCloneable<AttackSequenceEndMessageDataContract> {
    private static readonly pb::MessageParser<AttackSequenceEndMessageDataContract> _parser = new pb::MessageParser<AttackSequenceEndMessageDataContract>(() => new AttackSequenceEndMessageDataContract());
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AttackSequenceEndMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 152, the entry after the group-end message's 151.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[152]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AttackSequenceEndMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AttackSequenceEndMessageDataContract(AttackSequenceEndMessageDataContract other) : this() {
      // A plain int copy, so the clone shares nothing with the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AttackSequenceEndMessageDataContract Clone() {
      return new AttackSequenceEndMessageDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Equality is type-strict: a group-end message with the same index is still unequal, because
      // the 'as' cast yields null.
      return Equals(other as AttackSequenceEndMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AttackSequenceEndMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An index of 0 writes nothing, so an end message with index 0 is an empty byte sequence.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AttackSequenceEndMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Non-zero values win; a zero in other never clears this index.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // A negative index arrives as a 10-byte varint and ReadInt32 restores the sign from
            // it.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Third message with the same field-1 int layout; bytes written by any of these three classes
  /// parse into either of the others with the index intact.
  /// </summary>
  public sealed class AttackCompleteMessageDataContract : pb::IMessage<AttackCompleteMessageDataContract>, pb::IDeepCloneable<AttackCompleteMessageDataContract> {
    private static readonly pb::MessageParser<AttackCompleteMessageDataContract> _parser = new pb::MessageParser<AttackCompleteMessageDataContract>(() => new AttackCompleteMessageDataContract());
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AttackCompleteMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 153 in the reflection message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[153]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AttackCompleteMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AttackCompleteMessageDataContract(AttackCompleteMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AttackCompleteMessageDataContract Clone() {
      return new AttackCompleteMessageDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Falls through to the typed overload, which compares only MessageIndex1 once the type
      // matches.
      return Equals(other as AttackCompleteMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AttackCompleteMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only a non-zero index changes the starting hash of 1.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AttackCompleteMessageDataContract other) {
      // A null merge source is ignored rather than raising an error.
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Varint tag 8 is the only one kept; every other tag falls to the skip branch.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Damage event with eight fields numbered 1 to 8; the location fields are nested messages that
  /// may be null, while the strings start empty and can't be set to null.
  /// </summary>
  public sealed class TakeDamageMessageDataContract : pb::IMessage<TakeDamageMessageDataContract>, pb::IDeepCloneable<TakeDamageMessageDataContract> {
    private static readonly pb::MessageParser<TakeDamageMessageDataContract> _parser = new pb::MessageParser<TakeDamageMessageDataContract>(() => new TakeDamageMessageDataContract());
    /// <summary>
    /// Field 1 is a float sent as wire type 5 (fixed 32-bit), hence tag (1 &lt;&lt; 3) | 5 = 13 and
    /// a fixed 4-byte payload.
    /// </summary>
    public const int Damage1FieldNumber = 1;
    private float damage1_;

    public const int MechLocation1FieldNumber = 2;
    /// <summary>
    /// A null location means absent; any non-null instance is written, even one with no fields set,
    /// so null and empty differ on the wire.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember mechLocation1_;

    public const int VehicleLocation1FieldNumber = 3;
    private global::BattleTech.DataObjects.EnumMember vehicleLocation1_;

    public const int TurretLocation1FieldNumber = 4;
    private global::BattleTech.DataObjects.EnumMember turretLocation1_;

    /// <summary>
    /// Field 5 is a varint: tag (5 &lt;&lt; 3) | 0 = 40.
    /// </summary>
    public const int MessageIndex1FieldNumber = 5;
    private int messageIndex1_;

    public const int ObjectGUID1FieldNumber = 6;
    /// <summary>
    /// Starting at "" means the Length checks in hashing, sizing, writing and merging never meet
    /// null, and the setters keep it that way.
    /// </summary>
    private string objectGUID1_ = "";

    public const int ActingObjectGuid1FieldNumber = 7;
    private string actingObjectGuid1_ = "";

    public const int AffectedObjectGuid1FieldNumber = 8;
    private string affectedObjectGuid1_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TakeDamageMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 154 in the reflection message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[154]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TakeDamageMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TakeDamageMessageDataContract(TakeDamageMessageDataContract other) : this() {
      damage1_ = other.damage1_;
      // Locations are copied through EnumMember.Clone instead of sharing the source's references;
      // strings are assigned directly, as .NET strings are immutable.
      MechLocation1 = other.mechLocation1_ != null ? other.MechLocation1.Clone() : null;
      VehicleLocation1 = other.vehicleLocation1_ != null ? other.VehicleLocation1.Clone() : null;
      TurretLocation1 = other.turretLocation1_ != null ? other.TurretLocation1.Clone() : null;
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TakeDamageMessageDataContract Clone() {
      return new TakeDamageMessageDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Damage1 {
      get { return damage1_; }
      set {
        damage1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember MechLocation1 {
      get { return mechLocation1_; }
      set {
        mechLocation1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember VehicleLocation1 {
      get { return vehicleLocation1_; }
      set {
        vehicleLocation1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember TurretLocation1 {
      get { return turretLocation1_; }
      set {
        turretLocation1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>
    /// Though marked obsolete, the value is still compared, hashed, written as field 6 and read
    /// back, so setting it still has full effect.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so clearing an identifier means
        // assigning "", which also keeps it off the wire.
        objectGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TakeDamageMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TakeDamageMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Floats compare with !=, so a NaN damage makes Equals false even against its own clone,
      // while 0 and -0 compare equal.
      if (Damage1 != other.Damage1) return false;
      // object.Equals treats two nulls as equal and otherwise defers to EnumMember's Equals, so
      // locations compare by content.
      if (!object.Equals(MechLocation1, other.MechLocation1)) return false;
      if (!object.Equals(VehicleLocation1, other.VehicleLocation1)) return false;
      if (!object.Equals(TurretLocation1, other.TurretLocation1)) return false;
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // -0F passes the != 0F test as equal to zero, so -0 and 0 damage both leave the hash
      // untouched, matching Equals.
      if (Damage1 != 0F) hash ^= Damage1.GetHashCode();
      if (mechLocation1_ != null) hash ^= MechLocation1.GetHashCode();
      if (vehicleLocation1_ != null) hash ^= VehicleLocation1.GetHashCode();
      if (turretLocation1_ != null) hash ^= TurretLocation1.GetHashCode();
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in ascending field number; a damage of -0 is treated as zero and not
      // written, so it reads back as 0.
      if (Damage1 != 0F) {
        output.WriteRawTag(13);
        output.WriteFloat(Damage1);
      }
      if (mechLocation1_ != null) {
        // Tag 18 is field 2 with wire type 2 (length-delimited); WriteMessage emits the nested
        // message's size and then its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(MechLocation1);
      }
      if (vehicleLocation1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(VehicleLocation1);
      }
      if (turretLocation1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(TurretLocation1);
      }
      if (MessageIndex1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(MessageIndex1);
      }
      // Field 6 with wire type 2 gives tag (6 << 3) | 2 = 50; the string goes out as UTF-8 behind
      // a length prefix.
      if (ObjectGUID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ObjectGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Damage1 != 0F) {
        // One tag byte plus the fixed 4-byte float; no varint is involved, whatever the value.
        size += 1 + 4;
      }
      if (mechLocation1_ != null) {
        // ComputeMessageSize counts the nested length prefix as well as the body, so a location
        // whose own size is 0 still costs 2 bytes here.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MechLocation1);
      }
      if (vehicleLocation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VehicleLocation1);
      }
      if (turretLocation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TurretLocation1);
      }
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their varint length, so a 36-character
        // ASCII identifier adds 1 + 1 + 36 = 38 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TakeDamageMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.Damage1 != 0F) {
        Damage1 = other.Damage1;
      }
      if (other.mechLocation1_ != null) {
        // A missing target location is created empty and then merged into field by field, so this
        // message keeps its own instance instead of storing other's reference.
        if (mechLocation1_ == null) {
          mechLocation1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        MechLocation1.MergeFrom(other.MechLocation1);
      }
      if (other.vehicleLocation1_ != null) {
        if (vehicleLocation1_ == null) {
          vehicleLocation1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        VehicleLocation1.MergeFrom(other.VehicleLocation1);
      }
      if (other.turretLocation1_ != null) {
        if (turretLocation1_ == null) {
          turretLocation1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TurretLocation1.MergeFrom(other.TurretLocation1);
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      // An empty identifier in other leaves this message's value in place; merging can't blank a
      // string.
      if (other.ObjectGUID1.Length != 0) {
        ObjectGUID1 = other.ObjectGUID1;
      }
      if (other.ActingObjectGuid1.Length != 0) {
        ActingObjectGuid1 = other.ActingObjectGuid1;
      }
      if (other.AffectedObjectGuid1.Length != 0) {
        AffectedObjectGuid1 = other.AffectedObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // The float arrives as fixed32 under tag 13; a damage value sent under another wire type
          // has a different tag and is skipped.
          case 13: {
            Damage1 = input.ReadFloat();
            break;
          }
          case 18: {
            // A location repeated in the stream is merged into the existing instance rather than
            // replaced, as protobuf requires for embedded messages.
            if (mechLocation1_ == null) {
              mechLocation1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(mechLocation1_);
            break;
          }
          case 26: {
            if (vehicleLocation1_ == null) {
              vehicleLocation1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(vehicleLocation1_);
            break;
          }
          case 34: {
            if (turretLocation1_ == null) {
              turretLocation1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(turretLocation1_);
            break;
          }
          case 40: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 50: {
            // Strings are assigned through the properties, so they pass the same null check, and
            // the obsolete ObjectGUID1 is still read in.
            ObjectGUID1 = input.ReadString();
            break;
          }
          case 58: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 66: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
