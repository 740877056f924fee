/*
 * Holds one team's state as a Protocol Buffers message and converts it to and from the binary wire
 * format. Scalars and strings live in private backing fields that start at their default values,
 * while nested messages (NestedClass, FlattenedArray, EnumMember) stay null until set or read.
 * WriteTo and CalculateSize walk the fields under the same conditions and in the same order, and
 * they must agree: an enclosing message writes the length from CalculateSize before the bytes from
 * WriteTo. The two MergeFrom overloads fill an existing instance from another instance or from a
 * stream, and leave a field untouched where the source has only its default value. Parser builds
 * an empty instance and merges the input into it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// Implements IMessage&lt;T&gt; so the Protocol Buffers runtime can parse, size, write, merge and
  /// compare it. Each property has a FieldNumber constant, and that number must match the tag
  /// arithmetic used in WriteTo, CalculateSize and the stream MergeFrom.
  /// </summary>
  public sealed class TeamDataContract : pb::IMessage<TeamDataContract> {
    /// <summary>
    /// Shared parser whose factory returns a new empty instance. Parser.ParseFrom then fills it
    /// through MergeFrom(CodedInputStream), so any field missing from the input keeps its default.
    /// </summary>
    private static readonly pb::MessageParser<TeamDataContract> _parser = new pb::MessageParser<TeamDataContract>(() => new TeamDataContract());
            public static pb::MessageParser<TeamDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's schema by its position in the shared reflection descriptor's
      // message list. The index must stay in step with that list, or reflection users such as the
      // JSON formatter behind ToString would describe the wrong message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[498]; }
    }

    /// <summary>
    /// Explicit interface member, so code that holds only an IMessage still reaches the same static
    /// descriptor.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public TeamDataContract() {
    }

    /// <summary>
    /// Copy constructor behind Clone. Value fields and strings are assigned directly, which is
    /// enough because strings are immutable. Each nested message is cloned, so the copy and the
    /// source never share mutable children. A null nested message stays null in the copy, which
    /// keeps absent and empty apart.
    /// </summary>
    public TeamDataContract(TeamDataContract other) : this() {
      gUID1_ = other.gUID1_;
      isActive1_ = other.isActive1_;
      currentRound1_ = other.currentRound1_;
      currentPhase1_ = other.currentPhase1_;
      BehaviorVariables1 = other.behaviorVariables1_ != null ? other.BehaviorVariables1.Clone() : null;
      ExcludedRegionGUIDs1 = other.excludedRegionGUIDs1_ != null ? other.ExcludedRegionGUIDs1.Clone() : null;
      numUnitsEndingActivation1_ = other.numUnitsEndingActivation1_;
      StatCollection1 = other.statCollection1_ != null ? other.StatCollection1.Clone() : null;
      streakBreakingValue1_ = other.streakBreakingValue1_;
      firstMoveMade1_ = other.firstMoveMade1_;
      Lances1 = other.lances1_ != null ? other.Lances1.Clone() : null;
      name1_ = other.name1_;
      playerControlsTeam1_ = other.playerControlsTeam1_;
      localPlayerControlsTeam1_ = other.localPlayerControlsTeam1_;
      shareVisionWithAlliance1_ = other.shareVisionWithAlliance1_;
      TeamController1 = other.teamController1_ != null ? other.TeamController1.Clone() : null;
      Faction1 = other.faction1_ != null ? other.Faction1.Clone() : null;
      canInspire1_ = other.canInspire1_;
      thisTeamIndex1_ = other.thisTeamIndex1_;
      currentSupportUnitGUID1_ = other.currentSupportUnitGUID1_;
      mySpecialHeraldryDefID1_ = other.mySpecialHeraldryDefID1_;
      enemyTeamMayHaveECM1_ = other.enemyTeamMayHaveECM1_;
      factionID1_ = other.factionID1_;
    }

    /// <summary>
    /// Deep copy; the copy constructor shows which members are cloned and which are assigned
    /// directly.
    /// </summary>
    public TeamDataContract Clone() {
      return new TeamDataContract(this);
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 1;
    /// <summary>
    /// Strings start empty rather than null, so the Length checks in WriteTo, CalculateSize,
    /// GetHashCode and MergeFrom need no null test. An empty string counts as not set and is never
    /// written.
    /// </summary>
    private string gUID1_ = "";
    public string GUID1 {
      get { return gUID1_; }
      set {
        // Rejects null with an ArgumentNullException, which keeps the non-null rule for this
        // string. Assign an empty string to clear the field instead.
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsActive1" field.</summary>
    public const int IsActive1FieldNumber = 2;
    /// <summary>
    /// Booleans and numbers have no unset state: false or 0 is treated as absent. Setting IsActive1
    /// to false therefore produces no bytes and cannot be told apart from never setting it.
    /// </summary>
    private bool isActive1_;
    public bool IsActive1 {
      get { return isActive1_; }
      set {
        isActive1_ = value;
      }
    }

    /// <summary>Field number for the "CurrentRound1" field.</summary>
    public const int CurrentRound1FieldNumber = 3;
    private int currentRound1_;
    public int CurrentRound1 {
      get { return currentRound1_; }
      set {
        currentRound1_ = value;
      }
    }

    /// <summary>Field number for the "CurrentPhase1" field.</summary>
    public const int CurrentPhase1FieldNumber = 4;
    private int currentPhase1_;
    public int CurrentPhase1 {
      get { return currentPhase1_; }
      set {
        currentPhase1_ = value;
      }
    }

    /// <summary>Field number for the "BehaviorVariables1" field.</summary>
    public const int BehaviorVariables1FieldNumber = 5;
    /// <summary>
    /// Nested message fields start null, and null means absent. Unlike the scalars, an empty but
    /// non-null instance is still written, as tag 42 followed by a zero length byte.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass behaviorVariables1_;
    public global::BattleTech.DataObjects.NestedClass BehaviorVariables1 {
      get { return behaviorVariables1_; }
      set {
        behaviorVariables1_ = value;
      }
    }

    /// <summary>Field number for the "ExcludedRegionGUIDs1" field.</summary>
    public const int ExcludedRegionGUIDs1FieldNumber = 6;
    private global::BattleTech.DataObjects.FlattenedArray excludedRegionGUIDs1_;
    public global::BattleTech.DataObjects.FlattenedArray ExcludedRegionGUIDs1 {
      get { return excludedRegionGUIDs1_; }
      set {
        excludedRegionGUIDs1_ = value;
      }
    }

    /// <summary>Field number for the "NumUnitsEndingActivation1" field.</summary>
    public const int NumUnitsEndingActivation1FieldNumber = 7;
    private int numUnitsEndingActivation1_;
    public int NumUnitsEndingActivation1 {
      get { return numUnitsEndingActivation1_; }
      set {
        numUnitsEndingActivation1_ = value;
      }
    }

    /// <summary>Field number for the "StatCollection1" field.</summary>
    public const int StatCollection1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass statCollection1_;
    public global::BattleTech.DataObjects.NestedClass StatCollection1 {
      get { return statCollection1_; }
      set {
        statCollection1_ = value;
      }
    }

    /// <summary>Field number for the "StreakBreakingValue1" field.</summary>
    public const int StreakBreakingValue1FieldNumber = 9;
    /// <summary>
    /// Encoded as a fixed four-byte little-endian float rather than a varint, which is why
    /// CalculateSize adds a flat 4 for it.
    /// </summary>
    private float streakBreakingValue1_;
    public float StreakBreakingValue1 {
      get { return streakBreakingValue1_; }
      set {
        streakBreakingValue1_ = value;
      }
    }

    /// <summary>Field number for the "FirstMoveMade1" field.</summary>
    public const int FirstMoveMade1FieldNumber = 10;
    private bool firstMoveMade1_;
    public bool FirstMoveMade1 {
      get { return firstMoveMade1_; }
      set {
        firstMoveMade1_ = value;
      }
    }

    /// <summary>Field number for the "Lances1" field.</summary>
    public const int Lances1FieldNumber = 11;
    private global::BattleTech.DataObjects.FlattenedArray lances1_;
    public global::BattleTech.DataObjects.FlattenedArray Lances1 {
      get { return lances1_; }
      set {
        lances1_ = value;
      }
    }

    /// <summary>Field number for the "Name1" field.</summary>
    public const int Name1FieldNumber = 12;
    private string name1_ = "";
    public string Name1 {
      get { return name1_; }
      set {
        name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlayerControlsTeam1" field.</summary>
    public const int PlayerControlsTeam1FieldNumber = 13;
    private bool playerControlsTeam1_;
    public bool PlayerControlsTeam1 {
      get { return playerControlsTeam1_; }
      set {
        playerControlsTeam1_ = value;
      }
    }

    /// <summary>Field number for the "LocalPlayerControlsTeam1" field.</summary>
    public const int LocalPlayerControlsTeam1FieldNumber = 14;
    private bool localPlayerControlsTeam1_;
    public bool LocalPlayerControlsTeam1 {
      get { return localPlayerControlsTeam1_; }
      set {
        localPlayerControlsTeam1_ = value;
      }
    }

    /// <summary>Field number for the "ShareVisionWithAlliance1" field.</summary>
    public const int ShareVisionWithAlliance1FieldNumber = 15;
    private bool shareVisionWithAlliance1_;
    public bool ShareVisionWithAlliance1 {
      get { return shareVisionWithAlliance1_; }
      set {
        shareVisionWithAlliance1_ = value;
      }
    }

    /// <summary>Field number for the "TeamController1" field.</summary>
    public const int TeamController1FieldNumber = 16;
    /// <summary>
    /// EnumMember is a nested message type here, not a C# enum. It follows the null-means-absent
    /// rule and is cloned and merged like the other message fields.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember teamController1_;
    public global::BattleTech.DataObjects.EnumMember TeamController1 {
      get { return teamController1_; }
      set {
        teamController1_ = value;
      }
    }

    /// <summary>Field number for the "Faction1" field.</summary>
    public const int Faction1FieldNumber = 17;
    private global::BattleTech.DataObjects.EnumMember faction1_;
    public global::BattleTech.DataObjects.EnumMember Faction1 {
      get { return faction1_; }
      set {
        faction1_ = value;
      }
    }

    /// <summary>Field number for the "CanInspire1" field.</summary>
    public const int CanInspire1FieldNumber = 18;
    private bool canInspire1_;
    public bool CanInspire1 {
      get { return canInspire1_; }
      set {
        canInspire1_ = value;
      }
    }

    /// <summary>Field number for the "ThisTeamIndex1" field.</summary>
    public const int ThisTeamIndex1FieldNumber = 19;
    private int thisTeamIndex1_;
    public int ThisTeamIndex1 {
      get { return thisTeamIndex1_; }
      set {
        thisTeamIndex1_ = value;
      }
    }

    /// <summary>Field number for the "CurrentSupportUnitGUID1" field.</summary>
    public const int CurrentSupportUnitGUID1FieldNumber = 20;
    private int currentSupportUnitGUID1_;
    public int CurrentSupportUnitGUID1 {
      get { return currentSupportUnitGUID1_; }
      set {
        currentSupportUnitGUID1_ = value;
      }
    }

    /// <summary>Field number for the "MySpecialHeraldryDefID1" field.</summary>
    public const int MySpecialHeraldryDefID1FieldNumber = 21;
    private string mySpecialHeraldryDefID1_ = "";
    public string MySpecialHeraldryDefID1 {
      get { return mySpecialHeraldryDefID1_; }
      set {
        mySpecialHeraldryDefID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EnemyTeamMayHaveECM1" field.</summary>
    public const int EnemyTeamMayHaveECM1FieldNumber = 22;
    private bool enemyTeamMayHaveECM1_;
    public bool EnemyTeamMayHaveECM1 {
      get { return enemyTeamMayHaveECM1_; }
      set {
        enemyTeamMayHaveECM1_ = value;
      }
    }

    /// <summary>Field number for the "FactionID1" field.</summary>
    public const int FactionID1FieldNumber = 23;
    private string factionID1_ = "";
    public string FactionID1 {
      get { return factionID1_; }
      set {
        factionID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Delegates to the typed overload. The as-cast yields null for any other type, and that
    /// overload reports null as not equal.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as TeamDataContract);
    }
    /// <summary>
    /// Value equality over every listed field in field-number order, stopping at the first
    /// difference. A reference match returns true before any field is read.
    /// </summary>
    public bool Equals(TeamDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (GUID1 != other.GUID1) return false;
      if (IsActive1 != other.IsActive1) return false;
      if (CurrentRound1 != other.CurrentRound1) return false;
      if (CurrentPhase1 != other.CurrentPhase1) return false;
      // object.Equals treats two nulls as equal and a null against a non-null as unequal before it
      // calls the child's own Equals. An absent child and an empty child therefore compare as
      // different, just as they serialize differently.
      if (!object.Equals(BehaviorVariables1, other.BehaviorVariables1)) return false;
      if (!object.Equals(ExcludedRegionGUIDs1, other.ExcludedRegionGUIDs1)) return false;
      if (NumUnitsEndingActivation1 != other.NumUnitsEndingActivation1) return false;
      if (!object.Equals(StatCollection1, other.StatCollection1)) return false;
      if (StreakBreakingValue1 != other.StreakBreakingValue1) return false;
      if (FirstMoveMade1 != other.FirstMoveMade1) return false;
      if (!object.Equals(Lances1, other.Lances1)) return false;
      if (Name1 != other.Name1) return false;
      if (PlayerControlsTeam1 != other.PlayerControlsTeam1) return false;
      if (LocalPlayerControlsTeam1 != other.LocalPlayerControlsTeam1) return false;
      if (ShareVisionWithAlliance1 != other.ShareVisionWithAlliance1) return false;
      if (!object.Equals(TeamController1, other.TeamController1)) return false;
      if (!object.Equals(Faction1, other.Faction1)) return false;
      if (CanInspire1 != other.CanInspire1) return false;
      if (ThisTeamIndex1 != other.ThisTeamIndex1) return false;
      if (CurrentSupportUnitGUID1 != other.CurrentSupportUnitGUID1) return false;
      if (MySpecialHeraldryDefID1 != other.MySpecialHeraldryDefID1) return false;
      if (EnemyTeamMayHaveECM1 != other.EnemyTeamMayHaveECM1) return false;
      if (FactionID1 != other.FactionID1) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that differs from its default, using the same
    /// skip rules as WriteTo. Fields at their default add nothing, so messages that Equals reports
    /// as equal get the same hash.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (IsActive1 != false) hash ^= IsActive1.GetHashCode();
      if (CurrentRound1 != 0) hash ^= CurrentRound1.GetHashCode();
      if (CurrentPhase1 != 0) hash ^= CurrentPhase1.GetHashCode();
      // Tests the backing field for null before hashing through the property, so an absent child
      // is never dereferenced.
      if (behaviorVariables1_ != null) hash ^= BehaviorVariables1.GetHashCode();
      if (excludedRegionGUIDs1_ != null) hash ^= ExcludedRegionGUIDs1.GetHashCode();
      if (NumUnitsEndingActivation1 != 0) hash ^= NumUnitsEndingActivation1.GetHashCode();
      if (statCollection1_ != null) hash ^= StatCollection1.GetHashCode();
      if (StreakBreakingValue1 != 0F) hash ^= StreakBreakingValue1.GetHashCode();
      if (FirstMoveMade1 != false) hash ^= FirstMoveMade1.GetHashCode();
      if (lances1_ != null) hash ^= Lances1.GetHashCode();
      if (Name1.Length != 0) hash ^= Name1.GetHashCode();
      if (PlayerControlsTeam1 != false) hash ^= PlayerControlsTeam1.GetHashCode();
      if (LocalPlayerControlsTeam1 != false) hash ^= LocalPlayerControlsTeam1.GetHashCode();
      if (ShareVisionWithAlliance1 != false) hash ^= ShareVisionWithAlliance1.GetHashCode();
      if (teamController1_ != null) hash ^= TeamController1.GetHashCode();
      if (faction1_ != null) hash ^= Faction1.GetHashCode();
      if (CanInspire1 != false) hash ^= CanInspire1.GetHashCode();
      if (ThisTeamIndex1 != 0) hash ^= ThisTeamIndex1.GetHashCode();
      if (CurrentSupportUnitGUID1 != 0) hash ^= CurrentSupportUnitGUID1.GetHashCode();
      if (MySpecialHeraldryDefID1.Length != 0) hash ^= MySpecialHeraldryDefID1.GetHashCode();
      if (EnemyTeamMayHaveECM1 != false) hash ^= EnemyTeamMayHaveECM1.GetHashCode();
      if (FactionID1.Length != 0) hash ^= FactionID1.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Renders the message as JSON through the library's diagnostic formatter, for logs and
    /// debugging rather than for storage.
    /// </summary>
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each non-default field as a tag followed by its value, in ascending field-number
    /// order. The tag is (field number &lt;&lt; 3) | wire type, written as a literal. A field added
    /// here needs a matching case in MergeFrom(CodedInputStream) and the same branch in
    /// CalculateSize.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (GUID1.Length != 0) {
        // Field 1 with wire type 2 (length-delimited): 1 << 3 | 2 = 10. WriteString then emits the
        // UTF-8 byte count followed by the bytes.
        output.WriteRawTag(10);
        output.WriteString(GUID1);
      }
      if (IsActive1 != false) {
        // Field 2 with wire type 0 (varint): 2 << 3 | 0 = 16.
        output.WriteRawTag(16);
        output.WriteBool(IsActive1);
      }
      if (CurrentRound1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CurrentRound1);
      }
      if (CurrentPhase1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(CurrentPhase1);
      }
      if (behaviorVariables1_ != null) {
        // Field 5 as a length-delimited message: 5 << 3 | 2 = 42. WriteMessage writes the child's
        // CalculateSize result as the length prefix and then the child's own fields.
        output.WriteRawTag(42);
        output.WriteMessage(BehaviorVariables1);
      }
      if (excludedRegionGUIDs1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ExcludedRegionGUIDs1);
      }
      if (NumUnitsEndingActivation1 != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(NumUnitsEndingActivation1);
      }
      if (statCollection1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(StatCollection1);
      }
      if (StreakBreakingValue1 != 0F) {
        // Field 9 with wire type 5 (fixed 32-bit): 9 << 3 | 5 = 77.
        output.WriteRawTag(77);
        output.WriteFloat(StreakBreakingValue1);
      }
      if (FirstMoveMade1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(FirstMoveMade1);
      }
      if (lances1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(Lances1);
      }
      if (Name1.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(Name1);
      }
      if (PlayerControlsTeam1 != false) {
        output.WriteRawTag(104);
        output.WriteBool(PlayerControlsTeam1);
      }
      if (LocalPlayerControlsTeam1 != false) {
        output.WriteRawTag(112);
        output.WriteBool(LocalPlayerControlsTeam1);
      }
      if (ShareVisionWithAlliance1 != false) {
        output.WriteRawTag(120);
        output.WriteBool(ShareVisionWithAlliance1);
      }
      if (teamController1_ != null) {
        // From field 16 on, the tag exceeds 127 and needs two varint bytes. 16 << 3 | 2 = 130 is
        // written as 130 (low seven bits 2, plus the continuation bit 128) and then 1 (130 >> 7).
        output.WriteRawTag(130, 1);
        output.WriteMessage(TeamController1);
      }
      if (faction1_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(Faction1);
      }
      if (CanInspire1 != false) {
        output.WriteRawTag(144, 1);
        output.WriteBool(CanInspire1);
      }
      if (ThisTeamIndex1 != 0) {
        output.WriteRawTag(152, 1);
        output.WriteInt32(ThisTeamIndex1);
      }
      if (CurrentSupportUnitGUID1 != 0) {
        output.WriteRawTag(160, 1);
        output.WriteInt32(CurrentSupportUnitGUID1);
      }
      if (MySpecialHeraldryDefID1.Length != 0) {
        output.WriteRawTag(170, 1);
        output.WriteString(MySpecialHeraldryDefID1);
      }
      if (EnemyTeamMayHaveECM1 != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(EnemyTeamMayHaveECM1);
      }
      if (FactionID1.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(FactionID1);
      }
    }

    /// <summary>
    /// Predicts the exact byte count WriteTo will produce, using the same conditions in the same
    /// order. An enclosing message uses this value as its length prefix, so any mismatch corrupts
    /// the surrounding stream. Each term is the tag size plus the payload size.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (GUID1.Length != 0) {
        // Tag byte plus the length-prefixed UTF-8 string: for GUID1 = "abc", 1 + (1 + 3) = 5
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (IsActive1 != false) {
        // One tag byte plus one varint byte, since true always encodes as 1.
        size += 1 + 1;
      }
      if (CurrentRound1 != 0) {
        // Non-negative Int32 varints take one to five bytes, but a negative value is sign-extended
        // to ten. CurrentRound1 = 5 costs 1 + 1 = 2 bytes, while CurrentRound1 = -1 costs 1 + 10 =
        // 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentRound1);
      }
      if (CurrentPhase1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentPhase1);
      }
      if (behaviorVariables1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BehaviorVariables1);
      }
      if (excludedRegionGUIDs1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExcludedRegionGUIDs1);
      }
      if (NumUnitsEndingActivation1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NumUnitsEndingActivation1);
      }
      if (statCollection1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatCollection1);
      }
      if (StreakBreakingValue1 != 0F) {
        // Tag byte plus a fixed four-byte payload, whatever the value.
        size += 1 + 4;
      }
      if (FirstMoveMade1 != false) {
        size += 1 + 1;
      }
      if (lances1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Lances1);
      }
      if (Name1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
      }
      if (PlayerControlsTeam1 != false) {
        size += 1 + 1;
      }
      if (LocalPlayerControlsTeam1 != false) {
        size += 1 + 1;
      }
      if (ShareVisionWithAlliance1 != false) {
        size += 1 + 1;
      }
      if (teamController1_ != null) {
        // Fields 16 to 23 have two-byte tags (see WriteTo), hence 2 here instead of 1.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TeamController1);
      }
      if (faction1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Faction1);
      }
      if (CanInspire1 != false) {
        size += 2 + 1;
      }
      if (ThisTeamIndex1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ThisTeamIndex1);
      }
      if (CurrentSupportUnitGUID1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(CurrentSupportUnitGUID1);
      }
      if (MySpecialHeraldryDefID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(MySpecialHeraldryDefID1);
      }
      if (EnemyTeamMayHaveECM1 != false) {
        size += 2 + 1;
      }
      if (FactionID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(FactionID1);
      }
      return size;
    }

    /// <summary>
    /// Overlays another instance onto this one. Scalars and strings are copied only when the source
    /// holds a non-default value, so a false, 0 or empty string in other never erases a value
    /// already set here. A null other is ignored.
    /// </summary>
    public void MergeFrom(TeamDataContract other) {
      if (other == null) {
        return;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.IsActive1 != false) {
        IsActive1 = other.IsActive1;
      }
      if (other.CurrentRound1 != 0) {
        CurrentRound1 = other.CurrentRound1;
      }
      if (other.CurrentPhase1 != 0) {
        CurrentPhase1 = other.CurrentPhase1;
      }
      // Nested messages are merged field by field rather than replaced. A missing child is first
      // created empty and the source child is merged into it, so this instance never shares the
      // source's child object.
      if (other.behaviorVariables1_ != null) {
        if (behaviorVariables1_ == null) {
          behaviorVariables1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        BehaviorVariables1.MergeFrom(other.BehaviorVariables1);
      }
      if (other.excludedRegionGUIDs1_ != null) {
        if (excludedRegionGUIDs1_ == null) {
          excludedRegionGUIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ExcludedRegionGUIDs1.MergeFrom(other.ExcludedRegionGUIDs1);
      }
      if (other.NumUnitsEndingActivation1 != 0) {
        NumUnitsEndingActivation1 = other.NumUnitsEndingActivation1;
      }
      if (other.statCollection1_ != null) {
        if (statCollection1_ == null) {
          statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        StatCollection1.MergeFrom(other.StatCollection1);
      }
      if (other.StreakBreakingValue1 != 0F) {
        StreakBreakingValue1 = other.StreakBreakingValue1;
      }
      if (other.FirstMoveMade1 != false) {
        FirstMoveMade1 = other.FirstMoveMade1;
      }
      if (other.lances1_ != null) {
        if (lances1_ == null) {
          lances1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Lances1.MergeFrom(other.Lances1);
      }
      if (other.Name1.Length != 0) {
        Name1 = other.Name1;
      }
      if (other.PlayerControlsTeam1 != false) {
        PlayerControlsTeam1 = other.PlayerControlsTeam1;
      }
      if (other.LocalPlayerControlsTeam1 != false) {
        LocalPlayerControlsTeam1 = other.LocalPlayerControlsTeam1;
      }
      if (other.ShareVisionWithAlliance1 != false) {
        ShareVisionWithAlliance1 = other.ShareVisionWithAlliance1;
      }
      if (other.teamController1_ != null) {
        if (teamController1_ == null) {
          teamController1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TeamController1.MergeFrom(other.TeamController1);
      }
      if (other.faction1_ != null) {
        if (faction1_ == null) {
          faction1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Faction1.MergeFrom(other.Faction1);
      }
      if (other.CanInspire1 != false) {
        CanInspire1 = other.CanInspire1;
      }
      if (other.ThisTeamIndex1 != 0) {
        ThisTeamIndex1 = other.ThisTeamIndex1;
      }
      if (other.CurrentSupportUnitGUID1 != 0) {
        CurrentSupportUnitGUID1 = other.CurrentSupportUnitGUID1;
      }
      if (other.MySpecialHeraldryDefID1.Length != 0) {
        MySpecialHeraldryDefID1 = other.MySpecialHeraldryDefID1;
      }
      if (other.EnemyTeamMayHaveECM1 != false) {
        EnemyTeamMayHaveECM1 = other.EnemyTeamMayHaveECM1;
      }
      if (other.FactionID1.Length != 0) {
        FactionID1 = other.FactionID1;
      }
    }

    /// <summary>
    /// Reads fields from a stream until ReadTag returns 0 at the end of the input or the current
    /// length limit. Fields may arrive in any order and may repeat: a repeated scalar overwrites
    /// the earlier value, while a repeated message merges into the one already read.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag not listed below is skipped and discarded, including a known field number with
          // an unexpected wire type. Those bytes are lost if the message is written back out.
          default:
            input.SkipLastField();
            break;
          // Case labels are the whole tag values written by WriteTo, not field numbers: 10 is
          // field 1 as a string.
          case 10: {
            GUID1 = input.ReadString();
            break;
          }
          case 16: {
            IsActive1 = input.ReadBool();
            break;
          }
          case 24: {
            CurrentRound1 = input.ReadInt32();
            break;
          }
          case 32: {
            CurrentPhase1 = input.ReadInt32();
            break;
          }
          case 42: {
            // Reuses an existing child, so repeated occurrences of field 5 in the stream, or data
            // present before this call, merge instead of replacing each other.
            if (behaviorVariables1_ == null) {
              behaviorVariables1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(behaviorVariables1_);
            break;
          }
          case 50: {
            if (excludedRegionGUIDs1_ == null) {
              excludedRegionGUIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(excludedRegionGUIDs1_);
            break;
          }
          case 56: {
            NumUnitsEndingActivation1 = input.ReadInt32();
            break;
          }
          case 66: {
            if (statCollection1_ == null) {
              statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(statCollection1_);
            break;
          }
          case 77: {
            StreakBreakingValue1 = input.ReadFloat();
            break;
          }
          case 80: {
            FirstMoveMade1 = input.ReadBool();
            break;
          }
          case 90: {
            if (lances1_ == null) {
              lances1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(lances1_);
            break;
          }
          case 98: {
            Name1 = input.ReadString();
            break;
          }
          case 104: {
            PlayerControlsTeam1 = input.ReadBool();
            break;
          }
          case 112: {
            LocalPlayerControlsTeam1 = input.ReadBool();
            break;
          }
          case 120: {
            ShareVisionWithAlliance1 = input.ReadBool();
            break;
          }
          // ReadTag decodes the two-byte varint back into a single value, so the two-byte tags
          // appear here as plain numbers: 130 is field 16 (16 << 3 | 2) and 186 is field 23 (23 <<
          // 3 | 2).
          case 130: {
            if (teamController1_ == null) {
              teamController1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(teamController1_);
            break;
          }
          case 138: {
            if (faction1_ == null) {
              faction1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(faction1_);
            break;
          }
          case 144: {
            CanInspire1 = input.ReadBool();
            break;
          }
          case 152: {
            ThisTeamIndex1 = input.ReadInt32();
            break;
          }
          case 160: {
            CurrentSupportUnitGUID1 = input.ReadInt32();
            break;
          }
          case 170: {
            MySpecialHeraldryDefID1 = input.ReadString();
            break;
          }
          case 176: {
            EnemyTeamMayHaveECM1 = input.ReadBool();
            break;
          }
          case 186: {
            FactionID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
