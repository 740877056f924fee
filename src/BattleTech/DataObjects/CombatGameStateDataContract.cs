/*
 * Holds one serialized snapshot of combat game state as a Protocol Buffers message: string
 * identifiers, nested sub-messages, a raw byte payload, flags and music-state integers, numbered 1
 * to 19. Data leaves through CalculateSize and WriteTo, which must agree byte for byte, and comes
 * back through Parser or MergeFrom(CodedInputStream), which match the same wire tags. Clone gives
 * an independent copy whose sub-messages are cloned, while MergeFrom(other) overlays only the
 * fields that other has set. Equals and GetHashCode compare field values, so two separately parsed
 * snapshots with the same content count as equal.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  /// <summary>
  /// A field counts as set only when it differs from its default: an empty string, empty bytes,
  /// false, zero or a null sub-message. Such fields are left out of the output, the hash and
  /// merges. A value set back to its default therefore reads the same as one never set.
  /// </summary>
  public sealed class CombatGameStateDataContract : pb::IMessage<CombatGameStateDataContract>
      , pb::IDeepCloneable<CombatGameStateDataContract>
  {
    /// <summary>
    /// Parsing goes through this shared parser. Its factory makes a fresh empty instance each time,
    /// and MergeFrom(CodedInputStream) then fills that instance.
    /// </summary>
    private static readonly pb::MessageParser<CombatGameStateDataContract> _parser = new pb::MessageParser<CombatGameStateDataContract>(() => new CombatGameStateDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CombatGameStateDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index has to match this message's position in the descriptor list of
      // DataObjectsReflection. If the schema's message order changes and this index does not,
      // reflection and JSON formatting will describe the wrong message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[494]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CombatGameStateDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CombatGameStateDataContract(CombatGameStateDataContract other) : this() {
      gUID1_ = other.gUID1_;
      fileID1_ = other.fileID1_;
      // A null field in the source stays null rather than becoming an empty instance. The two are
      // not equal under Equals, so this keeps the copy equal to its source.
      ActiveContract1 = other.activeContract1_ != null ? other.ActiveContract1.Clone() : null;
      localPlayerTeamGuid1_ = other.localPlayerTeamGuid1_;
      TurnDirector1 = other.turnDirector1_ != null ? other.TurnDirector1.Clone() : null;
      ItemRegistry1 = other.itemRegistry1_ != null ? other.ItemRegistry1.Clone() : null;
      // The ByteString reference is shared, which is harmless because a ByteString cannot change
      // after it is created.
      selectedEncounterLayerDataBytes1_ = other.selectedEncounterLayerDataBytes1_;
      CcPos1 = other.ccPos1_ != null ? other.CcPos1.Clone() : null;
      CcRot1 = other.ccRot1_ != null ? other.CcRot1.Clone() : null;
      isStory1_ = other.isStory1_;
      missionName1_ = other.missionName1_;
      DropshipSpawns1 = other.dropshipSpawns1_ != null ? other.DropshipSpawns1.Clone() : null;
      pathForRestartSave1_ = other.pathForRestartSave1_;
      EffectManager1 = other.effectManager1_ != null ? other.EffectManager1.Clone() : null;
      musicCurrentMusicState1_ = other.musicCurrentMusicState1_;
      musicCurrentPlayerState1_ = other.musicCurrentPlayerState1_;
      musicCurrentMissionStatus1_ = other.musicCurrentMissionStatus1_;
      hasAudioEventManagerData1_ = other.hasAudioEventManagerData1_;
      CombatSaveVersion1 = other.combatSaveVersion1_ != null ? other.CombatSaveVersion1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CombatGameStateDataContract Clone() {
      return new CombatGameStateDataContract(this);
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 1;
    /// <summary>
    /// Strings start as empty rather than null. Every length check in WriteTo, CalculateSize,
    /// GetHashCode and MergeFrom relies on that.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        // A null assignment throws ArgumentNullException. To clear the field, assign an empty
        // string, which also leaves it out of serialization.
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FileID1" field.</summary>
    public const int FileID1FieldNumber = 2;
    private string fileID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FileID1 {
      get { return fileID1_; }
      set {
        fileID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActiveContract1" field.</summary>
    public const int ActiveContract1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass activeContract1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass ActiveContract1 {
      get { return activeContract1_; }
      set {
        // Message-typed setters accept null without a check, and null means the sub-message is
        // absent from the wire output.
        activeContract1_ = value;
      }
    }

    /// <summary>Field number for the "LocalPlayerTeamGuid1" field.</summary>
    public const int LocalPlayerTeamGuid1FieldNumber = 4;
    private string localPlayerTeamGuid1_ = "";
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LocalPlayerTeamGuid1 {
      get { return localPlayerTeamGuid1_; }
      set {
        localPlayerTeamGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TurnDirector1" field.</summary>
    public const int TurnDirector1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass turnDirector1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TurnDirector1 {
      get { return turnDirector1_; }
      set {
        turnDirector1_ = value;
      }
    }

    /// <summary>Field number for the "ItemRegistry1" field.</summary>
    public const int ItemRegistry1FieldNumber = 6;
    private global::BattleTech.DataObjects.NestedClass itemRegistry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass ItemRegistry1 {
      get { return itemRegistry1_; }
      set {
        itemRegistry1_ = value;
      }
    }

    /// <summary>Field number for the "SelectedEncounterLayerDataBytes1" field.</summary>
    public const int SelectedEncounterLayerDataBytes1FieldNumber = 7;
    /// <summary>
    /// Starts as ByteString.Empty, so an unset payload has length zero and is skipped by WriteTo.
    /// The setter rejects null the same way the string setters do.
    /// </summary>
    private pb::ByteString selectedEncounterLayerDataBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString SelectedEncounterLayerDataBytes1 {
      get { return selectedEncounterLayerDataBytes1_; }
      set {
        selectedEncounterLayerDataBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CcPos1" field.</summary>
    public const int CcPos1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass ccPos1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CcPos1 {
      get { return ccPos1_; }
      set {
        ccPos1_ = value;
      }
    }

    /// <summary>Field number for the "CcRot1" field.</summary>
    public const int CcRot1FieldNumber = 9;
    private global::BattleTech.DataObjects.NestedClass ccRot1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CcRot1 {
      get { return ccRot1_; }
      set {
        ccRot1_ = value;
      }
    }

    /// <summary>Field number for the "IsStory1" field.</summary>
    public const int IsStory1FieldNumber = 10;
    /// <summary>
    /// A plain bool. Only true is ever serialized, since false is the default and is left out.
    /// </summary>
    private bool isStory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsStory1 {
      get { return isStory1_; }
      set {
        isStory1_ = value;
      }
    }

    /// <summary>Field number for the "MissionName1" field.</summary>
    public const int MissionName1FieldNumber = 11;
    private string missionName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MissionName1 {
      get { return missionName1_; }
      set {
        missionName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DropshipSpawns1" field.</summary>
    public const int DropshipSpawns1FieldNumber = 12;
    private global::BattleTech.DataObjects.FlattenedArray dropshipSpawns1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray DropshipSpawns1 {
      get { return dropshipSpawns1_; }
      set {
        dropshipSpawns1_ = value;
      }
    }

    /// <summary>Field number for the "PathForRestartSave1" field.</summary>
    public const int PathForRestartSave1FieldNumber = 13;
    private string pathForRestartSave1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PathForRestartSave1 {
      get { return pathForRestartSave1_; }
      set {
        pathForRestartSave1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EffectManager1" field.</summary>
    public const int EffectManager1FieldNumber = 14;
    private global::BattleTech.DataObjects.NestedClass effectManager1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass EffectManager1 {
      get { return effectManager1_; }
      set {
        effectManager1_ = value;
      }
    }

    /// <summary>Field number for the "MusicCurrentMusicState1" field.</summary>
    public const int MusicCurrentMusicState1FieldNumber = 15;
    /// <summary>
    /// The three music integers are written as varints. A negative value is sign-extended and takes
    /// ten bytes on the wire, as ComputeInt32Size also reports.
    /// </summary>
    private int musicCurrentMusicState1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MusicCurrentMusicState1 {
      get { return musicCurrentMusicState1_; }
      set {
        musicCurrentMusicState1_ = value;
      }
    }

    /// <summary>Field number for the "MusicCurrentPlayerState1" field.</summary>
    public const int MusicCurrentPlayerState1FieldNumber = 16;
    private int musicCurrentPlayerState1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MusicCurrentPlayerState1 {
      get { return musicCurrentPlayerState1_; }
      set {
        musicCurrentPlayerState1_ = value;
      }
    }

    /// <summary>Field number for the "MusicCurrentMissionStatus1" field.</summary>
    public const int MusicCurrentMissionStatus1FieldNumber = 17;
    private int musicCurrentMissionStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MusicCurrentMissionStatus1 {
      get { return musicCurrentMissionStatus1_; }
      set {
        musicCurrentMissionStatus1_ = value;
      }
    }

    /// <summary>Field number for the "HasAudioEventManagerData1" field.</summary>
    public const int HasAudioEventManagerData1FieldNumber = 18;
    private bool hasAudioEventManagerData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasAudioEventManagerData1 {
      get { return hasAudioEventManagerData1_; }
      set {
        hasAudioEventManagerData1_ = value;
      }
    }

    /// <summary>Field number for the "CombatSaveVersion1" field.</summary>
    public const int CombatSaveVersion1FieldNumber = 19;
    private global::BattleTech.DataObjects.NestedClass combatSaveVersion1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CombatSaveVersion1 {
      get { return combatSaveVersion1_; }
      set {
        combatSaveVersion1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any object that is not this type, including null, becomes null through the as cast, and
      // the typed overload then returns false.
      return Equals(other as CombatGameStateDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CombatGameStateDataContract other) {
      // Null is never equal. The same reference always is, and returns early before the field
      // comparisons run.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (GUID1 != other.GUID1) return false;
      if (FileID1 != other.FileID1) return false;
      // object.Equals handles a null on either side: two nulls are equal, and null against an
      // empty instance is not.
      if (!object.Equals(ActiveContract1, other.ActiveContract1)) return false;
      if (LocalPlayerTeamGuid1 != other.LocalPlayerTeamGuid1) return false;
      if (!object.Equals(TurnDirector1, other.TurnDirector1)) return false;
      if (!object.Equals(ItemRegistry1, other.ItemRegistry1)) return false;
      // ByteString's != operator compares the bytes, not the references, so two separately read
      // payloads with the same content count as equal.
      if (SelectedEncounterLayerDataBytes1 != other.SelectedEncounterLayerDataBytes1) return false;
      if (!object.Equals(CcPos1, other.CcPos1)) return false;
      if (!object.Equals(CcRot1, other.CcRot1)) return false;
      if (IsStory1 != other.IsStory1) return false;
      if (MissionName1 != other.MissionName1) return false;
      if (!object.Equals(DropshipSpawns1, other.DropshipSpawns1)) return false;
      if (PathForRestartSave1 != other.PathForRestartSave1) return false;
      if (!object.Equals(EffectManager1, other.EffectManager1)) return false;
      if (MusicCurrentMusicState1 != other.MusicCurrentMusicState1) return false;
      if (MusicCurrentPlayerState1 != other.MusicCurrentPlayerState1) return false;
      if (MusicCurrentMissionStatus1 != other.MusicCurrentMissionStatus1) return false;
      if (HasAudioEventManagerData1 != other.HasAudioEventManagerData1) return false;
      if (!object.Equals(CombatSaveVersion1, other.CombatSaveVersion1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1, and each set field's hash is XORed in. Default-valued fields add
      // nothing, which matches how they are left out of the wire form.
      int hash = 1;
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (FileID1.Length != 0) hash ^= FileID1.GetHashCode();
      // The null check uses the backing field, but the hash comes from the property. Both refer to
      // the same object, so an empty but present sub-message still changes the hash.
      if (activeContract1_ != null) hash ^= ActiveContract1.GetHashCode();
      if (LocalPlayerTeamGuid1.Length != 0) hash ^= LocalPlayerTeamGuid1.GetHashCode();
      if (turnDirector1_ != null) hash ^= TurnDirector1.GetHashCode();
      if (itemRegistry1_ != null) hash ^= ItemRegistry1.GetHashCode();
      if (SelectedEncounterLayerDataBytes1.Length != 0) hash ^= SelectedEncounterLayerDataBytes1.GetHashCode();
      if (ccPos1_ != null) hash ^= CcPos1.GetHashCode();
      if (ccRot1_ != null) hash ^= CcRot1.GetHashCode();
      // The hash of bool true is XORed in only when the flag is set.
      if (IsStory1 != false) hash ^= IsStory1.GetHashCode();
      if (MissionName1.Length != 0) hash ^= MissionName1.GetHashCode();
      if (dropshipSpawns1_ != null) hash ^= DropshipSpawns1.GetHashCode();
      if (PathForRestartSave1.Length != 0) hash ^= PathForRestartSave1.GetHashCode();
      if (effectManager1_ != null) hash ^= EffectManager1.GetHashCode();
      if (MusicCurrentMusicState1 != 0) hash ^= MusicCurrentMusicState1.GetHashCode();
      if (MusicCurrentPlayerState1 != 0) hash ^= MusicCurrentPlayerState1.GetHashCode();
      if (MusicCurrentMissionStatus1 != 0) hash ^= MusicCurrentMissionStatus1.GetHashCode();
      if (HasAudioEventManagerData1 != false) hash ^= HasAudioEventManagerData1.GetHashCode();
      if (combatSaveVersion1_ != null) hash ^= CombatSaveVersion1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces a JSON rendering for debugging and logging. It is not the binary form that
      // WriteTo produces.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag byte is field number shifted left by three, ORed with the wire type. For field 1
      // that is 1<<3 | 2 = 10, where 2 means a length-delimited string.
      if (GUID1.Length != 0) {
        // The tag bytes are written raw because they are fixed for this field. WriteString then
        // adds the UTF-8 byte length and the bytes.
        output.WriteRawTag(10);
        output.WriteString(GUID1);
      }
      if (FileID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(FileID1);
      }
      if (activeContract1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(ActiveContract1);
      }
      if (LocalPlayerTeamGuid1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(LocalPlayerTeamGuid1);
      }
      if (turnDirector1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(TurnDirector1);
      }
      if (itemRegistry1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ItemRegistry1);
      }
      if (SelectedEncounterLayerDataBytes1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(SelectedEncounterLayerDataBytes1);
      }
      if (ccPos1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(CcPos1);
      }
      if (ccRot1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(CcRot1);
      }
      if (IsStory1 != false) {
        // For field 10, 10<<3 | 0 = 80, where 0 is the varint wire type. The bool follows as a
        // single byte.
        output.WriteRawTag(80);
        output.WriteBool(IsStory1);
      }
      if (MissionName1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(MissionName1);
      }
      if (dropshipSpawns1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(DropshipSpawns1);
      }
      if (PathForRestartSave1.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(PathForRestartSave1);
      }
      if (effectManager1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(EffectManager1);
      }
      if (MusicCurrentMusicState1 != 0) {
        // For field 15, 15<<3 | 0 = 120. That still fits in one byte, so this is the last field
        // with a single-byte tag.
        output.WriteRawTag(120);
        output.WriteInt32(MusicCurrentMusicState1);
      }
      if (MusicCurrentPlayerState1 != 0) {
        // For field 16, 16<<3 | 0 = 128, which needs two varint bytes: the low seven bits 0 with
        // the continuation bit set give 128, and the remaining 128>>7 = 1 gives the second byte.
        output.WriteRawTag(128, 1);
        output.WriteInt32(MusicCurrentPlayerState1);
      }
      if (MusicCurrentMissionStatus1 != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(MusicCurrentMissionStatus1);
      }
      if (HasAudioEventManagerData1 != false) {
        output.WriteRawTag(144, 1);
        output.WriteBool(HasAudioEventManagerData1);
      }
      if (combatSaveVersion1_ != null) {
        // For field 19, 19<<3 | 2 = 154. Its low seven bits are 26, and with the continuation bit
        // that is 154 again. The second byte is 154>>7 = 1.
        output.WriteRawTag(154, 1);
        output.WriteMessage(CombatSaveVersion1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The result must match what WriteTo emits exactly. Message framing writes this size as a
      // length prefix before the body, so a mismatch corrupts any reader.
      int size = 0;
      if (GUID1.Length != 0) {
        // One byte for the tag, plus the string's length prefix and UTF-8 byte count. For example,
        // a 36-character ASCII GUID costs 1 + 1 + 36 = 38 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (FileID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FileID1);
      }
      if (activeContract1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActiveContract1);
      }
      if (LocalPlayerTeamGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LocalPlayerTeamGuid1);
      }
      if (turnDirector1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TurnDirector1);
      }
      if (itemRegistry1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ItemRegistry1);
      }
      if (SelectedEncounterLayerDataBytes1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(SelectedEncounterLayerDataBytes1);
      }
      if (ccPos1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CcPos1);
      }
      if (ccRot1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CcRot1);
      }
      if (IsStory1 != false) {
        // One tag byte plus one byte for true.
        size += 1 + 1;
      }
      if (MissionName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MissionName1);
      }
      if (dropshipSpawns1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DropshipSpawns1);
      }
      if (PathForRestartSave1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PathForRestartSave1);
      }
      if (effectManager1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EffectManager1);
      }
      if (MusicCurrentMusicState1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MusicCurrentMusicState1);
      }
      if (MusicCurrentPlayerState1 != 0) {
        // Fields 16 and above cost two tag bytes, matching the two-byte raw tags in WriteTo. For
        // example, MusicCurrentPlayerState1 = 5 costs 2 + 1 = 3 bytes.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MusicCurrentPlayerState1);
      }
      if (MusicCurrentMissionStatus1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MusicCurrentMissionStatus1);
      }
      if (HasAudioEventManagerData1 != false) {
        // Two tag bytes plus one byte for true.
        size += 2 + 1;
      }
      if (combatSaveVersion1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CombatSaveVersion1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CombatGameStateDataContract other) {
      // Merging from null leaves this instance unchanged and does not throw.
      if (other == null) {
        return;
      }
      // Scalars and strings are copied only when other has a non-default value, so a merge can
      // never reset a field here back to empty, zero or false.
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.FileID1.Length != 0) {
        FileID1 = other.FileID1;
      }
      if (other.activeContract1_ != null) {
        // A sub-message that is absent here is created empty first, so other's sub-message is
        // merged into it instead of being shared by reference.
        if (activeContract1_ == null) {
          activeContract1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        // This is a recursive merge, so nested fields already set here survive unless other's
        // sub-message sets them.
        ActiveContract1.MergeFrom(other.ActiveContract1);
      }
      if (other.LocalPlayerTeamGuid1.Length != 0) {
        LocalPlayerTeamGuid1 = other.LocalPlayerTeamGuid1;
      }
      if (other.turnDirector1_ != null) {
        if (turnDirector1_ == null) {
          turnDirector1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TurnDirector1.MergeFrom(other.TurnDirector1);
      }
      if (other.itemRegistry1_ != null) {
        if (itemRegistry1_ == null) {
          itemRegistry1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        ItemRegistry1.MergeFrom(other.ItemRegistry1);
      }
      if (other.SelectedEncounterLayerDataBytes1.Length != 0) {
        // The ByteString reference from other is taken over as it is; it is not copied.
        SelectedEncounterLayerDataBytes1 = other.SelectedEncounterLayerDataBytes1;
      }
      if (other.ccPos1_ != null) {
        if (ccPos1_ == null) {
          ccPos1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CcPos1.MergeFrom(other.CcPos1);
      }
      if (other.ccRot1_ != null) {
        if (ccRot1_ == null) {
          ccRot1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CcRot1.MergeFrom(other.CcRot1);
      }
      if (other.IsStory1 != false) {
        IsStory1 = other.IsStory1;
      }
      if (other.MissionName1.Length != 0) {
        MissionName1 = other.MissionName1;
      }
      if (other.dropshipSpawns1_ != null) {
        if (dropshipSpawns1_ == null) {
          dropshipSpawns1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        DropshipSpawns1.MergeFrom(other.DropshipSpawns1);
      }
      if (other.PathForRestartSave1.Length != 0) {
        PathForRestartSave1 = other.PathForRestartSave1;
      }
      if (other.effectManager1_ != null) {
        if (effectManager1_ == null) {
          effectManager1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        EffectManager1.MergeFrom(other.EffectManager1);
      }
      if (other.MusicCurrentMusicState1 != 0) {
        MusicCurrentMusicState1 = other.MusicCurrentMusicState1;
      }
      if (other.MusicCurrentPlayerState1 != 0) {
        MusicCurrentPlayerState1 = other.MusicCurrentPlayerState1;
      }
      if (other.MusicCurrentMissionStatus1 != 0) {
        MusicCurrentMissionStatus1 = other.MusicCurrentMissionStatus1;
      }
      if (other.HasAudioEventManagerData1 != false) {
        HasAudioEventManagerData1 = other.HasAudioEventManagerData1;
      }
      if (other.combatSaveVersion1_ != null) {
        if (combatSaveVersion1_ == null) {
          combatSaveVersion1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CombatSaveVersion1.MergeFrom(other.CombatSaveVersion1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Tags are compared in their
      // decoded form, so field 16 arrives as 128, not as the two bytes that were written.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // An unrecognized tag has its value skipped and dropped. This class keeps no
            // unknown-field set, so such data is lost if the message is written again.
            input.SkipLastField();
            break;
          case 10: {
            GUID1 = input.ReadString();
            break;
          }
          case 18: {
            FileID1 = input.ReadString();
            break;
          }
          case 26: {
            if (activeContract1_ == null) {
              activeContract1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // If the same message field appears more than once in the input, each occurrence
            // merges into the existing instance. A repeated scalar field simply ends up with the
            // last value read.
            input.ReadMessage(activeContract1_);
            break;
          }
          case 34: {
            LocalPlayerTeamGuid1 = input.ReadString();
            break;
          }
          case 42: {
            if (turnDirector1_ == null) {
              turnDirector1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(turnDirector1_);
            break;
          }
          case 50: {
            if (itemRegistry1_ == null) {
              itemRegistry1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(itemRegistry1_);
            break;
          }
          case 58: {
            SelectedEncounterLayerDataBytes1 = input.ReadBytes();
            break;
          }
          case 66: {
            if (ccPos1_ == null) {
              ccPos1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(ccPos1_);
            break;
          }
          case 74: {
            if (ccRot1_ == null) {
              ccRot1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(ccRot1_);
            break;
          }
          case 80: {
            IsStory1 = input.ReadBool();
            break;
          }
          case 90: {
            MissionName1 = input.ReadString();
            break;
          }
          case 98: {
            if (dropshipSpawns1_ == null) {
              dropshipSpawns1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(dropshipSpawns1_);
            break;
          }
          case 106: {
            PathForRestartSave1 = input.ReadString();
            break;
          }
          case 114: {
            if (effectManager1_ == null) {
              effectManager1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(effectManager1_);
            break;
          }
          case 120: {
            MusicCurrentMusicState1 = input.ReadInt32();
            break;
          }
          // The decoded tag for field 16 with varint type is 16<<3 = 128.
          case 128: {
            MusicCurrentPlayerState1 = input.ReadInt32();
            break;
          }
          case 136: {
            MusicCurrentMissionStatus1 = input.ReadInt32();
            break;
          }
          case 144: {
            HasAudioEventManagerData1 = input.ReadBool();
            break;
          }
          // The decoded tag for field 19 as a length-delimited message is 19<<3 | 2 = 154. The
          // nested bytes are read into the existing or newly created instance.
          case 154: {
            if (combatSaveVersion1_ == null) {
              combatSaveVersion1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(combatSaveVersion1_);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
