/*
 * Holds the data for a mech movement invocation as a protobuf message and converts it to and from
 * the protobuf wire format. WriteTo and CalculateSize both cover only fields that differ from
 * their defaults. MergeFrom(CodedInputStream) reads fields back by tag, and MergeFrom(message)
 * overlays non-default values from another instance. Three fields hold nested messages that stay
 * null until set or read, and these are cloned, compared, merged and sized through their own
 * methods. Equals, GetHashCode and the copy constructor each handle all ten fields, so a new field
 * must be added to each of them and to both MergeFrom overloads.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class MechMovementInvocationDataContract : pb::IMessage<MechMovementInvocationDataContract> {
    /// <summary>
    /// Shared parser whose factory builds a fresh empty instance for every parse, so parsed
    /// messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<MechMovementInvocationDataContract> _parser = new pb::MessageParser<MechMovementInvocationDataContract>(() => new MechMovementInvocationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MechMovementInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the reflection file's message list;
      // the index has to match that list's order or reflection and JSON formatting would describe
      // the wrong message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[197]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechMovementInvocationDataContract() {
    }
    /// <summary>
    /// Copy constructor used by Clone; other must not be null. Strings are immutable, so their
    /// references are shared, while each non-null nested message is cloned so the copy can change
    /// without affecting the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechMovementInvocationDataContract(MechMovementInvocationDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      mechGUID1_ = other.mechGUID1_;
      abilityConsumesFiring1_ = other.abilityConsumesFiring1_;
      Waypoints1 = other.waypoints1_ != null ? other.Waypoints1.Clone() : null;
      MoveType1 = other.moveType1_ != null ? other.MoveType1.Clone() : null;
      FinalOrientation1 = other.finalOrientation1_ != null ? other.FinalOrientation1.Clone() : null;
      meleeTargetGUID1_ = other.meleeTargetGUID1_;
      randomSeed1_ = other.randomSeed1_;
      actorGUID1_ = other.actorGUID1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechMovementInvocationDataContract Clone() {
      return new MechMovementInvocationDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Integer and bool fields treat 0 and false as unset: they are not written, not hashed and not
    /// copied by MergeFrom.
    /// </summary>
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "mechGUID1" field.</summary>
    public const int MechGUID1FieldNumber = 2;
    /// <summary>
    /// String fields start as the empty string and their setters throw ArgumentNullException on
    /// null, so the Length checks in the other methods never see a null.
    /// </summary>
    private string mechGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string MechGUID1 {
      get { return mechGUID1_; }
      set {
        mechGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "abilityConsumesFiring1" field.</summary>
    public const int AbilityConsumesFiring1FieldNumber = 3;
    private bool abilityConsumesFiring1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AbilityConsumesFiring1 {
      get { return abilityConsumesFiring1_; }
      set {
        abilityConsumesFiring1_ = value;
      }
    }

    /// <summary>Field number for the "waypoints1" field.</summary>
    public const int Waypoints1FieldNumber = 4;
    /// <summary>
    /// Nested message fields default to null, which means absent, and the setter accepts null. An
    /// empty instance is not the same as null: it differs in Equals and is still written as a tag
    /// plus a zero length byte, two bytes in all.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray waypoints1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray Waypoints1 {
      get { return waypoints1_; }
      set {
        waypoints1_ = value;
      }
    }

    /// <summary>Field number for the "moveType1" field.</summary>
    public const int MoveType1FieldNumber = 5;
    private global::BattleTech.DataObjects.EnumMember moveType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember MoveType1 {
      get { return moveType1_; }
      set {
        moveType1_ = value;
      }
    }

    /// <summary>Field number for the "finalOrientation1" field.</summary>
    public const int FinalOrientation1FieldNumber = 6;
    private global::BattleTech.DataObjects.NestedClass finalOrientation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass FinalOrientation1 {
      get { return finalOrientation1_; }
      set {
        finalOrientation1_ = value;
      }
    }

    /// <summary>Field number for the "meleeTargetGUID1" field.</summary>
    public const int MeleeTargetGUID1FieldNumber = 7;
    private string meleeTargetGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MeleeTargetGUID1 {
      get { return meleeTargetGUID1_; }
      set {
        meleeTargetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "randomSeed1" field.</summary>
    public const int RandomSeed1FieldNumber = 8;
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    /// <summary>Field number for the "actorGUID1" field.</summary>
    public const int ActorGUID1FieldNumber = 9;
    private string actorGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActorGUID1 {
      get { return actorGUID1_; }
      set {
        actorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "invocationID1" field.</summary>
    public const int InvocationID1FieldNumber = 10;
    private string invocationID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvocationID1 {
      get { return invocationID1_; }
      set {
        invocationID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The as cast yields null for any other type, which the typed overload answers with false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MechMovementInvocationDataContract);
    }

    /// <summary>
    /// Compares field by field and stops at the first difference. Nested messages go through
    /// object.Equals, so two nulls are equal and null against an instance is not.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MechMovementInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (MechGUID1 != other.MechGUID1) return false;
      if (AbilityConsumesFiring1 != other.AbilityConsumesFiring1) return false;
      if (!object.Equals(Waypoints1, other.Waypoints1)) return false;
      if (!object.Equals(MoveType1, other.MoveType1)) return false;
      if (!object.Equals(FinalOrientation1, other.FinalOrientation1)) return false;
      if (MeleeTargetGUID1 != other.MeleeTargetGUID1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (ActorGUID1 != other.ActorGUID1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field not at its default, so an all-default message
    /// hashes to 1. Equal messages agree on which fields are default and therefore hash alike.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (MechGUID1.Length != 0) hash ^= MechGUID1.GetHashCode();
      if (AbilityConsumesFiring1 != false) hash ^= AbilityConsumesFiring1.GetHashCode();
      if (waypoints1_ != null) hash ^= Waypoints1.GetHashCode();
      if (moveType1_ != null) hash ^= MoveType1.GetHashCode();
      if (finalOrientation1_ != null) hash ^= FinalOrientation1.GetHashCode();
      if (MeleeTargetGUID1.Length != 0) hash ^= MeleeTargetGUID1.GetHashCode();
      if (RandomSeed1 != 0) hash ^= RandomSeed1.GetHashCode();
      if (ActorGUID1.Length != 0) hash ^= ActorGUID1.GetHashCode();
      if (InvocationID1.Length != 0) hash ^= InvocationID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the current field values as JSON text for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in ascending field number, each as a one-byte tag followed by its value. The
    /// tag is the field number shifted left three bits plus the wire type: 8 is field 1 as a
    /// varint, and 18 is field 2 as length-delimited (2&lt;&lt;3 | 2). Fields left at their default
    /// are omitted, matching CalculateSize.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (MechGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MechGUID1);
      }
      if (AbilityConsumesFiring1 != false) {
        output.WriteRawTag(24);
        output.WriteBool(AbilityConsumesFiring1);
      }
      // Nested messages are length-delimited, and WriteMessage takes the length prefix from the
      // nested message's own size.
      if (waypoints1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Waypoints1);
      }
      if (moveType1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(MoveType1);
      }
      if (finalOrientation1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(FinalOrientation1);
      }
      if (MeleeTargetGUID1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(MeleeTargetGUID1);
      }
      if (RandomSeed1 != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(RandomSeed1);
      }
      if (ActorGUID1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(ActorGUID1);
      }
      if (InvocationID1.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(InvocationID1);
      }
    }

    /// <summary>
    /// Must count exactly the bytes WriteTo emits under the same conditions: one tag byte per
    /// field, since every field number here is below 16, plus the value. MessageIndex1 = 5 adds 1 +
    /// 1 = 2 bytes, a MechGUID1 of "abc" adds 1 tag + 1 length + 3 = 5, and a negative RandomSeed1
    /// such as -1 is a 10-byte varint, adding 11.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (MechGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechGUID1);
      }
      // A true bool is one tag byte plus one value byte.
      if (AbilityConsumesFiring1 != false) {
        size += 1 + 1;
      }
      if (waypoints1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Waypoints1);
      }
      if (moveType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MoveType1);
      }
      if (finalOrientation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FinalOrientation1);
      }
      if (MeleeTargetGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MeleeTargetGUID1);
      }
      if (RandomSeed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
      }
      if (ActorGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActorGUID1);
      }
      if (InvocationID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this instance, and a null other changes nothing. Scalar and string
    /// fields are copied only when other holds a non-default value, so a merge can never reset a
    /// field to 0, false or empty.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MechMovementInvocationDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.MechGUID1.Length != 0) {
        MechGUID1 = other.MechGUID1;
      }
      if (other.AbilityConsumesFiring1 != false) {
        AbilityConsumesFiring1 = other.AbilityConsumesFiring1;
      }
      // Nested messages are merged recursively rather than replaced, and an empty instance is
      // created first when this side is still null.
      if (other.waypoints1_ != null) {
        if (waypoints1_ == null) {
          waypoints1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Waypoints1.MergeFrom(other.Waypoints1);
      }
      if (other.moveType1_ != null) {
        if (moveType1_ == null) {
          moveType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        MoveType1.MergeFrom(other.MoveType1);
      }
      if (other.finalOrientation1_ != null) {
        if (finalOrientation1_ == null) {
          finalOrientation1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        FinalOrientation1.MergeFrom(other.FinalOrientation1);
      }
      if (other.MeleeTargetGUID1.Length != 0) {
        MeleeTargetGUID1 = other.MeleeTargetGUID1;
      }
      if (other.RandomSeed1 != 0) {
        RandomSeed1 = other.RandomSeed1;
      }
      if (other.ActorGUID1.Length != 0) {
        ActorGUID1 = other.ActorGUID1;
      }
      if (other.InvocationID1.Length != 0) {
        InvocationID1 = other.InvocationID1;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. A scalar field seen twice keeps its
    /// last value, while repeated entries for a nested message merge into one instance. Tags that
    /// match no case, including a known field number with another wire type, are skipped and not
    /// stored, so writing the message again leaves them out.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            MechGUID1 = input.ReadString();
            break;
          }
          case 24: {
            AbilityConsumesFiring1 = input.ReadBool();
            break;
          }
          case 34: {
            // Reusing an existing instance makes incoming bytes merge with data already present
            // instead of replacing it.
            if (waypoints1_ == null) {
              waypoints1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(waypoints1_);
            break;
          }
          case 42: {
            if (moveType1_ == null) {
              moveType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(moveType1_);
            break;
          }
          case 50: {
            if (finalOrientation1_ == null) {
              finalOrientation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(finalOrientation1_);
            break;
          }
          case 58: {
            MeleeTargetGUID1 = input.ReadString();
            break;
          }
          case 64: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          case 74: {
            ActorGUID1 = input.ReadString();
            break;
          }
          case 82: {
            InvocationID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}
