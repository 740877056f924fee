/*
 * Defines three protocol buffer message types with the same shape: one int index and three string
 * identifiers. They differ only in their type and in their position in the shared descriptor
 * table. Each type reads through its static Parser, which builds an empty instance and fills it
 * via MergeFrom, and writes through WriteTo, whose byte count CalculateSize must match exactly.
 * Fields left at zero or the empty string are not written, do not overwrite set values when
 * merging, and add nothing to the hash. As a result, a default field and an absent one look the
 * same.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// A mutable holder for one int and three strings; a new instance starts with 0 and empty strings
  /// until a setter, MergeFrom or the parser fills it.
  /// </summary>
  public sealed class RoundBeginMessageDataContract : pb::IMessage<RoundBeginMessageDataContract> {
    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Encoded as a signed varint, so a negative value is sign-extended to 64 bits and costs ten
    /// bytes on the wire.
    /// </summary>
    private int messageIndex1_;

    /// <summary>Field number for the "TurnActorGUID1" field.</summary>
    public const int TurnActorGUID1FieldNumber = 2;
    /// <summary>
    /// Starts as the empty string rather than null, so the Length checks in WriteTo, CalculateSize,
    /// GetHashCode and MergeFrom can never hit null; the setter keeps that rule.
    /// </summary>
    private string turnActorGUID1_ = "";

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";

    /// <summary>
    /// A single instance is shared by all callers; its factory yields a blank message that the
    /// parser then fills through MergeFrom(CodedInputStream), so every parse starts from defaults.
    /// </summary>
    private static readonly pb::MessageParser<RoundBeginMessageDataContract> _parser = new pb::MessageParser<RoundBeginMessageDataContract>(() => new RoundBeginMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RoundBeginMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks this type up at position 226 in the shared descriptor's message list; if that
      // position held another message, reflection and JSON formatting would describe the wrong
      // fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[226]; }
    }

    /// <summary>
    /// Satisfies IMessage by returning the same static descriptor, so lookups through an instance
    /// and through the type agree.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoundBeginMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoundBeginMessageDataContract(RoundBeginMessageDataContract other) : this() {
      // Copying string references is enough here because .NET strings are immutable, so the copy
      // and its source cannot change each other afterwards.
      messageIndex1_ = other.messageIndex1_;
      turnActorGUID1_ = other.turnActorGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoundBeginMessageDataContract Clone() {
      // Relies on the copy constructor, so the clone holds the same four values and equals the
      // source.
      return new RoundBeginMessageDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        // Any int is accepted, including zero, but zero is then treated as unset by WriteTo,
        // MergeFrom and GetHashCode.
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TurnActorGUID1 {
      get { return turnActorGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps the
        // empty-string-means-unset invariant that the rest of the class depends on.
        turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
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
      // The as cast yields null for any other type, which the typed overload then reports as
      // unequal.
      return Equals(other as RoundBeginMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RoundBeginMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Every field is compared, defaults included; string != compares text by value, so separate
      // string objects with the same characters count as equal.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (TurnActorGUID1 != other.TurnActorGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only non-default fields, so a blank message hashes to 1;
      // because XOR ignores order, Acting "a" with Affected "b" hashes the same as the swapped
      // pair.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (TurnActorGUID1.Length != 0) hash ^= TurnActorGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text for logs and debugging, not a wire format to parse back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is skipped, following proto3 defaults, so a reader sees the field as absent and keeps
      // its own default of 0.
      if (MessageIndex1 != 0) {
        // Tag 8 is field number 1 shifted left three bits, combined with wire type 0 (varint): (1
        // << 3) | 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (TurnActorGUID1.Length != 0) {
        // 18 is (2 << 3) | 2; wire type 2 marks a length-prefixed value, and 26 and 34 follow the
        // same rule for fields 3 and 4.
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
      // Must count exactly what WriteTo writes; each present field costs one tag byte, since every
      // tag is below 128, plus its payload. Example: MessageIndex1 = 300 gives 1 + 2 = 3,
      // TurnActorGUID1 = "abc" gives 1 + (1 + 3) = 5, total 8.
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
    public void MergeFrom(RoundBeginMessageDataContract other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging can never reset a field to 0 or empty;
      // assign the property directly for that.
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
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and dropped, including a known field number sent with
            // another wire type, so such data does not survive a round trip.
            input.SkipLastField();
            break;
          case 8: {
            // If a tag appears twice, the later read overwrites the earlier one, so the last
            // occurrence wins.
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
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same field numbers, tags and wire handling as RoundBeginMessageDataContract, so bytes
  /// written by either type parse without loss as the other; only the type and descriptor position
  /// differ.
  /// </summary>
  public sealed class RoundBeginCompleteMessageDataContract : pb::IMessage<RoundBeginCompleteMessageDataContract> {
    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Holds the int carried under tag 8; it stays 0 when the input omits that tag.
    /// </summary>
    private int messageIndex1_;

    /// <summary>Field number for the "TurnActorGUID1" field.</summary>
    public const int TurnActorGUID1FieldNumber = 2;
    private string turnActorGUID1_ = "";

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";

    /// <summary>
    /// A parse through this instance fills a fresh object, so parsed messages share no state with
    /// each other.
    /// </summary>
    private static readonly pb::MessageParser<RoundBeginCompleteMessageDataContract> _parser = new pb::MessageParser<RoundBeginCompleteMessageDataContract>(() => new RoundBeginCompleteMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RoundBeginCompleteMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 227 in the same shared list; reflection for this type depends on that entry
      // matching these four fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[227]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoundBeginCompleteMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoundBeginCompleteMessageDataContract(RoundBeginCompleteMessageDataContract other) : this() {
      // A field-by-field copy with no deep copying needed, since the only members are an int and
      // immutable strings.
      messageIndex1_ = other.messageIndex1_;
      turnActorGUID1_ = other.turnActorGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoundBeginCompleteMessageDataContract Clone() {
      return new RoundBeginCompleteMessageDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TurnActorGUID1 {
      get { return turnActorGUID1_; }
      set {
        // Rejects null as the other string setters do, so MergeFrom and the parser can assign read
        // values without extra checks.
        turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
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
      return Equals(other as RoundBeginCompleteMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RoundBeginCompleteMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Because Equals checks every field while the hash skips defaults, an all-default instance
      // equals only another all-default one, and both hash to 1.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (TurnActorGUID1 != other.TurnActorGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Equal messages always produce equal hashes, because both sides skip exactly the same
      // default fields.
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
      // Fields are written in field-number order; the reading loop accepts any order, but the set
      // of fields written here must stay in step with CalculateSize.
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
      // A negative index is costly: MessageIndex1 = -1 counts 1 tag byte + 10 varint bytes = 11.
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
    public void MergeFrom(RoundBeginCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      // With other.MessageIndex1 = 0 and this.MessageIndex1 = 7, the merge leaves 7 in place.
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
      // Reading ends on tag 0, so input is consumed up to its end or its current length limit, and
      // fields not present keep their earlier values.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Skipping unknown tags lets input that carries extra field numbers still parse,
            // keeping only the four fields this type knows.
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
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A third message with the identical four-field layout, found at descriptor position 228; its
  /// bytes are interchangeable with those of the two types above.
  /// </summary>
  public sealed class PhaseBeginMessageDataContract : pb::IMessage<PhaseBeginMessageDataContract> {
    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;

    /// <summary>Field number for the "TurnActorGUID1" field.</summary>
    public const int TurnActorGUID1FieldNumber = 2;
    private string turnActorGUID1_ = "";

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";

    /// <summary>
    /// The factory gives a blank object, so fields the input leaves out keep 0 or the empty string.
    /// </summary>
    private static readonly pb::MessageParser<PhaseBeginMessageDataContract> _parser = new pb::MessageParser<PhaseBeginMessageDataContract>(() => new PhaseBeginMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PhaseBeginMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Indexes the shared message list at 228; that position must hold this message for
      // reflection-based tools to read it correctly.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[228]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseBeginMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseBeginMessageDataContract(PhaseBeginMessageDataContract other) : this() {
      // Copies values only; later changes to either object do not reach the other.
      messageIndex1_ = other.messageIndex1_;
      turnActorGUID1_ = other.turnActorGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PhaseBeginMessageDataContract Clone() {
      return new PhaseBeginMessageDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TurnActorGUID1 {
      get { return turnActorGUID1_; }
      set {
        // A null assignment throws here rather than being stored, so Length can later be read
        // safely.
        turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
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
      return Equals(other as PhaseBeginMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PhaseBeginMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the index first, then the three strings in field order; the first mismatch
      // returns false.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (TurnActorGUID1 != other.TurnActorGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR of the non-default field hashes on top of 1; string hashes can vary between runs of
      // the process, so this value should not be stored or sent.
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
      // Writing is guarded per field, so an all-default message writes zero bytes and
      // CalculateSize returns 0.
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
      // An empty string adds nothing, while a one-character ASCII value adds 1 tag + 1 length + 1
      // data byte = 3.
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
    public void MergeFrom(PhaseBeginMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Non-default values are copied one by one, so a partly filled source only updates the
      // fields it sets.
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
      // Each pass reads one tag and dispatches on it; the loop runs until ReadTag returns 0.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // SkipLastField uses the wire type in the tag just read to step past that value, so
            // parsing continues with the next tag.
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
            // Tag 34 is (4 << 3) | 2, the length-prefixed string for field 4; ReadString reads the
            // length and then decodes that many UTF-8 bytes.
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
