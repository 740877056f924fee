/*
 * Bundles four optional sub-messages and converts them to and from the protobuf wire format:
 * ExactRegion1, RegionTagSet1 and ActingUnitTagSet1 as NestedClass, and RegionMovementType1 as
 * EnumMember. Every field is nullable, and null means absent throughout writing, sizing, hashing,
 * equality and merging. WriteTo writes fields 1 to 4 in order with tags 10, 18, 26 and 34, and
 * CalculateSize counts those same bytes. MergeFrom(CodedInputStream) accepts the fields in any
 * order and merges repeats into existing instances. MergeFrom(other) likewise merges field by
 * field without ever clearing a field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  public sealed class RegionConditionalDataContract : pb::IMessage<RegionConditionalDataContract> {
    /// <summary>
    /// The factory gives each parse a fresh empty instance, which MergeFrom(CodedInputStream) then
    /// fills.
    /// </summary>
    private static readonly pb::MessageParser<RegionConditionalDataContract> _parser = new pb::MessageParser<RegionConditionalDataContract>(() => new RegionConditionalDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RegionConditionalDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by position 65 in the reflection descriptor's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[65]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RegionConditionalDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RegionConditionalDataContract(RegionConditionalDataContract other) : this() {
      // Each of the four fields is cloned on its own, giving a deep copy. Null fields stay null.
      exactRegion1_ = other.exactRegion1_ != null ? other.exactRegion1_.Clone() : null;
      regionTagSet1_ = other.regionTagSet1_ != null ? other.regionTagSet1_.Clone() : null;
      actingUnitTagSet1_ = other.actingUnitTagSet1_ != null ? other.actingUnitTagSet1_.Clone() : null;
      regionMovementType1_ = other.regionMovementType1_ != null ? other.regionMovementType1_.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RegionConditionalDataContract Clone() {
      return new RegionConditionalDataContract(this);
    }

    /// <summary>Field number for the "exactRegion1" field.</summary>
    public const int ExactRegion1FieldNumber = 1;
    /// <summary>
    /// Fields 1 to 3 share the NestedClass type, so on the wire only their field numbers tell them
    /// apart.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass exactRegion1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass ExactRegion1 {
      get { return exactRegion1_; }
      set {
        exactRegion1_ = value;
      }
    }

    /// <summary>Field number for the "regionTagSet1" field.</summary>
    public const int RegionTagSet1FieldNumber = 2;
    private global::BattleTech.DataObjects.NestedClass regionTagSet1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass RegionTagSet1 {
      get { return regionTagSet1_; }
      set {
        regionTagSet1_ = value;
      }
    }

    /// <summary>Field number for the "actingUnitTagSet1" field.</summary>
    public const int ActingUnitTagSet1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass actingUnitTagSet1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass ActingUnitTagSet1 {
      get { return actingUnitTagSet1_; }
      set {
        actingUnitTagSet1_ = value;
      }
    }

    /// <summary>Field number for the "regionMovementType1" field.</summary>
    public const int RegionMovementType1FieldNumber = 4;
    /// <summary>
    /// Field 4 is the only EnumMember here. Null leaves it out of output.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember regionMovementType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember RegionMovementType1 {
      get { return regionMovementType1_; }
      set {
        regionMovementType1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as RegionConditionalDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RegionConditionalDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Checks all four fields in declaration order and returns false at the first mismatch.
      if (!object.Equals(ExactRegion1, other.ExactRegion1)) return false;
      if (!object.Equals(RegionTagSet1, other.RegionTagSet1)) return false;
      if (!object.Equals(ActingUnitTagSet1, other.ActingUnitTagSet1)) return false;
      if (!object.Equals(RegionMovementType1, other.RegionMovementType1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Starts at 1 and XORs in the hash of each set field, so with all four unset the result is
      // 1.
      if (exactRegion1_ != null) hash ^= ExactRegion1.GetHashCode();
      if (regionTagSet1_ != null) hash ^= RegionTagSet1.GetHashCode();
      if (actingUnitTagSet1_ != null) hash ^= ActingUnitTagSet1.GetHashCode();
      if (regionMovementType1_ != null) hash ^= RegionMovementType1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The write order 1, 2, 3, 4 is fixed here, but readers accept the fields in any order.
      if (exactRegion1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(ExactRegion1);
      }
      if (regionTagSet1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(RegionTagSet1);
      }
      if (actingUnitTagSet1_ != null) {
        // Tag 26 = (3 << 3) | 2: field 3, length-delimited.
        output.WriteRawTag(26);
        output.WriteMessage(ActingUnitTagSet1);
      }
      if (regionMovementType1_ != null) {
        // Tag 34 = (4 << 3) | 2: field 4, length-delimited.
        output.WriteRawTag(34);
        output.WriteMessage(RegionMovementType1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: with only ExactRegion1 set and a 5-byte body, ComputeMessageSize returns 1 length
      // byte + 5 = 6, and the tag byte makes the total 7.
      int size = 0;
      if (exactRegion1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExactRegion1);
      }
      if (regionTagSet1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RegionTagSet1);
      }
      if (actingUnitTagSet1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActingUnitTagSet1);
      }
      if (regionMovementType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RegionMovementType1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RegionConditionalDataContract other) {
      // A null other is a no-op.
      if (other == null) {
        return;
      }
      if (other.exactRegion1_ != null) {
        if (exactRegion1_ == null) {
          ExactRegion1 = new global::BattleTech.DataObjects.NestedClass();
        }
        // Merges into the existing ExactRegion1 instead of replacing it. One is created first if
        // this side has none.
        ExactRegion1.MergeFrom(other.ExactRegion1);
      }
      if (other.regionTagSet1_ != null) {
        if (regionTagSet1_ == null) {
          RegionTagSet1 = new global::BattleTech.DataObjects.NestedClass();
        }
        // Same rule for RegionTagSet1: values set only on this side are kept unless other
        // overrides them.
        RegionTagSet1.MergeFrom(other.RegionTagSet1);
      }
      if (other.actingUnitTagSet1_ != null) {
        if (actingUnitTagSet1_ == null) {
          ActingUnitTagSet1 = new global::BattleTech.DataObjects.NestedClass();
        }
        // Same rule for ActingUnitTagSet1.
        ActingUnitTagSet1.MergeFrom(other.ActingUnitTagSet1);
      }
      if (other.regionMovementType1_ != null) {
        if (regionMovementType1_ == null) {
          RegionMovementType1 = new global::BattleTech.DataObjects.EnumMember();
        }
        // Same rule for RegionMovementType1, using a fresh EnumMember when absent.
        RegionMovementType1.MergeFrom(other.RegionMovementType1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags outside 10, 18, 26 and 34 are skipped and not stored.
            input.SkipLastField();
            break;
          case 10: {
            if (exactRegion1_ == null) {
              ExactRegion1 = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage reads a length prefix and merges that many bytes, so a repeated field 1
            // combines with the earlier data.
            input.ReadMessage(ExactRegion1);
            break;
          }
          case 18: {
            if (regionTagSet1_ == null) {
              RegionTagSet1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(RegionTagSet1);
            break;
          }
          case 26: {
            if (actingUnitTagSet1_ == null) {
              ActingUnitTagSet1 = new global::BattleTech.DataObjects.NestedClass();
            }
            // Field 3 is read the same way, into ActingUnitTagSet1.
            input.ReadMessage(ActingUnitTagSet1);
            break;
          }
          case 34: {
            if (regionMovementType1_ == null) {
              RegionMovementType1 = new global::BattleTech.DataObjects.EnumMember();
            }
            // Field 4 is read the same way, into RegionMovementType1.
            input.ReadMessage(RegionMovementType1);
            break;
          }
        }
      }
    }
  }

}
