/*
 * Holds two optional FlattenedArray messages, Keys1 and Lances1, as a Google.Protobuf message,
 * with parsing, cloning, equality, hashing, sizing, writing and merging. A field is present only
 * when its backing field is non-null. Every method uses that same test, so an absent array is
 * skipped alike in the size, the output, the hash and merges. The class stores the two arrays
 * independently and does not compare their lengths or contents with each other.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
namespace BattleTech.DataObjects {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class LastUsedLancesDataContract : pb::IMessage<LastUsedLancesDataContract> {
    private static readonly pb::MessageParser<LastUsedLancesDataContract> _parser = new pb::MessageParser<LastUsedLancesDataContract>(() => new LastUsedLancesDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<LastUsedLancesDataContract> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor comes from a fixed position in the reflection message list, so this index
      // must move if that list is reordered.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[532]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LastUsedLancesDataContract() {
      OnConstruction();
    }

    partial void OnConstruction();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LastUsedLancesDataContract(LastUsedLancesDataContract other) : this() {
      // Each array present in the source is replaced by its own Clone so the copy holds its own
      // instance, and absent arrays stay null.
      Keys1 = other.keys1_ != null ? other.Keys1.Clone() : null;
      Lances1 = other.lances1_ != null ? other.Lances1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LastUsedLancesDataContract Clone() {
      return new LastUsedLancesDataContract(this);
    }

    /// <summary>Field number for the "Keys1" field.</summary>
    public const int Keys1FieldNumber = 1;
    private global::BattleTech.DataObjects.FlattenedArray keys1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray Keys1 {
      get { return keys1_; }
      set {
        // Null is allowed and marks the array as absent. Both arrays are nullable in the same way.
        keys1_ = value;
      }
    }

    /// <summary>Field number for the "Lances1" field.</summary>
    public const int Lances1FieldNumber = 2;
    private global::BattleTech.DataObjects.FlattenedArray lances1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray Lances1 {
      get { return lances1_; }
      set {
        lances1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as LastUsedLancesDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(LastUsedLancesDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two absent arrays as equal and one absent array as unequal, and
      // otherwise defers to FlattenedArray's Equals.
      if (!object.Equals(Keys1, other.Keys1)) return false;
      if (!object.Equals(Lances1, other.Lances1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Absent arrays add nothing to the hash. Because XOR does not depend on order, swapping
      // Keys1 and Lances1 gives the same hash, which is allowed since Equals still tells the two
      // apart.
      if (keys1_ != null) hash ^= Keys1.GetHashCode();
      if (lances1_ != null) hash ^= Lances1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (keys1_ != null) {
        // Embedded messages are length-delimited, so the tags are n << 3 | 2: 10 for field 1 and
        // 18 for field 2. Keys are written before lances, in field order.
        output.WriteRawTag(10);
        output.WriteMessage(Keys1);
      }
      if (lances1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Lances1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (keys1_ != null) {
        // Each present array costs one tag byte plus its length-prefixed size, even when the array
        // is empty: an empty Keys1 alone gives 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Keys1);
      }
      if (lances1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Lances1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(LastUsedLancesDataContract other) {
      if (other == null) {
        return;
      }
      if (other.keys1_ != null) {
        // An array already present here absorbs the other's through FlattenedArray.MergeFrom. An
        // absent one is created empty first and then filled, so the result never takes the other's
        // instance.
        if (keys1_ == null) {
          Keys1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Keys1.MergeFrom(other.Keys1);
      }
      if (other.lances1_ != null) {
        if (lances1_ == null) {
          Lances1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Lances1.MergeFrom(other.Lances1);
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
            // The array is created only when missing, so a second occurrence of tag 10 merges into
            // the instance already read instead of discarding it.
            if (keys1_ == null) {
              Keys1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(Keys1);
            break;
          }
          case 18: {
            // Field 2 follows the same rule, so repeated lances data accumulates in one
            // FlattenedArray.
            if (lances1_ == null) {
              Lances1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(Lances1);
            break;
          }
        }
      }
    }

  }
}
