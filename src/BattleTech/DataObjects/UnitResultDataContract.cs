/*
 * Holds a protobuf message that pairs two NestedClass submessages, Mech1 (field 1) and Pilot1
 * (field 3), with a bool MechLost1 (field 2), and converts it to and from the binary wire format.
 * Parser feeds a fresh instance to MergeFrom(CodedInputStream). WriteTo and CalculateSize walk the
 * fields in number order and must agree byte for byte. A null submessage and a false bool both
 * count as absent, so they are skipped when writing, sizing, hashing and merging.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace BattleTech.DataObjects {

  public sealed class UnitResultDataContract : pb::IMessage<UnitResultDataContract> {
    /// <summary>
    /// Shared parser whose factory supplies the empty instance that parsing fills.
    /// </summary>
    private static readonly pb::MessageParser<UnitResultDataContract> _parser = new pb::MessageParser<UnitResultDataContract>(() => new UnitResultDataContract());
    public const int Mech1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass mech1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UnitResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the shared file descriptor, so the index must match this
      // message's place there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[508]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitResultDataContract(UnitResultDataContract other) : this() {
      // Each submessage goes through its own Clone instead of having its reference assigned; the
      // bool is copied by value into its backing field.
      Mech1 = other.mech1_ != null ? other.Mech1.Clone() : null;
      mechLost1_ = other.mechLost1_;
      Pilot1 = other.pilot1_ != null ? other.Pilot1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitResultDataContract Clone() {
      return new UnitResultDataContract(this);
    }

    public const int MechLost1FieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Mech1 {
      get { return mech1_; }
      set {
        // Accepts null, which marks Mech1 absent; the given reference is stored as it is.
        mech1_ = value;
      }
    }

    public const int Pilot1FieldNumber = 3;
    private bool mechLost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MechLost1 {
      get { return mechLost1_; }
      set {
        mechLost1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass pilot1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Pilot1 {
      get { return pilot1_; }
      set {
        pilot1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UnitResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UnitResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Mech1, other.Mech1)) return false;
      // Compares in field order, and null submessages on both sides count as equal.
      if (MechLost1 != other.MechLost1) return false;
      if (!object.Equals(Pilot1, other.Pilot1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs only the set fields onto a start of 1, so a message with nothing set hashes to 1, the
      // same as any other empty instance.
      int hash = 1;
      if (mech1_ != null) hash ^= Mech1.GetHashCode();
      if (MechLost1 != false) hash ^= MechLost1.GetHashCode();
      if (pilot1_ != null) hash ^= Pilot1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (mech1_ != null) {
        // Tag 10 is field 1 with wire type 2 (length-delimited): tag, length, then the body.
        output.WriteRawTag(10);
        output.WriteMessage(Mech1);
      }
      if (MechLost1 != false) {
        // Tag 16 is field 2 as a varint. Tag 26 below is field 3, length-delimited.
        output.WriteRawTag(16);
        output.WriteBool(MechLost1);
      }
      if (pilot1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Pilot1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (mech1_ != null) {
        // Adds one tag byte, since all three field numbers are below 16, plus ComputeMessageSize,
        // which includes the length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mech1);
      }
      if (MechLost1 != false) {
        // One tag byte plus a one-byte varint for true; a message with only MechLost1 set is
        // therefore 2 bytes on the wire.
        size += 2;
      }
      if (pilot1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pilot1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UnitResultDataContract other) {
      // Merging null changes nothing.
      if (other == null) {
        return;
      }
      if (other.mech1_ != null) {
        if (mech1_ == null) {
          // An empty instance is created first so that other.Mech1 merges into it rather than
          // being shared.
          mech1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Mech1.MergeFrom(other.Mech1);
      }
      // A false in other never clears a true here.
      if (other.MechLost1 != false) {
        MechLost1 = other.MechLost1;
      }
      // Pilot1 is merged into the existing instance, which is created empty first when absent.
      if (other.pilot1_ != null) {
        if (pilot1_ == null) {
          pilot1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Pilot1.MergeFrom(other.Pilot1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input or of the current limit.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags, including a known field number with an unexpected wire type, are
            // skipped and dropped.
            input.SkipLastField();
            break;
          // A second occurrence of field 1 merges into the Mech1 already read instead of replacing
          // it.
          case 10: {
            if (mech1_ == null) {
              mech1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(mech1_);
            break;
          }
          case 16: {
            // A repeated field 2 overwrites, so the last bool read wins.
            MechLost1 = input.ReadBool();
            break;
          }
          case 26: {
            if (pilot1_ == null) {
              pilot1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(pilot1_);
            break;
          }
        }
      }
    }
  }
}
