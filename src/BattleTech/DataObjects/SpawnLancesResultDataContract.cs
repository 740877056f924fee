#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class SpawnLancesResultDataContract : pb::IMessage<SpawnLancesResultDataContract> {
    /// <summary>
    /// One parser serves all reads, and its factory gives each parse a new empty instance.
    /// </summary>
    private static readonly pb::MessageParser<SpawnLancesResultDataContract> _parser = new pb::MessageParser<SpawnLancesResultDataContract>(() => new SpawnLancesResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SpawnLancesResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is located by position in DataObjectsReflection's message list, and
      // ToString's JSON output reads field names from it.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[85]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SpawnLancesResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SpawnLancesResultDataContract(SpawnLancesResultDataContract other) : this() {
      // Each of the five nested messages is copied through its own Clone rather than shared, and
      // an unset field stays null in the copy.
      LanceSpawnerOne1 = other.lanceSpawnerOne1_ != null ? other.LanceSpawnerOne1.Clone() : null;
      LanceSpawnerTwo1 = other.lanceSpawnerTwo1_ != null ? other.LanceSpawnerTwo1.Clone() : null;
      LanceSpawnerThree1 = other.lanceSpawnerThree1_ != null ? other.LanceSpawnerThree1.Clone() : null;
      LanceSpawnerFour1 = other.lanceSpawnerFour1_ != null ? other.LanceSpawnerFour1.Clone() : null;
      LanceSpawnerFive1 = other.lanceSpawnerFive1_ != null ? other.LanceSpawnerFive1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SpawnLancesResultDataContract Clone() {
      return new SpawnLancesResultDataContract(this);
    }

    /// <summary>Field number for the "LanceSpawnerOne1" field.</summary>
    public const int LanceSpawnerOne1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass lanceSpawnerOne1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LanceSpawnerOne1 {
      get { return lanceSpawnerOne1_; }
      set {
        // These setters have no null check, because null is how a field is marked absent; the
        // other members test the backing fields before using them.
        lanceSpawnerOne1_ = value;
      }
    }

    /// <summary>Field number for the "LanceSpawnerTwo1" field.</summary>
    public const int LanceSpawnerTwo1FieldNumber = 2;
    private global::BattleTech.DataObjects.NestedClass lanceSpawnerTwo1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LanceSpawnerTwo1 {
      get { return lanceSpawnerTwo1_; }
      set {
        lanceSpawnerTwo1_ = value;
      }
    }

    /// <summary>Field number for the "LanceSpawnerThree1" field.</summary>
    public const int LanceSpawnerThree1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass lanceSpawnerThree1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LanceSpawnerThree1 {
      get { return lanceSpawnerThree1_; }
      set {
        lanceSpawnerThree1_ = value;
      }
    }

    /// <summary>Field number for the "LanceSpawnerFour1" field.</summary>
    public const int LanceSpawnerFour1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass lanceSpawnerFour1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LanceSpawnerFour1 {
      get { return lanceSpawnerFour1_; }
      set {
        lanceSpawnerFour1_ = value;
      }
    }

    /// <summary>Field number for the "LanceSpawnerFive1" field.</summary>
    public const int LanceSpawnerFive1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass lanceSpawnerFive1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LanceSpawnerFive1 {
      get { return lanceSpawnerFive1_; }
      set {
        lanceSpawnerFive1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A value of another type becomes null through as, and the typed overload returns false for
      // null.
      return Equals(other as SpawnLancesResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SpawnLancesResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in order, and the first mismatch returns false. object.Equals counts
      // two nulls as equal and otherwise calls NestedClass.Equals.
      if (!object.Equals(LanceSpawnerOne1, other.LanceSpawnerOne1)) return false;
      if (!object.Equals(LanceSpawnerTwo1, other.LanceSpawnerTwo1)) return false;
      if (!object.Equals(LanceSpawnerThree1, other.LanceSpawnerThree1)) return false;
      if (!object.Equals(LanceSpawnerFour1, other.LanceSpawnerFour1)) return false;
      if (!object.Equals(LanceSpawnerFive1, other.LanceSpawnerFive1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR ignores order and includes only set fields, so with all five null the result is the
      // seed 1. Equal messages in two slots cancel out: One and Two both set to a message hashing
      // to h give 1 ^ h ^ h = 1. Swapping two values between slots also gives the same hash, and
      // Equals then tells such instances apart.
      int hash = 1;
      if (lanceSpawnerOne1_ != null) hash ^= LanceSpawnerOne1.GetHashCode();
      if (lanceSpawnerTwo1_ != null) hash ^= LanceSpawnerTwo1.GetHashCode();
      if (lanceSpawnerThree1_ != null) hash ^= LanceSpawnerThree1.GetHashCode();
      if (lanceSpawnerFour1_ != null) hash ^= LanceSpawnerFour1.GetHashCode();
      if (lanceSpawnerFive1_ != null) hash ^= LanceSpawnerFive1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (lanceSpawnerOne1_ != null) {
        // Each tag is (field << 3) | 2 for a length-delimited message, giving 10, 18, 26, 34 and
        // 42 for fields 1 to 5, written in ascending field order.
        output.WriteRawTag(10);
        output.WriteMessage(LanceSpawnerOne1);
      }
      if (lanceSpawnerTwo1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(LanceSpawnerTwo1);
      }
      if (lanceSpawnerThree1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(LanceSpawnerThree1);
      }
      if (lanceSpawnerFour1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(LanceSpawnerFour1);
      }
      if (lanceSpawnerFive1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(LanceSpawnerFive1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (lanceSpawnerOne1_ != null) {
        // Each set field costs one tag byte, since all five tags are below 128, plus
        // ComputeMessageSize's length prefix and body; a 10-byte nested message adds 1 + 1 + 10 =
        // 12.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LanceSpawnerOne1);
      }
      if (lanceSpawnerTwo1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LanceSpawnerTwo1);
      }
      if (lanceSpawnerThree1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LanceSpawnerThree1);
      }
      if (lanceSpawnerFour1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LanceSpawnerFour1);
      }
      if (lanceSpawnerFive1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LanceSpawnerFive1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SpawnLancesResultDataContract other) {
      // A null argument is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // A field set in other is merged into ours, not swapped in. If ours is null, an empty
      // NestedClass is created first and the other's fields are merged into it. Fields that are
      // null in other leave ours as they are.
      if (other.lanceSpawnerOne1_ != null) {
        if (lanceSpawnerOne1_ == null) {
          lanceSpawnerOne1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LanceSpawnerOne1.MergeFrom(other.LanceSpawnerOne1);
      }
      if (other.lanceSpawnerTwo1_ != null) {
        if (lanceSpawnerTwo1_ == null) {
          lanceSpawnerTwo1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LanceSpawnerTwo1.MergeFrom(other.LanceSpawnerTwo1);
      }
      if (other.lanceSpawnerThree1_ != null) {
        if (lanceSpawnerThree1_ == null) {
          lanceSpawnerThree1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LanceSpawnerThree1.MergeFrom(other.LanceSpawnerThree1);
      }
      if (other.lanceSpawnerFour1_ != null) {
        if (lanceSpawnerFour1_ == null) {
          lanceSpawnerFour1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LanceSpawnerFour1.MergeFrom(other.LanceSpawnerFour1);
      }
      if (other.lanceSpawnerFive1_ != null) {
        if (lanceSpawnerFive1_ == null) {
          lanceSpawnerFive1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LanceSpawnerFive1.MergeFrom(other.LanceSpawnerFive1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reading continues until ReadTag returns 0 at the end of input. Fields may arrive in any
      // order, and each case handles only its own field.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags for fields outside 1 to 5, or with another wire type, are skipped and their
            // contents discarded. For example, field 1 sent as a varint arrives as tag 8, not 10.
            input.SkipLastField();
            break;
          case 10: {
            // Repeated occurrences of a tag merge into the same nested instance, so a field split
            // across several tag 10 entries is combined.
            if (lanceSpawnerOne1_ == null) {
              lanceSpawnerOne1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lanceSpawnerOne1_);
            break;
          }
          case 18: {
            if (lanceSpawnerTwo1_ == null) {
              lanceSpawnerTwo1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lanceSpawnerTwo1_);
            break;
          }
          case 26: {
            if (lanceSpawnerThree1_ == null) {
              lanceSpawnerThree1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lanceSpawnerThree1_);
            break;
          }
          case 34: {
            if (lanceSpawnerFour1_ == null) {
              lanceSpawnerFour1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lanceSpawnerFour1_);
            break;
          }
          case 42: {
            if (lanceSpawnerFive1_ == null) {
              lanceSpawnerFive1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lanceSpawnerFive1_);
            break;
          }
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
