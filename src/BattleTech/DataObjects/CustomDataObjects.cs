/*
 * Defines four protobuf message classes that turn small records into the protobuf binary wire
 * format and back: a timestamp, a movement request, and two messages that carry only an index.
 * Each class finds its schema by position in the shared DataObjectsReflection descriptor. Each
 * also exposes a static Parser whose factory makes a blank instance, which
 * MergeFrom(CodedInputStream) then fills tag by tag. Output goes through WriteTo, and
 * CalculateSize must predict exactly the bytes WriteTo emits, because that figure becomes the
 * length prefix when a message is nested. Fields at their default value are not written, hashed or
 * merged, so an absent field and a zero field look the same.
 */
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Carries one double under field 1. A value of 0 counts as unset and gives an empty encoding.
  /// </summary>
  public sealed class DateTimeSerializationFactoryDataContract : pb::IMessage<DateTimeSerializationFactoryDataContract> {
    /// <summary>
    /// The parser is static and shared, and its lambda supplies a fresh, empty instance for each
    /// parse, so parsed values start from clean state.
    /// </summary>
    private static readonly pb::MessageParser<DateTimeSerializationFactoryDataContract> _parser = new pb::MessageParser<DateTimeSerializationFactoryDataContract>(() => new DateTimeSerializationFactoryDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DateTimeSerializationFactoryDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds the schema by its position in the file-wide descriptor's message list. The index
      // must match this message's place there, or reflection and JSON formatting describe the
      // wrong type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[337]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DateTimeSerializationFactoryDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DateTimeSerializationFactoryDataContract(DateTimeSerializationFactoryDataContract other) : this() {
      // A double is a value type, so the copy is independent of the source.
      timeStamp1_ = other.timeStamp1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DateTimeSerializationFactoryDataContract Clone() {
      return new DateTimeSerializationFactoryDataContract(this);
    }

    /// <summary>Field number for the "TimeStamp1" field.</summary>
    public const int TimeStamp1FieldNumber = 1;
    private double timeStamp1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double TimeStamp1 {
      get { return timeStamp1_; }
      set {
        timeStamp1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast turns an object of any other type into null, which the typed overload rejects.
      return Equals(other as DateTimeSerializationFactoryDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DateTimeSerializationFactoryDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // A message compared with itself returns true without checking fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The != test needs the values to be exactly equal, so 0.1 + 0.2 and 0.3 count as different
      // timestamps.
      if (TimeStamp1 != other.TimeStamp1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts from 1 and XORs in only non-zero values, so every empty instance hashes to
      // 1, which agrees with Equals treating empty instances as equal.
      if (TimeStamp1 != 0D) hash ^= TimeStamp1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text for debugging. As in the binary form, fields at their default are left
      // out.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 9 is the field number shifted left three bits plus wire type 1 (fixed 64-bit): (1 <<
      // 3) | 1 = 9.
      if (TimeStamp1 != 0D) {
        output.WriteRawTag(9);
        output.WriteDouble(TimeStamp1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TimeStamp1 != 0D) {
        // A set timestamp costs one tag byte plus eight fixed bytes, 9 in total, and an unset one
        // costs 0. This must match the condition in WriteTo.
        size += 1 + 8;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DateTimeSerializationFactoryDataContract other) {
      // A null source does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Only a non-zero value overwrites, so a merge can never reset TimeStamp1 to 0.
      if (other.TimeStamp1 != 0D) {
        TimeStamp1 = other.TimeStamp1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input. When this message is read as a nested message, the
      // library limits input to its length prefix, so the loop stops at the message's end.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are skipped and their data dropped. This includes field 1 arriving
            // with a different wire type.
            input.SkipLastField();
            break;
          case 9: {
            // If field 1 appears more than once, the last value read wins.
            TimeStamp1 = input.ReadDouble();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Nine fields: integers, a bool, three strings, and three nested messages that stay null until
  /// set or read.
  /// </summary>
  public sealed class AbstractActorMovementInvocationDataContract : pb::IMessage<AbstractActorMovementInvocationDataContract> {
    private static readonly pb::MessageParser<AbstractActorMovementInvocationDataContract> _parser = new pb::MessageParser<AbstractActorMovementInvocationDataContract>(() => new AbstractActorMovementInvocationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AbstractActorMovementInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[338]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbstractActorMovementInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbstractActorMovementInvocationDataContract(AbstractActorMovementInvocationDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      actorGUID1_ = other.actorGUID1_;
      abilityConsumesFiring1_ = other.abilityConsumesFiring1_;
      // Nested messages are deep-copied through their own Clone, so changing the copy's waypoints
      // cannot alter the source. Null stays null, and the immutable strings are shared.
      Waypoints1 = other.waypoints1_ != null ? other.Waypoints1.Clone() : null;
      MoveType1 = other.moveType1_ != null ? other.MoveType1.Clone() : null;
      FinalOrientation1 = other.finalOrientation1_ != null ? other.FinalOrientation1.Clone() : null;
      meleeTargetGUID1_ = other.meleeTargetGUID1_;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbstractActorMovementInvocationDataContract Clone() {
      return new AbstractActorMovementInvocationDataContract(this);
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

    /// <summary>Field number for the "ActorGUID1" field.</summary>
    public const int ActorGUID1FieldNumber = 2;
    /// <summary>
    /// String fields start empty, not null. The setter's CheckNotNull throws ArgumentNullException
    /// on null, which lets the Length checks in hashing, writing and merging run without a null
    /// test.
    /// </summary>
    private string actorGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActorGUID1 {
      get { return actorGUID1_; }
      set {
        actorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AbilityConsumesFiring1" field.</summary>
    public const int AbilityConsumesFiring1FieldNumber = 3;
    private bool abilityConsumesFiring1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AbilityConsumesFiring1 {
      get { return abilityConsumesFiring1_; }
      set {
        abilityConsumesFiring1_ = value;
      }
    }

    /// <summary>Field number for the "Waypoints1" field.</summary>
    public const int Waypoints1FieldNumber = 4;
    /// <summary>
    /// A nested message field may be null, meaning absent. WriteTo, CalculateSize, GetHashCode and
    /// both MergeFrom overloads test the backing field for null before using it.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray waypoints1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray Waypoints1 {
      get { return waypoints1_; }
      set {
        waypoints1_ = value;
      }
    }

    /// <summary>Field number for the "MoveType1" field.</summary>
    public const int MoveType1FieldNumber = 5;
    private global::BattleTech.DataObjects.EnumMember moveType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember MoveType1 {
      get { return moveType1_; }
      set {
        moveType1_ = value;
      }
    }

    /// <summary>Field number for the "FinalOrientation1" field.</summary>
    public const int FinalOrientation1FieldNumber = 6;
    private global::BattleTech.DataObjects.NestedClass finalOrientation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass FinalOrientation1 {
      get { return finalOrientation1_; }
      set {
        finalOrientation1_ = value;
      }
    }

    /// <summary>Field number for the "MeleeTargetGUID1" field.</summary>
    public const int MeleeTargetGUID1FieldNumber = 7;
    private string meleeTargetGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MeleeTargetGUID1 {
      get { return meleeTargetGUID1_; }
      set {
        meleeTargetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RandomSeed1" field.</summary>
    public const int RandomSeed1FieldNumber = 8;
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    /// <summary>Field number for the "InvocationID1" field.</summary>
    public const int InvocationID1FieldNumber = 9;
    private string invocationID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvocationID1 {
      get { return invocationID1_; }
      set {
        invocationID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AbstractActorMovementInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AbstractActorMovementInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ActorGUID1 != other.ActorGUID1) return false;
      if (AbilityConsumesFiring1 != other.AbilityConsumesFiring1) return false;
      // object.Equals treats two null nested messages as equal and a null one against a set one as
      // different, and otherwise defers to the nested type's Equals.
      if (!object.Equals(Waypoints1, other.Waypoints1)) return false;
      if (!object.Equals(MoveType1, other.MoveType1)) return false;
      if (!object.Equals(FinalOrientation1, other.FinalOrientation1)) return false;
      if (MeleeTargetGUID1 != other.MeleeTargetGUID1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      // Each non-default field XORs its hash in. Empty strings, false, zero and null nested
      // messages add nothing, just as they add nothing to the encoding.
      if (ActorGUID1.Length != 0) hash ^= ActorGUID1.GetHashCode();
      if (AbilityConsumesFiring1 != false) hash ^= AbilityConsumesFiring1.GetHashCode();
      if (waypoints1_ != null) hash ^= Waypoints1.GetHashCode();
      if (moveType1_ != null) hash ^= MoveType1.GetHashCode();
      if (finalOrientation1_ != null) hash ^= FinalOrientation1.GetHashCode();
      if (MeleeTargetGUID1.Length != 0) hash ^= MeleeTargetGUID1.GetHashCode();
      if (RandomSeed1 != 0) hash ^= RandomSeed1.GetHashCode();
      if (InvocationID1.Length != 0) hash ^= InvocationID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order with tags (field << 3) | wiretype: 8 is field 1
      // varint, 18 is field 2 length-delimited, 24 is field 3 varint.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActorGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ActorGUID1);
      }
      if (AbilityConsumesFiring1 != false) {
        output.WriteRawTag(24);
        output.WriteBool(AbilityConsumesFiring1);
      }
      if (waypoints1_ != null) {
        // Tags 34, 42 and 50 are fields 4 to 6, length-delimited. WriteMessage writes the nested
        // size and then its bytes, so an empty but non-null nested message is still written, as a
        // zero-length entry.
        output.WriteRawTag(34);
        output.WriteMessage(Waypoints1);
      }
      if (moveType1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(MoveType1);
      }
      if (finalOrientation1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(FinalOrientation1);
      }
      if (MeleeTargetGUID1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(MeleeTargetGUID1);
      }
      if (RandomSeed1 != 0) {
        // Tag 64 is field 8 as a varint. A negative seed is sign-extended and takes ten bytes.
        output.WriteRawTag(64);
        output.WriteInt32(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        // Tag 74 is field 9, length-delimited.
        output.WriteRawTag(74);
        output.WriteString(InvocationID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each branch mirrors one WriteTo branch and counts one tag byte, since every field number
      // here encodes to a tag below 128.
      if (MessageIndex1 != 0) {
        // ComputeInt32Size gives the varint length: 5 takes 1 byte, 300 takes 2, and any negative
        // value takes 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ActorGUID1.Length != 0) {
        // A string costs a varint length prefix plus its UTF-8 bytes. For example, "abc" is 1 + 3,
        // or 5 bytes with the tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActorGUID1);
      }
      if (AbilityConsumesFiring1 != false) {
        // A true bool is always one tag byte and one value byte.
        size += 1 + 1;
      }
      if (waypoints1_ != null) {
        // A nested message costs its own CalculateSize plus a varint length prefix, so an empty
        // non-null one still adds 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Waypoints1);
      }
      if (moveType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MoveType1);
      }
      if (finalOrientation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FinalOrientation1);
      }
      if (MeleeTargetGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MeleeTargetGUID1);
      }
      if (RandomSeed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AbstractActorMovementInvocationDataContract other) {
      // A null source does nothing.
      if (other == null) {
        return;
      }
      // Scalars and strings overwrite only when the source holds a non-default value. For example,
      // a source with an empty ActorGUID1 leaves the target's GUID unchanged.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.ActorGUID1.Length != 0) {
        ActorGUID1 = other.ActorGUID1;
      }
      if (other.AbilityConsumesFiring1 != false) {
        AbilityConsumesFiring1 = other.AbilityConsumesFiring1;
      }
      if (other.waypoints1_ != null) {
        // Nested messages are merged into the target's own instance, which is created first if
        // absent, rather than replaced. The target never takes over the source's nested reference.
        if (waypoints1_ == null) {
          waypoints1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Waypoints1.MergeFrom(other.Waypoints1);
      }
      if (other.moveType1_ != null) {
        if (moveType1_ == null) {
          moveType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        MoveType1.MergeFrom(other.MoveType1);
      }
      if (other.finalOrientation1_ != null) {
        if (finalOrientation1_ == null) {
          finalOrientation1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        FinalOrientation1.MergeFrom(other.FinalOrientation1);
      }
      if (other.MeleeTargetGUID1.Length != 0) {
        MeleeTargetGUID1 = other.MeleeTargetGUID1;
      }
      if (other.RandomSeed1 != 0) {
        RandomSeed1 = other.RandomSeed1;
      }
      if (other.InvocationID1.Length != 0) {
        InvocationID1 = other.InvocationID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of input or at the nested-message limit. Unknown
      // tags fall to the default branch and are discarded.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ActorGUID1 = input.ReadString();
            break;
          }
          case 24: {
            AbilityConsumesFiring1 = input.ReadBool();
            break;
          }
          case 34: {
            // A repeated occurrence of field 4 merges into the waypoints already read rather than
            // replacing them. This is protobuf's rule for nested messages.
            if (waypoints1_ == null) {
              waypoints1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(waypoints1_);
            break;
          }
          case 42: {
            if (moveType1_ == null) {
              moveType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(moveType1_);
            break;
          }
          case 50: {
            if (finalOrientation1_ == null) {
              finalOrientation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(finalOrientation1_);
            break;
          }
          case 58: {
            // For strings and scalars, a later occurrence simply overwrites an earlier one.
            MeleeTargetGUID1 = input.ReadString();
            break;
          }
          case 64: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          case 74: {
            InvocationID1 = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Holds a single int32 under field 1. An index of 0 is unset and encodes to nothing.
  /// </summary>
  public sealed class ProfileLinkedMessageDataContract : pb::IMessage<ProfileLinkedMessageDataContract> {
    private static readonly pb::MessageParser<ProfileLinkedMessageDataContract> _parser = new pb::MessageParser<ProfileLinkedMessageDataContract>(() => new ProfileLinkedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ProfileLinkedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[339]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileLinkedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileLinkedMessageDataContract(ProfileLinkedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileLinkedMessageDataContract Clone() {
      return new ProfileLinkedMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    /// <summary>
    /// Marked Obsolete, so any use of MessageIndex1 raises an obsolete warning at build time. The
    /// class's own methods still read and write it.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ProfileLinkedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ProfileLinkedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // With one field, equality reduces to comparing the two indexes.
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
      if (MessageIndex1 != 0) {
        // Tag 8 is field 1 as a varint, the same layout ProfileUpgradedMessageDataContract uses,
        // so bytes written by one parse into the other with the same index.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // A set index costs 1 tag byte plus its varint. For example, MessageIndex1 = 200 gives 1 + 2
      // = 3 bytes.
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ProfileLinkedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A zero in the source is skipped, so merging never clears the index.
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
            // Any tag other than 8 is skipped and its data discarded.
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
  /// Same single-field layout as ProfileLinkedMessageDataContract, but it is a separate schema
  /// entry at the next descriptor index. The two are told apart by the type the caller parses with,
  /// not by their bytes.
  /// </summary>
  public sealed class ProfileUpgradedMessageDataContract : pb::IMessage<ProfileUpgradedMessageDataContract> {
    private static readonly pb::MessageParser<ProfileUpgradedMessageDataContract> _parser = new pb::MessageParser<ProfileUpgradedMessageDataContract>(() => new ProfileUpgradedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ProfileUpgradedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[340]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileUpgradedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileUpgradedMessageDataContract(ProfileUpgradedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileUpgradedMessageDataContract Clone() {
      return new ProfileUpgradedMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    /// <summary>
    /// Also marked Obsolete, with the same build-time warning on use. The methods below still rely
    /// on it.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ProfileUpgradedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ProfileUpgradedMessageDataContract other) {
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
      // An unset index leaves the hash at 1, the same as any other empty instance.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Written only when non-zero, with tag 8 for field 1 as a varint.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // This condition must stay in step with WriteTo. Otherwise the length prefix written for
      // this message when nested would disagree with the bytes that follow.
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ProfileUpgradedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // As in the other classes, a zero source value never overwrites.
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
            // If tag 8 repeats, the last value read wins.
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
