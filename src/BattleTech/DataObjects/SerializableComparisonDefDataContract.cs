/*
 * Holds a comparison as a protocol-buffer message: a string (Obj1), a nested operator message
 * (Op1) and a float value (Val1). All three properties carry ObsoleteAttribute, so callers that
 * use them get a compiler warning. Writing, sizing and reading go through WriteTo, CalculateSize
 * and MergeFrom with matching tags. An empty string, a null message or a 0F value is treated as
 * absent and is never written.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  public sealed class SerializableComparisonDefDataContract : pb::IMessage<SerializableComparisonDefDataContract> {
    private static readonly pb::MessageParser<SerializableComparisonDefDataContract> _parser = new pb::MessageParser<SerializableComparisonDefDataContract>(() => new SerializableComparisonDefDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SerializableComparisonDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message by its position in the reflection descriptor's message list, so the
      // index must stay in step with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[390]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SerializableComparisonDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SerializableComparisonDefDataContract(SerializableComparisonDefDataContract other) : this() {
      // The string reference is shared, which strings' immutability permits. Op1 gets its own
      // instance through Clone, and a null Op1 stays null.
      obj1_ = other.obj1_;
      Op1 = other.op1_ != null ? other.Op1.Clone() : null;
      val1_ = other.val1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SerializableComparisonDefDataContract Clone() {
      return new SerializableComparisonDefDataContract(this);
    }

    /// <summary>Field number for the "Obj1" field.</summary>
    public const int Obj1FieldNumber = 1;
    /// <summary>
    /// Starts as the empty string and the setter rejects null, so the Length checks in GetHashCode,
    /// WriteTo, CalculateSize and MergeFrom never meet null.
    /// </summary>
    private string obj1_ = "";

    /// <summary>Field number for the "Op1" field.</summary>
    public const int Op1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember op1_;

    /// <summary>Field number for the "Val1" field.</summary>
    public const int Val1FieldNumber = 3;
    private float val1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string Obj1 {
      get { return obj1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so assigning the empty string is the
        // way to clear the field.
        obj1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.EnumMember Op1 {
      get { return op1_; }
      set {
        op1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public float Val1 {
      get { return val1_; }
      set {
        val1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SerializableComparisonDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SerializableComparisonDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by value, so distinct instances holding the same text are equal.
      if (Obj1 != other.Obj1) return false;
      if (!object.Equals(Op1, other.Op1)) return false;
      if (Val1 != other.Val1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // XORs the hashes of set fields into a start value of 1. An empty Obj1 adds nothing, which
      // matches two empty strings comparing equal.
      if (Obj1.Length != 0) hash ^= Obj1.GetHashCode();
      if (op1_ != null) hash ^= Op1.GetHashCode();
      if (Val1 != 0F) hash ^= Val1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Obj1.Length != 0) {
        // Tag 10 is field 1, length-delimited: (1 << 3) | 2. Tag 18 is field 2 the same way, and
        // tag 29 is field 3 as a fixed 32-bit value: (3 << 3) | 5.
        output.WriteRawTag(10);
        output.WriteString(Obj1);
      }
      if (op1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Op1);
      }
      if (Val1 != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(Val1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Obj1.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their length prefix. Example: Obj1 = "abc"
        // costs 1 tag byte + 1 length byte + 3 = 5 bytes, and Val1 = 2F adds 1 + 4 for 10 in all.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Obj1);
      }
      if (op1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Op1);
      }
      if (Val1 != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SerializableComparisonDefDataContract other) {
      if (other == null) {
        return;
      }
      // An empty source string leaves this Obj1 unchanged. A set Op1 is merged into the existing
      // one, created empty first if needed.
      if (other.Obj1.Length != 0) {
        Obj1 = other.Obj1;
      }
      if (other.op1_ != null) {
        if (op1_ == null) {
          op1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Op1.MergeFrom(other.Op1);
      }
      if (other.Val1 != 0F) {
        Val1 = other.Val1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which stops the loop. Unknown tags fall to
      // SkipLastField, so input with extra fields still parses.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Obj1 = input.ReadString();
            break;
          }
          case 18: {
            if (op1_ == null) {
              op1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(op1_);
            break;
          }
          case 29: {
            // A repeated Val1 simply overwrites, so the last one read wins.
            Val1 = input.ReadFloat();
            break;
          }
        }
      }
    }
  }
}
