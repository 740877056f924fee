/*
 * Holds a protobuf message with one field of each scalar kind (float, bool, string, int), plus its
 * wire encoding, parsing, merging, copying and value equality. The static Parser builds an empty
 * instance and MergeFrom(CodedInputStream) fills it; WriteTo emits fields in number order and
 * CalculateSize predicts the byte count using the same default checks. Each field counts as absent
 * at its default (0, false or ""): such fields are not written, are not merged over existing
 * values, and are left out of the hash.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  public sealed class SerializeTestDataDataContract : pb::IMessage<SerializeTestDataDataContract>, pb::IDeepCloneable<SerializeTestDataDataContract> {
    private static readonly pb::MessageParser<SerializeTestDataDataContract> _parser = new pb::MessageParser<SerializeTestDataDataContract>(() => new SerializeTestDataDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SerializeTestDataDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Found by position in the shared DataObjectsReflection descriptor; the index must follow
      // that descriptor's message order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[453]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SerializeTestDataDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SerializeTestDataDataContract(SerializeTestDataDataContract other) : this() {
      // A field-by-field copy; all four fields are value types or immutable strings, so nothing is
      // shared in a way that could change.
      floatTest1_ = other.floatTest1_;
      boolTest1_ = other.boolTest1_;
      stringTest1_ = other.stringTest1_;
      intTest1_ = other.intTest1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SerializeTestDataDataContract Clone() {
      return new SerializeTestDataDataContract(this);
    }

    /// <summary>Field number for the "FloatTest1" field.</summary>
    public const int FloatTest1FieldNumber = 1;
    private float floatTest1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float FloatTest1 {
      get { return floatTest1_; }
      set {
        floatTest1_ = value;
      }
    }

    /// <summary>Field number for the "BoolTest1" field.</summary>
    public const int BoolTest1FieldNumber = 2;
    private bool boolTest1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BoolTest1 {
      get { return boolTest1_; }
      set {
        boolTest1_ = value;
      }
    }

    /// <summary>Field number for the "StringTest1" field.</summary>
    public const int StringTest1FieldNumber = 3;
    private string stringTest1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string StringTest1 {
      get { return stringTest1_; }
      set {
        // CheckNotNull throws on null, so the string field is never null.
        stringTest1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IntTest1" field.</summary>
    public const int IntTest1FieldNumber = 4;
    private int intTest1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IntTest1 {
      get { return intTest1_; }
      set {
        intTest1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SerializeTestDataDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SerializeTestDataDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compared with != on float; -0.0 equals 0F here, and the same comparison elsewhere makes
      // -0.0 count as unset, so it is not written and decodes as 0.
      if (FloatTest1 != other.FloatTest1) return false;
      if (BoolTest1 != other.BoolTest1) return false;
      if (StringTest1 != other.StringTest1) return false;
      if (IntTest1 != other.IntTest1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs only non-default fields, so an all-default message hashes to 1,
      // consistent with Equals.
      int hash = 1;
      if (FloatTest1 != 0F) hash ^= FloatTest1.GetHashCode();
      if (BoolTest1 != false) hash ^= BoolTest1.GetHashCode();
      if (StringTest1.Length != 0) hash ^= StringTest1.GetHashCode();
      if (IntTest1 != 0) hash ^= IntTest1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (FloatTest1 != 0F) {
        // Tags are field number << 3 | wire type: 13 is field 1 as fixed32 (1<<3|5), 16 is field 2
        // as a varint, 26 is field 3 length-delimited, and 32 is field 4 as a varint.
        output.WriteRawTag(13);
        output.WriteFloat(FloatTest1);
      }
      if (BoolTest1 != false) {
        output.WriteRawTag(16);
        output.WriteBool(BoolTest1);
      }
      if (StringTest1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(StringTest1);
      }
      if (IntTest1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(IntTest1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (FloatTest1 != 0F) {
        // A float is always a fixed 4 bytes and a bool a 1-byte varint, hence the constants; e.g.
        // FloatTest1 = 1.5, BoolTest1 = true, IntTest1 = 300 give 5 + 2 + (1+2) = 10 bytes.
        size += 1 + 4;
      }
      if (BoolTest1 != false) {
        size += 1 + 1;
      }
      if (StringTest1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StringTest1);
      }
      if (IntTest1 != 0) {
        // ComputeInt32Size grows with magnitude (300 needs 2 bytes), and any negative value needs
        // 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IntTest1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SerializeTestDataDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging a false never clears a true and a 0 never
      // clears a number.
      if (other.FloatTest1 != 0F) {
        FloatTest1 = other.FloatTest1;
      }
      if (other.BoolTest1 != false) {
        BoolTest1 = other.BoolTest1;
      }
      if (other.StringTest1.Length != 0) {
        StringTest1 = other.StringTest1;
      }
      if (other.IntTest1 != 0) {
        IntTest1 = other.IntTest1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at end of input; a repeated field keeps its last value, and
      // unmatched tags are skipped and discarded.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 13: {
            FloatTest1 = input.ReadFloat();
            break;
          }
          case 16: {
            BoolTest1 = input.ReadBool();
            break;
          }
          case 26: {
            StringTest1 = input.ReadString();
            break;
          }
          case 32: {
            IntTest1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}
