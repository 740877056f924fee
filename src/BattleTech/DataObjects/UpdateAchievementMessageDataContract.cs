/*
 * Four protobuf message classes, each pairing plain properties with the Google.Protobuf hooks for
 * cloning, equality, hashing, JSON diagnostics, sizing, writing and parsing. Data leaves through
 * CalculateSize and WriteTo, which emit only fields holding non-default values. It comes back
 * through the static Parser, whose factory makes an empty instance that
 * MergeFrom(CodedInputStream) fills tag by tag. MergeFrom of another instance copies only that
 * instance's non-default fields, so a zero, false or empty value there cannot overwrite one
 * already set. Among the disabled warnings, 0612 covers the obsolete State1 and StatePercent1
 * members that the serialization code still reads.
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
  /// Carries one int32, MessageIndex1, as field 1. ServerInitializedMessageDataContract has the
  /// same layout but is a separate type with its own descriptor entry, so Equals(object) between
  /// the two returns false because the as cast yields null.
  /// </summary>
  public sealed class UpdateAchievementMessageDataContract : pb::IMessage<UpdateAchievementMessageDataContract> {
    /// <summary>
    /// The factory creates an empty instance; parsing through Parser calls it and then
    /// MergeFrom(CodedInputStream), so every parse starts from default values.
    /// </summary>
    private static readonly pb::MessageParser<UpdateAchievementMessageDataContract> _parser = new pb::MessageParser<UpdateAchievementMessageDataContract>(() => new UpdateAchievementMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UpdateAchievementMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's descriptor by fixed position in the file-level MessageTypes list; the
      // index must match where this message sits in that list, and nothing here checks it.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[592]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpdateAchievementMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpdateAchievementMessageDataContract(UpdateAchievementMessageDataContract other) : this() {
      // An int is copied by value, so the new instance shares no state with the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpdateAchievementMessageDataContract Clone() {
      // The result compares equal under Equals but is a separate instance, so later changes to
      // either one do not show in the other.
      return new UpdateAchievementMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Zero is both the default and the wire form of absent, since WriteTo omits the field when it
    /// is 0.
    /// </summary>
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UpdateAchievementMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UpdateAchievementMessageDataContract other) {
      // A null argument, including a mismatched type coming through Equals(object), is unequal;
      // the reference check only short-cuts the field comparison.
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
      // Seeds with 1 and XORs in only non-zero fields, so every default instance hashes to 1.
      // Example: MessageIndex1 = 5 gives 1 ^ 5 = 4, because an int's hash is its own value.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text through the descriptor, for logging and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is (field 1 << 3) | wire type 0, a varint. Because zero is skipped, a default
      // message writes no bytes at all.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint length. Example: 300 takes two varint bytes, giving 3; a
        // negative value is sign-extended to ten varint bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UpdateAchievementMessageDataContract other) {
      // Merging from null leaves this instance unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Zero in the source is treated as unset, so merging cannot reset a non-zero MessageIndex1
      // back to 0.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not stored, so re-serializing the instance drops them.
            input.SkipLastField();
            break;
          case 8: {
            // If field 1 appears more than once, each read overwrites the last, so the final
            // occurrence wins.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds three floats, one int, one bool and one string as fields 1 to 6. Every one is a scalar
  /// with a zero, false or empty default that doubles as absent on the wire.
  /// </summary>
  public sealed class DestructibleObjectGroupDataContract : pb::IMessage<DestructibleObjectGroupDataContract> {
    private static readonly pb::MessageParser<DestructibleObjectGroupDataContract> _parser = new pb::MessageParser<DestructibleObjectGroupDataContract>(() => new DestructibleObjectGroupDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DestructibleObjectGroupDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[593]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DestructibleObjectGroupDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DestructibleObjectGroupDataContract(DestructibleObjectGroupDataContract other) : this() {
      // Copies all six backing fields directly; the string reference is shared, which is harmless
      // because .NET strings are immutable.
      health1_ = other.health1_;
      state1_ = other.state1_;
      statePercent1_ = other.statePercent1_;
      fullHealth1_ = other.fullHealth1_;
      fullCollapseRun1_ = other.fullCollapseRun1_;
      arrayIdentifiableGuid1_ = other.arrayIdentifiableGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DestructibleObjectGroupDataContract Clone() {
      return new DestructibleObjectGroupDataContract(this);
    }

    /// <summary>Field number for the "Health1" field.</summary>
    public const int Health1FieldNumber = 1;
    private float health1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Health1 {
      get { return health1_; }
      set {
        health1_ = value;
      }
    }

    /// <summary>Field number for the "State1" field.</summary>
    public const int State1FieldNumber = 2;
    /// <summary>
    /// The Obsolete attribute on State1 and StatePercent1 only warns callers at compile time. Their
    /// backing fields are still copied, compared, hashed, written, read and merged like the other
    /// fields.
    /// </summary>
    private int state1_;
    /// <summary>
    ///Legacy Support
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public int State1 {
      get { return state1_; }
      set {
        state1_ = value;
      }
    }

    /// <summary>Field number for the "StatePercent1" field.</summary>
    public const int StatePercent1FieldNumber = 3;
    private float statePercent1_;
    /// <summary>
    ///Legacy Support
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public float StatePercent1 {
      get { return statePercent1_; }
      set {
        statePercent1_ = value;
      }
    }

    /// <summary>Field number for the "FullHealth1" field.</summary>
    public const int FullHealth1FieldNumber = 4;
    private float fullHealth1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float FullHealth1 {
      get { return fullHealth1_; }
      set {
        fullHealth1_ = value;
      }
    }

    /// <summary>Field number for the "FullCollapseRun1" field.</summary>
    public const int FullCollapseRun1FieldNumber = 5;
    private bool fullCollapseRun1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool FullCollapseRun1 {
      get { return fullCollapseRun1_; }
      set {
        fullCollapseRun1_ = value;
      }
    }

    /// <summary>Field number for the "ArrayIdentifiableGuid1" field.</summary>
    public const int ArrayIdentifiableGuid1FieldNumber = 6;
    /// <summary>
    /// Starts as "" and the setter passes values through CheckNotNull, which throws
    /// ArgumentNullException on null, so the Length checks below do not meet null.
    /// </summary>
    private string arrayIdentifiableGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ArrayIdentifiableGuid1 {
      get { return arrayIdentifiableGuid1_; }
      set {
        arrayIdentifiableGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DestructibleObjectGroupDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DestructibleObjectGroupDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Floats are compared with !=, so 0F and -0F count as equal here.
      if (Health1 != other.Health1) return false;
      if (State1 != other.State1) return false;
      if (StatePercent1 != other.StatePercent1) return false;
      if (FullHealth1 != other.FullHealth1) return false;
      if (FullCollapseRun1 != other.FullCollapseRun1) return false;
      if (ArrayIdentifiableGuid1 != other.ArrayIdentifiableGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Same XOR scheme as the other messages: a field contributes only when it differs from its
      // default, so an all-default instance hashes to 1.
      int hash = 1;
      if (Health1 != 0F) hash ^= Health1.GetHashCode();
      if (State1 != 0) hash ^= State1.GetHashCode();
      if (StatePercent1 != 0F) hash ^= StatePercent1.GetHashCode();
      if (FullHealth1 != 0F) hash ^= FullHealth1.GetHashCode();
      if (FullCollapseRun1 != false) hash ^= FullCollapseRun1.GetHashCode();
      if (ArrayIdentifiableGuid1.Length != 0) hash ^= ArrayIdentifiableGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 13 is (field 1 << 3) | wire type 5, a fixed 32-bit value. A Health1 of -0F passes the
      // != 0F test as equal to zero, so it is not written and reads back as 0F.
      if (Health1 != 0F) {
        output.WriteRawTag(13);
        output.WriteFloat(Health1);
      }
      if (State1 != 0) {
        // Tag 16 is (field 2 << 3) | wire type 0, a varint.
        output.WriteRawTag(16);
        output.WriteInt32(State1);
      }
      if (StatePercent1 != 0F) {
        // Tag 29 is (field 3 << 3) | 5; tag 37 below is (field 4 << 3) | 5. Both are fixed 32-bit
        // floats.
        output.WriteRawTag(29);
        output.WriteFloat(StatePercent1);
      }
      if (FullHealth1 != 0F) {
        output.WriteRawTag(37);
        output.WriteFloat(FullHealth1);
      }
      if (FullCollapseRun1 != false) {
        // Tag 40 is (field 5 << 3) | 0. Only true is written, as a one-byte varint.
        output.WriteRawTag(40);
        output.WriteBool(FullCollapseRun1);
      }
      if (ArrayIdentifiableGuid1.Length != 0) {
        // Tag 50 is (field 6 << 3) | wire type 2, length-delimited, followed by the UTF-8 bytes.
        output.WriteRawTag(50);
        output.WriteString(ArrayIdentifiableGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Health1 != 0F) {
        // Each tag here is below 128 and so fits in one byte, and a float is always four bytes.
        // Example: Health1 = 100, FullHealth1 = 100 and FullCollapseRun1 = true give 5 + 5 + 2 =
        // 12 bytes.
        size += 1 + 4;
      }
      if (State1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(State1);
      }
      if (StatePercent1 != 0F) {
        size += 1 + 4;
      }
      if (FullHealth1 != 0F) {
        size += 1 + 4;
      }
      if (FullCollapseRun1 != false) {
        size += 1 + 1;
      }
      if (ArrayIdentifiableGuid1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. Example: a 36-character
        // ASCII string gives 1 + 36 = 37, and with the tag byte the total is 38.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ArrayIdentifiableGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DestructibleObjectGroupDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-zero floats are taken from the source, so a 0F there leaves the current value in
      // place.
      if (other.Health1 != 0F) {
        Health1 = other.Health1;
      }
      if (other.State1 != 0) {
        State1 = other.State1;
      }
      if (other.StatePercent1 != 0F) {
        StatePercent1 = other.StatePercent1;
      }
      if (other.FullHealth1 != 0F) {
        FullHealth1 = other.FullHealth1;
      }
      // False in the source is treated as unset, so merging can turn FullCollapseRun1 on but never
      // off.
      if (other.FullCollapseRun1 != false) {
        FullCollapseRun1 = other.FullCollapseRun1;
      }
      if (other.ArrayIdentifiableGuid1.Length != 0) {
        ArrayIdentifiableGuid1 = other.ArrayIdentifiableGuid1;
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
          // Each case matches a tag written by WriteTo. A field arriving with another wire type,
          // such as tag 8 for field 1 as a varint, falls to default and is skipped rather than
          // read as a float.
          case 13: {
            Health1 = input.ReadFloat();
            break;
          }
          case 16: {
            State1 = input.ReadInt32();
            break;
          }
          case 29: {
            StatePercent1 = input.ReadFloat();
            break;
          }
          case 37: {
            FullHealth1 = input.ReadFloat();
            break;
          }
          case 40: {
            FullCollapseRun1 = input.ReadBool();
            break;
          }
          case 50: {
            ArrayIdentifiableGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds three strings and two NestedClass message fields. Unlike the scalars, Position1 and
  /// Rotation1 can be null, and null is what marks them absent in writing, sizing, hashing and
  /// merging.
  /// </summary>
  public sealed class SavedDropshipFlybySpawnDataContract : pb::IMessage<SavedDropshipFlybySpawnDataContract> {
    private static readonly pb::MessageParser<SavedDropshipFlybySpawnDataContract> _parser = new pb::MessageParser<SavedDropshipFlybySpawnDataContract>(() => new SavedDropshipFlybySpawnDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SavedDropshipFlybySpawnDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[594]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SavedDropshipFlybySpawnDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SavedDropshipFlybySpawnDataContract(SavedDropshipFlybySpawnDataContract other) : this() {
      parentGUID1_ = other.parentGUID1_;
      gUID1_ = other.gUID1_;
      // Calls Clone on each present nested value instead of sharing the reference; a null one
      // stays null.
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      teamDefinitionGUID1_ = other.teamDefinitionGUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SavedDropshipFlybySpawnDataContract Clone() {
      return new SavedDropshipFlybySpawnDataContract(this);
    }

    /// <summary>Field number for the "ParentGUID1" field.</summary>
    public const int ParentGUID1FieldNumber = 1;
    private string parentGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ParentGUID1 {
      get { return parentGUID1_; }
      set {
        parentGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 2;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Position1" field.</summary>
    public const int Position1FieldNumber = 3;
    /// <summary>
    /// Null by default; this setter, unlike the string setters, accepts null and so clears the
    /// field.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "Rotation1" field.</summary>
    public const int Rotation1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "TeamDefinitionGUID1" field.</summary>
    public const int TeamDefinitionGUID1FieldNumber = 5;
    private string teamDefinitionGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TeamDefinitionGUID1 {
      get { return teamDefinitionGUID1_; }
      set {
        teamDefinitionGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SavedDropshipFlybySpawnDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SavedDropshipFlybySpawnDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ParentGUID1 != other.ParentGUID1) return false;
      if (GUID1 != other.GUID1) return false;
      // object.Equals treats two nulls as equal and one null as unequal, and otherwise defers to
      // NestedClass.Equals.
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (TeamDefinitionGUID1 != other.TeamDefinitionGUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ParentGUID1.Length != 0) hash ^= ParentGUID1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      // The nested hash is mixed in only when the value is present, matching the null test in
      // Equals.
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (TeamDefinitionGUID1.Length != 0) hash ^= TeamDefinitionGUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ParentGUID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ParentGUID1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
      if (position1_ != null) {
        // Tag 26 is (field 3 << 3) | 2. WriteMessage writes a length prefix and then the nested
        // bytes, so a present but empty NestedClass still costs two bytes and stays present after
        // a round trip.
        output.WriteRawTag(26);
        output.WriteMessage(Position1);
      }
      if (rotation1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Rotation1);
      }
      if (TeamDefinitionGUID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(TeamDefinitionGUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ParentGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ParentGUID1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (position1_ != null) {
        // ComputeMessageSize includes the nested message's length prefix as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position1);
      }
      if (rotation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Rotation1);
      }
      if (TeamDefinitionGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TeamDefinitionGUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SavedDropshipFlybySpawnDataContract other) {
      if (other == null) {
        return;
      }
      if (other.ParentGUID1.Length != 0) {
        ParentGUID1 = other.ParentGUID1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.position1_ != null) {
        // An empty NestedClass is created if needed and then merged into, so fields already set on
        // this side's nested value survive unless the source sets them.
        if (position1_ == null) {
          position1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Position1.MergeFrom(other.Position1);
      }
      if (other.rotation1_ != null) {
        if (rotation1_ == null) {
          rotation1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Rotation1.MergeFrom(other.Rotation1);
      }
      if (other.TeamDefinitionGUID1.Length != 0) {
        TeamDefinitionGUID1 = other.TeamDefinitionGUID1;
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
          // Tags 10, 18 and 42 are fields 1, 2 and 5 with wire type 2, read as strings; a repeat
          // overwrites the earlier value.
          case 10: {
            ParentGUID1 = input.ReadString();
            break;
          }
          case 18: {
            GUID1 = input.ReadString();
            break;
          }
          case 26: {
            // The nested value is created only when missing and then filled in place, so repeated
            // occurrences of field 3 merge into one instance rather than replacing it.
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 34: {
            // Field 4 follows the same rule as field 3: an existing Rotation1 is filled in place
            // rather than replaced.
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          case 42: {
            TeamDefinitionGUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same single-int32 layout as UpdateAchievementMessageDataContract, but bound to its own
  /// descriptor entry, so the two parse identical bytes and still are distinct types.
  /// </summary>
  public sealed class ServerInitializedMessageDataContract : pb::IMessage<ServerInitializedMessageDataContract> {
    private static readonly pb::MessageParser<ServerInitializedMessageDataContract> _parser = new pb::MessageParser<ServerInitializedMessageDataContract>(() => new ServerInitializedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ServerInitializedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[595]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServerInitializedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServerInitializedMessageDataContract(ServerInitializedMessageDataContract other) : this() {
      // A plain value copy; the copy and the source are independent.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServerInitializedMessageDataContract Clone() {
      return new ServerInitializedMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ServerInitializedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ServerInitializedMessageDataContract other) {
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
      // An all-default instance hashes to 1; a non-zero index is XORed into that seed.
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
        // Tag 8 is field 1 as a varint; a zero index writes nothing.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Example: MessageIndex1 = 1 takes one varint byte, so the total is 2.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ServerInitializedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only a non-zero index is copied, so merging cannot clear a set value.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0; tags other than 8 are skipped and lost.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

  #endregion

}

#endregion Designer generated code
