/*
 * Protocol Buffers message with three optional nested messages (two NestedClass, one EnumMember)
 * and a bool flag. It supports parsing through Parser, deep copy, value equality, hashing and
 * serialization. Nested fields use null to mean absent, and the bool uses false. A false bool is
 * left off the wire and out of the hash. Nested data, whether parsed or merged from another
 * instance, folds into existing instances. The bool is overwritten by a true value from another
 * instance, or by any value read from bytes. WriteTo and CalculateSize use the same presence
 * checks in the same order.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages
  /// <summary>
  /// The debugger shows the JSON from ToString.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class AssignUnitsToLanceResultDataContract : pb::IMessage<AssignUnitsToLanceResultDataContract>
      , global::System.IEquatable<AssignUnitsToLanceResultDataContract>, pb::IDeepCloneable<AssignUnitsToLanceResultDataContract> {
    /// <summary>
    /// Shared static parser; its factory creates the empty instance that parsing fills.
    /// </summary>
    private static readonly pb::MessageParser<AssignUnitsToLanceResultDataContract> _parser = new pb::MessageParser<AssignUnitsToLanceResultDataContract>(() => new AssignUnitsToLanceResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AssignUnitsToLanceResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor found at position 77 in the shared file descriptor's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[77]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AssignUnitsToLanceResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AssignUnitsToLanceResultDataContract(AssignUnitsToLanceResultDataContract other) : this() {
      // Nested messages are cloned for a deep copy; null stays null.
      LanceToJoin1 = other.lanceToJoin1_ != null ? other.LanceToJoin1.Clone() : null;
      ApplyThisTo1 = other.applyThisTo1_ != null ? other.ApplyThisTo1.Clone() : null;
      RequiredTags1 = other.requiredTags1_ != null ? other.RequiredTags1.Clone() : null;
      // The bool is a value type, so a plain assignment copies it.
      alertLance1_ = other.alertLance1_;
    }

    /// <summary>Field number for the "LanceToJoin1" field.</summary>
    public const int LanceToJoin1FieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent and is skipped when writing, sizing, hashing and merging.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass lanceToJoin1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LanceToJoin1 {
      get { return lanceToJoin1_; }
      set {
        // Stores the reference as given, without copying, so caller and message share the nested
        // object.
        lanceToJoin1_ = value;
      }
    }

    /// <summary>Field number for the "ApplyThisTo1" field.</summary>
    public const int ApplyThisTo1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember applyThisTo1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ApplyThisTo1 {
      get { return applyThisTo1_; }
      set {
        applyThisTo1_ = value;
      }
    }

    /// <summary>Field number for the "RequiredTags1" field.</summary>
    public const int RequiredTags1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass requiredTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass RequiredTags1 {
      get { return requiredTags1_; }
      set {
        requiredTags1_ = value;
      }
    }

    /// <summary>Field number for the "AlertLance1" field.</summary>
    public const int AlertLance1FieldNumber = 4;
    /// <summary>
    /// False acts as "not set": it is never written, never mixed into the hash and never copied by
    /// MergeFrom(other).
    /// </summary>
    private bool alertLance1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AlertLance1 {
      get { return alertLance1_; }
      set {
        alertLance1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.AssignUnitsToLanceResultDataContract Clone() {
      return new AssignUnitsToLanceResultDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AssignUnitsToLanceResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AssignUnitsToLanceResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two nulls compare equal; otherwise the nested message's Equals decides.
      if (!object.Equals(LanceToJoin1, other.LanceToJoin1)) return false;
      if (!object.Equals(ApplyThisTo1, other.ApplyThisTo1)) return false;
      if (!object.Equals(RequiredTags1, other.RequiredTags1)) return false;
      if (AlertLance1 != other.AlertLance1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each set field; if AlertLance1 = true is the only set field, the
      // result is 1 ^ 1 = 0, because true.GetHashCode() is 1.
      int hash = 1;
      if (lanceToJoin1_ != null) hash ^= LanceToJoin1.GetHashCode();
      if (applyThisTo1_ != null) hash ^= ApplyThisTo1.GetHashCode();
      if (requiredTags1_ != null) hash ^= RequiredTags1.GetHashCode();
      if (AlertLance1 != false) hash ^= AlertLance1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (lanceToJoin1_ != null) {
        // Tag 10 is (1 << 3) | 2, field 1 length-delimited; tags 18 and 26 follow the same pattern
        // for fields 2 and 3.
        output.WriteRawTag(10);
        output.WriteMessage(LanceToJoin1);
      }
      if (applyThisTo1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ApplyThisTo1);
      }
      if (requiredTags1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(RequiredTags1);
      }
      if (AlertLance1 != false) {
        // Tag 32 is (4 << 3) | 0, field 4 with the varint wire type; WriteBool follows with a
        // single byte.
        output.WriteRawTag(32);
        output.WriteBool(AlertLance1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (lanceToJoin1_ != null) {
        // Nested fields add one tag byte plus ComputeMessageSize, which counts the length prefix
        // and the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LanceToJoin1);
      }
      if (applyThisTo1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ApplyThisTo1);
      }
      if (requiredTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredTags1);
      }
      if (AlertLance1 != false) {
        // One tag byte plus one value byte; this must stay in step with WriteTo.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AssignUnitsToLanceResultDataContract other) {
      // A null source leaves this instance unchanged.
      if (other == null) {
        return;
      }
      if (other.lanceToJoin1_ != null) {
        // An empty target is created, so incoming fields merge into it rather than the reference
        // being shared.
        if (lanceToJoin1_ == null) {
          lanceToJoin1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LanceToJoin1.MergeFrom(other.LanceToJoin1);
      }
      if (other.applyThisTo1_ != null) {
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
      // Only true is copied, so merging can set the flag but never clear it back to false.
      if (other.AlertLance1 != false) {
        AlertLance1 = other.AlertLance1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of input or at the current length limit.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized fields are skipped, not rejected.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated field 1 merges into the existing instance instead of replacing it.
            if (lanceToJoin1_ == null) {
              lanceToJoin1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lanceToJoin1_);
            break;
          }
          case 18: {
            if (applyThisTo1_ == null) {
              applyThisTo1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(applyThisTo1_);
            break;
          }
          case 26: {
            if (requiredTags1_ == null) {
              requiredTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requiredTags1_);
            break;
          }
          case 32: {
            // Unlike MergeFrom(other), a value read here overwrites the flag even when false, and
            // the last occurrence wins.
            AlertLance1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion
}
