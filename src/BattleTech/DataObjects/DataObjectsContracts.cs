/*
 * Defines five Protocol Buffers message classes that read and write the binary wire format. Two
 * carry an integer index and two string identifiers, one holds only an index, and two hold nested
 * EnumMember messages. In each class the static Parser creates an empty instance and fills it
 * through MergeFrom(CodedInputStream). WriteTo emits fields in field-number order, and
 * CalculateSize predicts exactly the bytes WriteTo will produce. A field at its default (zero,
 * empty string or null nested message) is skipped when writing, hashing and merging, so a default
 * value can't be told apart from an absent one.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  /// <summary>
  /// Message with an integer index and two string identifiers. Every field is a scalar or a string,
  /// so the copy constructor can copy field values directly: C# strings are immutable, so sharing
  /// them between copies is harmless.
  /// </summary>
  public sealed class ObjectiveHoveredMessageDataContract : pb::IMessage<ObjectiveHoveredMessageDataContract> {
    /// <summary>
    /// The factory builds a fresh, empty instance for every parse, so parsed messages never share
    /// state with each other.
    /// </summary>
    private static readonly pb::MessageParser<ObjectiveHoveredMessageDataContract> _parser = new pb::MessageParser<ObjectiveHoveredMessageDataContract>(() => new ObjectiveHoveredMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ObjectiveHoveredMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this type's metadata by its position in the shared file descriptor's message
      // list. The index has to match that position, or reflection and the JSON text from ToString
      // will describe a different message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[483]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveHoveredMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveHoveredMessageDataContract(ObjectiveHoveredMessageDataContract other) : this() {
      // Assigns the backing fields directly and skips the setters' null checks. The source fields
      // start as "" and can only be changed through those checking setters, so they are never null
      // here.
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveHoveredMessageDataContract Clone() {
      return new ObjectiveHoveredMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Zero is the default and counts as "not set": WriteTo, CalculateSize, GetHashCode and
    /// MergeFrom all skip it.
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
    /// Starts as "" rather than null, so the Length checks in WriteTo, CalculateSize, GetHashCode
    /// and MergeFrom never dereference null.
    /// </summary>
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so the "never null" rule the other
        // members rely on holds. Callers clear the field by assigning "".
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
      // The "as" cast turns null or an object of any other type into null, which the typed
      // overload reports as not equal.
      return Equals(other as ObjectiveHoveredMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ObjectiveHoveredMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // C# string != compares characters ordinally, so two identifiers are equal only if they
      // match exactly, including case.
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. A default field adds nothing,
      // which stays consistent with Equals because default fields compare equal. A message with
      // every field at its default hashes to 1.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces a JSON rendering for logs and debugging. It depends on the descriptor lookup
      // above being correct.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Wire tag 8 is (field 1 << 3) | wire type 0, a varint.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // Wire tag 18 is (field 2 << 3) | wire type 2, a length-delimited UTF-8 string.
        output.WriteRawTag(18);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        // Wire tag 26 is (field 3 << 3) | wire type 2, a length-delimited string.
        output.WriteRawTag(26);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One byte for the tag (every tag here is below 128, so it fits in a single varint byte)
        // plus the varint size. For example, 300 takes 2 bytes, giving 3 in total. A negative
        // int32 is sign-extended to 10 bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For "abc" that is 1 + 3
        // = 4, and with the tag the field costs 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ObjectiveHoveredMessageDataContract other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only non-default fields are copied. Merging a message whose index is 0 leaves this
      // message's index unchanged, so zero can't be used to reset a value through a merge.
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
      // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in any
      // order.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // An unrecognised tag is skipped and discarded, so parsing doesn't fail on fields this
            // class doesn't define. Those fields are not kept, and they are lost if the message is
            // written out again.
            input.SkipLastField();
            break;
          case 8: {
            // If field 1 appears more than once, each read overwrites the last, so the final
            // occurrence wins.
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
  /// Same fields, tags and wire layout as ObjectiveHoveredMessageDataContract, but with its own
  /// descriptor entry. Because Equals casts to this exact type, an instance of the hovered class
  /// never compares equal to this one, even with identical values.
  /// </summary>
  public sealed class ObjectiveUnHoveredMessageDataContract : pb::IMessage<ObjectiveUnHoveredMessageDataContract> {
    private static readonly pb::MessageParser<ObjectiveUnHoveredMessageDataContract> _parser = new pb::MessageParser<ObjectiveUnHoveredMessageDataContract>(() => new ObjectiveUnHoveredMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ObjectiveUnHoveredMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[484]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveUnHoveredMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveUnHoveredMessageDataContract(ObjectiveUnHoveredMessageDataContract other) : this() {
      // Direct field copies are enough here because every field is an int or an immutable string
      // that the setters keep non-null.
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveUnHoveredMessageDataContract Clone() {
      return new ObjectiveUnHoveredMessageDataContract(this);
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
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ObjectiveUnHoveredMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ObjectiveUnHoveredMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compared in declaration order; the first mismatch returns false without checking the later
      // fields.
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
      // Writing fields in ascending field-number order gives a canonical byte layout, so equal
      // messages serialize to identical bytes.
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
    public void MergeFrom(ObjectiveUnHoveredMessageDataContract other) {
      // A null source is ignored. Otherwise each non-default field of other overwrites the
      // matching field here.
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
      // Tags 8, 18 and 26 must stay in step with the constants written in WriteTo, or
      // round-tripped values will be dropped as unknown.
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
  /// Pairs two nested EnumMember messages. Each field is null when absent, and unlike the string
  /// fields there is no empty default.
  /// </summary>
  public sealed class ActionButtonResultDataContract : pb::IMessage<ActionButtonResultDataContract> {
    private static readonly pb::MessageParser<ActionButtonResultDataContract> _parser = new pb::MessageParser<ActionButtonResultDataContract>(() => new ActionButtonResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActionButtonResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[485]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionButtonResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionButtonResultDataContract(ActionButtonResultDataContract other) : this() {
      // Clones each nested message, so the copy and the original never share a nested instance; a
      // null field stays null.
      Button1 = other.button1_ != null ? other.Button1.Clone() : null;
      Action1 = other.action1_ != null ? other.Action1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionButtonResultDataContract Clone() {
      return new ActionButtonResultDataContract(this);
    }

    /// <summary>Field number for the "Button1" field.</summary>
    public const int Button1FieldNumber = 1;
    private global::BattleTech.DataObjects.EnumMember button1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Button1 {
      get { return button1_; }
      set {
        // The setter accepts null without a check, and null clears the field so it is neither
        // written nor hashed.
        button1_ = value;
      }
    }

    /// <summary>Field number for the "Action1" field.</summary>
    public const int Action1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember action1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Action1 {
      get { return action1_; }
      set {
        action1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ActionButtonResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActionButtonResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side and otherwise calls EnumMember's own Equals, so
      // nested messages are compared by content rather than by reference.
      if (!object.Equals(Button1, other.Button1)) return false;
      if (!object.Equals(Action1, other.Action1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Tests the backing field for null before calling GetHashCode on the property, so an absent
      // nested message adds nothing to the hash.
      if (button1_ != null) hash ^= Button1.GetHashCode();
      if (action1_ != null) hash ^= Action1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (button1_ != null) {
        // Tag 10 is (field 1 << 3) | wire type 2. WriteMessage writes a length prefix and then the
        // nested body. A nested message that is present but empty is still written, costing 2
        // bytes: the tag and a zero length.
        output.WriteRawTag(10);
        output.WriteMessage(Button1);
      }
      if (action1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Action1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (button1_ != null) {
        // ComputeMessageSize returns the nested CalculateSize plus the size of its length prefix.
        // For an empty nested message that is 0 + 1, so the field costs 2 bytes with the tag.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Button1);
      }
      if (action1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Action1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ActionButtonResultDataContract other) {
      if (other == null) {
        return;
      }
      if (other.button1_ != null) {
        // Creates an empty nested instance only when this side has none, so the incoming fields
        // are merged into existing content by EnumMember's MergeFrom rather than replacing the
        // whole object.
        if (button1_ == null) {
          Button1 = new global::BattleTech.DataObjects.EnumMember();
        }
        Button1.MergeFrom(other.Button1);
      }
      // Handled the same way as Button1. If other lacks Action1, this message's Action1 is left
      // untouched, including when it is null.
      if (other.action1_ != null) {
        if (action1_ == null) {
          Action1 = new global::BattleTech.DataObjects.EnumMember();
        }
        Action1.MergeFrom(other.Action1);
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
            // If the nested message already exists, ReadMessage merges into it. Two occurrences of
            // field 1 in one stream are therefore combined rather than the later one replacing the
            // earlier.
            if (button1_ == null) {
              Button1 = new global::BattleTech.DataObjects.EnumMember();
            }
            // ReadMessage reads the length prefix and parses exactly that many bytes into Button1,
            // so a nested message can't read past its own bytes.
            input.ReadMessage(Button1);
            break;
          }
          case 18: {
            if (action1_ == null) {
              Action1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(Action1);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message holding only an integer index, with the same zero-means-absent rules as the index
  /// fields above.
  /// </summary>
  public sealed class ActionButtonResultMessageDataContract : pb::IMessage<ActionButtonResultMessageDataContract> {
    private static readonly pb::MessageParser<ActionButtonResultMessageDataContract> _parser = new pb::MessageParser<ActionButtonResultMessageDataContract>(() => new ActionButtonResultMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActionButtonResultMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[486]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionButtonResultMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionButtonResultMessageDataContract(ActionButtonResultMessageDataContract other) : this() {
      // A single int copy makes the clone fully independent.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionButtonResultMessageDataContract Clone() {
      return new ActionButtonResultMessageDataContract(this);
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
      return Equals(other as ActionButtonResultMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActionButtonResultMessageDataContract other) {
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
      // A message with index 0 hashes to 1, the same as a freshly constructed one, which matches
      // Equals treating them as equal.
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
        // An index of 0 produces no bytes, so a default instance serializes to an empty buffer and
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
    public void MergeFrom(ActionButtonResultMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A zero index in other is treated as absent and does not overwrite this message's value.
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
            // Tag 8 is read as a varint int32. Any other tag, including a string sent under a
            // different field number, is skipped.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message wrapping a single nested EnumMember. Null means absent, and a present but empty nested
  /// message is still serialized.
  /// </summary>
  public sealed class TutorialPromptResultDataContract : pb::IMessage<TutorialPromptResultDataContract> {
    private static readonly pb::MessageParser<TutorialPromptResultDataContract> _parser = new pb::MessageParser<TutorialPromptResultDataContract>(() => new TutorialPromptResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TutorialPromptResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[487]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TutorialPromptResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TutorialPromptResultDataContract(TutorialPromptResultDataContract other) : this() {
      // Deep-copies the nested message through its Clone, so changing the copy's prompt never
      // affects the original.
      Prompt1 = other.prompt1_ != null ? other.Prompt1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TutorialPromptResultDataContract Clone() {
      return new TutorialPromptResultDataContract(this);
    }

    /// <summary>Field number for the "Prompt1" field.</summary>
    public const int Prompt1FieldNumber = 1;
    private global::BattleTech.DataObjects.EnumMember prompt1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Prompt1 {
      get { return prompt1_; }
      set {
        prompt1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TutorialPromptResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TutorialPromptResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Prompt1, other.Prompt1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A null prompt leaves the hash at 1. A present prompt XORs in EnumMember's content-based
      // hash.
      if (prompt1_ != null) hash ^= Prompt1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (prompt1_ != null) {
        // Tag 10 marks field 1 as length-delimited. WriteMessage uses the nested message's size
        // for the prefix before writing its body.
        output.WriteRawTag(10);
        output.WriteMessage(Prompt1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (prompt1_ != null) {
        // The 1 covers the tag byte. ComputeMessageSize adds the prefix and nested body, matching
        // what WriteTo emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Prompt1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TutorialPromptResultDataContract other) {
      if (other == null) {
        return;
      }
      if (other.prompt1_ != null) {
        // Allocates only when empty, so repeated merges accumulate into one nested instance rather
        // than replacing it.
        if (prompt1_ == null) {
          Prompt1 = new global::BattleTech.DataObjects.EnumMember();
        }
        Prompt1.MergeFrom(other.Prompt1);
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
            // Reuses an existing nested instance, so repeated field-1 entries in the stream merge
            // together, following the Protocol Buffers rule for embedded messages.
            if (prompt1_ == null) {
              Prompt1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(Prompt1);
            break;
          }
        }
      }
    }

  }

}

#endregion
