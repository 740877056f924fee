#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Message with five fields: two ints (MessageIndex1 and RandomSeed1) and three strings
  /// (SourceGUID1, TargetGUID1 and InvocationID1), numbered 1 to 5 on the wire.
  /// </summary>
  public sealed class SensorLockInvocationDataContract : pb::IMessage<SensorLockInvocationDataContract> {
    /// <summary>
    /// One shared parser per class; its factory yields an empty instance, which the parser then
    /// fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SensorLockInvocationDataContract> _parser = new pb::MessageParser<SensorLockInvocationDataContract>(() => new SensorLockInvocationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SensorLockInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 332 is this message's position in the reflection descriptor's message list; the four
      // classes below use 333 to 336 in order, so changing an index detaches a class from its
      // schema.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[332]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Routes the interface property to the static descriptor, so reflection-based code such as
      // the JsonFormatter call in ToString sees the same schema as static callers.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SensorLockInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SensorLockInvocationDataContract(SensorLockInvocationDataContract other) : this() {
      // Copies field by field; the strings are immutable, so sharing their references still gives
      // a clone whose later changes never reach the original.
      messageIndex1_ = other.messageIndex1_;
      sourceGUID1_ = other.sourceGUID1_;
      targetGUID1_ = other.targetGUID1_;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SensorLockInvocationDataContract Clone() {
      return new SensorLockInvocationDataContract(this);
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

    /// <summary>Field number for the "SourceGUID1" field.</summary>
    public const int SourceGUID1FieldNumber = 2;
    /// <summary>
    /// Strings start as "" rather than null, and the setters reject null, so the Length checks in
    /// hashing, writing and merging can never dereference null.
    /// </summary>
    private string sourceGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SourceGUID1 {
      get { return sourceGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so a caller that wants to clear the
        // field must assign "" instead.
        sourceGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TargetGUID1" field.</summary>
    public const int TargetGUID1FieldNumber = 3;
    private string targetGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetGUID1 {
      get { return targetGUID1_; }
      set {
        targetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RandomSeed1" field.</summary>
    public const int RandomSeed1FieldNumber = 4;
    /// <summary>
    /// A seed of 0 equals the default and is never written, so a receiver cannot tell an explicit 0
    /// seed from one that was never set.
    /// </summary>
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    /// <summary>Field number for the "InvocationID1" field.</summary>
    public const int InvocationID1FieldNumber = 5;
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
      return Equals(other as SensorLockInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SensorLockInvocationDataContract other) {
      // A null argument, including one from the object overload whose "as" cast failed, is
      // unequal; same reference is equal; otherwise every field must match, with strings compared
      // by ordinal value.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (SourceGUID1 != other.SourceGUID1) return false;
      if (TargetGUID1 != other.TargetGUID1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field; equal messages skip the same
      // fields, so they hash alike. Example: only MessageIndex1 = 7 set gives 1 ^ 7 = 6.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (SourceGUID1.Length != 0) hash ^= SourceGUID1.GetHashCode();
      if (TargetGUID1.Length != 0) hash ^= TargetGUID1.GetHashCode();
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
      // Fields go out in ascending number order, each as a tag byte then its value; a tag is field
      // number shifted left 3 OR wire type, so field 1 as varint is 8 and field 2 length-delimited
      // is (2 << 3) | 2 = 18.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (SourceGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(SourceGUID1);
      }
      if (TargetGUID1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TargetGUID1);
      }
      if (RandomSeed1 != 0) {
        output.WriteRawTag(32);
        // Tag 32 is field 4 as varint; a negative seed is sign-extended and takes ten varint
        // bytes.
        output.WriteInt32(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        output.WriteRawTag(42);
        // Tag 42 is field 5 length-delimited; WriteString emits the UTF-8 byte length and then the
        // bytes.
        output.WriteString(InvocationID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each guard here must match its counterpart in WriteTo, or the size disagrees with the
      // bytes written. The leading 1 is the single tag byte. Example: MessageIndex1 = 5 and
      // SourceGUID1 = "abc" give (1 + 1) + (1 + 1 + 3) = 7.
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (SourceGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SourceGUID1);
      }
      if (TargetGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetGUID1);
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
    public void MergeFrom(SensorLockInvocationDataContract other) {
      // A null source is a no-op; only non-default source values overwrite, so a merge can never
      // reset a field here to 0 or "".
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.SourceGUID1.Length != 0) {
        SourceGUID1 = other.SourceGUID1;
      }
      if (other.TargetGUID1.Length != 0) {
        TargetGUID1 = other.TargetGUID1;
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
      // ReadTag returns 0 at end of input, which ends the loop. Each case simply assigns, so a
      // field repeated in the input keeps its last value, and read strings pass through the
      // null-checking setters.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed, including a known field number arriving with another wire type,
            // is skipped and not stored, so writing this message again drops it.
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
          case 26: {
            TargetGUID1 = input.ReadString();
            break;
          }
          case 32: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          case 42: {
            InvocationID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with MessageIndex1 and two strings, ActingObjectGuid1 and AffectedObjectGuid1,
  /// numbered 1 to 3.
  /// </summary>
  public sealed class ActorPhaseInfoChangedDataContract : pb::IMessage<ActorPhaseInfoChangedDataContract> {
    private static readonly pb::MessageParser<ActorPhaseInfoChangedDataContract> _parser = new pb::MessageParser<ActorPhaseInfoChangedDataContract>(() => new ActorPhaseInfoChangedDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActorPhaseInfoChangedDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 333 in the shared descriptor's message list, directly after the sensor lock
      // message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[333]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorPhaseInfoChangedDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorPhaseInfoChangedDataContract(ActorPhaseInfoChangedDataContract other) : this() {
      // Field-by-field copy; shared string references stay safe to share because strings are
      // immutable.
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorPhaseInfoChangedDataContract Clone() {
      return new ActorPhaseInfoChangedDataContract(this);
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

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 2;
    /// <summary>
    /// Defaults to "" and, through the setter's CheckNotNull, never holds null, which the Length
    /// checks below depend on.
    /// </summary>
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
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
        // Throws ArgumentNullException on null instead of storing it.
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ActorPhaseInfoChangedDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActorPhaseInfoChangedDataContract other) {
      // Null is unequal and the same reference is equal; otherwise all three fields are compared,
      // strings by ordinal value.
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
      // Same scheme as above: 1 XOR the hashes of non-default fields, so a fresh instance hashes
      // to 1.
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
      // Uses tags 8, 18 and 26 with the same int, string, string layout as fields 1 to 3 of the
      // sensor lock message, so those bytes would also parse as that type.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: only AffectedObjectGuid1 set to 200 ASCII characters gives 1 tag byte + 2 length
      // bytes + 200 data bytes = 203.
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
    public void MergeFrom(ActorPhaseInfoChangedDataContract other) {
      // Null is ignored and empty or zero source values never overwrite, so this merge only fills
      // in or replaces fields.
      if (other == null) {
        return;
      }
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
      // Reads until ReadTag returns 0; a repeated tag overwrites, so the last occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unlisted tags, including field numbers above 3, are skipped and lost.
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
  /// Message with only MessageIndex1; at its default of 0 it serializes to zero bytes.
  /// </summary>
  public sealed class SaveManagerAvailableDataContract : pb::IMessage<SaveManagerAvailableDataContract> {
    private static readonly pb::MessageParser<SaveManagerAvailableDataContract> _parser = new pb::MessageParser<SaveManagerAvailableDataContract>(() => new SaveManagerAvailableDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SaveManagerAvailableDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 334 in the shared descriptor's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[334]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveManagerAvailableDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveManagerAvailableDataContract(SaveManagerAvailableDataContract other) : this() {
      // The only state is one int, so copying it makes the clone fully independent.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveManagerAvailableDataContract Clone() {
      return new SaveManagerAvailableDataContract(this);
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
      return Equals(other as SaveManagerAvailableDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SaveManagerAvailableDataContract other) {
      // Null is unequal and the same reference is equal; otherwise only MessageIndex1 decides.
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
      // A default instance hashes to 1; with MessageIndex1 = 4 the hash is 1 ^ 4 = 5.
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
      // A value of 0 writes nothing, so the payload is empty.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: MessageIndex1 = 300 needs a two-byte varint, so 1 + 2 = 3.
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SaveManagerAvailableDataContract other) {
      if (other == null) {
        return;
      }
      // Merging from an instance whose MessageIndex1 is 0 leaves this one unchanged.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Empty input leaves MessageIndex1 at 0, the same as a sender that wrote the value 0.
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

  /// <summary>
  /// Same single-field shape as SaveManagerAvailableDataContract, so equal MessageIndex1 values
  /// give identical bytes; only the parser the receiver picks decides which type results.
  /// </summary>
  public sealed class SaveManagerBusyDataContract : pb::IMessage<SaveManagerBusyDataContract> {
    private static readonly pb::MessageParser<SaveManagerBusyDataContract> _parser = new pb::MessageParser<SaveManagerBusyDataContract>(() => new SaveManagerBusyDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SaveManagerBusyDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 335 in the shared descriptor's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[335]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveManagerBusyDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveManagerBusyDataContract(SaveManagerBusyDataContract other) : this() {
      // Copies the one int, giving a fully independent clone.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveManagerBusyDataContract Clone() {
      return new SaveManagerBusyDataContract(this);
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
      return Equals(other as SaveManagerBusyDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SaveManagerBusyDataContract other) {
      // Null is unequal, the same reference is equal, and otherwise MessageIndex1 alone decides.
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
      // A default instance hashes to 1, which matches how Equals treats any two default instances.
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
      // Field 1 as varint gives tag 8; nothing is written when the value is 0.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: MessageIndex1 = 5 gives 1 + 1 = 2; a negative value gives 1 + 10 = 11.
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SaveManagerBusyDataContract other) {
      if (other == null) {
        return;
      }
      // A zero in the source never overwrites, so this merge cannot clear MessageIndex1.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Tag 8 sets MessageIndex1; every other tag is skipped until ReadTag returns 0.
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

  /// <summary>
  /// Another message with only MessageIndex1, wire-identical to the two save manager messages for
  /// the same value.
  /// </summary>
  public sealed class ServicesConnectivityChangedDataContract : pb::IMessage<ServicesConnectivityChangedDataContract> {
    private static readonly pb::MessageParser<ServicesConnectivityChangedDataContract> _parser = new pb::MessageParser<ServicesConnectivityChangedDataContract>(() => new ServicesConnectivityChangedDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ServicesConnectivityChangedDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 336 in the shared descriptor's message list, the last of this group.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[336]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServicesConnectivityChangedDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServicesConnectivityChangedDataContract(ServicesConnectivityChangedDataContract other) : this() {
      // Copies the one int, giving a fully independent clone.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServicesConnectivityChangedDataContract Clone() {
      return new ServicesConnectivityChangedDataContract(this);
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
      return Equals(other as ServicesConnectivityChangedDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ServicesConnectivityChangedDataContract other) {
      // Null is unequal, the same reference is equal, and otherwise MessageIndex1 alone decides.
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
      // Starts at 1 and XORs MessageIndex1 only when non-zero, so the default hashes to 1.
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
      // Skipping 0 keeps the default message at zero bytes, matching CalculateSize.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must use the same non-zero guard as WriteTo; example: MessageIndex1 = 1 gives 2 bytes.
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ServicesConnectivityChangedDataContract other) {
      if (other == null) {
        return;
      }
      // A zero in the source is treated as unset and leaves this instance unchanged.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0; a repeated tag 8 leaves the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not kept, so a later WriteTo omits them.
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
