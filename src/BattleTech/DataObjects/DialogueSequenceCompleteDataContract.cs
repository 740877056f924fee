/*
 * Holds three protobuf message types, each storing a few scalar, string or nested-message fields
 * and converting them to and from the protobuf wire format through Google.Protobuf. Every class
 * offers the same set of operations: a copy constructor behind Clone, value-based Equals and
 * GetHashCode, WriteTo and CalculateSize for output, and two MergeFrom overloads for input. The
 * static Parser creates an empty instance and fills it through MergeFrom(CodedInputStream). Zero
 * integers, empty strings and null nested messages are treated as unset everywhere: they are not
 * written, not hashed and not copied by MergeFrom.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed partial class DialogueSequenceCompleteDataContract : pb::IMessage<DialogueSequenceCompleteDataContract>
      , pb::IDeepCloneable<DialogueSequenceCompleteDataContract>{

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Backing field for MessageIndex1; its default of 0 is never written to the wire, so a message
    /// whose index is 0 reads back the same as one where it was never set.
    /// </summary>
    private int messageIndex1_;

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 2;

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 3;

    /// <summary>
    /// The factory lambda gives the parser a fresh empty instance for each parse, which it then
    /// fills by merging the input into it.
    /// </summary>
    private static readonly pb::MessageParser<DialogueSequenceCompleteDataContract> _parser = new pb::MessageParser<DialogueSequenceCompleteDataContract>(() => new DialogueSequenceCompleteDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DialogueSequenceCompleteDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this type's descriptor by its position in the shared reflection descriptor's
      // message list; the index must match where this message sits there, or reflection and JSON
      // formatting will describe the wrong type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[677]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceCompleteDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceCompleteDataContract(DialogueSequenceCompleteDataContract other) : this() {
      // Copies backing fields directly, bypassing the setters' null checks; this is sound because
      // the source's fields already hold non-null values, and strings are immutable, so sharing
      // them between the two instances is harmless.
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceCompleteDataContract Clone() {
      return new DialogueSequenceCompleteDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>
    /// Starts as an empty string rather than null, so the Length checks in GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom can run without a null guard.
    /// </summary>
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        // Rejects null with an ArgumentNullException, which keeps the non-null invariant that the
        // rest of the class relies on; use an empty string to clear the field.
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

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
      return Equals(other as DialogueSequenceCompleteDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DialogueSequenceCompleteDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Comparing an instance with itself short-circuits here before any field comparison.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // String inequality here compares text by value, not by reference.
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in the hash of each non-default field; because Equals treats
      // two defaults as equal and both are skipped here, equal messages always get equal hashes.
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
      // WriteTo and CalculateSize apply the same conditions in the same field order, so the size
      // reported matches the bytes written; changing one without the other breaks that match.
      if (MessageIndex1 != 0) {
        // Tag 8 is field number 1 shifted left by three bits with wire type 0 (varint);
        // MergeFrom(CodedInputStream) matches on this same value.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // Tag 18 is field 2 with wire type 2 (length-delimited), the encoding used for strings.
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
        // One byte for the tag plus the varint length of the value: for example, 5 costs 1 + 1 = 2
        // bytes, 300 costs 1 + 2 = 3 bytes, and any negative value costs 1 + 10 = 11 bytes,
        // because int32 varints sign-extend to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so "abc" costs 1 for
        // the tag, 1 for the length and 3 for the data, 5 in total.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DialogueSequenceCompleteDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite the current ones, so merging can never reset a field
      // back to 0 or an empty string.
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
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop; if a tag repeats, the last value read wins for scalar and string fields.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped rather than rejected, so input carrying fields this class
            // does not declare still parses and those fields are dropped.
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

  public sealed partial class DialogueSequenceMatchesConditionalDataContract : pb::IMessage<DialogueSequenceMatchesConditionalDataContract>
      , pb::IDeepCloneable<DialogueSequenceMatchesConditionalDataContract>{

    /// <summary>Field number for the "DialogueSequence1" field.</summary>
    public const int DialogueSequence1FieldNumber = 1;
    /// <summary>
    /// Null means the nested message is absent; it is then not written, not hashed, and compared as
    /// null in Equals.
    /// </summary>
    private global::BattleTech.DataObjects.DialogueSequenceMatchesConditionalTemplateDataContract.Types.ConditionalInstanceDataContract dialogueSequence1_;

    private static readonly pb::MessageParser<DialogueSequenceMatchesConditionalDataContract> _parser = new pb::MessageParser<DialogueSequenceMatchesConditionalDataContract>(() => new DialogueSequenceMatchesConditionalDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DialogueSequenceMatchesConditionalDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[678]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceMatchesConditionalDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceMatchesConditionalDataContract(DialogueSequenceMatchesConditionalDataContract other) : this() {
      // Clones the nested message so the copy and the original never share a mutable object; a
      // null source stays null.
      DialogueSequence1 = other.dialogueSequence1_ != null ? other.DialogueSequence1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceMatchesConditionalDataContract Clone() {
      return new DialogueSequenceMatchesConditionalDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.DialogueSequenceMatchesConditionalTemplateDataContract.Types.ConditionalInstanceDataContract DialogueSequence1 {
      get { return dialogueSequence1_; }
      set {
        dialogueSequence1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DialogueSequenceMatchesConditionalDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DialogueSequenceMatchesConditionalDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles one or both sides being null before it calls the nested type's own
      // Equals.
      if (!object.Equals(DialogueSequence1, other.DialogueSequence1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (dialogueSequence1_ != null) hash ^= DialogueSequence1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (dialogueSequence1_ != null) {
        // Tag 10 is field 1 with wire type 2; WriteMessage writes the nested message's length
        // before its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(DialogueSequence1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (dialogueSequence1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DialogueSequence1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DialogueSequenceMatchesConditionalDataContract other) {
      if (other == null) {
        return;
      }
      if (other.dialogueSequence1_ != null) {
        // Creates an empty target only when needed, so that an existing nested message is merged
        // into field by field rather than replaced.
        if (dialogueSequence1_ == null) {
          DialogueSequence1 = new global::BattleTech.DataObjects.DialogueSequenceMatchesConditionalTemplateDataContract.Types.ConditionalInstanceDataContract();
        }
        DialogueSequence1.MergeFrom(other.DialogueSequence1);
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
            if (dialogueSequence1_ == null) {
              DialogueSequence1 = new global::BattleTech.DataObjects.DialogueSequenceMatchesConditionalTemplateDataContract.Types.ConditionalInstanceDataContract();
            }
            // ReadMessage merges into the existing instance, so if field 1 appears several times
            // in the input, the pieces combine instead of the last one replacing the others.
            input.ReadMessage(dialogueSequence1_);
            break;
          }
        }
      }
    }

  }

  public sealed partial class ActiveProbeInvocationDataContract : pb::IMessage<ActiveProbeInvocationDataContract>
      , pb::IDeepCloneable<ActiveProbeInvocationDataContract>{

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;

    /// <summary>Field number for the "SourceGUID1" field.</summary>
    public const int SourceGUID1FieldNumber = 2;

    /// <summary>Field number for the "TargetGUIDs1" field.</summary>
    public const int TargetGUIDs1FieldNumber = 3;
    /// <summary>
    /// Nested message for field 3; null means absent, so only non-null values are written, hashed,
    /// or merged in depth.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray targetGUIDs1_;

    /// <summary>Field number for the "RandomSeed1" field.</summary>
    public const int RandomSeed1FieldNumber = 4;
    /// <summary>
    /// An integer like MessageIndex1, so a seed of 0 is indistinguishable on the wire from an unset
    /// seed.
    /// </summary>
    private int randomSeed1_;

    /// <summary>Field number for the "InvocationID1" field.</summary>
    public const int InvocationID1FieldNumber = 5;

    private static readonly pb::MessageParser<ActiveProbeInvocationDataContract> _parser = new pb::MessageParser<ActiveProbeInvocationDataContract>(() => new ActiveProbeInvocationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActiveProbeInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[679]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActiveProbeInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActiveProbeInvocationDataContract(ActiveProbeInvocationDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      sourceGUID1_ = other.sourceGUID1_;
      // TargetGUIDs1 is cloned in depth, while the other fields are value types or immutable
      // strings and are copied directly.
      TargetGUIDs1 = other.targetGUIDs1_ != null ? other.TargetGUIDs1.Clone() : null;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActiveProbeInvocationDataContract Clone() {
      return new ActiveProbeInvocationDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    private string sourceGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SourceGUID1 {
      get { return sourceGUID1_; }
      set {
        sourceGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TargetGUIDs1 {
      get { return targetGUIDs1_; }
      set {
        targetGUIDs1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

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
      return Equals(other as ActiveProbeInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActiveProbeInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (SourceGUID1 != other.SourceGUID1) return false;
      // Compares the nested arrays through their own Equals, after object.Equals has handled the
      // null cases.
      if (!object.Equals(TargetGUIDs1, other.TargetGUIDs1)) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (SourceGUID1.Length != 0) hash ^= SourceGUID1.GetHashCode();
      if (targetGUIDs1_ != null) hash ^= TargetGUIDs1.GetHashCode();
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
      if (targetGUIDs1_ != null) {
        // Tag 26 is field 3 with wire type 2, here carrying a length-prefixed nested message
        // instead of a string.
        output.WriteRawTag(26);
        output.WriteMessage(TargetGUIDs1);
      }
      if (RandomSeed1 != 0) {
        // Tag 32 is field 4 with wire type 0, a varint int32.
        output.WriteRawTag(32);
        output.WriteInt32(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        // Tag 42 is field 5 with wire type 2, a length-delimited string.
        output.WriteRawTag(42);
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
      if (targetGUIDs1_ != null) {
        // ComputeMessageSize includes the nested message's own length prefix as well as its
        // encoded bytes, and the 1 adds the tag byte.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetGUIDs1);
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
    public void MergeFrom(ActiveProbeInvocationDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.SourceGUID1.Length != 0) {
        SourceGUID1 = other.SourceGUID1;
      }
      // A non-null incoming array is merged into the existing one, which is created first if
      // missing, rather than assigned; so after the merge this instance never shares the other's
      // array object.
      if (other.targetGUIDs1_ != null) {
        if (targetGUIDs1_ == null) {
          TargetGUIDs1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TargetGUIDs1.MergeFrom(other.TargetGUIDs1);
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
          case 26: {
            if (targetGUIDs1_ == null) {
              TargetGUIDs1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            // Reads the length-prefixed bytes and merges them into targetGUIDs1_, which the
            // preceding check guarantees is non-null.
            input.ReadMessage(targetGUIDs1_);
            break;
          }
          case 32: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          // Field 5 carries the invocation identifier; as with the other strings, a null value
          // never reaches the field because the setter rejects it.
          case 42: {
            InvocationID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
}
#endregion
