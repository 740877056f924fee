/*
 * Persists the state of one object as a twelve-field protobuf message: two strings, four bools,
 * one byte blob and five NestedClass sub-messages. Data enters through Parser or
 * MergeFrom(CodedInputStream), which accept fields in any order and skip unknown tags. It leaves
 * through WriteTo, which emits the set fields in field-number order. CalculateSize must count
 * exactly the fields WriteTo emits. Scalars use their default (empty, false, zero length) to mean
 * unset, while sub-messages use null. That rule is repeated in Equals, GetHashCode, WriteTo,
 * CalculateSize and both MergeFrom methods, so changing a field means updating all of them
 * together.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

  /// <summary>Message holding the saved state of a visual effect logic object.</summary>
  public sealed class VFXGameLogicDataContract : pb::IMessage<VFXGameLogicDataContract> {
    /// <summary>Field number for the "MessageMemory" field.</summary>
    public const int MessageMemory1FieldNumber = 1;
    /// <summary>
    /// Null means absent; the five NestedClass fields here and below all track presence by null
    /// rather than by a default value.
    /// </summary>
    private NestedClass messageMemory1_;
    /// <summary>Field number for the "EncounterObjectGuid" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 2;
    /// <summary>Field number for the "SubscribedToSignals" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 3;
    /// <summary>
    /// Bool fields are only written when true, so false and unset cannot be told apart on the wire.
    /// </summary>
    private bool subscribedToSignals1_;
    /// <summary>Field number for the "SubscribedToMessages" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 4;
    private bool subscribedToMessages1_;
    /// <summary>Field number for the "EncounterTags" field.</summary>
    public const int EncounterTags1FieldNumber = 5;
    private NestedClass encounterTags1_;
    /// <summary>Field number for the "SavedMessageMemory" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 6;
    private bool savedMessageMemory1_;
    /// <summary>Field number for the "MachineBytes" field.</summary>
    public const int MachineBytes1FieldNumber = 7;
    /// <summary>Field number for the "Position" field.</summary>
    public const int Position1FieldNumber = 8;
    /// <summary>
    /// Position1, LocalPosition1 and Rotation1 share the NestedClass type and follow the same
    /// null-for-absent rule in every method.
    /// </summary>
    private NestedClass position1_;
    /// <summary>Field number for the "LocalPosition" field.</summary>
    public const int LocalPosition1FieldNumber = 9;
    private NestedClass localPosition1_;
    /// <summary>Field number for the "Rotation" field.</summary>
    public const int Rotation1FieldNumber = 10;
    private NestedClass rotation1_;
    /// <summary>Field number for the "EncounterObjectName" field.</summary>
    public const int EncounterObjectName1FieldNumber = 11;
    /// <summary>Field number for the "BuiltItemRegistry" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 12;
    /// <summary>
    /// Field 12 is the highest number here, so every tag fits in one byte, which is why
    /// CalculateSize adds 1 per field; a field numbered 16 or more would need a two-byte tag.
    /// </summary>
    private bool builtItemRegistry1_;

    /// <summary>
    /// Parser creates a fresh instance per parse and fills it through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<VFXGameLogicDataContract> _parser = new pb::MessageParser<VFXGameLogicDataContract>(() => new VFXGameLogicDataContract());

    /// <summary>Parser for this message type.</summary>
    public static pb::MessageParser<VFXGameLogicDataContract> Parser {
      get { return _parser; }
    }

    /// <summary>Descriptor for this message type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      // Entry 609 of the shared descriptor's message list; JsonFormatter in ToString reads field
      // names through this descriptor.
      get { return DataObjectsReflection.Descriptor.MessageTypes[609]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Empty constructor used by the parser.</summary>
    public VFXGameLogicDataContract() {
    }

    /// <summary>
    /// Copy constructor to implement deep copying in Clone().
    /// </summary>
    /// <param name="other">The other object being copied.</param>
    public VFXGameLogicDataContract(VFXGameLogicDataContract other) : this() {
      // Sub-messages are cloned; strings and ByteString are immutable and copied by reference;
      // bools are copied by value. The copy therefore shares no mutable state with the source.
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      machineBytes1_ = other.machineBytes1_;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
    }

    /// <summary>
    /// Creates a deep clone of this object.
    /// </summary>
    /// <returns>A deep clone of this object.</returns>
    public VFXGameLogicDataContract Clone() {
      return new VFXGameLogicDataContract(this);
    }

    public NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        // Setting null clears the field; a non-null value is stored as given, not copied, so later
        // changes to that object show up in this message.
        messageMemory1_ = value;
      }
    }

    private string encounterObjectGuid1_ = "";
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null; assign an empty string to clear.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    public NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>
    /// Starts as ByteString.Empty and the setter rejects null, so the getter never returns null;
    /// zero length counts as unset.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    public NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    public NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    private string encounterObjectName1_ = "";
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        // Same null rule as EncounterObjectGuid1; empty means unset and is not written.
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    /// <inheritdoc />
    public override bool Equals(object other) {
      return Equals(other as VFXGameLogicDataContract);
    }

    /// <inheritdoc />
    public bool Equals(VFXGameLogicDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Sub-messages compare through their own Equals, with two nulls equal and null never equal
      // to an instance.
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      // ByteString's != compares content, not references.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      return true;
    }

    /// <inheritdoc />
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field. Defaults are skipped so that equal
      // messages, which match on every field, get the same hash.
      int hash = 1;
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      // MachineBytes1 contributes its content hash only when non-empty, matching how WriteTo and
      // Equals treat zero length.
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      return hash;
    }

    /// <inheritdoc />
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <inheritdoc />
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is (field number << 3) | wire type, so 10 is field 1, length-delimited.
      if (messageMemory1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(MessageMemory1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        // 18 is field 2, a length-delimited string.
        output.WriteRawTag(18);
        output.WriteString(EncounterObjectGuid1);
      }
      if (SubscribedToSignals1 != false) {
        // 24 is field 3 as a varint; true is written as the single byte 1.
        output.WriteRawTag(24);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(SubscribedToMessages1);
      }
      if (encounterTags1_ != null) {
        // 42 is field 5, length-delimited; WriteMessage writes the sub-message's size, taken from
        // its CalculateSize, before its bytes.
        output.WriteRawTag(42);
        output.WriteMessage(EncounterTags1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(SavedMessageMemory1);
      }
      if (MachineBytes1.Length != 0) {
        // 58 is field 7; WriteBytes writes a length prefix followed by the raw bytes.
        output.WriteRawTag(58);
        output.WriteBytes(MachineBytes1);
      }
      if (position1_ != null) {
        // 66, 74 and 82 are fields 8, 9 and 10, each a length-delimited sub-message.
        output.WriteRawTag(66);
        output.WriteMessage(Position1);
      }
      if (localPosition1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(LocalPosition1);
      }
      if (rotation1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(EncounterObjectName1);
      }
      if (BuiltItemRegistry1 != false) {
        // 96 is field 12 as a varint.
        output.WriteRawTag(96);
        output.WriteBool(BuiltItemRegistry1);
      }
    }

    /// <inheritdoc />
    public int CalculateSize() {
      // Mirrors WriteTo field by field; if the two disagree, an enclosing message's length prefix
      // would not match the bytes written.
      int size = 0;
      if (messageMemory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (SubscribedToSignals1 != false) {
        // One tag byte plus one varint byte for true.
        size += 1 + 1;
      }
      if (SubscribedToMessages1 != false) {
        size += 1 + 1;
      }
      if (encounterTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
      if (SavedMessageMemory1 != false) {
        size += 1 + 1;
      }
      if (MachineBytes1.Length != 0) {
        // For example, 3 bytes of data give 1 tag byte + 1 length byte + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
      }
      // Each sub-message costs 1 tag byte plus its length prefix and content; a non-null instance
      // whose own size is 0 still costs 2 bytes.
      if (position1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position1);
      }
      if (localPosition1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LocalPosition1);
      }
      if (rotation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
      }
      if (BuiltItemRegistry1 != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <inheritdoc />
    public void MergeFrom(VFXGameLogicDataContract other) {
      if (other == null) {
        return;
      }
      // Sub-messages present in other are merged into ours, creating ours first if needed, so
      // values already set on our side and absent in other survive.
      if (other.messageMemory1_ != null) {
        if (messageMemory1_ == null) {
          messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
      // Scalars are overwritten only when other holds a non-default value, so a merge cannot set a
      // string back to empty or a bool back to false.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      if (other.SubscribedToSignals1 != false) {
        SubscribedToSignals1 = other.SubscribedToSignals1;
      }
      if (other.SubscribedToMessages1 != false) {
        SubscribedToMessages1 = other.SubscribedToMessages1;
      }
      if (other.encounterTags1_ != null) {
        // Allocating our own instance before merging keeps this message from sharing other's
        // EncounterTags1 object.
        if (encounterTags1_ == null) {
          encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        EncounterTags1.MergeFrom(other.EncounterTags1);
      }
      if (other.SavedMessageMemory1 != false) {
        SavedMessageMemory1 = other.SavedMessageMemory1;
      }
      // The ByteString reference is shared, which does not let either message change the other's
      // bytes because ByteString is immutable.
      if (other.MachineBytes1.Length != 0) {
        MachineBytes1 = other.MachineBytes1;
      }
      if (other.position1_ != null) {
        if (position1_ == null) {
          position1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Position1.MergeFrom(other.Position1);
      }
      if (other.localPosition1_ != null) {
        if (localPosition1_ == null) {
          localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LocalPosition1.MergeFrom(other.LocalPosition1);
      }
      if (other.rotation1_ != null) {
        if (rotation1_ == null) {
          rotation1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Rotation1.MergeFrom(other.Rotation1);
      }
      if (other.EncounterObjectName1.Length != 0) {
        EncounterObjectName1 = other.EncounterObjectName1;
      }
      if (other.BuiltItemRegistry1 != false) {
        BuiltItemRegistry1 = other.BuiltItemRegistry1;
      }
    }

    /// <inheritdoc />
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        // Tags may arrive in any order and may repeat; the loop ends when ReadTag returns 0 at the
        // end of the input.
        switch(tag) {
          default:
            // Unknown tags are skipped and not stored, so a round trip through this class drops
            // them.
            input.SkipLastField();
            break;
          case 10: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage merges into the existing instance, so a repeated field 1 combines with
            // what was read earlier rather than replacing it.
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 18: {
            // For strings, bools and bytes, the last occurrence read wins.
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 24: {
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 32: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 42: {
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 48: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 58: {
            // A zero-length value read here still counts as unset for WriteTo, Equals and
            // GetHashCode.
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 66: {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 74: {
            if (localPosition1_ == null) {
              localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(localPosition1_);
            break;
          }
          case 82: {
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          case 90: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 96: {
            // A false value read here leaves the message equal to one that never saw field 12.
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}
