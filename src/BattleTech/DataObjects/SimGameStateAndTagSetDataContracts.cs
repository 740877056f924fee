/*
 * Defines five protobuf message classes: two that carry only an int MessageIndex1, one pairing a
 * NestedClass with a bool and a GUID string, one pairing an int priority with a NestedClass and a
 * GUID, and one holding two FlattenedArray messages. Every class follows the same cycle: a static
 * parser builds an empty instance and fills it through MergeFrom(CodedInputStream), and WriteTo
 * emits the non-default fields in field-number order. CalculateSize must report exactly the bytes
 * WriteTo writes, because an enclosing WriteMessage uses it as the length prefix. Default values
 * (0, false, empty string, null) are neither written, hashed nor copied by MergeFrom, so they read
 * the same as an absent field.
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
  /// A Headless Data Contract
  /// </summary>
  public sealed class SimGameHeadlessDataContract : pb::IMessage<SimGameHeadlessDataContract> {
    /// <summary>
    /// ParseFrom on this parser calls the factory for a fresh instance and then
    /// MergeFrom(CodedInputStream), so a parsed message starts from all defaults before any bytes
    /// are applied.
    /// </summary>
    private static readonly pb::MessageParser<SimGameHeadlessDataContract> _parser = new pb::MessageParser<SimGameHeadlessDataContract>(() => new SimGameHeadlessDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameHeadlessDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index must match this message's position in the shared DataObjectsReflection
      // descriptor; if the two disagree, reflection and the JSON text from ToString describe a
      // different message type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[568]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface member forwards to the static descriptor, so code holding an
      // IMessage and code naming the type see the same descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameHeadlessDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameHeadlessDataContract(SimGameHeadlessDataContract other) : this() {
      // The only field is an int copied by value, so the clone shares nothing with the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameHeadlessDataContract Clone() {
      return new SimGameHeadlessDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Zero is both the default and the value that is left off the wire, so a parsed 0 and a
    /// never-set field cannot be told apart.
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
      return Equals(other as SimGameHeadlessDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameHeadlessDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Only the field value is compared, so an instance read from bytes that explicitly carried 0
      // equals a fresh instance.
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The seed is 1 and zero fields are skipped, so a default instance hashes to 1, and equal
      // instances hash alike because a skipped zero contributes nothing on either side.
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
        // Tag 8 is (field 1 << 3) | wire type 0, a varint.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One byte covers the tag, and the varint adds 1 to 10 bytes: for example, 300 needs 2
        // bytes for a total of 3, and any negative int is sign-extended to 10 bytes for a total of
        // 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SimGameHeadlessDataContract other) {
      if (other == null) {
        return;
      }
      // Only a non-zero value is copied, so merging can set MessageIndex1 but cannot reset it to
      // 0.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the length limit when this
      // message is nested, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised fields are skipped and not stored, so they are lost if the message is
            // written out again.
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
  /// Has the same layout as SimGameHeadlessDataContract: a single int at field 1 with tag 8. The
  /// bytes of either class therefore parse as the other with MessageIndex1 kept.
  /// </summary>
  public sealed class SimGameUXAttachedDataContract : pb::IMessage<SimGameUXAttachedDataContract> {
    private static readonly pb::MessageParser<SimGameUXAttachedDataContract> _parser = new pb::MessageParser<SimGameUXAttachedDataContract>(() => new SimGameUXAttachedDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameUXAttachedDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor index must follow this message's position in the shared reflection table,
      // like the index used by the class above.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[569]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameUXAttachedDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameUXAttachedDataContract(SimGameUXAttachedDataContract other) : this() {
      // A by-value int copy, so the clone is independent of the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameUXAttachedDataContract Clone() {
      return new SimGameUXAttachedDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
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
      return Equals(other as SimGameUXAttachedDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameUXAttachedDataContract other) {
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
      // A default instance hashes to the seed 1, and a non-zero value is XORed in.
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
        output.WriteRawTag(8);
        // The value is written as a varint after tag 8; nothing is written for 0, so a default
        // instance serialises to zero bytes.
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
    public void MergeFrom(SimGameUXAttachedDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        // A zero in the source is treated as absent and leaves the current value in place.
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
            // The last occurrence of tag 8 in the stream decides the value.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A Contract for a TagSetAndMatchAllFlag
  /// </summary>
  public sealed class TagSetAndMatchAllFlagDataContract : pb::IMessage<TagSetAndMatchAllFlagDataContract> {
    /// <summary>
    /// The parser starts each parse from an instance whose TagSet1 is null, MustMatchAll1 is false
    /// and GUID1 is empty.
    /// </summary>
    private static readonly pb::MessageParser<TagSetAndMatchAllFlagDataContract> _parser = new pb::MessageParser<TagSetAndMatchAllFlagDataContract>(() => new TagSetAndMatchAllFlagDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TagSetAndMatchAllFlagDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[570]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TagSetAndMatchAllFlagDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TagSetAndMatchAllFlagDataContract(TagSetAndMatchAllFlagDataContract other) : this() {
      // The nested message is deep-copied with Clone, so changing the copy's TagSet1 leaves the
      // source untouched; the string is shared, which is harmless because strings are immutable.
      TagSet1 = other.tagSet1_ != null ? other.TagSet1.Clone() : null;
      mustMatchAll1_ = other.mustMatchAll1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TagSetAndMatchAllFlagDataContract Clone() {
      return new TagSetAndMatchAllFlagDataContract(this);
    }

    /// <summary>Field number for the "tagSet1" field.</summary>
    public const int TagSet1FieldNumber = 1;
    private NestedClass tagSet1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass TagSet1 {
      get { return tagSet1_; }
      set {
        tagSet1_ = value;
      }
    }

    /// <summary>Field number for the "mustMatchAll1" field.</summary>
    public const int MustMatchAll1FieldNumber = 2;
    private bool mustMatchAll1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MustMatchAll1 {
      get { return mustMatchAll1_; }
      set {
        mustMatchAll1_ = value;
      }
    }

    /// <summary>Field number for the "gUID1" field.</summary>
    public const int GUID1FieldNumber = 3;
    /// <summary>
    /// Starting from an empty string, with a setter that rejects null, keeps the GUID1.Length
    /// checks below from ever meeting null.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so an absent GUID has to be
        // represented by an empty string.
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TagSetAndMatchAllFlagDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TagSetAndMatchAllFlagDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a single null as unequal, and otherwise defers
      // to NestedClass.Equals for a field-by-field comparison.
      if (!object.Equals(TagSet1, other.TagSet1)) return false;
      if (MustMatchAll1 != other.MustMatchAll1) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (tagSet1_ != null) hash ^= TagSet1.GetHashCode();
      // Only true adds to the hash, which matches WriteTo treating false as absent.
      if (MustMatchAll1 != false) hash ^= MustMatchAll1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (tagSet1_ != null) {
        // Tag 10 is field 1 with wire type 2 (length-delimited); WriteMessage writes the nested
        // message's CalculateSize as a length and then its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(TagSet1);
      }
      if (MustMatchAll1 != false) {
        // Tag 16 is field 2 with wire type 0, and the bool is written as a single varint byte.
        output.WriteRawTag(16);
        output.WriteBool(MustMatchAll1);
      }
      if (GUID1.Length != 0) {
        // Tag 26 is field 3, length-delimited; the string is written as a length followed by its
        // UTF-8 bytes.
        output.WriteRawTag(26);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (tagSet1_ != null) {
        // ComputeMessageSize adds the length prefix to the nested size, so an empty TagSet1 still
        // costs 1 + 1 = 2 bytes and is written as present.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TagSet1);
      }
      if (MustMatchAll1 != false) {
        // One tag byte plus one value byte, since true encodes as the varint 1.
        size += 1 + 1;
      }
      if (GUID1.Length != 0) {
        // ComputeStringSize counts the length prefix and the UTF-8 bytes: "abc" gives 1 + 3 = 4,
        // so the field adds 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TagSetAndMatchAllFlagDataContract other) {
      if (other == null) {
        return;
      }
      if (other.tagSet1_ != null) {
        // When this side has no TagSet1, an empty one is created first, so the source's nested
        // fields are merged in rather than the source object being shared.
        if (tagSet1_ == null) {
          tagSet1_ = new NestedClass();
        }
        TagSet1.MergeFrom(other.TagSet1);
      }
      // Only true is copied, so a merge can turn the flag on but never off.
      if (other.MustMatchAll1 != false) {
        MustMatchAll1 = other.MustMatchAll1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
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
            // A repeated tag 10 merges into the existing TagSet1 instead of replacing it, which is
            // how protobuf combines repeated occurrences of an embedded message.
            if (tagSet1_ == null) {
              tagSet1_ = new NestedClass();
            }
            input.ReadMessage(tagSet1_);
            break;
          }
          case 16: {
            MustMatchAll1 = input.ReadBool();
            break;
          }
          case 26: {
            // The setter's null check cannot fail here, because ReadString returns a string for
            // every well-formed field.
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>Contract for TaggedUnitTargetPriorityRecord</summary>
  public sealed class TaggedUnitTargetPriorityRecordDataContract : pb::IMessage<TaggedUnitTargetPriorityRecordDataContract> {
    /// <summary>
    /// A parse starts with Priority1 at 0, TagsAndMatchFlag1 null and GUID1 empty.
    /// </summary>
    private static readonly pb::MessageParser<TaggedUnitTargetPriorityRecordDataContract> _parser = new pb::MessageParser<TaggedUnitTargetPriorityRecordDataContract>(() => new TaggedUnitTargetPriorityRecordDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaggedUnitTargetPriorityRecordDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index ties this class to its entry in the shared reflection descriptor and must stay
      // in step with that table.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[571]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TaggedUnitTargetPriorityRecordDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TaggedUnitTargetPriorityRecordDataContract(TaggedUnitTargetPriorityRecordDataContract other) : this() {
      priority1_ = other.priority1_;
      // The nested NestedClass is cloned while the int and the string are copied directly, so the
      // two records share no mutable state.
      TagsAndMatchFlag1 = other.tagsAndMatchFlag1_ != null ? other.TagsAndMatchFlag1.Clone() : null;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TaggedUnitTargetPriorityRecordDataContract Clone() {
      return new TaggedUnitTargetPriorityRecordDataContract(this);
    }

    /// <summary>Field number for the "priority1" field.</summary>
    public const int Priority1FieldNumber = 1;
    /// <summary>
    /// A priority of 0 cannot be distinguished from an unset one: it is neither written nor merged.
    /// </summary>
    private int priority1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Priority1 {
      get { return priority1_; }
      set {
        priority1_ = value;
      }
    }

    /// <summary>Field number for the "tagsAndMatchFlag1" field.</summary>
    public const int TagsAndMatchFlag1FieldNumber = 2;
    private NestedClass tagsAndMatchFlag1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass TagsAndMatchFlag1 {
      get { return tagsAndMatchFlag1_; }
      set {
        tagsAndMatchFlag1_ = value;
      }
    }

    /// <summary>Field number for the "gUID1" field.</summary>
    public const int GUID1FieldNumber = 3;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TaggedUnitTargetPriorityRecordDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TaggedUnitTargetPriorityRecordDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Priority1 != other.Priority1) return false;
      // A null TagsAndMatchFlag1 equals only another null, and two present values are compared by
      // NestedClass.Equals.
      if (!object.Equals(TagsAndMatchFlag1, other.TagsAndMatchFlag1)) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Each non-default field XORs its own hash into the seed 1; for example, a record with only
      // Priority1 = 5 hashes to 1 ^ 5 = 4.
      if (Priority1 != 0) hash ^= Priority1.GetHashCode();
      if (tagsAndMatchFlag1_ != null) hash ^= TagsAndMatchFlag1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Priority1 != 0) {
        // Tag 8 is field 1 as a varint.
        output.WriteRawTag(8);
        output.WriteInt32(Priority1);
      }
      if (tagsAndMatchFlag1_ != null) {
        // Tag 18 is field 2 with wire type 2, carrying the nested message with its length prefix.
        output.WriteRawTag(18);
        output.WriteMessage(TagsAndMatchFlag1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Priority1 != 0) {
        // Tag byte plus varint: Priority1 = 1 gives 2 bytes, while Priority1 = -1 is sign-extended
        // to 10 bytes for a total of 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority1);
      }
      if (tagsAndMatchFlag1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TagsAndMatchFlag1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TaggedUnitTargetPriorityRecordDataContract other) {
      if (other == null) {
        return;
      }
      // A zero priority in the source is skipped, so the target keeps its current value.
      if (other.Priority1 != 0) {
        Priority1 = other.Priority1;
      }
      if (other.tagsAndMatchFlag1_ != null) {
        if (tagsAndMatchFlag1_ == null) {
          // The nested message is created on demand so MergeFrom can combine fields recursively
          // rather than copy the reference.
          tagsAndMatchFlag1_ = new NestedClass();
        }
        TagsAndMatchFlag1.MergeFrom(other.TagsAndMatchFlag1);
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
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
            // A later tag 8 overwrites an earlier one.
            Priority1 = input.ReadInt32();
            break;
          }
          case 18: {
            // Repeated tag 18 occurrences accumulate into one TagsAndMatchFlag1 instance.
            if (tagsAndMatchFlag1_ == null) {
              tagsAndMatchFlag1_ = new NestedClass();
            }
            input.ReadMessage(tagsAndMatchFlag1_);
            break;
          }
          case 26: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// To List Serializable Contract of a TagSetAndMatchAllFlag
  /// </summary>
  public sealed class ListSerializableTagSetAndMatchAllFlagDataContract : pb::IMessage<ListSerializableTagSetAndMatchAllFlagDataContract> {
    /// <summary>
    /// The parser produces an instance whose two FlattenedArray fields are both null until the
    /// matching tags are read.
    /// </summary>
    private static readonly pb::MessageParser<ListSerializableTagSetAndMatchAllFlagDataContract> _parser = new pb::MessageParser<ListSerializableTagSetAndMatchAllFlagDataContract>(() => new ListSerializableTagSetAndMatchAllFlagDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ListSerializableTagSetAndMatchAllFlagDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor index must follow this message's entry in the shared reflection table.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[572]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ListSerializableTagSetAndMatchAllFlagDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ListSerializableTagSetAndMatchAllFlagDataContract(ListSerializableTagSetAndMatchAllFlagDataContract other) : this() {
      // Both FlattenedArray fields are deep-copied with Clone when present and stay null
      // otherwise.
      TagSet1 = other.tagSet1_ != null ? other.TagSet1.Clone() : null;
      MustMatchAll1 = other.mustMatchAll1_ != null ? other.MustMatchAll1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ListSerializableTagSetAndMatchAllFlagDataContract Clone() {
      return new ListSerializableTagSetAndMatchAllFlagDataContract(this);
    }

    /// <summary>Field number for the "tagSet1" field.</summary>
    public const int TagSet1FieldNumber = 1;
    private FlattenedArray tagSet1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray TagSet1 {
      get { return tagSet1_; }
      set {
        tagSet1_ = value;
      }
    }

    /// <summary>Field number for the "mustMatchAll1" field.</summary>
    public const int MustMatchAll1FieldNumber = 2;
    private FlattenedArray mustMatchAll1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray MustMatchAll1 {
      get { return mustMatchAll1_; }
      set {
        mustMatchAll1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ListSerializableTagSetAndMatchAllFlagDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ListSerializableTagSetAndMatchAllFlagDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each nested array is compared with object.Equals, so null and non-null differ and two
      // present arrays defer to FlattenedArray.Equals.
      if (!object.Equals(TagSet1, other.TagSet1)) return false;
      if (!object.Equals(MustMatchAll1, other.MustMatchAll1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (tagSet1_ != null) hash ^= TagSet1.GetHashCode();
      // Only present arrays contribute, so an instance with both fields null hashes to 1.
      if (mustMatchAll1_ != null) hash ^= MustMatchAll1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (tagSet1_ != null) {
        // Tag 10 is field 1, length-delimited, and it matches field 1 of
        // TagSetAndMatchAllFlagDataContract in both number and wire type.
        output.WriteRawTag(10);
        output.WriteMessage(TagSet1);
      }
      if (mustMatchAll1_ != null) {
        // Tag 18 is field 2 as a length-delimited message, whereas field 2 of
        // TagSetAndMatchAllFlagDataContract is a bool under tag 16.
        output.WriteRawTag(18);
        output.WriteMessage(MustMatchAll1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (tagSet1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TagSet1);
      }
      if (mustMatchAll1_ != null) {
        // The size includes the length prefix of the nested message, so a present but empty array
        // still adds 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MustMatchAll1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ListSerializableTagSetAndMatchAllFlagDataContract other) {
      if (other == null) {
        return;
      }
      if (other.tagSet1_ != null) {
        if (tagSet1_ == null) {
          // An empty FlattenedArray is created so the source array's contents can be merged into
          // it rather than shared.
          tagSet1_ = new FlattenedArray();
        }
        TagSet1.MergeFrom(other.TagSet1);
      }
      if (other.mustMatchAll1_ != null) {
        if (mustMatchAll1_ == null) {
          mustMatchAll1_ = new FlattenedArray();
        }
        // Merging into an existing MustMatchAll1 combines the two arrays according to
        // FlattenedArray.MergeFrom rather than replacing one with the other.
        MustMatchAll1.MergeFrom(other.MustMatchAll1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // A bool field 2 (tag 16) from TagSetAndMatchAllFlagDataContract bytes ends up here
            // and is skipped, so MustMatchAll1 stays null.
            input.SkipLastField();
            break;
          case 10: {
            if (tagSet1_ == null) {
              tagSet1_ = new FlattenedArray();
            }
            // ReadMessage reads the length prefix and limits the nested parse to that many bytes,
            // then continues with this message's tags.
            input.ReadMessage(tagSet1_);
            break;
          }
          case 18: {
            if (mustMatchAll1_ == null) {
              mustMatchAll1_ = new FlattenedArray();
            }
            // Repeated tag 18 occurrences merge into the same MustMatchAll1 instance.
            input.ReadMessage(mustMatchAll1_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
