#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class DespawnUnitsResultDataContract : pb::IMessage<DespawnUnitsResultDataContract> {
    /// <summary>
    /// The factory delegate gives each parse a fresh empty instance to merge bytes into, so parsing
    /// never alters an existing object.
    /// </summary>
    private static readonly pb::MessageParser<DespawnUnitsResultDataContract> _parser = new pb::MessageParser<DespawnUnitsResultDataContract>(() => new DespawnUnitsResultDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DespawnUnitsResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by position in the reflection file's message list, so the index must
      // match this type's place there; a wrong index would give reflection and JSON formatting
      // another message's fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[446]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DespawnUnitsResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DespawnUnitsResultDataContract(DespawnUnitsResultDataContract other) : this() {
      // The string is assigned directly because strings are immutable. Each present nested message
      // is set to what its own Clone returns, and absent ones stay null.
      floatieMessage1_ = other.floatieMessage1_;
      ApplyThisTo1 = other.applyThisTo1_ != null ? other.ApplyThisTo1.Clone() : null;
      RequiredTags1 = other.requiredTags1_ != null ? other.RequiredTags1.Clone() : null;
      DespawnMessage1 = other.despawnMessage1_ != null ? other.DespawnMessage1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DespawnUnitsResultDataContract Clone() {
      return new DespawnUnitsResultDataContract(this);
    }

    /// <summary>Field number for the "floatieMessage1" field.</summary>
    public const int FloatieMessage1FieldNumber = 1;
    /// <summary>
    /// Defaults to the empty string rather than null, which lets the Length checks elsewhere treat
    /// "" as unset without a null test.
    /// </summary>
    private string floatieMessage1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string FloatieMessage1 {
      get { return floatieMessage1_; }
      set {
        // CheckNotNull throws on null. That keeps the non-null invariant that the Length tests in
        // GetHashCode, WriteTo, CalculateSize and MergeFrom rely on.
        floatieMessage1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "applyThisTo1" field.</summary>
    public const int ApplyThisTo1FieldNumber = 2;
    /// <summary>
    /// Null means the field is absent. The setter accepts null, and every serialization path skips
    /// the field while it is null.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember applyThisTo1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ApplyThisTo1 {
      get { return applyThisTo1_; }
      set {
        applyThisTo1_ = value;
      }
    }

    /// <summary>Field number for the "requiredTags1" field.</summary>
    public const int RequiredTags1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass requiredTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass RequiredTags1 {
      get { return requiredTags1_; }
      set {
        requiredTags1_ = value;
      }
    }

    /// <summary>Field number for the "despawnMessage1" field.</summary>
    public const int DespawnMessage1FieldNumber = 4;
    private global::BattleTech.DataObjects.EnumMember despawnMessage1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember DespawnMessage1 {
      get { return despawnMessage1_; }
      set {
        despawnMessage1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DespawnUnitsResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DespawnUnitsResultDataContract other) {
      // Null never equals an instance. The same reference always equals itself without any field
      // comparison.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares by value. The nested fields use object.Equals, which treats two nulls
      // as equal and otherwise defers to the nested type's own Equals.
      if (FloatieMessage1 != other.FloatieMessage1) return false;
      if (!object.Equals(ApplyThisTo1, other.ApplyThisTo1)) return false;
      if (!object.Equals(RequiredTags1, other.RequiredTags1)) return false;
      if (!object.Equals(DespawnMessage1, other.DespawnMessage1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that holds a non-default value, so default
      // fields contribute nothing and an empty instance hashes to exactly 1.
      int hash = 1;
      if (FloatieMessage1.Length != 0) hash ^= FloatieMessage1.GetHashCode();
      if (applyThisTo1_ != null) hash ^= ApplyThisTo1.GetHashCode();
      if (requiredTags1_ != null) hash ^= RequiredTags1.GetHashCode();
      if (despawnMessage1_ != null) hash ^= DespawnMessage1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field number. Each raw tag is the field number shifted
      // left three bits, ORed with wire type 2 (length-delimited): field 1 gives 10, field 2 gives
      // 18, field 3 gives 26 and field 4 gives 34. An instance with every field at default writes
      // zero bytes.
      if (FloatieMessage1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(FloatieMessage1);
      }
      if (applyThisTo1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ApplyThisTo1);
      }
      if (requiredTags1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(RequiredTags1);
      }
      if (despawnMessage1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(DespawnMessage1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Mirrors WriteTo field by field, so the two must change together. Each present field costs
      // one tag byte, because field numbers up to 15 fit in a one-byte tag, plus its
      // length-prefixed payload. For example, FloatieMessage1 = "hi" alone gives 1 + (1 + 2) = 4.
      int size = 0;
      if (FloatieMessage1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FloatieMessage1);
      }
      if (applyThisTo1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ApplyThisTo1);
      }
      if (requiredTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredTags1);
      }
      if (despawnMessage1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DespawnMessage1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DespawnUnitsResultDataContract other) {
      // A null source is a no-op, not an error.
      if (other == null) {
        return;
      }
      // The string is overwritten only when the source's is non-empty, so a merge can never clear
      // a value back to "".
      if (other.FloatieMessage1.Length != 0) {
        FloatieMessage1 = other.FloatieMessage1;
      }
      // A present nested message is merged into the existing one rather than replacing it,
      // creating an empty target first if needed. Fields set only on this side survive.
      if (other.applyThisTo1_ != null) {
        if (applyThisTo1_ == null) {
          ApplyThisTo1 = new global::BattleTech.DataObjects.EnumMember();
        }
        ApplyThisTo1.MergeFrom(other.ApplyThisTo1);
      }
      if (other.requiredTags1_ != null) {
        if (requiredTags1_ == null) {
          RequiredTags1 = new global::BattleTech.DataObjects.NestedClass();
        }
        RequiredTags1.MergeFrom(other.RequiredTags1);
      }
      if (other.despawnMessage1_ != null) {
        if (despawnMessage1_ == null) {
          DespawnMessage1 = new global::BattleTech.DataObjects.EnumMember();
        }
        DespawnMessage1.MergeFrom(other.DespawnMessage1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // An unrecognised tag is skipped and discarded, so WriteTo never writes it back. This
          // includes a known field number arriving with a different wire type, such as 8 for field
          // 1 as a varint.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If the string appears more than once, the last occurrence wins.
            FloatieMessage1 = input.ReadString();
            break;
          }
          case 18: {
            // A nested message that appears more than once is merged into the same instance, so
            // later occurrences add to earlier ones instead of replacing them.
            if (applyThisTo1_ == null) {
              ApplyThisTo1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(applyThisTo1_);
            break;
          }
          case 26: {
            if (requiredTags1_ == null) {
              RequiredTags1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requiredTags1_);
            break;
          }
          case 34: {
            if (despawnMessage1_ == null) {
              DespawnMessage1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(despawnMessage1_);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
