/*
 * Protocol Buffers message with two optional nested messages: an EnumMember in field 1 and a
 * NestedClass in field 2. Its field numbers differ from those of
 * AssignUnitsToLanceResultDataContract's same-named fields, so the two messages' bytes are not
 * interchangeable. Null marks an absent field, and parsing and merging fold incoming data into
 * existing nested instances. WriteTo and CalculateSize apply the same checks in the same order.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages
  /// <summary>
  /// The debugger shows the ToString JSON.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class DestroyUnitsResultDataContract : pb::IMessage<DestroyUnitsResultDataContract>
      , global::System.IEquatable<DestroyUnitsResultDataContract>, pb::IDeepCloneable<DestroyUnitsResultDataContract> {
    /// <summary>
    /// Shared parser; its factory produces the empty instance that parsing fills.
    /// </summary>
    private static readonly pb::MessageParser<DestroyUnitsResultDataContract> _parser = new pb::MessageParser<DestroyUnitsResultDataContract>(() => new DestroyUnitsResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DestroyUnitsResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor read from position 79 of the shared file descriptor's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[79]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DestroyUnitsResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DestroyUnitsResultDataContract(DestroyUnitsResultDataContract other) : this() {
      // Each set nested message is cloned for a deep copy; null stays null.
      ApplyThisTo1 = other.applyThisTo1_ != null ? other.ApplyThisTo1.Clone() : null;
      RequiredTags1 = other.requiredTags1_ != null ? other.RequiredTags1.Clone() : null;
    }

    /// <summary>Field number for the "ApplyThisTo1" field.</summary>
    public const int ApplyThisTo1FieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent and is skipped by every operation.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember applyThisTo1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ApplyThisTo1 {
      get { return applyThisTo1_; }
      set {
        // Stores the given reference without copying it.
        applyThisTo1_ = value;
      }
    }

    /// <summary>Field number for the "RequiredTags1" field.</summary>
    public const int RequiredTags1FieldNumber = 2;
    private global::BattleTech.DataObjects.NestedClass requiredTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass RequiredTags1 {
      get { return requiredTags1_; }
      set {
        requiredTags1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.DestroyUnitsResultDataContract Clone() {
      return new DestroyUnitsResultDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DestroyUnitsResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DestroyUnitsResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two nulls are equal; otherwise the nested Equals compares values.
      if (!object.Equals(ApplyThisTo1, other.ApplyThisTo1)) return false;
      if (!object.Equals(RequiredTags1, other.RequiredTags1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each set field's hash; an empty message hashes to 1.
      int hash = 1;
      if (applyThisTo1_ != null) hash ^= ApplyThisTo1.GetHashCode();
      if (requiredTags1_ != null) hash ^= RequiredTags1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (applyThisTo1_ != null) {
        // Tag 10 is (1 << 3) | 2, field 1 length-delimited, so here it carries the EnumMember.
        output.WriteRawTag(10);
        output.WriteMessage(ApplyThisTo1);
      }
      if (requiredTags1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(RequiredTags1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each set field adds a tag byte plus ComputeMessageSize, which includes the length prefix.
      int size = 0;
      if (applyThisTo1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ApplyThisTo1);
      }
      if (requiredTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredTags1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DestroyUnitsResultDataContract other) {
      // A null source changes nothing.
      if (other == null) {
        return;
      }
      if (other.applyThisTo1_ != null) {
        // An empty target is created so the source merges into it rather than being shared.
        if (applyThisTo1_ == null) {
          applyThisTo1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ApplyThisTo1.MergeFrom(other.ApplyThisTo1);
      }
      if (other.requiredTags1_ != null) {
        if (requiredTags1_ == null) {
          requiredTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        RequiredTags1.MergeFrom(other.RequiredTags1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop stops when ReadTag returns 0 at end of input or at the length limit.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped instead of failing the parse.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated field 1 merges into the existing instance.
            if (applyThisTo1_ == null) {
              applyThisTo1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(applyThisTo1_);
            break;
          }
          case 18: {
            if (requiredTags1_ == null) {
              requiredTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requiredTags1_);
            break;
          }
        }
      }
    }

  }

  #endregion
}
