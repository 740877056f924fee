/*
 * Wraps one optional nested NestedClass value, KilledUnitTagSet1, and carries it in protobuf
 * binary form as field 1. The field stays null until it is set or parsed. When present it is
 * written as tag 10 with a length prefix; when null nothing is written, so an empty instance
 * encodes to zero bytes. Parsing through the static Parser, merging and cloning each build or copy
 * the nested message rather than reusing the source's object.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  ///     This conditional makes statements based on who's dead
  /// </summary>
  public sealed class WhoDiedConditionalDataContract : pb::IMessage<WhoDiedConditionalDataContract> {
    private static readonly pb::MessageParser<WhoDiedConditionalDataContract> _parser = new pb::MessageParser<WhoDiedConditionalDataContract>(() => new WhoDiedConditionalDataContract());
    /// <summary>
    /// Field 1 with wire type 2 (length-delimited) gives tag 10, which WriteTo writes and
    /// MergeFrom(CodedInputStream) matches.
    /// </summary>
    public const int KilledUnitTagSet1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass killedUnitTagSet1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WhoDiedConditionalDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[284]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WhoDiedConditionalDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WhoDiedConditionalDataContract(WhoDiedConditionalDataContract other) : this() {
      // Takes the source's Clone of the nested message, or null, so the two instances do not hold
      // the same object.
      KilledUnitTagSet1 = other.killedUnitTagSet1_ != null ? other.KilledUnitTagSet1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WhoDiedConditionalDataContract Clone() {
      return new WhoDiedConditionalDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass KilledUnitTagSet1 {
      get { return killedUnitTagSet1_; }
      set {
        // Stores the given reference as is. Null marks the field absent for equality, hashing and
        // serialization.
        killedUnitTagSet1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as WhoDiedConditionalDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WhoDiedConditionalDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two instances with no nested value are equal; otherwise equality is delegated to the
      // nested type.
      if (!object.Equals(KilledUnitTagSet1, other.KilledUnitTagSet1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An absent value leaves the hash at its starting 1.
      if (killedUnitTagSet1_ != null) hash ^= KilledUnitTagSet1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (killedUnitTagSet1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(KilledUnitTagSet1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (killedUnitTagSet1_ != null) {
        // The size is one tag byte plus the nested size and its length prefix, so an empty nested
        // message still costs 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(KilledUnitTagSet1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WhoDiedConditionalDataContract other) {
      if (other == null) {
        return;
      }
      // Merges into the existing nested value, creating an empty one first if needed. How the two
      // combine then depends on the nested type's MergeFrom.
      if (other.killedUnitTagSet1_ != null) {
        if (killedUnitTagSet1_ == null) {
          killedUnitTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        KilledUnitTagSet1.MergeFrom(other.KilledUnitTagSet1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Repeated tag 10 occurrences all merge into one instance, and every other tag is
            // skipped without being kept.
            if (killedUnitTagSet1_ == null) {
              killedUnitTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(killedUnitTagSet1_);
            break;
          }
        }
      }
    }

  }

  #endregion

}
