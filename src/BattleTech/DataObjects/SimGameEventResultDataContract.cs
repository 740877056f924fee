/*
 * Holds one event result as a protobuf message and converts it to and from the protobuf binary
 * wire format. It has seven submessage fields (one EnumMember, three NestedClass, three
 * FlattenedArray), a bool and an int32. The static Parser creates an empty instance and fills it
 * through MergeFrom(CodedInputStream). WriteTo and CalculateSize walk the same fields in
 * field-number order and must agree, because a parent that embeds this message writes its length
 * prefix from CalculateSize. A submessage is absent when null and a scalar when it holds its
 * default (false, 0), so defaults are never written and never overwrite anything during a merge.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace BattleTech.DataObjects {

  public sealed class SimGameEventResultDataContract : pb::IMessage<SimGameEventResultDataContract> {
    /// <summary>
    /// Shared parser whose factory gives ParseFrom a fresh empty instance, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<SimGameEventResultDataContract> _parser = new pb::MessageParser<SimGameEventResultDataContract>(() => new SimGameEventResultDataContract());
    /// <summary>
    /// Each field number constant matches a wire tag below: the tag is the field number times 8
    /// plus the wire type.
    /// </summary>
    public const int Scope1FieldNumber = 1;
    /// <summary>
    /// Stays null until it is set or read; WriteTo, CalculateSize and GetHashCode all treat null as
    /// the field being absent.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember scope1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameEventResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the shared file descriptor's message list, so this index must
      // match where the message sits in DataObjectsReflection.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[509]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameEventResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameEventResultDataContract(SimGameEventResultDataContract other) : this() {
      // Each submessage goes through its own Clone instead of having its reference assigned, and
      // the null check keeps an absent field absent in the copy.
      Scope1 = other.scope1_ != null ? other.Scope1.Clone() : null;
      Requirements1 = other.requirements1_ != null ? other.Requirements1.Clone() : null;
      AddedTags1 = other.addedTags1_ != null ? other.AddedTags1.Clone() : null;
      RemovedTags1 = other.removedTags1_ != null ? other.RemovedTags1.Clone() : null;
      Stats1 = other.stats1_ != null ? other.Stats1.Clone() : null;
      Actions1 = other.actions1_ != null ? other.Actions1.Clone() : null;
      ForceEvents1 = other.forceEvents1_ != null ? other.ForceEvents1.Clone() : null;
      // Value-type fields are copied straight into the backing fields.
      temporaryResult1_ = other.temporaryResult1_;
      resultDuration1_ = other.resultDuration1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameEventResultDataContract Clone() {
      return new SimGameEventResultDataContract(this);
    }

    public const int Requirements1FieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Scope1 {
      get { return scope1_; }
      set {
        // Accepts null, which marks the field absent; the reference is stored as given, so the
        // caller and this message hold the same instance.
        scope1_ = value;
      }
    }

    public const int AddedTags1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass requirements1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Requirements1 {
      get { return requirements1_; }
      set {
        requirements1_ = value;
      }
    }

    public const int RemovedTags1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass addedTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass AddedTags1 {
      get { return addedTags1_; }
      set {
        addedTags1_ = value;
      }
    }

    public const int Stats1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass removedTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass RemovedTags1 {
      get { return removedTags1_; }
      set {
        removedTags1_ = value;
      }
    }

    public const int Actions1FieldNumber = 6;
    private global::BattleTech.DataObjects.FlattenedArray stats1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray Stats1 {
      get { return stats1_; }
      set {
        stats1_ = value;
      }
    }

    public const int ForceEvents1FieldNumber = 7;
    private global::BattleTech.DataObjects.FlattenedArray actions1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray Actions1 {
      get { return actions1_; }
      set {
        actions1_ = value;
      }
    }

    public const int TemporaryResult1FieldNumber = 8;
    private global::BattleTech.DataObjects.FlattenedArray forceEvents1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ForceEvents1 {
      get { return forceEvents1_; }
      set {
        forceEvents1_ = value;
      }
    }

    public const int ResultDuration1FieldNumber = 9;
    private bool temporaryResult1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TemporaryResult1 {
      get { return temporaryResult1_; }
      set {
        temporaryResult1_ = value;
      }
    }

    private int resultDuration1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ResultDuration1 {
      get { return resultDuration1_; }
      set {
        resultDuration1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns an object of any other type into null, which the typed overload reports
      // as not equal.
      return Equals(other as SimGameEventResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameEventResultDataContract other) {
      // A null argument is never equal, and the same reference is equal without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and null against non-null as unequal, and only
      // otherwise calls the submessage's own Equals.
      if (!object.Equals(Scope1, other.Scope1)) return false;
      if (!object.Equals(Requirements1, other.Requirements1)) return false;
      if (!object.Equals(AddedTags1, other.AddedTags1)) return false;
      if (!object.Equals(RemovedTags1, other.RemovedTags1)) return false;
      if (!object.Equals(Stats1, other.Stats1)) return false;
      if (!object.Equals(Actions1, other.Actions1)) return false;
      if (!object.Equals(ForceEvents1, other.ForceEvents1)) return false;
      if (TemporaryResult1 != other.TemporaryResult1) return false;
      if (ResultDuration1 != other.ResultDuration1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only the fields that are set. A message with nothing set therefore
      // hashes to 1, and unset fields agree with Equals, which also treats them as equal.
      int hash = 1;
      if (scope1_ != null) hash ^= Scope1.GetHashCode();
      if (requirements1_ != null) hash ^= Requirements1.GetHashCode();
      if (addedTags1_ != null) hash ^= AddedTags1.GetHashCode();
      if (removedTags1_ != null) hash ^= RemovedTags1.GetHashCode();
      if (stats1_ != null) hash ^= Stats1.GetHashCode();
      if (actions1_ != null) hash ^= Actions1.GetHashCode();
      if (forceEvents1_ != null) hash ^= ForceEvents1.GetHashCode();
      if (TemporaryResult1 != false) hash ^= TemporaryResult1.GetHashCode();
      if (ResultDuration1 != 0) hash ^= ResultDuration1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON meant for debugging, not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 with wire type 2 (length-delimited), so each submessage is written as
      // tag, length, then body; 18 through 58 follow the same pattern for fields 2 to 7.
      if (scope1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Scope1);
      }
      if (requirements1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Requirements1);
      }
      if (addedTags1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(AddedTags1);
      }
      if (removedTags1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(RemovedTags1);
      }
      if (stats1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Stats1);
      }
      if (actions1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Actions1);
      }
      if (forceEvents1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ForceEvents1);
      }
      // Scalars use wire type 0 (varint): 64 is field 8 and 72 is field 9. False and 0 are
      // skipped, so a reader cannot tell them apart from an absent field.
      if (TemporaryResult1 != false) {
        output.WriteRawTag(64);
        output.WriteBool(TemporaryResult1);
      }
      if (ResultDuration1 != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(ResultDuration1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (scope1_ != null) {
        // Adds one byte for the tag, since every field number here is below 16, plus
        // ComputeMessageSize, which counts the length prefix and the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Scope1);
      }
      if (requirements1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Requirements1);
      }
      if (addedTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AddedTags1);
      }
      if (removedTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RemovedTags1);
      }
      if (stats1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Stats1);
      }
      if (actions1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Actions1);
      }
      if (forceEvents1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ForceEvents1);
      }
      if (TemporaryResult1 != false) {
        // A bool takes one tag byte and one varint byte.
        size += 1 + 1;
      }
      if (ResultDuration1 != 0) {
        // The varint length depends on the value: 5 costs 1 + 1 = 2 bytes and 300 costs 1 + 2 = 3.
        // A negative value is sign-extended to 10 bytes, which gives 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ResultDuration1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SimGameEventResultDataContract other) {
      // Merging null changes nothing.
      if (other == null) {
        return;
      }
      // Submessages are merged field by field rather than replaced; when this side has none, an
      // empty instance is created first to merge into.
      if (other.scope1_ != null) {
        if (scope1_ == null) {
          scope1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Scope1.MergeFrom(other.Scope1);
      }
      if (other.requirements1_ != null) {
        if (requirements1_ == null) {
          requirements1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Requirements1.MergeFrom(other.Requirements1);
      }
      if (other.addedTags1_ != null) {
        if (addedTags1_ == null) {
          addedTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        AddedTags1.MergeFrom(other.AddedTags1);
      }
      if (other.removedTags1_ != null) {
        if (removedTags1_ == null) {
          removedTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        RemovedTags1.MergeFrom(other.RemovedTags1);
      }
      if (other.stats1_ != null) {
        if (stats1_ == null) {
          stats1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Stats1.MergeFrom(other.Stats1);
      }
      if (other.actions1_ != null) {
        if (actions1_ == null) {
          actions1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Actions1.MergeFrom(other.Actions1);
      }
      if (other.forceEvents1_ != null) {
        if (forceEvents1_ == null) {
          forceEvents1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ForceEvents1.MergeFrom(other.ForceEvents1);
      }
      // Only non-default scalars overwrite, so a merge can never reset TemporaryResult1 to false
      // or ResultDuration1 to 0.
      if (other.TemporaryResult1 != false) {
        TemporaryResult1 = other.TemporaryResult1;
      }
      if (other.ResultDuration1 != 0) {
        ResultDuration1 = other.ResultDuration1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, and that ends
      // the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are skipped and discarded, not kept for later writing. This
            // includes a known field number that arrives with another wire type.
            input.SkipLastField();
            break;
          // When the same submessage tag appears again, it merges into the instance already read
          // instead of replacing it.
          case 10: {
            if (scope1_ == null) {
              scope1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(scope1_);
            break;
          }
          case 18: {
            if (requirements1_ == null) {
              requirements1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requirements1_);
            break;
          }
          case 26: {
            if (addedTags1_ == null) {
              addedTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(addedTags1_);
            break;
          }
          case 34: {
            if (removedTags1_ == null) {
              removedTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(removedTags1_);
            break;
          }
          case 42: {
            if (stats1_ == null) {
              stats1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(stats1_);
            break;
          }
          case 50: {
            if (actions1_ == null) {
              actions1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(actions1_);
            break;
          }
          case 58: {
            if (forceEvents1_ == null) {
              forceEvents1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(forceEvents1_);
            break;
          }
          case 64: {
            // Scalars simply overwrite, so if a field appears more than once the last value read
            // wins.
            TemporaryResult1 = input.ReadBool();
            break;
          }
          case 72: {
            ResultDuration1 = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
