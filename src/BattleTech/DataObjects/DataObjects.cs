/*
 * Two Protocol Buffers message classes live here: one carries a nested NestedClass message, an int
 * priority and a bool flag, and the other carries a single nested NestedClass message. Both follow
 * the Google.Protobuf IMessage pattern. The static parser builds an empty instance and fills it
 * through MergeFrom(CodedInputStream), while WriteTo emits only fields that differ from their
 * defaults. CalculateSize must count exactly the fields and tag bytes that WriteTo writes, or a
 * parent's length prefix will not match. Equality, hashing, cloning and merging all treat null, 0
 * and false as unset.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class TaggedUnitTargetPriorityAIOrderDataContract : pb::IMessage<TaggedUnitTargetPriorityAIOrderDataContract> {
    /// <summary>
    /// Shared, stateless parser; its factory supplies a fresh empty instance for every parse, so
    /// parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<TaggedUnitTargetPriorityAIOrderDataContract> _parser = new pb::MessageParser<TaggedUnitTargetPriorityAIOrderDataContract>(() => new TaggedUnitTargetPriorityAIOrderDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaggedUnitTargetPriorityAIOrderDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 99 is this type's position in the shared descriptor's message list and must stay in
      // step with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[99]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TaggedUnitTargetPriorityAIOrderDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TaggedUnitTargetPriorityAIOrderDataContract(TaggedUnitTargetPriorityAIOrderDataContract other) : this() {
      // Deep copy: the nested message is cloned rather than shared, so later edits to the copy do
      // not reach the source, and a null field stays null.
      TargetTagSet1 = other.targetTagSet1_ != null ? other.TargetTagSet1.Clone() : null;
      priority1_ = other.priority1_;
      mustMatchAllTags1_ = other.mustMatchAllTags1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TaggedUnitTargetPriorityAIOrderDataContract Clone() {
      return new TaggedUnitTargetPriorityAIOrderDataContract(this);
    }

    /// <summary>Field number for the "targetTagSet1" field.</summary>
    public const int TargetTagSet1FieldNumber = 1;
    /// <summary>
    /// Null means the field is absent; the setter accepts null and does no checks.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass targetTagSet1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TargetTagSet1 {
      get { return targetTagSet1_; }
      set {
        targetTagSet1_ = value;
      }
    }

    /// <summary>Field number for the "priority1" field.</summary>
    public const int Priority1FieldNumber = 2;
    private int priority1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Priority1 {
      get { return priority1_; }
      set {
        priority1_ = value;
      }
    }

    /// <summary>Field number for the "mustMatchAllTags1" field.</summary>
    public const int MustMatchAllTags1FieldNumber = 3;
    private bool mustMatchAllTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MustMatchAllTags1 {
      get { return mustMatchAllTags1_; }
      set {
        mustMatchAllTags1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TaggedUnitTargetPriorityAIOrderDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TaggedUnitTargetPriorityAIOrderDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a set message as unequal, then
      // defers to the nested message's own Equals.
      if (!object.Equals(TargetTagSet1, other.TargetTagSet1)) return false;
      if (Priority1 != other.Priority1) return false;
      if (MustMatchAllTags1 != other.MustMatchAllTags1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only non-default fields, so an unset field and one
      // holding its default give the same hash, matching Equals.
      int hash = 1;
      if (targetTagSet1_ != null) hash ^= TargetTagSet1.GetHashCode();
      if (Priority1 != 0) hash ^= Priority1.GetHashCode();
      if (MustMatchAllTags1 != false) hash ^= MustMatchAllTags1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (targetTagSet1_ != null) {
        // Tag 10 is field 1 shifted left three bits with wire type 2 (length-delimited), so a
        // length prefix precedes the nested bytes.
        output.WriteRawTag(10);
        output.WriteMessage(TargetTagSet1);
      }
      if (Priority1 != 0) {
        // Tag 16 is field 2 with wire type 0 (varint); a Priority1 of 0 is not written, so readers
        // see it as unset.
        output.WriteRawTag(16);
        output.WriteInt32(Priority1);
      }
      if (MustMatchAllTags1 != false) {
        // Tag 24 is field 3 as a varint; only true is written, as the single byte 1.
        output.WriteRawTag(24);
        output.WriteBool(MustMatchAllTags1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (targetTagSet1_ != null) {
        // One tag byte plus the nested size with its length prefix; this must mirror WriteTo
        // exactly.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetTagSet1);
      }
      if (Priority1 != 0) {
        // Example: Priority1 = 300 needs a 2-byte varint, so 1 + 2 = 3 bytes; a negative value
        // such as -1 is sign-extended to 10 bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority1);
      }
      if (MustMatchAllTags1 != false) {
        // One tag byte plus one byte for the encoded true.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TaggedUnitTargetPriorityAIOrderDataContract other) {
      if (other == null) {
        return;
      }
      // A set nested message is merged field by field into the existing one, created empty if
      // needed, rather than replacing it.
      if (other.targetTagSet1_ != null) {
        if (targetTagSet1_ == null) {
          targetTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TargetTagSet1.MergeFrom(other.TargetTagSet1);
      }
      // Scalars copy only when non-default, so merging cannot reset Priority1 to 0 or the flag to
      // false.
      if (other.Priority1 != 0) {
        Priority1 = other.Priority1;
      }
      if (other.MustMatchAllTags1 != false) {
        MustMatchAllTags1 = other.MustMatchAllTags1;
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
            // Unknown tags, including a known field sent with another wire type, are skipped and
            // dropped, so they are lost on re-serialisation.
            input.SkipLastField();
            break;
          case 10: {
            if (targetTagSet1_ == null) {
              targetTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // A repeated field 1 in the input merges into the message already read instead of
            // replacing it.
            input.ReadMessage(targetTagSet1_);
            break;
          }
          case 16: {
            // For repeated scalar fields the last value read wins.
            Priority1 = input.ReadInt32();
            break;
          }
          case 24: {
            MustMatchAllTags1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  public sealed class UnitTargetPriorityAIOrderDataContract : pb::IMessage<UnitTargetPriorityAIOrderDataContract> {
    private static readonly pb::MessageParser<UnitTargetPriorityAIOrderDataContract> _parser = new pb::MessageParser<UnitTargetPriorityAIOrderDataContract>(() => new UnitTargetPriorityAIOrderDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UnitTargetPriorityAIOrderDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 100 is the next entry after the previous class's 99 in the same descriptor list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[100]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitTargetPriorityAIOrderDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitTargetPriorityAIOrderDataContract(UnitTargetPriorityAIOrderDataContract other) : this() {
      // Same deep-copy rule as above: the nested message is cloned, and null is kept.
      TargetUnit1 = other.targetUnit1_ != null ? other.TargetUnit1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitTargetPriorityAIOrderDataContract Clone() {
      return new UnitTargetPriorityAIOrderDataContract(this);
    }

    /// <summary>Field number for the "targetUnit1" field.</summary>
    public const int TargetUnit1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass targetUnit1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TargetUnit1 {
      get { return targetUnit1_; }
      set {
        targetUnit1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UnitTargetPriorityAIOrderDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UnitTargetPriorityAIOrderDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The only field decides equality, so two instances with TargetUnit1 unset are equal.
      if (!object.Equals(TargetUnit1, other.TargetUnit1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An unset TargetUnit1 leaves the hash at 1.
      if (targetUnit1_ != null) hash ^= TargetUnit1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (targetUnit1_ != null) {
        // Same tag 10 as field 1 above: the nested message is written length-delimited, and
        // nothing is written when it is null.
        output.WriteRawTag(10);
        output.WriteMessage(TargetUnit1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (targetUnit1_ != null) {
        // Returns 0 for an empty message, which a parent still frames with its own tag and a zero
        // length.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetUnit1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UnitTargetPriorityAIOrderDataContract other) {
      if (other == null) {
        return;
      }
      if (other.targetUnit1_ != null) {
        // The nested message is created on first merge, so merging into an empty instance yields
        // an independent copy rather than a shared reference.
        if (targetUnit1_ == null) {
          targetUnit1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TargetUnit1.MergeFrom(other.TargetUnit1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 10 is skipped, so data written with extra fields still parses but
            // those fields are dropped.
            input.SkipLastField();
            break;
          case 10: {
            if (targetUnit1_ == null) {
              targetUnit1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage reads the length prefix and limits reading to those bytes while merging
            // into the existing or newly created nested message.
            input.ReadMessage(targetUnit1_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
