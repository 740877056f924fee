/*
 * Holds a flat set of user settings (strings, on/off flags and float values) plus two NestedClass
 * sub-messages, and converts them to and from the protobuf binary wire format through
 * Google.Protobuf. Data comes in through the property setters, through MergeFrom(CodedInputStream)
 * when Parser reads bytes, or from another instance through MergeFrom and the copy constructor. It
 * goes out through WriteTo, which CalculateSize must mirror byte for byte. Every scalar follows
 * proto3 default rules: an empty string, false or 0 counts as unset, so it is not written, not
 * hashed and never overwrites a value during a merge. The two nested values use null as their
 * unset state instead.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// CloudUserSettings.cs
  ///  Data used to Serialize/Deserialize data in the CloudUserSettings.cs
  /// </summary>
  public sealed partial class CloudUserSettingsDataContract : pb::IMessage<CloudUserSettingsDataContract> {
    /// <summary>
    /// Shared, read-only factory behind Parser. Each parse builds a fresh instance through the
    /// parameterless constructor and then fills it with MergeFrom(CodedInputStream), so a parsed
    /// message starts from all defaults and only the fields present in the bytes change.
    /// </summary>
    private static readonly pb::MessageParser<CloudUserSettingsDataContract> _parser = new pb::MessageParser<CloudUserSettingsDataContract>(() => new CloudUserSettingsDataContract());
    /// <summary>
    /// The DebuggerNonUserCode attribute on this and every other member makes the debugger step
    /// over them by default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CloudUserSettingsDataContract> Parser { get { return _parser; } }

    /// <summary>
    /// Returns entry 9 of the message types listed by DataObjectsReflection.Descriptor.
    /// Reflection-based formatting, such as the JSON produced by ToString, reads field names and
    /// types through this descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[9]; }
    }

    /// <summary>
    /// Explicit IMessage implementation that forwards to the static Descriptor, so code that holds
    /// only an IMessage reference sees the same descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its initialiser: strings empty, bools false, floats 0 and both
    /// NestedClass values null. That is exactly the all-defaults state, which WriteTo emits as zero
    /// bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CloudUserSettingsDataContract() {
    }

    /// <summary>
    /// Copies another instance field by field, reading the backing fields directly, so the null
    /// checks in the setters are bypassed. This relies on the source already holding non-null
    /// strings, which its initialisers and setters ensure. A null argument throws
    /// NullReferenceException at the first field read.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CloudUserSettingsDataContract(CloudUserSettingsDataContract other) : this() {
      languageId1_ = other.languageId1_;
      difficulty1_ = other.difficulty1_;
      verbose1_ = other.verbose1_;
      tutorials1_ = other.tutorials1_;
      dateFormatId1_ = other.dateFormatId1_;
      cameraPanSpeed1_ = other.cameraPanSpeed1_;
      cameraRotateSpeed1_ = other.cameraRotateSpeed1_;
      cameraZoomSpeed1_ = other.cameraZoomSpeed1_;
      cameraInvertX1_ = other.cameraInvertX1_;
      cameraInvertY1_ = other.cameraInvertY1_;
      screenShare1_ = other.screenShare1_;
      lockCursor1_ = other.lockCursor1_;
      keybindData1_ = other.keybindData1_;
      cameraEdgePush1_ = other.cameraEdgePush1_;
      autoCenterOnSelection1_ = other.autoCenterOnSelection1_;
      autoSelectNextUnit1_ = other.autoSelectNextUnit1_;
      sprintFollow1_ = other.sprintFollow1_;
      moveFollow1_ = other.moveFollow1_;
      useTargetCam1_ = other.useTargetCam1_;
      useAttackCam1_ = other.useAttackCam1_;
      speedUpCombat1_ = other.speedUpCombat1_;
      zoomToNewContacts1_ = other.zoomToNewContacts1_;
      showUIDuringAttacks1_ = other.showUIDuringAttacks1_;
      autoZoomChance1_ = other.autoZoomChance1_;
      cinematicZoomChance1_ = other.cinematicZoomChance1_;
      enemyCinematic1_ = other.enemyCinematic1_;
      meleeCinematic1_ = other.meleeCinematic1_;
      jumpCinematic1_ = other.jumpCinematic1_;
      optOut1_ = other.optOut1_;
      masterVolume1_ = other.masterVolume1_;
      musicVolume1_ = other.musicVolume1_;
      voiceVolume1_ = other.voiceVolume1_;
      sfxVolume1_ = other.sfxVolume1_;
      ambienceVolume1_ = other.ambienceVolume1_;
      cinematicVolume1_ = other.cinematicVolume1_;
      subtitles1_ = other.subtitles1_;
      pilotVO1_ = other.pilotVO1_;
      playAudioInBackground1_ = other.playAudioInBackground1_;
      displayChat1_ = other.displayChat1_;
      // Each nested value receives the result of the source's Clone call, not the source's
      // reference. The backing field is tested first, so Clone is never called on null and a null
      // source stays null.
      LastUsedLances1 = other.lastUsedLances1_ != null ? other.LastUsedLances1.Clone() : null;
      CustomUnitsAndLances1 = other.customUnitsAndLances1_ != null ? other.CustomUnitsAndLances1.Clone() : null;
    }

    /// <summary>
    /// Returns a new instance through the copy constructor. Scalars are copied by value, strings
    /// are immutable and can be shared, and the nested values go through their own Clone.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CloudUserSettingsDataContract Clone() {
      return new CloudUserSettingsDataContract(this);
    }

    /// <summary>Field number for the "LanguageId1" field.</summary>
    public const int LanguageId1FieldNumber = 1;
    /// <summary>
    /// Strings start empty rather than null, and the setter rejects null. This is why the Length
    /// checks in GetHashCode, WriteTo, CalculateSize and MergeFrom can read this field without a
    /// null test. The same holds for Difficulty1, DateFormatId1 and KeybindData1.
    /// </summary>
    private string languageId1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LanguageId1 {
      get { return languageId1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null and otherwise
        // returns the value unchanged. An empty string is accepted and simply means unset.
        languageId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Difficulty1" field.</summary>
    public const int Difficulty1FieldNumber = 2;
    private string difficulty1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Difficulty1 {
      get { return difficulty1_; }
      set {
        difficulty1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Verbose1" field.</summary>
    public const int Verbose1FieldNumber = 3;
    /// <summary>
    /// Bool fields default to false, and false is their unset value. A false flag is therefore
    /// never written, and a merge from another instance can switch a flag on but never back off.
    /// </summary>
    private bool verbose1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Verbose1 {
      get { return verbose1_; }
      set {
        verbose1_ = value;
      }
    }

    /// <summary>Field number for the "Tutorials1" field.</summary>
    public const int Tutorials1FieldNumber = 4;
    private bool tutorials1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Tutorials1 {
      get { return tutorials1_; }
      set {
        tutorials1_ = value;
      }
    }

    /// <summary>Field number for the "DateFormatId1" field.</summary>
    public const int DateFormatId1FieldNumber = 5;
    private string dateFormatId1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DateFormatId1 {
      get { return dateFormatId1_; }
      set {
        dateFormatId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CameraPanSpeed1" field.</summary>
    public const int CameraPanSpeed1FieldNumber = 6;
    /// <summary>
    /// Float fields default to 0, and 0 counts as unset, so a merge cannot overwrite a non-zero
    /// value with 0. Negative zero compares equal to 0F and is treated as unset too.
    /// </summary>
    private float cameraPanSpeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CameraPanSpeed1 {
      get { return cameraPanSpeed1_; }
      set {
        cameraPanSpeed1_ = value;
      }
    }

    /// <summary>Field number for the "CameraRotateSpeed1" field.</summary>
    public const int CameraRotateSpeed1FieldNumber = 7;
    private float cameraRotateSpeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CameraRotateSpeed1 {
      get { return cameraRotateSpeed1_; }
      set {
        cameraRotateSpeed1_ = value;
      }
    }

    /// <summary>Field number for the "CameraZoomSpeed1" field.</summary>
    public const int CameraZoomSpeed1FieldNumber = 8;
    private float cameraZoomSpeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CameraZoomSpeed1 {
      get { return cameraZoomSpeed1_; }
      set {
        cameraZoomSpeed1_ = value;
      }
    }

    /// <summary>Field number for the "CameraInvertX1" field.</summary>
    public const int CameraInvertX1FieldNumber = 9;
    private bool cameraInvertX1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CameraInvertX1 {
      get { return cameraInvertX1_; }
      set {
        cameraInvertX1_ = value;
      }
    }

    /// <summary>Field number for the "CameraInvertY1" field.</summary>
    public const int CameraInvertY1FieldNumber = 10;
    private bool cameraInvertY1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CameraInvertY1 {
      get { return cameraInvertY1_; }
      set {
        cameraInvertY1_ = value;
      }
    }

    /// <summary>Field number for the "ScreenShare1" field.</summary>
    public const int ScreenShare1FieldNumber = 11;
    private bool screenShare1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ScreenShare1 {
      get { return screenShare1_; }
      set {
        screenShare1_ = value;
      }
    }

    /// <summary>Field number for the "LockCursor1" field.</summary>
    public const int LockCursor1FieldNumber = 12;
    private bool lockCursor1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool LockCursor1 {
      get { return lockCursor1_; }
      set {
        lockCursor1_ = value;
      }
    }

    /// <summary>Field number for the "KeybindData1" field.</summary>
    public const int KeybindData1FieldNumber = 13;
    /// <summary>
    /// Follows the same rules as the other strings. An empty string and a string that was never set
    /// cannot be told apart, either in memory or on the wire.
    /// </summary>
    private string keybindData1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string KeybindData1 {
      get { return keybindData1_; }
      set {
        keybindData1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CameraEdgePush1" field.</summary>
    public const int CameraEdgePush1FieldNumber = 14;
    private bool cameraEdgePush1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CameraEdgePush1 {
      get { return cameraEdgePush1_; }
      set {
        cameraEdgePush1_ = value;
      }
    }

    /// <summary>Field number for the "AutoCenterOnSelection1" field.</summary>
    public const int AutoCenterOnSelection1FieldNumber = 15;
    private bool autoCenterOnSelection1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AutoCenterOnSelection1 {
      get { return autoCenterOnSelection1_; }
      set {
        autoCenterOnSelection1_ = value;
      }
    }

    /// <summary>Field number for the "AutoSelectNextUnit1" field.</summary>
    public const int AutoSelectNextUnit1FieldNumber = 16;
    /// <summary>
    /// From field 16 onward the tag no longer fits in one byte (16 &lt;&lt; 3 = 128 needs two
    /// varint bytes). This field and every later one therefore cost two tag bytes, which
    /// CalculateSize counts with its 2 + ... terms.
    /// </summary>
    private bool autoSelectNextUnit1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AutoSelectNextUnit1 {
      get { return autoSelectNextUnit1_; }
      set {
        autoSelectNextUnit1_ = value;
      }
    }

    /// <summary>Field number for the "SprintFollow1" field.</summary>
    public const int SprintFollow1FieldNumber = 17;
    private float sprintFollow1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float SprintFollow1 {
      get { return sprintFollow1_; }
      set {
        sprintFollow1_ = value;
      }
    }

    /// <summary>Field number for the "MoveFollow1" field.</summary>
    public const int MoveFollow1FieldNumber = 18;
    private float moveFollow1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float MoveFollow1 {
      get { return moveFollow1_; }
      set {
        moveFollow1_ = value;
      }
    }

    /// <summary>Field number for the "UseTargetCam1" field.</summary>
    public const int UseTargetCam1FieldNumber = 19;
    private bool useTargetCam1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UseTargetCam1 {
      get { return useTargetCam1_; }
      set {
        useTargetCam1_ = value;
      }
    }

    /// <summary>Field number for the "UseAttackCam1" field.</summary>
    public const int UseAttackCam1FieldNumber = 20;
    private bool useAttackCam1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UseAttackCam1 {
      get { return useAttackCam1_; }
      set {
        useAttackCam1_ = value;
      }
    }

    /// <summary>Field number for the "SpeedUpCombat1" field.</summary>
    public const int SpeedUpCombat1FieldNumber = 21;
    private bool speedUpCombat1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SpeedUpCombat1 {
      get { return speedUpCombat1_; }
      set {
        speedUpCombat1_ = value;
      }
    }

    /// <summary>Field number for the "ZoomToNewContacts1" field.</summary>
    public const int ZoomToNewContacts1FieldNumber = 22;
    private bool zoomToNewContacts1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ZoomToNewContacts1 {
      get { return zoomToNewContacts1_; }
      set {
        zoomToNewContacts1_ = value;
      }
    }

    /// <summary>Field number for the "ShowUIDuringAttacks1" field.</summary>
    public const int ShowUIDuringAttacks1FieldNumber = 23;
    private bool showUIDuringAttacks1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShowUIDuringAttacks1 {
      get { return showUIDuringAttacks1_; }
      set {
        showUIDuringAttacks1_ = value;
      }
    }

    /// <summary>Field number for the "AutoZoomChance1" field.</summary>
    public const int AutoZoomChance1FieldNumber = 24;
    private float autoZoomChance1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float AutoZoomChance1 {
      get { return autoZoomChance1_; }
      set {
        autoZoomChance1_ = value;
      }
    }

    /// <summary>Field number for the "CinematicZoomChance1" field.</summary>
    public const int CinematicZoomChance1FieldNumber = 25;
    private float cinematicZoomChance1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CinematicZoomChance1 {
      get { return cinematicZoomChance1_; }
      set {
        cinematicZoomChance1_ = value;
      }
    }

    /// <summary>Field number for the "EnemyCinematic1" field.</summary>
    public const int EnemyCinematic1FieldNumber = 26;
    private float enemyCinematic1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float EnemyCinematic1 {
      get { return enemyCinematic1_; }
      set {
        enemyCinematic1_ = value;
      }
    }

    /// <summary>Field number for the "MeleeCinematic1" field.</summary>
    public const int MeleeCinematic1FieldNumber = 27;
    private float meleeCinematic1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float MeleeCinematic1 {
      get { return meleeCinematic1_; }
      set {
        meleeCinematic1_ = value;
      }
    }

    /// <summary>Field number for the "JumpCinematic1" field.</summary>
    public const int JumpCinematic1FieldNumber = 28;
    private float jumpCinematic1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float JumpCinematic1 {
      get { return jumpCinematic1_; }
      set {
        jumpCinematic1_ = value;
      }
    }

    /// <summary>Field number for the "OptOut1" field.</summary>
    public const int OptOut1FieldNumber = 29;
    private bool optOut1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool OptOut1 {
      get { return optOut1_; }
      set {
        optOut1_ = value;
      }
    }

    /// <summary>Field number for the "MasterVolume1" field.</summary>
    public const int MasterVolume1FieldNumber = 30;
    private float masterVolume1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float MasterVolume1 {
      get { return masterVolume1_; }
      set {
        masterVolume1_ = value;
      }
    }

    /// <summary>Field number for the "MusicVolume1" field.</summary>
    public const int MusicVolume1FieldNumber = 31;
    private float musicVolume1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float MusicVolume1 {
      get { return musicVolume1_; }
      set {
        musicVolume1_ = value;
      }
    }

    /// <summary>Field number for the "VoiceVolume1" field.</summary>
    public const int VoiceVolume1FieldNumber = 32;
    private float voiceVolume1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float VoiceVolume1 {
      get { return voiceVolume1_; }
      set {
        voiceVolume1_ = value;
      }
    }

    /// <summary>Field number for the "SfxVolume1" field.</summary>
    public const int SfxVolume1FieldNumber = 33;
    private float sfxVolume1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float SfxVolume1 {
      get { return sfxVolume1_; }
      set {
        sfxVolume1_ = value;
      }
    }

    /// <summary>Field number for the "AmbienceVolume1" field.</summary>
    public const int AmbienceVolume1FieldNumber = 34;
    private float ambienceVolume1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float AmbienceVolume1 {
      get { return ambienceVolume1_; }
      set {
        ambienceVolume1_ = value;
      }
    }

    /// <summary>Field number for the "CinematicVolume1" field.</summary>
    public const int CinematicVolume1FieldNumber = 35;
    private float cinematicVolume1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CinematicVolume1 {
      get { return cinematicVolume1_; }
      set {
        cinematicVolume1_ = value;
      }
    }

    /// <summary>Field number for the "Subtitles1" field.</summary>
    public const int Subtitles1FieldNumber = 36;
    private bool subtitles1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Subtitles1 {
      get { return subtitles1_; }
      set {
        subtitles1_ = value;
      }
    }

    /// <summary>Field number for the "PilotVO1" field.</summary>
    public const int PilotVO1FieldNumber = 37;
    private bool pilotVO1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool PilotVO1 {
      get { return pilotVO1_; }
      set {
        pilotVO1_ = value;
      }
    }

    /// <summary>Field number for the "PlayAudioInBackground1" field.</summary>
    public const int PlayAudioInBackground1FieldNumber = 38;
    private bool playAudioInBackground1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool PlayAudioInBackground1 {
      get { return playAudioInBackground1_; }
      set {
        playAudioInBackground1_ = value;
      }
    }

    /// <summary>Field number for the "DisplayChat1" field.</summary>
    public const int DisplayChat1FieldNumber = 39;
    private bool displayChat1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisplayChat1 {
      get { return displayChat1_; }
      set {
        displayChat1_ = value;
      }
    }

    /// <summary>Field number for the "LastUsedLances1" field.</summary>
    public const int LastUsedLances1FieldNumber = 40;
    /// <summary>
    /// Null means the sub-message is absent. Unlike the scalars, a sub-message that is present but
    /// empty still counts as set: it is written, hashed and merged.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass lastUsedLances1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LastUsedLances1 {
      get { return lastUsedLances1_; }
      set {
        // There is no null check here, so assigning null clears the sub-message. The assigned
        // instance is stored as given, so later changes made to it through another reference are
        // visible here.
        lastUsedLances1_ = value;
      }
    }

    /// <summary>Field number for the "CustomUnitsAndLances1" field.</summary>
    public const int CustomUnitsAndLances1FieldNumber = 41;
    /// <summary>
    /// Second sub-message of the same NestedClass type, following the same null-means-absent rules.
    /// It is read, written and merged independently of LastUsedLances1.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass customUnitsAndLances1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CustomUnitsAndLances1 {
      get { return customUnitsAndLances1_; }
      set {
        customUnitsAndLances1_ = value;
      }
    }

    /// <summary>
    /// Routes any object to the typed overload. An argument of another type becomes null through
    /// the as cast and therefore compares unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CloudUserSettingsDataContract);
    }

    /// <summary>
    /// Compares every field in field-number order and returns false at the first difference.
    /// Strings compare by content, and bools and floats by exact value, so two floats that differ
    /// only in their last bit are unequal. The nested values go through object.Equals.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CloudUserSettingsDataContract other) {
      // Null is never equal to an instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference returns true at once, without walking the fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (LanguageId1 != other.LanguageId1) return false;
      if (Difficulty1 != other.Difficulty1) return false;
      if (Verbose1 != other.Verbose1) return false;
      if (Tutorials1 != other.Tutorials1) return false;
      if (DateFormatId1 != other.DateFormatId1) return false;
      if (CameraPanSpeed1 != other.CameraPanSpeed1) return false;
      if (CameraRotateSpeed1 != other.CameraRotateSpeed1) return false;
      if (CameraZoomSpeed1 != other.CameraZoomSpeed1) return false;
      if (CameraInvertX1 != other.CameraInvertX1) return false;
      if (CameraInvertY1 != other.CameraInvertY1) return false;
      if (ScreenShare1 != other.ScreenShare1) return false;
      if (LockCursor1 != other.LockCursor1) return false;
      if (KeybindData1 != other.KeybindData1) return false;
      if (CameraEdgePush1 != other.CameraEdgePush1) return false;
      if (AutoCenterOnSelection1 != other.AutoCenterOnSelection1) return false;
      if (AutoSelectNextUnit1 != other.AutoSelectNextUnit1) return false;
      if (SprintFollow1 != other.SprintFollow1) return false;
      if (MoveFollow1 != other.MoveFollow1) return false;
      if (UseTargetCam1 != other.UseTargetCam1) return false;
      if (UseAttackCam1 != other.UseAttackCam1) return false;
      if (SpeedUpCombat1 != other.SpeedUpCombat1) return false;
      if (ZoomToNewContacts1 != other.ZoomToNewContacts1) return false;
      if (ShowUIDuringAttacks1 != other.ShowUIDuringAttacks1) return false;
      if (AutoZoomChance1 != other.AutoZoomChance1) return false;
      if (CinematicZoomChance1 != other.CinematicZoomChance1) return false;
      if (EnemyCinematic1 != other.EnemyCinematic1) return false;
      if (MeleeCinematic1 != other.MeleeCinematic1) return false;
      if (JumpCinematic1 != other.JumpCinematic1) return false;
      if (OptOut1 != other.OptOut1) return false;
      if (MasterVolume1 != other.MasterVolume1) return false;
      if (MusicVolume1 != other.MusicVolume1) return false;
      if (VoiceVolume1 != other.VoiceVolume1) return false;
      if (SfxVolume1 != other.SfxVolume1) return false;
      if (AmbienceVolume1 != other.AmbienceVolume1) return false;
      if (CinematicVolume1 != other.CinematicVolume1) return false;
      if (Subtitles1 != other.Subtitles1) return false;
      if (PilotVO1 != other.PilotVO1) return false;
      if (PlayAudioInBackground1 != other.PlayAudioInBackground1) return false;
      if (DisplayChat1 != other.DisplayChat1) return false;
      // object.Equals returns true when both are null and false when only one is; otherwise it
      // calls NestedClass.Equals. An absent sub-message and a present but empty one are therefore
      // unequal.
      if (!object.Equals(LastUsedLances1, other.LastUsedLances1)) return false;
      if (!object.Equals(CustomUnitsAndLances1, other.CustomUnitsAndLances1)) return false;
      return true;
    }

    /// <summary>
    /// Combines with XOR the hashes of only the non-default fields, starting from 1. It uses the
    /// same default checks as WriteTo, so two instances that Equals calls equal always get the same
    /// value, and an all-default instance hashes to 1. Matching contributions can cancel: with only
    /// Verbose1 and Tutorials1 true, each adds true.GetHashCode(), which is 1, giving 1 ^ 1 ^ 1 =
    /// 1, the same as the all-default hash. Equals still tells the two apart.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (LanguageId1.Length != 0) hash ^= LanguageId1.GetHashCode();
      if (Difficulty1.Length != 0) hash ^= Difficulty1.GetHashCode();
      if (Verbose1 != false) hash ^= Verbose1.GetHashCode();
      if (Tutorials1 != false) hash ^= Tutorials1.GetHashCode();
      if (DateFormatId1.Length != 0) hash ^= DateFormatId1.GetHashCode();
      // Floats are tested against 0F before hashing, matching the unset rule. Negative zero
      // therefore contributes nothing, which stays consistent with Equals, where -0f == 0f.
      if (CameraPanSpeed1 != 0F) hash ^= CameraPanSpeed1.GetHashCode();
      if (CameraRotateSpeed1 != 0F) hash ^= CameraRotateSpeed1.GetHashCode();
      if (CameraZoomSpeed1 != 0F) hash ^= CameraZoomSpeed1.GetHashCode();
      if (CameraInvertX1 != false) hash ^= CameraInvertX1.GetHashCode();
      if (CameraInvertY1 != false) hash ^= CameraInvertY1.GetHashCode();
      if (ScreenShare1 != false) hash ^= ScreenShare1.GetHashCode();
      if (LockCursor1 != false) hash ^= LockCursor1.GetHashCode();
      if (KeybindData1.Length != 0) hash ^= KeybindData1.GetHashCode();
      if (CameraEdgePush1 != false) hash ^= CameraEdgePush1.GetHashCode();
      if (AutoCenterOnSelection1 != false) hash ^= AutoCenterOnSelection1.GetHashCode();
      if (AutoSelectNextUnit1 != false) hash ^= AutoSelectNextUnit1.GetHashCode();
      if (SprintFollow1 != 0F) hash ^= SprintFollow1.GetHashCode();
      if (MoveFollow1 != 0F) hash ^= MoveFollow1.GetHashCode();
      if (UseTargetCam1 != false) hash ^= UseTargetCam1.GetHashCode();
      if (UseAttackCam1 != false) hash ^= UseAttackCam1.GetHashCode();
      if (SpeedUpCombat1 != false) hash ^= SpeedUpCombat1.GetHashCode();
      if (ZoomToNewContacts1 != false) hash ^= ZoomToNewContacts1.GetHashCode();
      if (ShowUIDuringAttacks1 != false) hash ^= ShowUIDuringAttacks1.GetHashCode();
      if (AutoZoomChance1 != 0F) hash ^= AutoZoomChance1.GetHashCode();
      if (CinematicZoomChance1 != 0F) hash ^= CinematicZoomChance1.GetHashCode();
      if (EnemyCinematic1 != 0F) hash ^= EnemyCinematic1.GetHashCode();
      if (MeleeCinematic1 != 0F) hash ^= MeleeCinematic1.GetHashCode();
      if (JumpCinematic1 != 0F) hash ^= JumpCinematic1.GetHashCode();
      if (OptOut1 != false) hash ^= OptOut1.GetHashCode();
      if (MasterVolume1 != 0F) hash ^= MasterVolume1.GetHashCode();
      if (MusicVolume1 != 0F) hash ^= MusicVolume1.GetHashCode();
      if (VoiceVolume1 != 0F) hash ^= VoiceVolume1.GetHashCode();
      if (SfxVolume1 != 0F) hash ^= SfxVolume1.GetHashCode();
      if (AmbienceVolume1 != 0F) hash ^= AmbienceVolume1.GetHashCode();
      if (CinematicVolume1 != 0F) hash ^= CinematicVolume1.GetHashCode();
      if (Subtitles1 != false) hash ^= Subtitles1.GetHashCode();
      if (PilotVO1 != false) hash ^= PilotVO1.GetHashCode();
      if (PlayAudioInBackground1 != false) hash ^= PlayAudioInBackground1.GetHashCode();
      if (DisplayChat1 != false) hash ^= DisplayChat1.GetHashCode();
      // The backing field is tested, so a null sub-message adds nothing, while a present one adds
      // its own hash even when it is empty.
      if (lastUsedLances1_ != null) hash ^= LastUsedLances1.GetHashCode();
      if (customUnitsAndLances1_ != null) hash ^= CustomUnitsAndLances1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON through JsonFormatter.ToDiagnosticString, which names fields through the
      // Descriptor; the result is meant for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Serialises the set fields in ascending field-number order, each as a raw tag followed by its
    /// value. Unset fields produce no bytes, so an all-default instance writes nothing. The tag is
    /// the field number shifted left three bits and OR'd with the wire type (0 varint, 2
    /// length-delimited, 5 fixed 32-bit), then written as a varint. Every branch here must stay in
    /// step with CalculateSize and with the cases in MergeFrom(CodedInputStream).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (LanguageId1.Length != 0) {
        // Tag 10 is field 1 with wire type 2: 1 << 3 | 2 = 10. WriteString then adds the UTF-8
        // byte length as a varint, followed by the bytes, so "en" becomes 10, 2, 'e', 'n'.
        output.WriteRawTag(10);
        output.WriteString(LanguageId1);
      }
      if (Difficulty1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Difficulty1);
      }
      if (Verbose1 != false) {
        // Tag 24 is field 3 as a varint (3 << 3 | 0). WriteBool writes the single byte 1, since
        // false never reaches this line.
        output.WriteRawTag(24);
        output.WriteBool(Verbose1);
      }
      if (Tutorials1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(Tutorials1);
      }
      if (DateFormatId1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(DateFormatId1);
      }
      if (CameraPanSpeed1 != 0F) {
        // Tag 53 is field 6 with wire type 5 (6 << 3 | 5 = 53), followed by the float's four
        // little-endian bytes.
        output.WriteRawTag(53);
        output.WriteFloat(CameraPanSpeed1);
      }
      if (CameraRotateSpeed1 != 0F) {
        output.WriteRawTag(61);
        output.WriteFloat(CameraRotateSpeed1);
      }
      if (CameraZoomSpeed1 != 0F) {
        output.WriteRawTag(69);
        output.WriteFloat(CameraZoomSpeed1);
      }
      if (CameraInvertX1 != false) {
        output.WriteRawTag(72);
        output.WriteBool(CameraInvertX1);
      }
      if (CameraInvertY1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(CameraInvertY1);
      }
      if (ScreenShare1 != false) {
        output.WriteRawTag(88);
        output.WriteBool(ScreenShare1);
      }
      if (LockCursor1 != false) {
        output.WriteRawTag(96);
        output.WriteBool(LockCursor1);
      }
      if (KeybindData1.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(KeybindData1);
      }
      if (CameraEdgePush1 != false) {
        output.WriteRawTag(112);
        output.WriteBool(CameraEdgePush1);
      }
      if (AutoCenterOnSelection1 != false) {
        output.WriteRawTag(120);
        output.WriteBool(AutoCenterOnSelection1);
      }
      if (AutoSelectNextUnit1 != false) {
        // Field 16 is the first field whose tag needs two varint bytes. Its tag 16 << 3 = 128 is
        // written as 128 (low seven bits 0, with the continuation bit set) and then 1.
        output.WriteRawTag(128, 1);
        output.WriteBool(AutoSelectNextUnit1);
      }
      if (SprintFollow1 != 0F) {
        // Field 17 as fixed32 gives 17 << 3 | 5 = 141. As a varint this is 141 & 127 = 13 with the
        // continuation bit, giving 141, then 141 >> 7 = 1.
        output.WriteRawTag(141, 1);
        output.WriteFloat(SprintFollow1);
      }
      if (MoveFollow1 != 0F) {
        output.WriteRawTag(149, 1);
        output.WriteFloat(MoveFollow1);
      }
      if (UseTargetCam1 != false) {
        output.WriteRawTag(152, 1);
        output.WriteBool(UseTargetCam1);
      }
      if (UseAttackCam1 != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(UseAttackCam1);
      }
      if (SpeedUpCombat1 != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(SpeedUpCombat1);
      }
      if (ZoomToNewContacts1 != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(ZoomToNewContacts1);
      }
      if (ShowUIDuringAttacks1 != false) {
        output.WriteRawTag(184, 1);
        output.WriteBool(ShowUIDuringAttacks1);
      }
      if (AutoZoomChance1 != 0F) {
        output.WriteRawTag(197, 1);
        output.WriteFloat(AutoZoomChance1);
      }
      if (CinematicZoomChance1 != 0F) {
        output.WriteRawTag(205, 1);
        output.WriteFloat(CinematicZoomChance1);
      }
      if (EnemyCinematic1 != 0F) {
        output.WriteRawTag(213, 1);
        output.WriteFloat(EnemyCinematic1);
      }
      if (MeleeCinematic1 != 0F) {
        output.WriteRawTag(221, 1);
        output.WriteFloat(MeleeCinematic1);
      }
      if (JumpCinematic1 != 0F) {
        output.WriteRawTag(229, 1);
        output.WriteFloat(JumpCinematic1);
      }
      if (OptOut1 != false) {
        output.WriteRawTag(232, 1);
        output.WriteBool(OptOut1);
      }
      if (MasterVolume1 != 0F) {
        output.WriteRawTag(245, 1);
        output.WriteFloat(MasterVolume1);
      }
      if (MusicVolume1 != 0F) {
        output.WriteRawTag(253, 1);
        output.WriteFloat(MusicVolume1);
      }
      if (VoiceVolume1 != 0F) {
        // Field 32 as fixed32 gives 32 << 3 | 5 = 261. Its varint bytes are 261 & 127 = 5 plus the
        // continuation bit = 133, then 261 >> 7 = 2. MergeFrom sees the decoded value 261.
        output.WriteRawTag(133, 2);
        output.WriteFloat(VoiceVolume1);
      }
      if (SfxVolume1 != 0F) {
        output.WriteRawTag(141, 2);
        output.WriteFloat(SfxVolume1);
      }
      if (AmbienceVolume1 != 0F) {
        output.WriteRawTag(149, 2);
        output.WriteFloat(AmbienceVolume1);
      }
      if (CinematicVolume1 != 0F) {
        output.WriteRawTag(157, 2);
        output.WriteFloat(CinematicVolume1);
      }
      if (Subtitles1 != false) {
        output.WriteRawTag(160, 2);
        output.WriteBool(Subtitles1);
      }
      if (PilotVO1 != false) {
        output.WriteRawTag(168, 2);
        output.WriteBool(PilotVO1);
      }
      if (PlayAudioInBackground1 != false) {
        output.WriteRawTag(176, 2);
        output.WriteBool(PlayAudioInBackground1);
      }
      if (DisplayChat1 != false) {
        output.WriteRawTag(184, 2);
        output.WriteBool(DisplayChat1);
      }
      if (lastUsedLances1_ != null) {
        // Field 40 as length-delimited gives 40 << 3 | 2 = 322, written as bytes 194 and 2.
        // WriteMessage writes the sub-message's size as a length prefix and then its contents, so
        // a sub-message whose own size is 0 still costs three bytes: two tag bytes and a zero
        // length.
        output.WriteRawTag(194, 2);
        output.WriteMessage(LastUsedLances1);
      }
      if (customUnitsAndLances1_ != null) {
        // Field 41 gives 41 << 3 | 2 = 330, written as bytes 202 and 2.
        output.WriteRawTag(202, 2);
        output.WriteMessage(CustomUnitsAndLances1);
      }
    }

    /// <summary>
    /// Returns the exact byte count WriteTo will produce, summing tag bytes and value bytes for
    /// each set field under the same conditions. Google.Protobuf uses this total to size buffers
    /// and to write the length prefix when this message is nested inside another, so any mismatch
    /// with WriteTo corrupts the output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: with only LanguageId1 set to a 2-character ASCII string and MasterVolume1 set to
      // 0.5, the total is (1 + 1 + 2) + (2 + 4) = 10 bytes.
      int size = 0;
      if (LanguageId1.Length != 0) {
        // One tag byte plus ComputeStringSize, which counts the varint length prefix and the UTF-8
        // bytes. A 3-character ASCII value gives 1 + (1 + 3) = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LanguageId1);
      }
      if (Difficulty1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Difficulty1);
      }
      if (Verbose1 != false) {
        // One tag byte plus one byte for the encoded true.
        size += 1 + 1;
      }
      if (Tutorials1 != false) {
        size += 1 + 1;
      }
      if (DateFormatId1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DateFormatId1);
      }
      if (CameraPanSpeed1 != 0F) {
        // One tag byte plus the fixed four bytes of a float, whatever its value.
        size += 1 + 4;
      }
      if (CameraRotateSpeed1 != 0F) {
        size += 1 + 4;
      }
      if (CameraZoomSpeed1 != 0F) {
        size += 1 + 4;
      }
      if (CameraInvertX1 != false) {
        size += 1 + 1;
      }
      if (CameraInvertY1 != false) {
        size += 1 + 1;
      }
      if (ScreenShare1 != false) {
        size += 1 + 1;
      }
      if (LockCursor1 != false) {
        size += 1 + 1;
      }
      if (KeybindData1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(KeybindData1);
      }
      if (CameraEdgePush1 != false) {
        size += 1 + 1;
      }
      if (AutoCenterOnSelection1 != false) {
        size += 1 + 1;
      }
      if (AutoSelectNextUnit1 != false) {
        // Two tag bytes from field 16 on, matching the (128, 1) tag in WriteTo.
        size += 2 + 1;
      }
      if (SprintFollow1 != 0F) {
        size += 2 + 4;
      }
      if (MoveFollow1 != 0F) {
        size += 2 + 4;
      }
      if (UseTargetCam1 != false) {
        size += 2 + 1;
      }
      if (UseAttackCam1 != false) {
        size += 2 + 1;
      }
      if (SpeedUpCombat1 != false) {
        size += 2 + 1;
      }
      if (ZoomToNewContacts1 != false) {
        size += 2 + 1;
      }
      if (ShowUIDuringAttacks1 != false) {
        size += 2 + 1;
      }
      if (AutoZoomChance1 != 0F) {
        size += 2 + 4;
      }
      if (CinematicZoomChance1 != 0F) {
        size += 2 + 4;
      }
      if (EnemyCinematic1 != 0F) {
        size += 2 + 4;
      }
      if (MeleeCinematic1 != 0F) {
        size += 2 + 4;
      }
      if (JumpCinematic1 != 0F) {
        size += 2 + 4;
      }
      if (OptOut1 != false) {
        size += 2 + 1;
      }
      if (MasterVolume1 != 0F) {
        size += 2 + 4;
      }
      if (MusicVolume1 != 0F) {
        size += 2 + 4;
      }
      if (VoiceVolume1 != 0F) {
        size += 2 + 4;
      }
      if (SfxVolume1 != 0F) {
        size += 2 + 4;
      }
      if (AmbienceVolume1 != 0F) {
        size += 2 + 4;
      }
      if (CinematicVolume1 != 0F) {
        size += 2 + 4;
      }
      if (Subtitles1 != false) {
        size += 2 + 1;
      }
      if (PilotVO1 != false) {
        size += 2 + 1;
      }
      if (PlayAudioInBackground1 != false) {
        size += 2 + 1;
      }
      if (DisplayChat1 != false) {
        size += 2 + 1;
      }
      if (lastUsedLances1_ != null) {
        // Two tag bytes plus ComputeMessageSize, which adds the nested message's varint length
        // prefix to its own size.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastUsedLances1);
      }
      if (customUnitsAndLances1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CustomUnitsAndLances1);
      }
      return size;
    }

    /// <summary>
    /// Overlays another instance onto this one using proto3 merge rules. Each scalar that is set in
    /// other replaces the value here, each unset scalar leaves this value alone, and sub-messages
    /// are merged recursively rather than replaced. Merging therefore cannot clear anything,
    /// because an empty string, false or 0 in other looks the same as unset. Strings pass through
    /// the setters, which never see null because other's strings are never null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CloudUserSettingsDataContract other) {
      // A null source is ignored rather than treated as an error.
      if (other == null) {
        return;
      }
      // Only a non-empty string replaces the current value. For example, if this holds "en" and
      // other holds "", the result keeps "en".
      if (other.LanguageId1.Length != 0) {
        LanguageId1 = other.LanguageId1;
      }
      if (other.Difficulty1.Length != 0) {
        Difficulty1 = other.Difficulty1;
      }
      // Only true is copied, so a flag that is already true here stays true even when other has it
      // false.
      if (other.Verbose1 != false) {
        Verbose1 = other.Verbose1;
      }
      if (other.Tutorials1 != false) {
        Tutorials1 = other.Tutorials1;
      }
      if (other.DateFormatId1.Length != 0) {
        DateFormatId1 = other.DateFormatId1;
      }
      // Only a non-zero float is copied; 0 and negative zero in other leave this value as it was.
      if (other.CameraPanSpeed1 != 0F) {
        CameraPanSpeed1 = other.CameraPanSpeed1;
      }
      if (other.CameraRotateSpeed1 != 0F) {
        CameraRotateSpeed1 = other.CameraRotateSpeed1;
      }
      if (other.CameraZoomSpeed1 != 0F) {
        CameraZoomSpeed1 = other.CameraZoomSpeed1;
      }
      if (other.CameraInvertX1 != false) {
        CameraInvertX1 = other.CameraInvertX1;
      }
      if (other.CameraInvertY1 != false) {
        CameraInvertY1 = other.CameraInvertY1;
      }
      if (other.ScreenShare1 != false) {
        ScreenShare1 = other.ScreenShare1;
      }
      if (other.LockCursor1 != false) {
        LockCursor1 = other.LockCursor1;
      }
      if (other.KeybindData1.Length != 0) {
        KeybindData1 = other.KeybindData1;
      }
      if (other.CameraEdgePush1 != false) {
        CameraEdgePush1 = other.CameraEdgePush1;
      }
      if (other.AutoCenterOnSelection1 != false) {
        AutoCenterOnSelection1 = other.AutoCenterOnSelection1;
      }
      if (other.AutoSelectNextUnit1 != false) {
        AutoSelectNextUnit1 = other.AutoSelectNextUnit1;
      }
      if (other.SprintFollow1 != 0F) {
        SprintFollow1 = other.SprintFollow1;
      }
      if (other.MoveFollow1 != 0F) {
        MoveFollow1 = other.MoveFollow1;
      }
      if (other.UseTargetCam1 != false) {
        UseTargetCam1 = other.UseTargetCam1;
      }
      if (other.UseAttackCam1 != false) {
        UseAttackCam1 = other.UseAttackCam1;
      }
      if (other.SpeedUpCombat1 != false) {
        SpeedUpCombat1 = other.SpeedUpCombat1;
      }
      if (other.ZoomToNewContacts1 != false) {
        ZoomToNewContacts1 = other.ZoomToNewContacts1;
      }
      if (other.ShowUIDuringAttacks1 != false) {
        ShowUIDuringAttacks1 = other.ShowUIDuringAttacks1;
      }
      if (other.AutoZoomChance1 != 0F) {
        AutoZoomChance1 = other.AutoZoomChance1;
      }
      if (other.CinematicZoomChance1 != 0F) {
        CinematicZoomChance1 = other.CinematicZoomChance1;
      }
      if (other.EnemyCinematic1 != 0F) {
        EnemyCinematic1 = other.EnemyCinematic1;
      }
      if (other.MeleeCinematic1 != 0F) {
        MeleeCinematic1 = other.MeleeCinematic1;
      }
      if (other.JumpCinematic1 != 0F) {
        JumpCinematic1 = other.JumpCinematic1;
      }
      if (other.OptOut1 != false) {
        OptOut1 = other.OptOut1;
      }
      if (other.MasterVolume1 != 0F) {
        MasterVolume1 = other.MasterVolume1;
      }
      if (other.MusicVolume1 != 0F) {
        MusicVolume1 = other.MusicVolume1;
      }
      if (other.VoiceVolume1 != 0F) {
        VoiceVolume1 = other.VoiceVolume1;
      }
      if (other.SfxVolume1 != 0F) {
        SfxVolume1 = other.SfxVolume1;
      }
      if (other.AmbienceVolume1 != 0F) {
        AmbienceVolume1 = other.AmbienceVolume1;
      }
      if (other.CinematicVolume1 != 0F) {
        CinematicVolume1 = other.CinematicVolume1;
      }
      if (other.Subtitles1 != false) {
        Subtitles1 = other.Subtitles1;
      }
      if (other.PilotVO1 != false) {
        PilotVO1 = other.PilotVO1;
      }
      if (other.PlayAudioInBackground1 != false) {
        PlayAudioInBackground1 = other.PlayAudioInBackground1;
      }
      if (other.DisplayChat1 != false) {
        DisplayChat1 = other.DisplayChat1;
      }
      // A present sub-message in other is merged into this one. If none exists here, an empty
      // NestedClass is created first, and then NestedClass.MergeFrom folds other's values in, so
      // values already set here and absent in other survive. An absent sub-message in other leaves
      // this one untouched.
      if (other.lastUsedLances1_ != null) {
        if (lastUsedLances1_ == null) {
          lastUsedLances1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LastUsedLances1.MergeFrom(other.LastUsedLances1);
      }
      if (other.customUnitsAndLances1_ != null) {
        if (customUnitsAndLances1_ == null) {
          customUnitsAndLances1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CustomUnitsAndLances1.MergeFrom(other.CustomUnitsAndLances1);
      }
    }

    /// <summary>
    /// Reads fields until ReadTag returns 0, at the end of the input or at the end of the current
    /// length-limited sub-message, and dispatches on the full decoded tag value. Fields may arrive
    /// in any order and more than once: a later scalar overwrites an earlier one. Because it
    /// assigns over current values, calling it on a populated instance merges the bytes into that
    /// state. Truncated or malformed input makes the reads throw InvalidProtocolBufferException.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped with SkipLastField, which uses the wire type in the tag to
          // step over the value. Nothing keeps them, so they do not come back out of WriteTo. A
          // known field number sent with another wire type also lands here: field 3 sent as
          // length-delimited has tag 26, not 24, and is skipped.
          default:
            input.SkipLastField();
            break;
          // Tag 10 is LanguageId1 as length-delimited. ReadString decodes UTF-8 and never returns
          // null, so the setter's null check always passes.
          case 10: {
            LanguageId1 = input.ReadString();
            break;
          }
          case 18: {
            Difficulty1 = input.ReadString();
            break;
          }
          case 24: {
            // ReadBool treats any non-zero varint as true, so a value such as 2 on the wire still
            // sets the flag.
            Verbose1 = input.ReadBool();
            break;
          }
          case 32: {
            Tutorials1 = input.ReadBool();
            break;
          }
          case 42: {
            DateFormatId1 = input.ReadString();
            break;
          }
          // Tag 53 is field 6 with wire type 5, and ReadFloat reads four little-endian bytes.
          // Unlike in MergeFrom(other), a 0 arriving here is assigned as is, so it can replace a
          // non-zero value.
          case 53: {
            CameraPanSpeed1 = input.ReadFloat();
            break;
          }
          case 61: {
            CameraRotateSpeed1 = input.ReadFloat();
            break;
          }
          case 69: {
            CameraZoomSpeed1 = input.ReadFloat();
            break;
          }
          case 72: {
            CameraInvertX1 = input.ReadBool();
            break;
          }
          case 80: {
            CameraInvertY1 = input.ReadBool();
            break;
          }
          case 88: {
            ScreenShare1 = input.ReadBool();
            break;
          }
          case 96: {
            LockCursor1 = input.ReadBool();
            break;
          }
          case 106: {
            KeybindData1 = input.ReadString();
            break;
          }
          case 112: {
            CameraEdgePush1 = input.ReadBool();
            break;
          }
          case 120: {
            AutoCenterOnSelection1 = input.ReadBool();
            break;
          }
          // Cases from 128 up are the decoded tag values, not the raw bytes: the (128, 1) written
          // by WriteTo decodes to 128.
          case 128: {
            AutoSelectNextUnit1 = input.ReadBool();
            break;
          }
          case 141: {
            SprintFollow1 = input.ReadFloat();
            break;
          }
          case 149: {
            MoveFollow1 = input.ReadFloat();
            break;
          }
          case 152: {
            UseTargetCam1 = input.ReadBool();
            break;
          }
          case 160: {
            UseAttackCam1 = input.ReadBool();
            break;
          }
          case 168: {
            SpeedUpCombat1 = input.ReadBool();
            break;
          }
          case 176: {
            ZoomToNewContacts1 = input.ReadBool();
            break;
          }
          case 184: {
            ShowUIDuringAttacks1 = input.ReadBool();
            break;
          }
          case 197: {
            AutoZoomChance1 = input.ReadFloat();
            break;
          }
          case 205: {
            CinematicZoomChance1 = input.ReadFloat();
            break;
          }
          case 213: {
            EnemyCinematic1 = input.ReadFloat();
            break;
          }
          case 221: {
            MeleeCinematic1 = input.ReadFloat();
            break;
          }
          case 229: {
            JumpCinematic1 = input.ReadFloat();
            break;
          }
          case 232: {
            OptOut1 = input.ReadBool();
            break;
          }
          case 245: {
            MasterVolume1 = input.ReadFloat();
            break;
          }
          case 253: {
            MusicVolume1 = input.ReadFloat();
            break;
          }
          // 261 is the decoded form of the bytes 133, 2 written for VoiceVolume1.
          case 261: {
            VoiceVolume1 = input.ReadFloat();
            break;
          }
          case 269: {
            SfxVolume1 = input.ReadFloat();
            break;
          }
          case 277: {
            AmbienceVolume1 = input.ReadFloat();
            break;
          }
          case 285: {
            CinematicVolume1 = input.ReadFloat();
            break;
          }
          case 288: {
            Subtitles1 = input.ReadBool();
            break;
          }
          case 296: {
            PilotVO1 = input.ReadBool();
            break;
          }
          case 304: {
            PlayAudioInBackground1 = input.ReadBool();
            break;
          }
          case 312: {
            DisplayChat1 = input.ReadBool();
            break;
          }
          // Tag 322 is field 40 as length-delimited. The sub-message is created only when absent,
          // and ReadMessage reads the length prefix and merges that many bytes into it. Two
          // occurrences of this field therefore combine instead of the second replacing the first.
          case 322: {
            if (lastUsedLances1_ == null) {
              lastUsedLances1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lastUsedLances1_);
            break;
          }
          // Tag 330 is field 41, read the same way into CustomUnitsAndLances1, with repeated
          // occurrences likewise merged into one sub-message.
          case 330: {
            if (customUnitsAndLances1_ == null) {
              customUnitsAndLances1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(customUnitsAndLances1_);
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
