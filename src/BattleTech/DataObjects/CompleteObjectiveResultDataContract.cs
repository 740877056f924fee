/*
 * Protocol Buffers message with two optional nested messages: a NestedClass in field 1 and an
 * EnumMember in field 2. Instances are parsed through Parser, cloned deeply, compared by value and
 * serialized. Null marks an absent field, and every operation skips absent fields. Incoming data,
 * whether parsed or taken from another instance, merges into existing nested instances rather than
 * replacing them. WriteTo and CalculateSize use the same presence checks, so the computed size
 * matches the written bytes.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages
  /// <summary>
  /// The debugger displays the ToString JSON.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class CompleteObjectiveResultDataContract : pb::IMessage<CompleteObjectiveResultDataContract>
      , global::System.IEquatable<CompleteObjectiveResultDataContract>, pb::IDeepCloneable<CompleteObjectiveResultDataContract> {
    /// <summary>
    /// Shared parser; its factory yields the empty instance that MergeFrom(CodedInputStream) fills.
    /// </summary>
    private static readonly pb::MessageParser<CompleteObjectiveResultDataContract> _parser = new pb::MessageParser<CompleteObjectiveResultDataContract>(() => new CompleteObjectiveResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CompleteObjectiveResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor taken from position 78 of the shared file descriptor's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[78]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CompleteObjectiveResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CompleteObjectiveResultDataContract(CompleteObjectiveResultDataContract other) : this() {
      // Clones each set nested message so the copy is independent of the source; null stays null.
      ObjectiveRef1 = other.objectiveRef1_ != null ? other.ObjectiveRef1.Clone() : null;
      CompleteObjectiveType1 = other.completeObjectiveType1_ != null ? other.CompleteObjectiveType1.Clone() : null;
    }

    /// <summary>Field number for the "ObjectiveRef1" field.</summary>
    public const int ObjectiveRef1FieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass objectiveRef1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass ObjectiveRef1 {
      get { return objectiveRef1_; }
      set {
        // Keeps the caller's reference without copying it.
        objectiveRef1_ = value;
      }
    }

    /// <summary>Field number for the "CompleteObjectiveType1" field.</summary>
    public const int CompleteObjectiveType1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember completeObjectiveType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember CompleteObjectiveType1 {
      get { return completeObjectiveType1_; }
      set {
        completeObjectiveType1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.CompleteObjectiveResultDataContract Clone() {
      return new CompleteObjectiveResultDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CompleteObjectiveResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CompleteObjectiveResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two nulls count as equal; otherwise the nested message's Equals compares values.
      if (!object.Equals(ObjectiveRef1, other.ObjectiveRef1)) return false;
      if (!object.Equals(CompleteObjectiveType1, other.CompleteObjectiveType1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each set field, so an empty message hashes to 1.
      int hash = 1;
      if (objectiveRef1_ != null) hash ^= ObjectiveRef1.GetHashCode();
      if (completeObjectiveType1_ != null) hash ^= CompleteObjectiveType1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (objectiveRef1_ != null) {
        // Tag 10 is (1 << 3) | 2, field 1 length-delimited; tag 18 is field 2 with the same wire
        // type.
        output.WriteRawTag(10);
        output.WriteMessage(ObjectiveRef1);
      }
      if (completeObjectiveType1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(CompleteObjectiveType1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each set field adds a tag byte plus ComputeMessageSize, which counts length prefix and
      // body; a 3-byte ObjectiveRef1 adds 1 + 1 + 3 = 5.
      int size = 0;
      if (objectiveRef1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ObjectiveRef1);
      }
      if (completeObjectiveType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CompleteObjectiveType1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CompleteObjectiveResultDataContract other) {
      // A null source is a no-op.
      if (other == null) {
        return;
      }
      if (other.objectiveRef1_ != null) {
        // An empty target is created so the source's fields merge into it instead of its reference
        // being shared.
        if (objectiveRef1_ == null) {
          objectiveRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        ObjectiveRef1.MergeFrom(other.ObjectiveRef1);
      }
      if (other.completeObjectiveType1_ != null) {
        if (completeObjectiveType1_ == null) {
          completeObjectiveType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        CompleteObjectiveType1.MergeFrom(other.CompleteObjectiveType1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input or at the length limit, ending the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped so that unfamiliar data still parses.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated field 1 merges into the same instance.
            if (objectiveRef1_ == null) {
              objectiveRef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(objectiveRef1_);
            break;
          }
          case 18: {
            if (completeObjectiveType1_ == null) {
              completeObjectiveType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(completeObjectiveType1_);
            break;
          }
        }
      }
    }

  }

  #endregion
}
