#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class AIOrderBoxDataContract : pb::IMessage<AIOrderBoxDataContract> {
    /// <summary>
    /// One parser serves every parse, and its factory gives each parse a fresh instance, so the
    /// parser itself keeps no per-message state.
    /// </summary>
    private static readonly pb::MessageParser<AIOrderBoxDataContract> _parser = new pb::MessageParser<AIOrderBoxDataContract>(() => new AIOrderBoxDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AIOrderBoxDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this type's descriptor by its position in the shared DataObjectsReflection
      // descriptor; reflection-based formatting such as ToString's JSON reads field names from it.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[86]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AIOrderBoxDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AIOrderBoxDataContract(AIOrderBoxDataContract other) : this() {
      // ByteString and string are immutable, so the copy can share them; the nested message
      // instead goes through its own Clone, and a null stays null.
      cargoStreamVTwo1_ = other.cargoStreamVTwo1_;
      cargoTypeName1_ = other.cargoTypeName1_;
      Cargo1 = other.cargo1_ != null ? other.Cargo1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AIOrderBoxDataContract Clone() {
      return new AIOrderBoxDataContract(this);
    }

    /// <summary>Field number for the "CargoStreamVTwo1" field.</summary>
    public const int CargoStreamVTwo1FieldNumber = 1;
    private pb::ByteString cargoStreamVTwo1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString CargoStreamVTwo1 {
      get { return cargoStreamVTwo1_; }
      set {
        // A null value throws ArgumentNullException; assign ByteString.Empty to mark the field
        // unset.
        cargoStreamVTwo1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CargoTypeName1" field.</summary>
    public const int CargoTypeName1FieldNumber = 2;
    private string cargoTypeName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CargoTypeName1 {
      get { return cargoTypeName1_; }
      set {
        cargoTypeName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Cargo1" field.</summary>
    public const int Cargo1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass cargo1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Cargo1 {
      get { return cargo1_; }
      set {
        // Unlike the two scalar fields, null is accepted here and means the field is absent, so
        // every other member tests cargo1_ for null before using it.
        cargo1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AIOrderBoxDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AIOrderBoxDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // ByteString overloads != to compare contents, so two instances holding equal bytes in
      // different buffers still count as equal.
      if (CargoStreamVTwo1 != other.CargoStreamVTwo1) return false;
      if (CargoTypeName1 != other.CargoTypeName1) return false;
      // object.Equals treats two nulls as equal and otherwise defers to NestedClass.Equals, so the
      // nested message is compared by value.
      if (!object.Equals(Cargo1, other.Cargo1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The seed 1 is XORed only with fields that WriteTo would emit, so an instance with every
      // field unset hashes to 1, which agrees with Equals treating all such instances as equal.
      int hash = 1;
      if (CargoStreamVTwo1.Length != 0) hash ^= CargoStreamVTwo1.GetHashCode();
      if (CargoTypeName1.Length != 0) hash ^= CargoTypeName1.GetHashCode();
      if (cargo1_ != null) hash ^= Cargo1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CargoStreamVTwo1.Length != 0) {
        // Tag 10 is field 1 with wire type 2, the length-delimited type: (1 << 3) | 2. Tags 18 and
        // 26 follow the same rule for fields 2 and 3.
        output.WriteRawTag(10);
        output.WriteBytes(CargoStreamVTwo1);
      }
      if (CargoTypeName1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(CargoTypeName1);
      }
      if (cargo1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Cargo1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CargoStreamVTwo1.Length != 0) {
        // The leading 1 is the tag byte, since every tag here is below 128 and fits in one varint
        // byte. The Compute helper adds the length prefix and the payload, so a 3-byte payload
        // counts 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(CargoStreamVTwo1);
      }
      if (CargoTypeName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CargoTypeName1);
      }
      if (cargo1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Cargo1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AIOrderBoxDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-empty values overwrite, so a merge can set these fields but can never clear them
      // back to empty.
      if (other.CargoStreamVTwo1.Length != 0) {
        CargoStreamVTwo1 = other.CargoStreamVTwo1;
      }
      if (other.CargoTypeName1.Length != 0) {
        CargoTypeName1 = other.CargoTypeName1;
      }
      if (other.cargo1_ != null) {
        // A set nested message is merged field by field into ours rather than replacing it. If
        // ours is unset, an empty one is created first.
        if (cargo1_ == null) {
          cargo1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Cargo1.MergeFrom(other.Cargo1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A repeated scalar tag
      // overwrites the earlier value, while a repeated tag 26 merges into the same nested
      // instance.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and their data discarded, so writing the message back
            // out drops them.
            input.SkipLastField();
            break;
          case 10: {
            CargoStreamVTwo1 = input.ReadBytes();
            break;
          }
          case 18: {
            CargoTypeName1 = input.ReadString();
            break;
          }
          case 26: {
            if (cargo1_ == null) {
              cargo1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(cargo1_);
            break;
          }
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
