/*
 * Defines five protobuf message classes in the BattleTech.DataObjects namespace, each turning a
 * small set of fields into the protobuf wire format and back. Every class pairs a static parser
 * and a descriptor looked up by position in DataObjectsReflection with the same cycle. Properties
 * hold the values, CalculateSize and WriteTo emit only fields that differ from their default, and
 * MergeFrom reads tags from a CodedInputStream until it returns 0. Scalar and string fields follow
 * proto3 rules, so zero and empty strings are never written and never overwrite anything on merge.
 * sListDataContract is the only class that nests another message, a FlattenedArray, which is
 * merged in place rather than replaced.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// Holds a single int32 field, number 1, carried as a varint under tag 8. An instance with
  /// AttackPhase1 of 0 serializes to zero bytes and parses back equal to a fresh instance.
  /// </summary>
  public sealed class MeleeRevengeRecordDataContract : pb::IMessage<MeleeRevengeRecordDataContract> {
    /// <summary>
    /// The factory lambda gives the shared parser a fresh empty instance for each parse, so parsed
    /// messages start from defaults before MergeFrom fills them in.
    /// </summary>
    private static readonly pb::MessageParser<MeleeRevengeRecordDataContract> _parser = new pb::MessageParser<MeleeRevengeRecordDataContract>(() => new MeleeRevengeRecordDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MeleeRevengeRecordDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 459 is a position in the reflection descriptor's message list. It must match where
      // this message sits there, or descriptor-based tools, such as the JSON formatter used by
      // ToString, will read the wrong fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[459]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // An explicit interface member, so code that holds only an IMessage reaches the same static
      // descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MeleeRevengeRecordDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MeleeRevengeRecordDataContract(MeleeRevengeRecordDataContract other) : this() {
      // Copying the field gives a full copy because int is a value type, so the new instance
      // shares nothing with other.
      attackPhase1_ = other.attackPhase1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MeleeRevengeRecordDataContract Clone() {
      return new MeleeRevengeRecordDataContract(this);
    }

    /// <summary>
    /// The field number combines with varint wire type 0 into tag (1 &lt;&lt; 3) | 0 = 8, which
    /// WriteTo and the parser switch both hard-code. Changing one without the others breaks round
    /// trips.
    /// </summary>
    public const int AttackPhase1FieldNumber = 1;
    private int attackPhase1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttackPhase1 {
      get { return attackPhase1_; }
      set {
        attackPhase1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any object that is not this type, including a
      // DropshipMessageDataContract, into null, and the typed overload reports null as unequal.
      return Equals(other as MeleeRevengeRecordDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MeleeRevengeRecordDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The identity check is only a shortcut; comparing the fields below would give the same
      // answer.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AttackPhase1 != other.AttackPhase1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in each non-default field, so a default instance hashes to
      // 1. Instances that Equals calls equal get the same hash, because default fields are skipped
      // on both sides.
      int hash = 1;
      if (AttackPhase1 != 0) hash ^= AttackPhase1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // ToDiagnosticString renders JSON through the descriptor, so the output suits logs and
      // debugging rather than the wire.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Skipping 0 follows proto3: a missing field reads back as 0, so a default message writes
      // nothing. For example, AttackPhase1 = 5 writes the bytes 8 and 5.
      if (AttackPhase1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AttackPhase1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AttackPhase1 != 0) {
        // One byte for the tag plus the varint length of the value: 5 gives 1 + 1 = 2, 300 gives 1
        // + 2 = 3, and any negative value is sign-extended to 10 bytes, giving 11. This must agree
        // with WriteTo, since callers size buffers from it.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackPhase1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MeleeRevengeRecordDataContract other) {
      // A null source is ignored rather than throwing, leaving this instance unchanged.
      if (other == null) {
        return;
      }
      // A 0 in other cannot be told apart from an unset field, so it never clears a nonzero value
      // already held here.
      if (other.AttackPhase1 != 0) {
        AttackPhase1 = other.AttackPhase1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag yields 0 when the input is exhausted, which ends the loop. If the same tag appears
      // twice, the later value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags this class does not declare are skipped and discarded, so they are not kept
            // when this instance is written back out.
            input.SkipLastField();
            break;
          case 8: {
            // ReadInt32 reads a varint back into an int, accepting the 10-byte sign-extended form
            // that WriteInt32 produces for negatives.
            AttackPhase1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries an int index and two strings under field numbers 1 to 3. Its fields, tags and wire
  /// layout match DropshipLandedMessageDataContract exactly, so bytes written by one parse cleanly
  /// as the other, while Equals still treats the two types as different.
  /// </summary>
  public sealed class DropshipMessageDataContract : pb::IMessage<DropshipMessageDataContract> {
    private static readonly pb::MessageParser<DropshipMessageDataContract> _parser = new pb::MessageParser<DropshipMessageDataContract>(() => new DropshipMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DropshipMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[460]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DropshipMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DropshipMessageDataContract(DropshipMessageDataContract other) : this() {
      // Strings are immutable, so sharing the references gives an independent copy with no cloning
      // needed.
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DropshipMessageDataContract Clone() {
      return new DropshipMessageDataContract(this);
    }

    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    public const int ActingObjectGuid1FieldNumber = 2;
    /// <summary>
    /// The field starts as an empty string rather than null, and the setter rejects null, so the
    /// Length checks in the other methods never meet a null.
    /// </summary>
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null; assign an empty string to clear the
        // field instead.
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AffectedObjectGuid1FieldNumber = 3;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DropshipMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DropshipMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // String != compares characters ordinally, not references, so two equal texts from separate
      // parses still match.
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      // An empty string is skipped just like an unset one, which keeps the hash consistent with
      // Equals.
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
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // Tag 18 is field 2 with the length-delimited wire type 2, (2 << 3) | 2; field 3 gives 26
        // the same way.
        output.WriteRawTag(18);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes, not the char count:
        // "abc" gives 1 + 3 = 4, so with the tag byte the field takes 5 bytes. Non-ASCII
        // characters take 2 to 4 bytes each.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DropshipMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      // An empty string in other leaves the existing value in place, so merging cannot clear a
      // string; set the property directly to do that.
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
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 26: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same three fields and tags as DropshipMessageDataContract but its own descriptor at
  /// index 461. A change to one class's fields does not carry over to the other.
  /// </summary>
  public sealed class DropshipLandedMessageDataContract : pb::IMessage<DropshipLandedMessageDataContract> {
    private static readonly pb::MessageParser<DropshipLandedMessageDataContract> _parser = new pb::MessageParser<DropshipLandedMessageDataContract>(() => new DropshipLandedMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DropshipLandedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[461]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DropshipLandedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DropshipLandedMessageDataContract(DropshipLandedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DropshipLandedMessageDataContract Clone() {
      return new DropshipLandedMessageDataContract(this);
    }

    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    public const int ActingObjectGuid1FieldNumber = 2;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AffectedObjectGuid1FieldNumber = 3;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Because of the as cast, a DropshipMessageDataContract with identical values is never equal
      // to an instance of this class.
      return Equals(other as DropshipLandedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DropshipLandedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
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
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    /// <summary>
    /// Worked example: MessageIndex1 = 3, ActingObjectGuid1 = "ab" and an empty AffectedObjectGuid1
    /// give 2 + (1 + 1 + 2) = 6. That matches the six bytes WriteTo emits: 8, 3, 18, 2, then the
    /// two letters.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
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
    public void MergeFrom(DropshipLandedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Same proto3 merge rule as the other classes: only nonzero values and non-empty strings
      // from other replace what is here.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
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
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 26: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries four fields: two int32 varints (numbers 1 and 3) and two strings (numbers 2 and 4).
  /// WriteTo emits them in field-number order, while the parser switch accepts them in any order.
  /// </summary>
  public sealed class MoraleDefendInvocationDataContract : pb::IMessage<MoraleDefendInvocationDataContract> {
    private static readonly pb::MessageParser<MoraleDefendInvocationDataContract> _parser = new pb::MessageParser<MoraleDefendInvocationDataContract>(() => new MoraleDefendInvocationDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MoraleDefendInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[462]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MoraleDefendInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MoraleDefendInvocationDataContract(MoraleDefendInvocationDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      sourceGUID1_ = other.sourceGUID1_;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MoraleDefendInvocationDataContract Clone() {
      return new MoraleDefendInvocationDataContract(this);
    }

    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    public const int SourceGUID1FieldNumber = 2;
    private string sourceGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SourceGUID1 {
      get { return sourceGUID1_; }
      set {
        sourceGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int RandomSeed1FieldNumber = 3;
    /// <summary>
    /// A seed of 0 cannot be told apart from an unset seed: it is not written, and MergeFrom from
    /// another message never copies it over a nonzero seed.
    /// </summary>
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    public const int InvocationID1FieldNumber = 4;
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
      return Equals(other as MoraleDefendInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MoraleDefendInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (SourceGUID1 != other.SourceGUID1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (SourceGUID1.Length != 0) hash ^= SourceGUID1.GetHashCode();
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
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (SourceGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(SourceGUID1);
      }
      if (RandomSeed1 != 0) {
        // Tag 24 is field 3 as a varint, (3 << 3) | 0, and tag 34 is field 4 length-delimited, (4
        // << 3) | 2. These must stay in step with the cases in MergeFrom(CodedInputStream).
        output.WriteRawTag(24);
        output.WriteInt32(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(InvocationID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (SourceGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SourceGUID1);
      }
      if (RandomSeed1 != 0) {
        // A negative seed such as -1 costs 1 + 10 = 11 bytes here, because int32 varints
        // sign-extend to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MoraleDefendInvocationDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.SourceGUID1.Length != 0) {
        SourceGUID1 = other.SourceGUID1;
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
            SourceGUID1 = input.ReadString();
            break;
          }
          case 24: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          case 34: {
            InvocationID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps one FlattenedArray message as field 1. Unlike the scalar fields, presence is tracked by
  /// null: an empty but non-null FlattenedArray is still written, while null writes nothing.
  /// </summary>
  public sealed class sListDataContract : pb::IMessage<sListDataContract> {
    private static readonly pb::MessageParser<sListDataContract> _parser = new pb::MessageParser<sListDataContract>(() => new sListDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sListDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[463]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sListDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sListDataContract(sListDataContract other) : this() {
      // The source's Data1 goes through its Clone rather than being shared by reference; a null
      // Data1 stays null.
      Data1 = other.data1_ != null ? other.Data1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sListDataContract Clone() {
      return new sListDataContract(this);
    }

    public const int Data1FieldNumber = 1;
    /// <summary>
    /// There is no initializer and no null check in the setter, because null is the valid absent
    /// state and every method tests data1_ before use.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray data1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray Data1 {
      get { return data1_; }
      set {
        data1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as sListDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(sListDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a single null as unequal, and otherwise defers
      // to FlattenedArray's own Equals.
      if (!object.Equals(Data1, other.Data1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A null Data1 adds nothing, so such an instance hashes to 1, the same as a default instance
      // of the other classes.
      if (data1_ != null) hash ^= Data1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (data1_ != null) {
        // Tag 10 is field 1 length-delimited, (1 << 3) | 2. WriteMessage writes the nested
        // message's length and then its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Data1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (data1_ != null) {
        // ComputeMessageSize adds the length prefix to the nested size, so a nested message of
        // size 0 still costs 1 + 1 = 2 bytes here.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Data1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(sListDataContract other) {
      if (other == null) {
        return;
      }
      if (other.data1_ != null) {
        // Merges into the existing nested object instead of replacing it, so fields set here and
        // left default in other survive. A null Data1 is first replaced with a new empty
        // FlattenedArray to merge into.
        if (data1_ == null) {
          Data1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Data1.MergeFrom(other.Data1);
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
          case 10: {
            // Parsing follows the same in-place rule: if tag 10 appears twice, the second
            // occurrence is merged into the object built from the first rather than discarding it.
            if (data1_ == null) {
              Data1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(Data1);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
