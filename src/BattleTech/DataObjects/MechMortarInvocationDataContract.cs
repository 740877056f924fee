/*
 * Carries one invocation record as a protobuf message. It has two int32 values, four strings and
 * two nested FlattenedArray messages under field numbers 1 to 8, along with the copy, equality,
 * hashing, sizing, writing and reading members that Google.Protobuf calls through IMessage. Values
 * left at their default (0, "", or a null nested message) are skipped by CalculateSize and
 * WriteTo. They therefore never appear on the wire and read back as defaults. CalculateSize and
 * WriteTo must test the same conditions, or the size declared for this message will not match the
 * bytes written. MergeFrom(CodedInputStream) fills an instance during parsing, and
 * MergeFrom(other) merges in memory.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class MechMortarInvocationDataContract : pb::IMessage<MechMortarInvocationDataContract> {
    /// <summary>
    /// Shared parser; its factory makes the empty instance that ParseFrom fills from the stream.
    /// </summary>
    private static readonly pb::MessageParser<MechMortarInvocationDataContract> _parser = new pb::MessageParser<MechMortarInvocationDataContract>(() => new MechMortarInvocationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MechMortarInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by position in the reflection class's message type
      // list. That position must name this type, or reflection-based code sees a different
      // message's fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[699]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechMortarInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechMortarInvocationDataContract(MechMortarInvocationDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      sourceGUID1_ = other.sourceGUID1_;
      // The nested arrays are copied through FlattenedArray.Clone, and a null source stays null.
      // Strings are assigned directly, which is enough because .NET strings are immutable.
      TargetGUIDs1 = other.targetGUIDs1_ != null ? other.TargetGUIDs1.Clone() : null;
      TargetPositions1 = other.targetPositions1_ != null ? other.TargetPositions1.Clone() : null;
      referenceWeaponGUID1_ = other.referenceWeaponGUID1_;
      referenceAbilityID1_ = other.referenceAbilityID1_;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechMortarInvocationDataContract Clone() {
      return new MechMortarInvocationDataContract(this);
    }

    /// <summary>Field number for the "message_index_1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "source_GUID_1" field.</summary>
    public const int SourceGUID1FieldNumber = 2;
    /// <summary>
    /// Strings default to "" and never hold null: the setter's CheckNotNull throws
    /// ArgumentNullException on null. The Length checks elsewhere rely on this.
    /// </summary>
    private string sourceGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SourceGUID1 {
      get { return sourceGUID1_; }
      set {
        sourceGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "targetGUIDs_1" field.</summary>
    public const int TargetGUIDs1FieldNumber = 3;
    /// <summary>
    /// Null means the field is absent and is not written. A non-null instance is written even if it
    /// holds nothing, so null and empty are not the same on the wire.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray targetGUIDs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TargetGUIDs1 {
      get { return targetGUIDs1_; }
      set {
        targetGUIDs1_ = value;
      }
    }

    /// <summary>Field number for the "target_positions_1" field.</summary>
    public const int TargetPositions1FieldNumber = 4;
    private global::BattleTech.DataObjects.FlattenedArray targetPositions1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TargetPositions1 {
      get { return targetPositions1_; }
      set {
        targetPositions1_ = value;
      }
    }

    /// <summary>Field number for the "reference_weapon_GUID_1" field.</summary>
    public const int ReferenceWeaponGUID1FieldNumber = 5;
    private string referenceWeaponGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ReferenceWeaponGUID1 {
      get { return referenceWeaponGUID1_; }
      set {
        referenceWeaponGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "reference_ability_ID_1" field.</summary>
    public const int ReferenceAbilityID1FieldNumber = 6;
    private string referenceAbilityID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ReferenceAbilityID1 {
      get { return referenceAbilityID1_; }
      set {
        referenceAbilityID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "random_seed_1" field.</summary>
    public const int RandomSeed1FieldNumber = 7;
    /// <summary>
    /// As with every scalar here, 0 is never written, so a seed of 0 cannot be told apart from an
    /// unset seed after a round trip.
    /// </summary>
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    /// <summary>Field number for the "invocation_ID_1" field.</summary>
    public const int InvocationID1FieldNumber = 8;
    private string invocationID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvocationID1 {
      get { return invocationID1_; }
      set {
        invocationID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MechMortarInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MechMortarInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (SourceGUID1 != other.SourceGUID1) return false;
      // object.Equals treats two nulls as equal and a null against a non-null as unequal.
      // Otherwise it defers to FlattenedArray's own Equals.
      if (!object.Equals(TargetGUIDs1, other.TargetGUIDs1)) return false;
      if (!object.Equals(TargetPositions1, other.TargetPositions1)) return false;
      if (ReferenceWeaponGUID1 != other.ReferenceWeaponGUID1) return false;
      if (ReferenceAbilityID1 != other.ReferenceAbilityID1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      // Empty strings and null nested messages are skipped. This matches Equals, because two
      // instances that both hold the default compare equal.
      if (SourceGUID1.Length != 0) hash ^= SourceGUID1.GetHashCode();
      if (targetGUIDs1_ != null) hash ^= TargetGUIDs1.GetHashCode();
      if (targetPositions1_ != null) hash ^= TargetPositions1.GetHashCode();
      if (ReferenceWeaponGUID1.Length != 0) hash ^= ReferenceWeaponGUID1.GetHashCode();
      if (ReferenceAbilityID1.Length != 0) hash ^= ReferenceAbilityID1.GetHashCode();
      if (RandomSeed1 != 0) hash ^= RandomSeed1.GetHashCode();
      if (InvocationID1.Length != 0) hash ^= InvocationID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, each as a one-byte tag followed by its
      // value.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (SourceGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(SourceGUID1);
      }
      if (targetGUIDs1_ != null) {
        // Tag 26 is (3 << 3) | 2, meaning field 3 is length-delimited. WriteMessage writes the
        // nested size as a varint prefix and then the nested bytes.
        output.WriteRawTag(26);
        output.WriteMessage(TargetGUIDs1);
      }
      if (targetPositions1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(TargetPositions1);
      }
      if (ReferenceWeaponGUID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(ReferenceWeaponGUID1);
      }
      if (ReferenceAbilityID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ReferenceAbilityID1);
      }
      if (RandomSeed1 != 0) {
        // Tag 56 is (7 << 3) | 0, meaning field 7 is a varint. It is the only tag here besides 8
        // with wire type 0.
        output.WriteRawTag(56);
        output.WriteInt32(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(InvocationID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Each entry is one tag byte plus the encoded value. For example, a MessageIndex1 of 5
        // adds 1 + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (SourceGUID1.Length != 0) {
        // A string costs a varint length prefix plus its UTF-8 byte count. For example, "abc"
        // gives 1 + 3 = 4, and the tag makes it 5. A string of 128 or more bytes needs a 2-byte
        // prefix.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SourceGUID1);
      }
      if (targetGUIDs1_ != null) {
        // ComputeMessageSize adds the nested message's own CalculateSize to the varint length of
        // that size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetGUIDs1);
      }
      if (targetPositions1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetPositions1);
      }
      if (ReferenceWeaponGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ReferenceWeaponGUID1);
      }
      if (ReferenceAbilityID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ReferenceAbilityID1);
      }
      if (RandomSeed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MechMortarInvocationDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.SourceGUID1.Length != 0) {
        SourceGUID1 = other.SourceGUID1;
      }
      // When the field is null, an empty FlattenedArray is created first so that other's contents
      // merge into this instance's own object. When the field already holds an array, the two are
      // merged rather than one replacing the other.
      if (other.targetGUIDs1_ != null) {
        if (targetGUIDs1_ == null) {
          targetGUIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TargetGUIDs1.MergeFrom(other.TargetGUIDs1);
      }
      if (other.targetPositions1_ != null) {
        if (targetPositions1_ == null) {
          targetPositions1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TargetPositions1.MergeFrom(other.TargetPositions1);
      }
      if (other.ReferenceWeaponGUID1.Length != 0) {
        ReferenceWeaponGUID1 = other.ReferenceWeaponGUID1;
      }
      if (other.ReferenceAbilityID1.Length != 0) {
        ReferenceAbilityID1 = other.ReferenceAbilityID1;
      }
      // A zero seed in other does not overwrite a nonzero one here, because merge only copies set
      // values.
      if (other.RandomSeed1 != 0) {
        RandomSeed1 = other.RandomSeed1;
      }
      if (other.InvocationID1.Length != 0) {
        InvocationID1 = other.InvocationID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which stops the loop. A tag not listed below is
      // skipped and lost, including a known field number that arrives with a different wire type.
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
            SourceGUID1 = input.ReadString();
            break;
          }
          // An existing array is reused, so a repeated occurrence of field 3 merges into it
          // instead of replacing it. Strings and ints simply take their last value.
          case 26: {
            if (targetGUIDs1_ == null) {
              targetGUIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(targetGUIDs1_);
            break;
          }
          case 34: {
            if (targetPositions1_ == null) {
              targetPositions1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(targetPositions1_);
            break;
          }
          case 42: {
            ReferenceWeaponGUID1 = input.ReadString();
            break;
          }
          case 50: {
            ReferenceAbilityID1 = input.ReadString();
            break;
          }
          case 56: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          // Tag 66 is (8 << 3) | 2. ReadString decodes the length-prefixed UTF-8 bytes.
          case 66: {
            InvocationID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
