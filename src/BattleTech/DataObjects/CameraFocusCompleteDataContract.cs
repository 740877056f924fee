/*
 * Defines four Protocol Buffers message classes that share one pattern: a static parser, a
 * descriptor looked up by position in DataObjectsReflection, plain field properties, and value
 * equality. Data reaches the binary form through CalculateSize and WriteTo, and comes back through
 * MergeFrom(CodedInputStream), which the static Parser drives after building an empty instance.
 * Every field holding its default value (0, 0F, empty string or null sub-message) is left out of
 * hashing, sizing, writing and merging. As a result, a default field on the wire is the same as an
 * absent one. MergeFrom(other) overlays only the non-default fields of another instance onto this
 * one.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Google.Protobuf;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects
{
  #region Messages
  /// <summary>
  /// Carries an int and two strings as fields 1 to 3; the strings can never be null because their
  /// setters reject null and their backing fields start as "".
  /// </summary>
  public sealed class CameraFocusCompleteDataContract : pb::IMessage<CameraFocusCompleteDataContract> {
    /// <summary>
    /// Shared by all callers; the factory lambda gives the parser a fresh empty instance, which it
    /// then fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<CameraFocusCompleteDataContract> _parser = new pb::MessageParser<CameraFocusCompleteDataContract>(() => new CameraFocusCompleteDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CameraFocusCompleteDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks the entry at this fixed position in the descriptor's message list, so the position
      // has to match this type's place in that list or reflection and JSON formatting will
      // describe the wrong message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[353]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Satisfies the non-generic IMessage interface by returning the same static descriptor, so
      // instance and type lookups always agree.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CameraFocusCompleteDataContract() {
    }

    /// <summary>
    /// Copies the backing fields directly; copying the string references is enough because .NET
    /// strings are immutable.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CameraFocusCompleteDataContract(CameraFocusCompleteDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CameraFocusCompleteDataContract Clone() {
      return new CameraFocusCompleteDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Defaults to 0, which is also the value treated as "not set" when writing or merging.
    /// </summary>
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 2;
    /// <summary>
    /// Starts as "" so Length checks in the other members never meet null.
    /// </summary>
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps the invariant that this
        // field is never null; clear it by assigning "" instead.
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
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
      // The as-cast yields null for any other type, and the typed overload returns false for null.
      return Equals(other as CameraFocusCompleteDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CameraFocusCompleteDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same-reference shortcut skips the field comparisons.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // String != in C# compares by value, not by reference.
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts from 1 and XORs in only non-default fields; for example MessageIndex1 = 5 with both
      // strings empty gives 1 ^ 5 = 4, because Int32.GetHashCode returns the value itself.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the JSON form of the message for debugging and logging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 is (field 1 << 3) | wire type 0 (varint); skipping the write when the value is 0
        // is why a zero index never appears on the wire.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // Tag 18 is (2 << 3) | 2, length-delimited, and WriteString emits the UTF-8 byte length
        // before the bytes.
        output.WriteRawTag(18);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        // Tag 26 is (3 << 3) | 2, length-delimited, for field 3.
        output.WriteRawTag(26);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must match what WriteTo emits byte for byte; each present field adds one tag byte plus its
      // payload, so MessageIndex1 = 300 adds 1 + 2 = 3 bytes, and a negative int32 takes a 10-byte
      // varint.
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
    public void MergeFrom(CameraFocusCompleteDataContract other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so this merge can never reset a field back to 0 or "".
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
      // ReadTag returns 0 at the end of the input, which ends the loop; fields may arrive in any
      // order, and a repeated field keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped rather than rejected, so data holding fields this class
            // does not define still parses; those fields are dropped, not kept.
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
  /// Holds only the int MessageIndex1 as field 1, with the same default and merge rules as the
  /// class above.
  /// </summary>
  public sealed class SimStarSystemChangedMessageDataContract : pb::IMessage<SimStarSystemChangedMessageDataContract> {
    private static readonly pb::MessageParser<SimStarSystemChangedMessageDataContract> _parser = new pb::MessageParser<SimStarSystemChangedMessageDataContract>(() => new SimStarSystemChangedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimStarSystemChangedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Uses the next position in the same descriptor list; the position ties this class to its
      // schema entry.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[354]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimStarSystemChangedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimStarSystemChangedMessageDataContract(SimStarSystemChangedMessageDataContract other) : this() {
      // One value-type field, so a field copy gives a fully independent clone.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimStarSystemChangedMessageDataContract Clone() {
      return new SimStarSystemChangedMessageDataContract(this);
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
      return Equals(other as SimStarSystemChangedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimStarSystemChangedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two instances are equal exactly when their indices match.
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Gives 1 when the index is 0, so every default instance hashes the same.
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
        // Same tag 8 (field 1, varint) as above; a 0 index writes no bytes at all, so
        // CalculateSize returns 0.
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
    public void MergeFrom(SimStarSystemChangedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A zero index in other leaves this instance unchanged.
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
            // Tag 8 is the only field read; any other tag falls to SkipLastField.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same single-field shape as the previous class: one int index as field 1, with
  /// identical wire handling.
  /// </summary>
  public sealed class SimGameCameraTransitionCompleteMessageDataContract : pb::IMessage<SimGameCameraTransitionCompleteMessageDataContract> {
    private static readonly pb::MessageParser<SimGameCameraTransitionCompleteMessageDataContract> _parser = new pb::MessageParser<SimGameCameraTransitionCompleteMessageDataContract>(() => new SimGameCameraTransitionCompleteMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameCameraTransitionCompleteMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Resolves its descriptor from the following position in the same list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[355]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameCameraTransitionCompleteMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameCameraTransitionCompleteMessageDataContract(SimGameCameraTransitionCompleteMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameCameraTransitionCompleteMessageDataContract Clone() {
      return new SimGameCameraTransitionCompleteMessageDataContract(this);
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
      return Equals(other as SimGameCameraTransitionCompleteMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameCameraTransitionCompleteMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equality rests on the index alone, since it is the only field.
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
        // Writes tag 8 and then the varint only when the index is non-zero.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // For example MessageIndex1 = 1 gives 1 tag byte + 1 varint byte = 2.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SimGameCameraTransitionCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Non-zero values replace the current one, and zero is ignored.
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
            // Reads field 1 as a varint; a later occurrence overwrites an earlier one.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Combines an int, an EnumMember sub-message, a string and a float as fields 1 to 4; the
  /// sub-message is the only field that can be null.
  /// </summary>
  public sealed class DebugModifyStatMessageDataContract : pb::IMessage<DebugModifyStatMessageDataContract> {
    private static readonly pb::MessageParser<DebugModifyStatMessageDataContract> _parser = new pb::MessageParser<DebugModifyStatMessageDataContract>(() => new DebugModifyStatMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DebugModifyStatMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[356]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DebugModifyStatMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DebugModifyStatMessageDataContract(DebugModifyStatMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      // Clones the sub-message so the copy shares no mutable state with the source; a null stays
      // null.
      Stat1 = other.stat1_ != null ? other.Stat1.Clone() : null;
      gUID1_ = other.gUID1_;
      amount1_ = other.amount1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DebugModifyStatMessageDataContract Clone() {
      return new DebugModifyStatMessageDataContract(this);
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

    /// <summary>Field number for the "Stat1" field.</summary>
    public const int Stat1FieldNumber = 2;
    /// <summary>
    /// Null means "absent", and only a null sub-message is skipped by writing and hashing; an empty
    /// EnumMember is still written.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember stat1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Stat1 {
      get { return stat1_; }
      set {
        stat1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 3;
    /// <summary>
    /// Starts as "" and, like the strings above, is kept non-null by its setter.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Amount1" field.</summary>
    public const int Amount1FieldNumber = 4;
    /// <summary>
    /// 0F counts as "not set", so an explicit zero amount is neither written nor merged.
    /// </summary>
    private float amount1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Amount1 {
      get { return amount1_; }
      set {
        amount1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DebugModifyStatMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DebugModifyStatMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // object.Equals handles null on either side before it delegates to EnumMember's Equals.
      if (!object.Equals(Stat1, other.Stat1)) return false;
      if (GUID1 != other.GUID1) return false;
      // Uses exact float comparison, so amounts must match bit-for-bit in value, not within a
      // tolerance.
      if (Amount1 != other.Amount1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      // The sub-message adds to the hash only when present, using EnumMember's own GetHashCode.
      if (stat1_ != null) hash ^= Stat1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (Amount1 != 0F) hash ^= Amount1.GetHashCode();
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
      if (stat1_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the sub-message's size as a length prefix and then its bytes, under
        // tag 18 = (2 << 3) | 2.
        output.WriteMessage(Stat1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(GUID1);
      }
      if (Amount1 != 0F) {
        // Tag 37 is (4 << 3) | 5, wire type 5 being a fixed 32-bit value, so the float always
        // takes exactly 4 bytes.
        output.WriteRawTag(37);
        output.WriteFloat(Amount1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (stat1_ != null) {
        // ComputeMessageSize includes the length prefix as well as the sub-message body, which
        // matches what WriteMessage emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Stat1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (Amount1 != 0F) {
        // A fixed-width float costs 1 tag byte + 4 data bytes = 5, whatever its value.
        size += 1 + 4;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DebugModifyStatMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      // The sub-message is merged field by field into the existing one instead of being replaced;
      // a new empty EnumMember is created first only when none exists.
      if (other.stat1_ != null) {
        if (stat1_ == null) {
          Stat1 = new global::BattleTech.DataObjects.EnumMember();
        }
        Stat1.MergeFrom(other.Stat1);
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.Amount1 != 0F) {
        Amount1 = other.Amount1;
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
            // Reuses an existing sub-message, so if field 2 appears twice in the input, the second
            // occurrence merges into the first rather than replacing it.
            if (stat1_ == null) {
              Stat1 = new global::BattleTech.DataObjects.EnumMember();
            }
            // ReadMessage reads the length prefix and fills stat1_ in place, which is why stat1_
            // must be non-null by this point.
            input.ReadMessage(stat1_);
            break;
          }
          case 26: {
            GUID1 = input.ReadString();
            break;
          }
          case 37: {
            // Reads the 4-byte fixed float written under tag 37; a later occurrence overwrites an
            // earlier one.
            Amount1 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

  #endregion

}
