#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects
{
  #region Messages
  /// <summary>
  /// Carries a single int; an instance whose MessageIndex1 is 0 serializes to zero bytes and parses
  /// back equal to a new empty instance.
  /// </summary>
  public sealed class RecomputePathingMessageDataContract : pb::IMessage<RecomputePathingMessageDataContract> {
    /// <summary>
    /// The parser builds each result by creating an empty instance through this factory and then
    /// merging the input into it, so parsed messages start from all-default fields.
    /// </summary>
    private static readonly pb::MessageParser<RecomputePathingMessageDataContract> _parser = new pb::MessageParser<RecomputePathingMessageDataContract>(() => new RecomputePathingMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RecomputePathingMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by position in the shared descriptor's message list, so this index
      // must stay in step with the order in which the messages are declared there.
      get { return DataObjectsReflection.Descriptor.MessageTypes[189]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RecomputePathingMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RecomputePathingMessageDataContract(RecomputePathingMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RecomputePathingMessageDataContract Clone() {
      return new RecomputePathingMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        // No validation: any int, including negatives, is accepted here and written as-is by
        // WriteTo.
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for a different type or null input, and the typed overload then
      // returns false.
      return Equals(other as RecomputePathingMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RecomputePathingMessageDataContract other) {
      // Comparison is by field value, not identity; the reference check only short-cuts the case
      // of comparing an instance with itself.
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
      // Starts at 1 and XORs in only non-default fields, so a default instance hashes to 1,
      // consistent with Equals treating default instances as equal.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces a JSON-style rendering for logs and debugging, not a format meant for parsing
      // back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 is field number 1 shifted left by three bits with wire type 0 (varint), i.e. (1 <<
        // 3) | 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // The 1 is the one-byte tag. For example, MessageIndex1 = 5 gives 1 + 1 = 2 bytes, 300
        // gives 1 + 2 = 3, and any negative value takes 1 + 10 = 11 because negative int32 values
        // are sign-extended to ten varint bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RecomputePathingMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only a non-zero value overwrites, so merging can never reset MessageIndex1 back to 0.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input is exhausted, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags not listed below are read past and dropped, so input carrying extra fields
            // still parses and those fields are lost on re-serialization.
            input.SkipLastField();
            break;
          case 8: {
            // If field 1 appears several times in the input, each occurrence overwrites the last,
            // so the final one wins.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int and three strings; each string field starts as "" rather than null, so the Length
  /// checks further down never meet a null.
  /// </summary>
  public sealed class TimerCompleteMessageDataContract : pb::IMessage<TimerCompleteMessageDataContract> {
    private static readonly pb::MessageParser<TimerCompleteMessageDataContract> _parser = new pb::MessageParser<TimerCompleteMessageDataContract>(() => new TimerCompleteMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TimerCompleteMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return DataObjectsReflection.Descriptor.MessageTypes[190]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TimerCompleteMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TimerCompleteMessageDataContract(TimerCompleteMessageDataContract other) : this() {
      // Copying the string references shares them between the two instances, which is harmless
      // because .NET strings are immutable.
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TimerCompleteMessageDataContract Clone() {
      return new TimerCompleteMessageDataContract(this);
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

    /// <summary>Field number for the "ObjectGUID1" field.</summary>
    public const int ObjectGUID1FieldNumber = 2;
    private string objectGUID1_ = "";
    /// <summary>
    /// The Obsolete mark makes callers outside this class warn on use; the field is still compared,
    /// hashed, written, read and merged like the others.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the invariant that these
        // fields are never null.
        objectGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "actingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "affectedObjectGuid1" field.</summary>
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
      return Equals(other as TimerCompleteMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TimerCompleteMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // String != in C# compares content ordinally, so two different instances holding equal text
      // count as equal.
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      // A zero-length string is treated as absent and left out of the hash, matching WriteTo,
      // which also omits it.
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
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
      if (ObjectGUID1.Length != 0) {
        // Tag 18 is (2 << 3) | 2: field 2 with wire type 2, a length-delimited value.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        // ComputeStringSize counts the varint length prefix plus the UTF-8 bytes. For example,
        // "abc" gives 1 + 3 = 4, plus the one-byte tag, for 5 in all.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TimerCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      // An empty string in the source never clears a value already set here; only non-empty
      // strings are copied.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      // Each case value is the full tag (field number and wire type together), so a known field
      // number arriving with an unexpected wire type falls through to the default and is skipped.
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
  /// Mixes a string, three nested messages and an int; nested message fields are null until set,
  /// and null means absent on the wire.
  /// </summary>
  public sealed class SubAttackInvocationDataContract : pb::IMessage<SubAttackInvocationDataContract> {
    private static readonly pb::MessageParser<SubAttackInvocationDataContract> _parser = new pb::MessageParser<SubAttackInvocationDataContract>(() => new SubAttackInvocationDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SubAttackInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return DataObjectsReflection.Descriptor.MessageTypes[191]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SubAttackInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SubAttackInvocationDataContract(SubAttackInvocationDataContract other) : this() {
      targetGUID1_ = other.targetGUID1_;
      // Each nested message is replaced by the result of its own Clone, or stays null when absent,
      // so the new instance holds separate nested objects, not the source's references.
      MeleeAttackType1 = other.meleeAttackType1_ != null ? other.MeleeAttackType1.Clone() : null;
      InvocationWeapons1 = other.invocationWeapons1_ != null ? other.InvocationWeapons1.Clone() : null;
      CalledShotLocation1 = other.calledShotLocation1_ != null ? other.CalledShotLocation1.Clone() : null;
      calledShotLocation2_ = other.calledShotLocation2_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SubAttackInvocationDataContract Clone() {
      return new SubAttackInvocationDataContract(this);
    }

    /// <summary>Field number for the "TargetGUID1" field.</summary>
    public const int TargetGUID1FieldNumber = 1;
    private string targetGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetGUID1 {
      get { return targetGUID1_; }
      set {
        targetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MeleeAttackType1" field.</summary>
    public const int MeleeAttackType1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember meleeAttackType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember MeleeAttackType1 {
      get { return meleeAttackType1_; }
      set {
        // Unlike the string setters, nested message setters accept null, which marks the field as
        // absent.
        meleeAttackType1_ = value;
      }
    }

    /// <summary>Field number for the "InvocationWeapons1" field.</summary>
    public const int InvocationWeapons1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass invocationWeapons1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass InvocationWeapons1 {
      get { return invocationWeapons1_; }
      set {
        invocationWeapons1_ = value;
      }
    }

    /// <summary>Field number for the "CalledShotLocation1" field.</summary>
    public const int CalledShotLocation1FieldNumber = 4;
    private global::BattleTech.DataObjects.EnumMember calledShotLocation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.EnumMember CalledShotLocation1 {
      get { return calledShotLocation1_; }
      set {
        calledShotLocation1_ = value;
      }
    }

    /// <summary>Field number for the "CalledShotLocation2" field.</summary>
    public const int CalledShotLocation2FieldNumber = 5;
    private int calledShotLocation2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalledShotLocation2 {
      get { return calledShotLocation2_; }
      set {
        calledShotLocation2_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SubAttackInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SubAttackInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (TargetGUID1 != other.TargetGUID1) return false;
      // object.Equals treats two nulls as equal and a null and a non-null as different before
      // calling the nested type's Equals.
      if (!object.Equals(MeleeAttackType1, other.MeleeAttackType1)) return false;
      if (!object.Equals(InvocationWeapons1, other.InvocationWeapons1)) return false;
      if (!object.Equals(CalledShotLocation1, other.CalledShotLocation1)) return false;
      if (CalledShotLocation2 != other.CalledShotLocation2) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (TargetGUID1.Length != 0) hash ^= TargetGUID1.GetHashCode();
      // The private field is tested rather than the property, and a null nested message
      // contributes nothing to the hash.
      if (meleeAttackType1_ != null) hash ^= MeleeAttackType1.GetHashCode();
      if (invocationWeapons1_ != null) hash ^= InvocationWeapons1.GetHashCode();
      if (calledShotLocation1_ != null) hash ^= CalledShotLocation1.GetHashCode();
      if (CalledShotLocation2 != 0) hash ^= CalledShotLocation2.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TargetGUID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(TargetGUID1);
      }
      if (meleeAttackType1_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the nested message length-delimited: its size as a varint and then
        // its bytes, under tag 18 = (2 << 3) | 2.
        output.WriteMessage(MeleeAttackType1);
      }
      if (invocationWeapons1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(InvocationWeapons1);
      }
      if (calledShotLocation1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(CalledShotLocation1);
      }
      if (CalledShotLocation2 != 0) {
        // Tag 40 is (5 << 3) | 0: field 5 as a varint.
        output.WriteRawTag(40);
        output.WriteInt32(CalledShotLocation2);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TargetGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetGUID1);
      }
      if (meleeAttackType1_ != null) {
        // ComputeMessageSize covers the nested message's own size plus its length prefix, so
        // adding 1 for the tag gives the full size WriteTo produces for this field.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MeleeAttackType1);
      }
      if (invocationWeapons1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InvocationWeapons1);
      }
      if (calledShotLocation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CalledShotLocation1);
      }
      if (CalledShotLocation2 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CalledShotLocation2);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SubAttackInvocationDataContract other) {
      if (other == null) {
        return;
      }
      if (other.TargetGUID1.Length != 0) {
        TargetGUID1 = other.TargetGUID1;
      }
      if (other.meleeAttackType1_ != null) {
        // An empty nested instance is created first so that the source's fields are merged into it
        // rather than the source object being shared.
        if (meleeAttackType1_ == null) {
          MeleeAttackType1 = new global::BattleTech.DataObjects.EnumMember();
        }
        MeleeAttackType1.MergeFrom(other.MeleeAttackType1);
      }
      if (other.invocationWeapons1_ != null) {
        if (invocationWeapons1_ == null) {
          InvocationWeapons1 = new global::BattleTech.DataObjects.NestedClass();
        }
        InvocationWeapons1.MergeFrom(other.InvocationWeapons1);
      }
      if (other.calledShotLocation1_ != null) {
        if (calledShotLocation1_ == null) {
          CalledShotLocation1 = new global::BattleTech.DataObjects.EnumMember();
        }
        // Merging is recursive: fields set in the source's nested message overwrite or combine
        // with those already present here, following the nested type's MergeFrom.
        CalledShotLocation1.MergeFrom(other.CalledShotLocation1);
      }
      if (other.CalledShotLocation2 != 0) {
        CalledShotLocation2 = other.CalledShotLocation2;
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
            TargetGUID1 = input.ReadString();
            break;
          }
          case 18: {
            // ReadMessage merges into the existing nested instance, so if field 2 appears more
            // than once in the input the occurrences are combined rather than the last one
            // replacing the rest.
            if (meleeAttackType1_ == null) {
              MeleeAttackType1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(MeleeAttackType1);
            break;
          }
          case 26: {
            if (invocationWeapons1_ == null) {
              InvocationWeapons1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(InvocationWeapons1);
            break;
          }
          case 34: {
            if (calledShotLocation1_ == null) {
              CalledShotLocation1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(CalledShotLocation1);
            break;
          }
          case 40: {
            // A repeated field 5 in the input keeps only the last value read.
            CalledShotLocation2 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
