#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace BattleTech.DataObjects {

  /// <summary>
  /// Every string field starts as "" and its setter rejects null, so the Length checks throughout
  /// the class never meet a null reference.
  /// </summary>
  public sealed class TurnEventAddedMessageDataContract : pb::IMessage<TurnEventAddedMessageDataContract> {
    /// <summary>
    /// One parser is shared by all callers; its factory lambda gives each parse a new empty
    /// instance, so parsing never mutates a message someone already holds.
    /// </summary>
    private static readonly pb::MessageParser<TurnEventAddedMessageDataContract> _parser = new pb::MessageParser<TurnEventAddedMessageDataContract>(() => new TurnEventAddedMessageDataContract());
    public static pb::MessageParser<TurnEventAddedMessageDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Returns entry 252 of the MessageTypes list in DataObjectsReflection.Descriptor; that index
      // has to point at this message's definition, and the next three classes use 253, 254 and
      // 255.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[252]; }
    }

    /// <summary>
    /// Explicit interface implementation, so code reaching the descriptor through IMessage gets the
    /// same static object as the public property.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public TurnEventAddedMessageDataContract() {
    }

    /// <summary>
    /// Copies backing fields directly instead of going through the setters; the strings are
    /// immutable and already non-null, so sharing the references leaves the copy unaffected by
    /// later assignments on other.
    /// </summary>
    public TurnEventAddedMessageDataContract(TurnEventAddedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    /// <summary>
    /// Delegates to the copy constructor, so later edits to the clone never show in the original.
    /// </summary>
    public TurnEventAddedMessageDataContract Clone() {
      return new TurnEventAddedMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Zero doubles as "absent": it is never written to the wire, and a missing field parses back
    /// as 0.
    /// </summary>
    private int messageIndex1_;
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "objectGUID1" field.</summary>
    public const int ObjectGUID1FieldNumber = 2;
    private string objectGUID1_ = "";
    /// <summary>
    /// Outside code that reads or writes ObjectGUID1 gets a compiler warning, but this class still
    /// serializes, compares and merges it like the other fields.
    /// </summary>
    [global::System.ObsoleteAttribute]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so clear the field by assigning ""
        // rather than null.
        objectGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "actingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "affectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as TurnEventAddedMessageDataContract);
    }

    /// <summary>
    /// Compares field by field, using ordinal string equality; a parsed message equals one built in
    /// code whenever the values match, because absent fields read back as 0 or "".
    /// </summary>
    public bool Equals(TurnEventAddedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each non-default field, so an all-default message hashes
    /// to 1. XOR cancels equal hashes: if ActingObjectGuid1 and AffectedObjectGuid1 hold the same
    /// string and the other fields are default, the result is again 1.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      // Produces a JSON rendering of the fields for logging or debugging; it is not the wire
      // format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Emits fields in ascending field-number order and skips defaults, so an all-default message
    /// writes zero bytes. Each raw tag is (field number &lt;&lt; 3) | wire type: 8 is field 1 as a
    /// varint, and 18, 26 and 34 are fields 2, 3 and 4 as length-delimited strings.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ObjectGUID1);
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

    /// <summary>
    /// Must count exactly the bytes WriteTo emits, so it uses the same default checks. The leading
    /// 1 is the tag byte, which fits in one byte for field numbers below 16. Example: MessageIndex1
    /// = 5 and ActingObjectGuid1 = "abc" gives (1+1) + (1+1+3) = 7 bytes. A negative index costs
    /// 1+10 bytes, because negative int32 values encode as ten-byte varints.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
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

    /// <summary>
    /// Copies only the fields of other that are non-default, so a merge can overwrite a field but
    /// never clear it back to 0 or "". A null other is a no-op.
    /// </summary>
    public void MergeFrom(TurnEventAddedMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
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

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input; fields missing from the input keep
    /// whatever this instance already held. If a tag repeats, the last value wins. Any other tag,
    /// including field 1 sent with a non-varint wire type (tag 10, say), is skipped and its data
    /// dropped.
    /// </summary>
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
            ObjectGUID1 = input.ReadString();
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
  /// Same field numbers, types and tags as TurnEventAddedMessageDataContract, so bytes written by
  /// either parse cleanly as the other; only the type and descriptor entry 253 tell them apart.
  /// </summary>
  public sealed class TurnEventCompletedMessageDataContract : pb::IMessage<TurnEventCompletedMessageDataContract> {
    private static readonly pb::MessageParser<TurnEventCompletedMessageDataContract> _parser = new pb::MessageParser<TurnEventCompletedMessageDataContract>(() => new TurnEventCompletedMessageDataContract());
    public static pb::MessageParser<TurnEventCompletedMessageDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[253]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public TurnEventCompletedMessageDataContract() {
    }

    /// <summary>
    /// Copies the four backing fields directly; a field added to the class would also need a line
    /// here, or Clone would silently reset it.
    /// </summary>
    public TurnEventCompletedMessageDataContract(TurnEventCompletedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    public TurnEventCompletedMessageDataContract Clone() {
      return new TurnEventCompletedMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "objectGUID1" field.</summary>
    public const int ObjectGUID1FieldNumber = 2;
    private string objectGUID1_ = "";
    /// <summary>
    /// As in the other classes, the obsolete marking only warns callers; wire handling of field 2
    /// is unchanged.
    /// </summary>
    [global::System.ObsoleteAttribute]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        objectGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "actingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "affectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The `as` cast yields null for any other type, so a TurnEventAddedMessageDataContract holding
    /// identical values is not equal to this one.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as TurnEventCompletedMessageDataContract);
    }

    public bool Equals(TurnEventCompletedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    public override int GetHashCode() {
      // Int32.GetHashCode returns the value itself, so MessageIndex1 = 1 with all strings empty
      // gives 1 ^ 1 = 0.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes field bytes only, with no overall length prefix or terminator; a reader stops at the
    /// end of its input, so any framing between messages has to come from outside this method.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ObjectGUID1);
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

    /// <summary>
    /// Example: a 36-character ASCII ObjectGUID1 alone costs 1 tag byte + 1 length byte + 36 = 38.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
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

    /// <summary>
    /// Example: if this.MessageIndex1 is 4 and other.MessageIndex1 is 0, the index stays 4, because
    /// zero is treated as "not set".
    /// </summary>
    public void MergeFrom(TurnEventCompletedMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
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

    /// <summary>
    /// Assigning through the setters here is safe, because ReadString returns "" rather than null
    /// for an empty string.
    /// </summary>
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
            ObjectGUID1 = input.ReadString();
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
  /// Same four-field layout as the two turn-event classes, with descriptor entry 254; bytes can
  /// move between the three types unchanged.
  /// </summary>
  public sealed class FloatieMessageDataContract : pb::IMessage<FloatieMessageDataContract> {
    private static readonly pb::MessageParser<FloatieMessageDataContract> _parser = new pb::MessageParser<FloatieMessageDataContract>(() => new FloatieMessageDataContract());
    public static pb::MessageParser<FloatieMessageDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[254]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public FloatieMessageDataContract() {
    }

    /// <summary>
    /// Copy constructor behind Clone; it shares the immutable string references instead of copying
    /// characters.
    /// </summary>
    public FloatieMessageDataContract(FloatieMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    public FloatieMessageDataContract Clone() {
      return new FloatieMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "objectGUID1" field.</summary>
    public const int ObjectGUID1FieldNumber = 2;
    private string objectGUID1_ = "";
    [global::System.ObsoleteAttribute]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        // Null is rejected here as in the sibling classes, which keeps the Length checks in
        // Equals, WriteTo and CalculateSize from throwing.
        objectGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "actingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "affectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as FloatieMessageDataContract);
    }

    /// <summary>
    /// Checks reference identity first, so comparing an instance with itself returns true without
    /// reading any field.
    /// </summary>
    public bool Equals(FloatieMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Fields at default values are left off entirely, so the receiver cannot tell "set to 0 or
    /// empty" from "never set".
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ObjectGUID1);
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

    /// <summary>
    /// Strings are measured in UTF-8 bytes with a varint length prefix. A 200-byte string needs a
    /// two-byte prefix, giving 1 + 2 + 200 = 203.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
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

    /// <summary>
    /// Non-default values from other overwrite this instance; the rest of this instance is left as
    /// it was.
    /// </summary>
    public void MergeFrom(FloatieMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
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

    /// <summary>
    /// Unknown tags pass to SkipLastField, so input holding extra fields still parses, but those
    /// fields are lost if the message is written again.
    /// </summary>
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
            ObjectGUID1 = input.ReadString();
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
  /// Has no ObjectGUID1, and numbers ActingObjectGuid1 as 2 and AffectedObjectGuid1 as 3. If it
  /// parses bytes written by the four-field classes, ObjectGUID1 lands in ActingObjectGuid1,
  /// ActingObjectGuid1 lands in AffectedObjectGuid1, and field 4 is skipped.
  /// </summary>
  public sealed class AbstractVisibilityMessageDataContract : pb::IMessage<AbstractVisibilityMessageDataContract> {
    private static readonly pb::MessageParser<AbstractVisibilityMessageDataContract> _parser = new pb::MessageParser<AbstractVisibilityMessageDataContract>(() => new AbstractVisibilityMessageDataContract());
    public static pb::MessageParser<AbstractVisibilityMessageDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[255]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public AbstractVisibilityMessageDataContract() {
    }

    /// <summary>
    /// Copies the three backing fields; there is no ObjectGUID1 to carry over.
    /// </summary>
    public AbstractVisibilityMessageDataContract(AbstractVisibilityMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    public AbstractVisibilityMessageDataContract Clone() {
      return new AbstractVisibilityMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "actingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 2;
    /// <summary>
    /// Field number 2 here, not 3 as in the other three classes.
    /// </summary>
    private string actingObjectGuid1_ = "";
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "affectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 3;
    private string affectedObjectGuid1_ = "";
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as AbstractVisibilityMessageDataContract);
    }

    public bool Equals(AbstractVisibilityMessageDataContract other) {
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

    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags 18 and 26 here carry ActingObjectGuid1 and AffectedObjectGuid1, one field number lower
    /// than in the other classes.
    /// </summary>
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
    /// Example: with all three fields set to 36-character ASCII values (MessageIndex1 = 300), the
    /// size is (1+2) + 38 + 38 = 79, since 300 needs a two-byte varint.
    /// </summary>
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

    /// <summary>
    /// The merge covers the three fields only; a null other returns at once and changes nothing.
    /// </summary>
    public void MergeFrom(AbstractVisibilityMessageDataContract other) {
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

    /// <summary>
    /// Tag 34 has no case here, so a fourth field written by the other classes falls to default and
    /// is skipped.
    /// </summary>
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

}
#endregion Messages

#endregion Designer generated code
