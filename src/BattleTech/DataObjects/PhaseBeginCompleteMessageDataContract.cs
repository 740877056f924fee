/*
 * Defines three message types, PhaseBeginCompleteMessageDataContract, PhaseEndMessageDataContract
 * and PhaseEndCompleteMessageDataContract, each holding the same four fields (an int index and
 * three strings) and implementing the Google.Protobuf IMessage contract for binary encoding. A
 * message is filled through its properties, or by its parser, which builds an empty instance and
 * then calls MergeFrom(CodedInputStream). It is written by WriteTo, and CalculateSize must report
 * exactly the bytes that WriteTo emits. A field holding its default (0 or the empty string) is
 * left out of the encoding, the hash and object merges, so a reader cannot tell an unset field
 * from one set to its default. Each type finds its schema by a fixed position in the shared
 * DataObjectsReflection descriptor.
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
  /// Message with fields 1 to 4: an int32 index and three strings. Every field starts at its proto3
  /// default and is emitted only when it differs from that default.
  /// </summary>
  public sealed class PhaseBeginCompleteMessageDataContract : pb::IMessage<PhaseBeginCompleteMessageDataContract> {
    /// <summary>
    /// The parser factory supplies a fresh empty instance for each parse, so parsed messages never
    /// share state with one another.
    /// </summary>
    private static readonly pb::MessageParser<PhaseBeginCompleteMessageDataContract> _parser = new pb::MessageParser<PhaseBeginCompleteMessageDataContract>(() => new PhaseBeginCompleteMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PhaseBeginCompleteMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 229 in the file descriptor's message list must match this type's place in the
      // schema, or reflection and JSON formatting would describe the wrong message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[229]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseBeginCompleteMessageDataContract() {
    }

    /// <summary>
    /// Copy constructor used by Clone. Copying the string references is enough because .NET strings
    /// are immutable, so the clone and the source can never affect each other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseBeginCompleteMessageDataContract(PhaseBeginCompleteMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      turnActorGUID1_ = other.turnActorGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseBeginCompleteMessageDataContract Clone() {
      return new PhaseBeginCompleteMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Backing field for field 1. Zero is the default and is never written to the wire.
    /// </summary>
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "TurnActorGUID1" field.</summary>
    public const int TurnActorGUID1FieldNumber = 2;
    /// <summary>
    /// String fields start as "" rather than null, so WriteTo, CalculateSize and GetHashCode can
    /// read Length without a null check.
    /// </summary>
    private string turnActorGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TurnActorGUID1 {
      get { return turnActorGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule that
        // the serialization methods rely on. To clear a field, assign "".
        turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Routes through the typed overload. Any object that is not this message type becomes null
    /// there and compares unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PhaseBeginCompleteMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PhaseBeginCompleteMessageDataContract other) {
      // A null argument is unequal. The reference check below is only a shortcut, because the
      // field comparisons would also succeed for the same instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Field-by-field value comparison. The string != operator compares ordinal contents, so two
      // separately parsed messages with the same text are equal.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (TurnActorGUID1 != other.TurnActorGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1, and each non-default field is XORed in. Skipping defaults keeps the
      // hash consistent with Equals, because equal messages skip the same fields. For example,
      // MessageIndex1 = 3 with all strings empty gives 1 ^ 3 = 2.
      int hash = 1;
      // int.GetHashCode returns the value itself, so the index enters the hash unchanged.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (TurnActorGUID1.Length != 0) hash ^= TurnActorGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text through the descriptor, for logging and debugging rather than for
      // interchange.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, and a default value writes nothing. A
      // message with every field at its default therefore encodes to zero bytes.
      if (MessageIndex1 != 0) {
        // Tag 8 is (field 1 << 3) | wire type 0 (varint). Field numbers below 16 fit the tag in
        // one byte, which CalculateSize counts as the leading 1.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (TurnActorGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(TurnActorGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must mirror WriteTo branch for branch. If a field is added to one method but not the
      // other, the size prefixes written by enclosing messages no longer match the bytes.
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint length. For example, MessageIndex1 = 5 takes 1 + 1 = 2
        // bytes, and a negative index takes 1 + 10 = 11 bytes, because int32 values are
        // sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (TurnActorGUID1.Length != 0) {
        // One tag byte plus a length prefix plus the UTF-8 bytes. For example, "abc" takes 1 + 1 +
        // 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TurnActorGUID1);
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
    public void MergeFrom(PhaseBeginCompleteMessageDataContract other) {
      // Merging a null message is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite this message. A merge can therefore set fields but never
      // reset one to 0 or "", because those look the same as "not present".
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.TurnActorGUID1.Length != 0) {
        TurnActorGUID1 = other.TurnActorGUID1;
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
      // ReadTag returns 0 at the end of the input or the current length limit, which ends the
      // loop. If a tag repeats, the last value read wins, the same as MergeFrom(other).
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Fields this type does not know are skipped and discarded, not kept. Re-serializing
            // such a message drops them.
            input.SkipLastField();
            break;
          case 8: {
            // Tag 8 is field 1 as a varint. Tags 18, 26 and 34 below are fields 2 to 4 with wire
            // type 2 (length-delimited).
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            // ReadString returns a non-null string, so the CheckNotNull in the setter always
            // passes here.
            TurnActorGUID1 = input.ReadString();
            break;
          }
          case 26: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Same four-field layout and wire encoding as PhaseBeginCompleteMessageDataContract. Only the
  /// descriptor position differs, so bytes from one type parse into the other without error.
  /// </summary>
  public sealed class PhaseEndMessageDataContract : pb::IMessage<PhaseEndMessageDataContract> {
    private static readonly pb::MessageParser<PhaseEndMessageDataContract> _parser = new pb::MessageParser<PhaseEndMessageDataContract>(() => new PhaseEndMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PhaseEndMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 230 in the shared message list ties this type to its schema entry, and it must
      // stay in step with the descriptor's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[230]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseEndMessageDataContract() {
    }

    /// <summary>
    /// Clone relies on this constructor. Sharing the immutable strings gives a fully independent
    /// copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseEndMessageDataContract(PhaseEndMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      turnActorGUID1_ = other.turnActorGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseEndMessageDataContract Clone() {
      return new PhaseEndMessageDataContract(this);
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

    /// <summary>Field number for the "TurnActorGUID1" field.</summary>
    public const int TurnActorGUID1FieldNumber = 2;
    private string turnActorGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TurnActorGUID1 {
      get { return turnActorGUID1_; }
      set {
        turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Accepts any object. A different message type, even one with identical fields, converts to
    /// null and compares unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PhaseEndMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PhaseEndMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (TurnActorGUID1 != other.TurnActorGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The XOR of non-default field hashes, seeded with 1, matches Equals because defaults are
      // skipped on both sides.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (TurnActorGUID1.Length != 0) hash ^= TurnActorGUID1.GetHashCode();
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
      // Writes tags 8, 18, 26 and 34 in field order, and only for non-default values.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (TurnActorGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(TurnActorGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The per-field sizes here must stay identical to what WriteTo emits.
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (TurnActorGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TurnActorGUID1);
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
    public void MergeFrom(PhaseEndMessageDataContract other) {
      // Null input leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.TurnActorGUID1.Length != 0) {
        TurnActorGUID1 = other.TurnActorGUID1;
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
      // The loop runs until ReadTag reports 0 at the end of the current input.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped so that newer senders with extra fields can still be read.
            // The skipped data is lost.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            TurnActorGUID1 = input.ReadString();
            break;
          }
          case 26: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            // Tag 34 is field 4, length-delimited. A later occurrence overwrites an earlier one.
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A third message with the same fields and encoding as the two types above. Only the descriptor
  /// position separates it from them.
  /// </summary>
  public sealed class PhaseEndCompleteMessageDataContract : pb::IMessage<PhaseEndCompleteMessageDataContract> {
    private static readonly pb::MessageParser<PhaseEndCompleteMessageDataContract> _parser = new pb::MessageParser<PhaseEndCompleteMessageDataContract>(() => new PhaseEndCompleteMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PhaseEndCompleteMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 231 in the shared descriptor's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[231]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseEndCompleteMessageDataContract() {
    }

    /// <summary>
    /// Field-by-field copy used by Clone. The strings are shared safely because they cannot be
    /// mutated.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseEndCompleteMessageDataContract(PhaseEndCompleteMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      turnActorGUID1_ = other.turnActorGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseEndCompleteMessageDataContract Clone() {
      return new PhaseEndCompleteMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    /// <summary>
    /// The int32 index. Zero counts as unset for encoding, hashing and merging.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "TurnActorGUID1" field.</summary>
    public const int TurnActorGUID1FieldNumber = 2;
    private string turnActorGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TurnActorGUID1 {
      get { return turnActorGUID1_; }
      set {
        turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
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
      return Equals(other as PhaseEndCompleteMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PhaseEndCompleteMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (TurnActorGUID1 != other.TurnActorGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Each field's hash is XORed into the seed of 1 only when the field is non-default. For
      // example, TurnActorGUID1 = "" leaves the hash unchanged.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (TurnActorGUID1.Length != 0) hash ^= TurnActorGUID1.GetHashCode();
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
      // A default-valued field produces no bytes, so an all-default message encodes as nothing.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (TurnActorGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(TurnActorGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // One tag byte per present field plus its payload size, matching WriteTo exactly.
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (TurnActorGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TurnActorGUID1);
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
    public void MergeFrom(PhaseEndCompleteMessageDataContract other) {
      // Null is ignored, and non-default fields from the other message overwrite the ones here.
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.TurnActorGUID1.Length != 0) {
        TurnActorGUID1 = other.TurnActorGUID1;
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
      // Reads tag by tag until ReadTag returns 0.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown fields are consumed and dropped, so the loop stays aligned on the next tag.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            TurnActorGUID1 = input.ReadString();
            break;
          }
          case 26: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            // Field 4 string. ReadString never returns null, so the setter check cannot throw
            // here.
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
