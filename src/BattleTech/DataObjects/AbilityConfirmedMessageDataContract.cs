/*
 * Defines four protocol buffer message types. One carries an ability confirmation: an index, six
 * identifier strings and two nested position messages. The other three carry only a message index.
 * Each type pairs a static parser and a descriptor, looked up by position in the shared
 * DataObjectsReflection descriptor, with value equality, hashing, deep cloning, and binary reading
 * and writing through Google.Protobuf coded streams. A field left at its default (zero, empty
 * string or null nested message) is never written, never enters the hash and never overwrites
 * anything during a merge. CalculateSize and WriteTo test the same conditions in the same order,
 * so a size computed first matches the bytes written afterwards.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Message with eight fields: an int index, six strings and two nested NestedClass positions.
  /// Strings default to empty and positions to null, and a null position is simply absent on the
  /// wire.
  /// </summary>
  public sealed class AbilityConfirmedMessageDataContract : pb::IMessage<AbilityConfirmedMessageDataContract> {
    /// <summary>
    /// The factory hands MessageParser a fresh empty instance each time bytes are parsed, and
    /// MergeFrom(CodedInputStream) then fills it.
    /// </summary>
    private static readonly pb::MessageParser<AbilityConfirmedMessageDataContract> _parser = new pb::MessageParser<AbilityConfirmedMessageDataContract>(() => new AbilityConfirmedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AbilityConfirmedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Returns the entry at position 168 of the shared file descriptor's message list. The four
      // classes use positions 168 to 171 in turn, so that list's order and these indices must stay
      // in step, or reflection and JSON formatting will describe the wrong type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[168]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member that forwards to the static Descriptor, so code holding only an
      // IMessage reaches the same descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbilityConfirmedMessageDataContract() {
    }

    /// <summary>
    /// Copies field by field. The int and the immutable strings can be shared as they are, while
    /// each non-null position is replaced by its own Clone, so edits to the copy's positions do not
    /// reach the original. A null position stays null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbilityConfirmedMessageDataContract(AbilityConfirmedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      creatorGUID1_ = other.creatorGUID1_;
      targetGUID1_ = other.targetGUID1_;
      abilityID1_ = other.abilityID1_;
      PositionA1 = other.positionA1_ != null ? other.PositionA1.Clone() : null;
      PositionB1 = other.positionB1_ != null ? other.PositionB1.Clone() : null;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbilityConfirmedMessageDataContract Clone() {
      // Deep copy through the copy constructor; IMessage<T> requires Clone through its
      // IDeepCloneable<T> base.
      return new AbilityConfirmedMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Zero is the default and counts as unset everywhere below, so an index of 0 is never written
    /// and is never carried over by MergeFrom.
    /// </summary>
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "CreatorGUID1" field.</summary>
    public const int CreatorGUID1FieldNumber = 2;
    /// <summary>
    /// The default is the empty string, not null. Together with the setter's null check, this keeps
    /// the Length tests in GetHashCode, WriteTo, CalculateSize and MergeFrom from dereferencing
    /// null.
    /// </summary>
    private string creatorGUID1_ = "";
    /// <summary>
    /// Callers using this property get an obsolete warning, yet the field is still compared,
    /// hashed, written and read like the others.
    /// </summary>
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CreatorGUID1 {
      get { return creatorGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null and otherwise returns the value, so
        // clearing this field means assigning an empty string.
        creatorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TargetGUID1" field.</summary>
    public const int TargetGUID1FieldNumber = 3;
    private string targetGUID1_ = "";
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetGUID1 {
      get { return targetGUID1_; }
      set {
        targetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AbilityID1" field.</summary>
    public const int AbilityID1FieldNumber = 4;
    private string abilityID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AbilityID1 {
      get { return abilityID1_; }
      set {
        abilityID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PositionA1" field.</summary>
    public const int PositionA1FieldNumber = 5;
    /// <summary>
    /// Nested message held by reference, where null means absent. Unlike the string setters, the
    /// setter below accepts null to clear it.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass positionA1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass PositionA1 {
      get { return positionA1_; }
      set {
        // The assigned object is stored as is, not copied, so later changes the caller makes to it
        // show up in this message.
        positionA1_ = value;
      }
    }

    /// <summary>Field number for the "PositionB1" field.</summary>
    public const int PositionB1FieldNumber = 6;
    private global::BattleTech.DataObjects.NestedClass positionB1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass PositionB1 {
      get { return positionB1_; }
      set {
        positionB1_ = value;
      }
    }

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 7;
    /// <summary>
    /// Field 7, with the same empty-string default and null rejection as the other string fields.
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
    public const int AffectedObjectGuid1FieldNumber = 8;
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
      // The as cast turns null, or an object of any other type, into null, which the typed
      // overload then reports as unequal.
      return Equals(other as AbilityConfirmedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AbilityConfirmedMessageDataContract other) {
      // Null is never equal. The reference check returns early when an instance is compared with
      // itself.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // String != compares by ordinal value, not by reference, so two separately parsed messages
      // holding the same text are equal.
      if (CreatorGUID1 != other.CreatorGUID1) return false;
      if (TargetGUID1 != other.TargetGUID1) return false;
      if (AbilityID1 != other.AbilityID1) return false;
      // object.Equals treats two nulls as equal and exactly one null as unequal before calling
      // NestedClass.Equals. A present but empty position therefore differs from a null one,
      // matching WriteTo, which writes the first and skips the second.
      if (!object.Equals(PositionA1, other.PositionA1)) return false;
      if (!object.Equals(PositionB1, other.PositionB1)) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields. Default values compare equal anyway, so
      // equal messages still hash alike. Example: MessageIndex1 = 3 with every other field default
      // gives 1 ^ 3 = 2, because int.GetHashCode returns the value itself.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (CreatorGUID1.Length != 0) hash ^= CreatorGUID1.GetHashCode();
      if (TargetGUID1.Length != 0) hash ^= TargetGUID1.GetHashCode();
      if (AbilityID1.Length != 0) hash ^= AbilityID1.GetHashCode();
      if (positionA1_ != null) hash ^= PositionA1.GetHashCode();
      if (positionB1_ != null) hash ^= PositionB1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for logging and debugging output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Each raw tag is the field number shifted left three bits, ORed with the wire type. Field
        // 1 as a varint is (1 << 3) | 0 = 8, and field 2 as length-delimited is (2 << 3) | 2 = 18.
        // The same rule gives 26, 34, 42, 50, 58 and 66 for fields 3 to 8.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (CreatorGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(CreatorGUID1);
      }
      if (TargetGUID1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TargetGUID1);
      }
      if (AbilityID1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AbilityID1);
      }
      // A present position is written as tag 42, then its length, then its body, even when all its
      // own fields are default; a null one is skipped entirely.
      if (positionA1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(PositionA1);
      }
      if (positionB1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(PositionB1);
      }
      // Fields go out in ascending field-number order, although the reader below accepts them in
      // any order.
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
      // Every tag here fits in one byte because each field number is at most 15, hence the 1 + in
      // every branch. The conditions mirror WriteTo exactly, so a change to one must be made to
      // the other, or the reported size will not match the bytes written.
      int size = 0;
      if (MessageIndex1 != 0) {
        // Example: an index of 5 adds 1 + 1 = 2 bytes and 300 adds 1 + 2 = 3. A negative index
        // adds 1 + 10, since negative int32 values are sign-extended to ten varint bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (CreatorGUID1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so "abc" adds 1 + (1 +
        // 3) = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CreatorGUID1);
      }
      if (TargetGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetGUID1);
      }
      if (AbilityID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AbilityID1);
      }
      if (positionA1_ != null) {
        // ComputeMessageSize takes the nested position's own CalculateSize and adds the varint
        // length prefix that precedes it.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PositionA1);
      }
      if (positionB1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PositionB1);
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
    public void MergeFrom(AbilityConfirmedMessageDataContract other) {
      // A null source merges nothing instead of throwing.
      if (other == null) {
        return;
      }
      // Scalar and string fields are copied only when the source holds a non-default value, so a
      // merge can never reset a field to 0 or to the empty string.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.CreatorGUID1.Length != 0) {
        CreatorGUID1 = other.CreatorGUID1;
      }
      if (other.TargetGUID1.Length != 0) {
        TargetGUID1 = other.TargetGUID1;
      }
      if (other.AbilityID1.Length != 0) {
        AbilityID1 = other.AbilityID1;
      }
      // Positions merge recursively instead of being replaced. A missing target first gets a new
      // empty NestedClass, then the source's set fields are folded into it, so fields the source
      // leaves default keep the target's values.
      if (other.positionA1_ != null) {
        if (positionA1_ == null) {
          positionA1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        PositionA1.MergeFrom(other.PositionA1);
      }
      if (other.positionB1_ != null) {
        if (positionB1_ == null) {
          positionB1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        PositionB1.MergeFrom(other.PositionB1);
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
      // ReadTag returns 0 at the end of the input, or at the end of the enclosing length-delimited
      // message when this runs inside ReadMessage, which ends the loop. The instance is not
      // cleared first, so parsing merges into whatever it already holds.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a field this class does not define, is skipped with
            // SkipLastField, so unknown data is dropped instead of failing the parse.
            input.SkipLastField();
            break;
          // Case labels are the raw tags WriteTo emits. A known field sent with a different wire
          // type produces a different tag and falls to the default branch.
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            // When a scalar or string field appears more than once, each occurrence overwrites the
            // previous value, so the last one read wins.
            CreatorGUID1 = input.ReadString();
            break;
          }
          case 26: {
            TargetGUID1 = input.ReadString();
            break;
          }
          case 34: {
            AbilityID1 = input.ReadString();
            break;
          }
          case 42: {
            // A position seen again is merged into the existing instance rather than replaced, and
            // this also merges into a position set before parsing began.
            if (positionA1_ == null) {
              positionA1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(positionA1_);
            break;
          }
          case 50: {
            if (positionB1_ == null) {
              positionB1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(positionB1_);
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

  /// <summary>
  /// Message holding only MessageIndex1 as field 1, so every method reduces to handling a single
  /// int with zero as its unset value.
  /// </summary>
  public sealed class InitializeContractMessageDataContract : pb::IMessage<InitializeContractMessageDataContract> {
    private static readonly pb::MessageParser<InitializeContractMessageDataContract> _parser = new pb::MessageParser<InitializeContractMessageDataContract>(() => new InitializeContractMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<InitializeContractMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 169 in the shared descriptor list, one after the ability message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[169]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitializeContractMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitializeContractMessageDataContract(InitializeContractMessageDataContract other) : this() {
      // Only an int is copied, so the clone shares nothing with the original.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitializeContractMessageDataContract Clone() {
      return new InitializeContractMessageDataContract(this);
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
      return Equals(other as InitializeContractMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(InitializeContractMessageDataContract other) {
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
      // With the index at 0 the hash stays 1, so every default instance hashes alike.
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
        // Tag 8 is field 1 with the varint wire type. An index of 0 writes nothing, so a default
        // instance encodes to zero bytes.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint: an index of 1 gives 2 bytes and 128 gives 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(InitializeContractMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A source index of 0 leaves this instance's index unchanged.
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
            // Unknown tags are skipped, so the bytes of a message with more fields still parse
            // here, keeping only field 1.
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
  /// Same single-field layout as InitializeContractMessageDataContract, under descriptor position
  /// 170. For the same index both types produce identical bytes, so the bytes alone cannot tell
  /// them apart; only the parser chosen to read them can.
  /// </summary>
  public sealed class InitializeContractCompleteMessageDataContract : pb::IMessage<InitializeContractCompleteMessageDataContract> {
    private static readonly pb::MessageParser<InitializeContractCompleteMessageDataContract> _parser = new pb::MessageParser<InitializeContractCompleteMessageDataContract>(() => new InitializeContractCompleteMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<InitializeContractCompleteMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[170]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitializeContractCompleteMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitializeContractCompleteMessageDataContract(InitializeContractCompleteMessageDataContract other) : this() {
      // Copying the lone int makes the clone fully independent.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InitializeContractCompleteMessageDataContract Clone() {
      return new InitializeContractCompleteMessageDataContract(this);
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
      return Equals(other as InitializeContractCompleteMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(InitializeContractCompleteMessageDataContract other) {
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
      // XOR with 1 means an index of 1 hashes to 0 and an index of 0 hashes to 1.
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
        // Writes the same tag and varint as the sibling index-only messages.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // ComputeInt32Size gives 1 byte for indices 0 to 127, so a small index costs 2 bytes in
        // total.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(InitializeContractCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Merging cannot clear the index, because a zero source is ignored.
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
            // Skipping unknown tags lets this parser read bytes that also carry other fields, such
            // as those of the ability message, keeping only its index.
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
  /// Another message holding only MessageIndex1, at descriptor position 171. Its encoding is
  /// byte-for-byte the same as that of the two classes above.
  /// </summary>
  public sealed class MissionSucceededMessageDataContract : pb::IMessage<MissionSucceededMessageDataContract> {
    private static readonly pb::MessageParser<MissionSucceededMessageDataContract> _parser = new pb::MessageParser<MissionSucceededMessageDataContract>(() => new MissionSucceededMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MissionSucceededMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[171]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MissionSucceededMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MissionSucceededMessageDataContract(MissionSucceededMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MissionSucceededMessageDataContract Clone() {
      return new MissionSucceededMessageDataContract(this);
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
      // Returns false for an instance of either sibling type even when the index and the bytes
      // match, since the as cast yields null across types.
      return Equals(other as MissionSucceededMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MissionSucceededMessageDataContract other) {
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
      // Hashes equal the sibling types' hashes for the same index, though Equals never matches
      // across types.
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
        // Tag 8 then the varint index; a zero index leaves the output empty.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Must stay in step with WriteTo above, both testing the index against 0.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MissionSucceededMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only a non-zero index from the source replaces this one.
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
            // If field 1 appears several times, the last value read wins.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}
