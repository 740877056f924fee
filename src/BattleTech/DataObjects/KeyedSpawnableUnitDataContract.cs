/*
 * Pairs a player key string with an optional NestedClass unit as a Google.Protobuf message, with
 * parsing, cloning, equality, hashing, sizing, writing and merging. The string is never null
 * because it starts empty and its setter rejects null, so Length checks serve as its presence
 * test. The unit counts as present only when unit1_ is non-null. WriteTo, CalculateSize and both
 * MergeFrom overloads use these same two tests, which keeps the computed size in step with the
 * written bytes.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
namespace BattleTech.DataObjects {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class KeyedSpawnableUnitDataContract : pb::IMessage<KeyedSpawnableUnitDataContract> {
    private static readonly pb::MessageParser<KeyedSpawnableUnitDataContract> _parser = new pb::MessageParser<KeyedSpawnableUnitDataContract>(() => new KeyedSpawnableUnitDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<KeyedSpawnableUnitDataContract> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The hard-coded index selects this message's descriptor, and it is correct only while the
      // message list keeps its order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[533]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public KeyedSpawnableUnitDataContract() {
      OnConstruction();
    }

    partial void OnConstruction();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public KeyedSpawnableUnitDataContract(KeyedSpawnableUnitDataContract other) : this() {
      playerKey1_ = other.playerKey1_;
      // The unit is replaced by its own Clone, so the copy and the source do not hold the same
      // instance, and a null unit stays null. The key is assigned directly because strings are
      // immutable.
      Unit1 = other.unit1_ != null ? other.Unit1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public KeyedSpawnableUnitDataContract Clone() {
      return new KeyedSpawnableUnitDataContract(this);
    }

    /// <summary>Field number for the "PlayerKey1" field.</summary>
    public const int PlayerKey1FieldNumber = 1;
    private string playerKey1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string PlayerKey1 {
      get { return playerKey1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. This keeps playerKey1_ non-null,
        // which every PlayerKey1.Length check below relies on.
        playerKey1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Unit1" field.</summary>
    public const int Unit1FieldNumber = 2;
    private global::BattleTech.DataObjects.NestedClass unit1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass Unit1 {
      get { return unit1_; }
      set {
        // Null is accepted here and means the unit is absent, so nothing is written for it.
        unit1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as KeyedSpawnableUnitDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(KeyedSpawnableUnitDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PlayerKey1 != other.PlayerKey1) return false;
      // object.Equals treats two nulls as equal and a single null as unequal, and otherwise calls
      // NestedClass's own Equals.
      if (!object.Equals(Unit1, other.Unit1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // An empty key and a null unit add nothing to the hash, matching the defaults that Equals
      // also treats as equal.
      if (PlayerKey1.Length != 0) hash ^= PlayerKey1.GetHashCode();
      if (unit1_ != null) hash ^= Unit1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (PlayerKey1.Length != 0) {
        // Tag 10 is field 1 and tag 18 is field 2, both using the length-delimited wire type (n <<
        // 3 | 2). The key is written as its UTF-8 byte length followed by the bytes.
        output.WriteRawTag(10);
        output.WriteString(PlayerKey1);
      }
      // A non-null unit is written even when all its fields are defaults, as a tag plus a zero
      // length, so its presence survives a round trip.
      if (unit1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Unit1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (PlayerKey1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayerKey1);
      }
      if (unit1_ != null) {
        // ComputeMessageSize includes the nested length prefix. A key of "abc" with no unit gives
        // 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Unit1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(KeyedSpawnableUnitDataContract other) {
      if (other == null) {
        return;
      }
      if (other.PlayerKey1.Length != 0) {
        PlayerKey1 = other.PlayerKey1;
      }
      if (other.unit1_ != null) {
        // A unit already present here is combined with the other through NestedClass.MergeFrom
        // instead of being replaced. A missing unit is first created empty, so this object never
        // takes the other's instance.
        if (unit1_ == null) {
          Unit1 = new global::BattleTech.DataObjects.NestedClass();
        }
        Unit1.MergeFrom(other.Unit1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A later field 1 replaces the key outright.
            PlayerKey1 = input.ReadString();
            break;
          }
          case 18: {
            // A repeated field 2 is merged into the unit already read instead of replacing it,
            // which is the protobuf rule for embedded messages.
            if (unit1_ == null) {
              Unit1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(Unit1);
            break;
          }
        }
      }
    }

  }
}
