/*
 * Holds three strings, two tag sets, a position, a local position, a rotation, a byte blob, a
 * nested message-memory record and four flags, and converts them to and from the protobuf wire
 * format. Strings, bytes and flags are written only when they differ from their defaults. Each of
 * the five nested messages is written whenever its reference is non-null, even if it is empty.
 * CalculateSize repeats WriteTo's checks field by field, so its count matches the bytes written.
 * Both MergeFrom overloads merge nested messages into the objects already present rather than
 * replacing them, and the copy constructor gives each nested message its own Clone.
 */
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  public sealed class BuildingTeamAssignmentGameLogicDataContract : pb::IMessage<BuildingTeamAssignmentGameLogicDataContract> {
    /// <summary>
    /// Parser shared by all callers; its factory lambda makes a fresh empty instance, which is then
    /// filled from the input.
    /// </summary>
    private static readonly pb::MessageParser<BuildingTeamAssignmentGameLogicDataContract> _parser = new pb::MessageParser<BuildingTeamAssignmentGameLogicDataContract>(() => new BuildingTeamAssignmentGameLogicDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BuildingTeamAssignmentGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this type's descriptor by its fixed position in the file-level descriptor's list of
      // message types, so that position must match the order of types there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[511]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuildingTeamAssignmentGameLogicDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuildingTeamAssignmentGameLogicDataContract(BuildingTeamAssignmentGameLogicDataContract other) : this() {
      // Strings are immutable and are shared with the source. Each non-null nested message gets
      // its own copy through Clone, so changing the copy's Position1 does not affect the source. A
      // nested field that is null in the source stays null.
      teamDefinitionGuid1_ = other.teamDefinitionGuid1_;
      RequiredTagsOnBuilding1 = other.requiredTagsOnBuilding1_ != null ? other.RequiredTagsOnBuilding1.Clone() : null;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      // ByteString is immutable in Google.Protobuf, so sharing the reference between the copy and
      // the source is enough.
      machineBytes1_ = other.machineBytes1_;
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuildingTeamAssignmentGameLogicDataContract Clone() {
      return new BuildingTeamAssignmentGameLogicDataContract(this);
    }

    /// <summary>Field number for the "teamDefinitionGuid1" field.</summary>
    public const int TeamDefinitionGuid1FieldNumber = 1;
    private string teamDefinitionGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TeamDefinitionGuid1 {
      get { return teamDefinitionGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException when given null, so the string fields are
        // never null and the Length checks elsewhere can rely on that.
        teamDefinitionGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "requiredTagsOnBuilding1" field.</summary>
    public const int RequiredTagsOnBuilding1FieldNumber = 2;
    /// <summary>
    /// Nested message fields default to null, and null means the field is absent. Unlike the string
    /// and bytes setters, this setter accepts null, which removes the field from the output.
    /// </summary>
    private TagSetDataContract requiredTagsOnBuilding1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TagSetDataContract RequiredTagsOnBuilding1 {
      get { return requiredTagsOnBuilding1_; }
      set {
        requiredTagsOnBuilding1_ = value;
      }
    }

    /// <summary>Field number for the "encounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 3;
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "encounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 4;
    private TagSetDataContract encounterTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TagSetDataContract EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    /// <summary>Field number for the "position1" field.</summary>
    public const int Position1FieldNumber = 5;
    private Vector3DataContract position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3DataContract Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "localPosition1" field.</summary>
    public const int LocalPosition1FieldNumber = 6;
    private Vector3DataContract localPosition1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3DataContract LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    /// <summary>Field number for the "rotation1" field.</summary>
    public const int Rotation1FieldNumber = 7;
    private QuaternionDataContract rotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QuaternionDataContract Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "encounterObjectName1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 8;
    private string encounterObjectName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "machineBytes1" field.</summary>
    public const int MachineBytes1FieldNumber = 9;
    /// <summary>
    /// Starts as ByteString.Empty, and the setter rejects null, so the Length checks in Equals,
    /// GetHashCode, WriteTo and CalculateSize always have a value.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "messageMemory1" field.</summary>
    public const int MessageMemory1FieldNumber = 10;
    private MessageMemoryDataContract messageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MessageMemoryDataContract MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "subscribedToSignals1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 11;
    /// <summary>
    /// Each of the four flags uses false as both its default and its absent state; only true is
    /// ever written.
    /// </summary>
    private bool subscribedToSignals1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    /// <summary>Field number for the "subscribedToMessages1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 12;
    private bool subscribedToMessages1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    /// <summary>Field number for the "savedMessageMemory1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 13;
    private bool savedMessageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "builtItemRegistry1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 14;
    private bool builtItemRegistry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // An object of any other type, or null, becomes null through as, so the typed overload
      // returns false.
      return Equals(other as BuildingTeamAssignmentGameLogicDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BuildingTeamAssignmentGameLogicDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (TeamDefinitionGuid1 != other.TeamDefinitionGuid1) return false;
      // object.Equals treats two nulls as equal and otherwise calls the nested message's own
      // Equals, so nested messages compare by content. A null field never equals an empty but
      // non-null one, which matches WriteTo writing the empty one and not the null one.
      if (!object.Equals(RequiredTagsOnBuilding1, other.RequiredTagsOnBuilding1)) return false;
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      // ByteString overloads != to compare the bytes themselves, not the references.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (TeamDefinitionGuid1.Length != 0) hash ^= TeamDefinitionGuid1.GetHashCode();
      // A nested message adds to the hash whenever it is non-null, even if empty, in line with
      // Equals telling null apart from empty.
      if (requiredTagsOnBuilding1_ != null) hash ^= RequiredTagsOnBuilding1.GetHashCode();
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      // Only true flags add to the hash, because false is the default and is treated as absent.
      if (SubscribedToSignals1) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1) hash ^= SubscribedToMessages1.GetHashCode();
      if (SavedMessageMemory1) hash ^= SavedMessageMemory1.GetHashCode();
      if (BuiltItemRegistry1) hash ^= BuiltItemRegistry1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order. Tag 10 is (field 1 << 3) | wire type
      // 2. Every tag here fits in one byte because the largest, 112, is below 128, and
      // CalculateSize relies on that one byte.
      if (TeamDefinitionGuid1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(TeamDefinitionGuid1);
      }
      if (requiredTagsOnBuilding1_ != null) {
        // 18 = (field 2 << 3) | wire type 2. WriteMessage writes the nested message's length
        // prefix and then its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(RequiredTagsOnBuilding1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(EncounterTags1);
      }
      if (position1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Position1);
      }
      if (localPosition1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(LocalPosition1);
      }
      if (rotation1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(EncounterObjectName1);
      }
      // Bytes use wire type 2 like strings: 74 = (9 << 3) | 2, followed by a length prefix and the
      // raw bytes.
      if (MachineBytes1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(MessageMemory1);
      }
      if (SubscribedToSignals1) {
        // Bool fields use wire type 0: 88 = (11 << 3) | 0, followed by a single varint byte of 1.
        output.WriteRawTag(88);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1) {
        output.WriteRawTag(96);
        output.WriteBool(SubscribedToMessages1);
      }
      if (SavedMessageMemory1) {
        output.WriteRawTag(104);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1) {
        output.WriteRawTag(112);
        output.WriteBool(BuiltItemRegistry1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TeamDefinitionGuid1.Length != 0) {
        // Each entry adds 1 for the tag byte plus the size of the value, and for strings that size
        // includes the length prefix. For example, a 20-character ASCII string counts 1 + 1 + 20 =
        // 22 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TeamDefinitionGuid1);
      }
      if (requiredTagsOnBuilding1_ != null) {
        // ComputeMessageSize asks the nested message for its size and adds the length prefix, so
        // an empty but non-null nested message still counts 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredTagsOnBuilding1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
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
      if (MachineBytes1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (SubscribedToSignals1) {
        // A true bool takes one tag byte and one value byte.
        size += 1 + 1;
      }
      if (SubscribedToMessages1) {
        size += 1 + 1;
      }
      if (SavedMessageMemory1) {
        size += 1 + 1;
      }
      if (BuiltItemRegistry1) {
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BuildingTeamAssignmentGameLogicDataContract other) {
      // A null source does nothing and raises no error.
      if (other == null) {
        return;
      }
      // A source string overwrites only when it is non-empty, so merging cannot clear a string.
      if (other.TeamDefinitionGuid1.Length != 0) {
        TeamDefinitionGuid1 = other.TeamDefinitionGuid1;
      }
      if (other.requiredTagsOnBuilding1_ != null) {
        // If the target has no nested message yet, an empty one is created first so the source can
        // be merged into it. The target then owns its own instance instead of sharing the
        // source's.
        if (requiredTagsOnBuilding1_ == null) {
          requiredTagsOnBuilding1_ = new TagSetDataContract();
        }
        // The merge is recursive: fields set in the source's nested message overwrite, and fields
        // left at default keep the target's values.
        RequiredTagsOnBuilding1.MergeFrom(other.RequiredTagsOnBuilding1);
      }
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      if (other.encounterTags1_ != null) {
        if (encounterTags1_ == null) {
          encounterTags1_ = new TagSetDataContract();
        }
        EncounterTags1.MergeFrom(other.EncounterTags1);
      }
      if (other.position1_ != null) {
        if (position1_ == null) {
          position1_ = new Vector3DataContract();
        }
        Position1.MergeFrom(other.Position1);
      }
      if (other.localPosition1_ != null) {
        if (localPosition1_ == null) {
          localPosition1_ = new Vector3DataContract();
        }
        LocalPosition1.MergeFrom(other.LocalPosition1);
      }
      if (other.rotation1_ != null) {
        if (rotation1_ == null) {
          rotation1_ = new QuaternionDataContract();
        }
        Rotation1.MergeFrom(other.Rotation1);
      }
      if (other.EncounterObjectName1.Length != 0) {
        EncounterObjectName1 = other.EncounterObjectName1;
      }
      // When the source is non-empty, its bytes replace the target's whole value; the two are not
      // joined.
      if (other.MachineBytes1.Length != 0) {
        MachineBytes1 = other.MachineBytes1;
      }
      if (other.messageMemory1_ != null) {
        if (messageMemory1_ == null) {
          messageMemory1_ = new MessageMemoryDataContract();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
      // Merging can only set a flag to true; a false in the source never clears a true in the
      // target.
      if (other.SubscribedToSignals1) {
        SubscribedToSignals1 = other.SubscribedToSignals1;
      }
      if (other.SubscribedToMessages1) {
        SubscribedToMessages1 = other.SubscribedToMessages1;
      }
      if (other.SavedMessageMemory1) {
        SavedMessageMemory1 = other.SavedMessageMemory1;
      }
      if (other.BuiltItemRegistry1) {
        BuiltItemRegistry1 = other.BuiltItemRegistry1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the enclosing message's length
      // limit, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Tags this type does not declare are skipped and their data is discarded, including a
          // declared field whose wire type does not match.
          default:
            input.SkipLastField();
            break;
          case 10: {
            TeamDefinitionGuid1 = input.ReadString();
            break;
          }
          case 18: {
            // An existing nested instance is reused, so a tag that appears twice, or a parse into
            // an already filled object, merges into what is there instead of replacing it.
            if (requiredTagsOnBuilding1_ == null) {
              requiredTagsOnBuilding1_ = new TagSetDataContract();
            }
            // ReadMessage reads the length prefix and limits the nested parse to that many bytes,
            // then returns to this loop.
            input.ReadMessage(requiredTagsOnBuilding1_);
            break;
          }
          case 26: {
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            if (encounterTags1_ == null) {
              encounterTags1_ = new TagSetDataContract();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 42: {
            if (position1_ == null) {
              position1_ = new Vector3DataContract();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 50: {
            if (localPosition1_ == null) {
              localPosition1_ = new Vector3DataContract();
            }
            input.ReadMessage(localPosition1_);
            break;
          }
          case 58: {
            if (rotation1_ == null) {
              rotation1_ = new QuaternionDataContract();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          case 66: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 74: {
            // Strings and bytes read here replace any current value outright, unlike the nested
            // messages, which are merged.
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 82: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new MessageMemoryDataContract();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 88: {
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 96: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 104: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 112: {
            // Last tag handled: 112 = (14 << 3) | 0, a varint bool.
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
        }
      }
    }
  }
}

#endregion Designer generated code
