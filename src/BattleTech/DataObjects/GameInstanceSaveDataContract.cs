/*
 * Holds one saved game instance as a protobuf message with seventeen fields: scalar and string
 * values, a byte payload, and five nested message fields. Callers read and set values through the
 * properties. WriteTo and CalculateSize turn the values into the wire format, and Parser or
 * MergeFrom(CodedInputStream) turn wire bytes back into an instance. Fields at their default
 * (zero, false, empty string, empty bytes, null message) are not written, so after a round trip
 * they read back as the same defaults. Clone, Equals, GetHashCode and both MergeFrom methods each
 * cover the full field set, so a new field must be added to every one of them.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// Implementing IMessage and IDeepCloneable lets the protobuf library parse, serialize and clone
  /// this type through those interfaces.
  /// </summary>
  public sealed class GameInstanceSaveDataContract : pb::IMessage<GameInstanceSaveDataContract>, pb::IDeepCloneable<GameInstanceSaveDataContract> {
    #region Fields

    /// <summary>
    /// Each FieldNumber constant is the field's number on the wire. The raw tags in WriteTo and
    /// MergeFrom are built from it as number times 8 plus wire type, so changing a constant without
    /// changing those tags breaks reading of existing data.
    /// </summary>
    public const int Version1FieldNumber = 1;
    private int version1_;

    public const int InstanceGUID1FieldNumber = 2;
    /// <summary>
    /// String fields start as "" rather than null, and their setters reject null, so the Length
    /// checks elsewhere never meet a null string.
    /// </summary>
    private string instanceGUID1_ = "";

    public const int Timestamp1FieldNumber = 3;
    private long timestamp1_;

    public const int SimGameSave1FieldNumber = 4;
    /// <summary>
    /// Message-typed fields start null, and null means absent. WriteTo, CalculateSize and
    /// GetHashCode test for null, so an empty but non-null instance is still written and hashed.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass simGameSave1_;

    public const int CombatGameState1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass combatGameState1_;

    public const int ReferencesDataStream1FieldNumber = 6;
    /// <summary>
    /// Starts as ByteString.Empty and the setter rejects null, so reading
    /// ReferencesDataStream1.Length never meets null.
    /// </summary>
    private pb::ByteString referencesDataStream1_ = pb::ByteString.Empty;

    public const int SaveReason1FieldNumber = 7;
    private global::BattleTech.DataObjects.EnumMember saveReason1_;

    public const int HasSerializationTargetSaveGame1FieldNumber = 8;
    private bool hasSerializationTargetSaveGame1_;

    public const int LastKnownReferenceID1FieldNumber = 9;
    private uint lastKnownReferenceID1_;

    public const int ProductVersion1FieldNumber = 10;
    private string productVersion1_ = "";

    public const int BuildNumber1FieldNumber = 11;
    private string buildNumber1_ = "";

    public const int CampaignResult1FieldNumber = 12;
    private bool campaignResult1_;

    public const int BuildNumberAsInt1FieldNumber = 13;
    private int buildNumberAsInt1_;

    public const int SaveNameOverride1FieldNumber = 14;
    private string saveNameOverride1_ = "";

    public const int LastKnownCustomPortraitID1FieldNumber = 15;
    private uint lastKnownCustomPortraitID1_;

    public const int OwnedContentPacks1FieldNumber = 16;
    /// <summary>
    /// The two FlattenedArray fields use field numbers 16 and 17, above 15, which is why their tags
    /// take two bytes on the wire.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray ownedContentPacks1_;

    public const int RequiredModIDs1FieldNumber = 17;
    private global::BattleTech.DataObjects.FlattenedArray requiredModIDs1_;

    /// <summary>
    /// Shared parser whose factory makes a fresh empty instance for each parse; that instance is
    /// then filled by MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<GameInstanceSaveDataContract> _parser = new pb::MessageParser<GameInstanceSaveDataContract>(() => new GameInstanceSaveDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GameInstanceSaveDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is fetched by position from the message-type list of DataObjectsReflection,
      // so that index must match this message's place in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[528]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    #endregion

    #region Constructors
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GameInstanceSaveDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GameInstanceSaveDataContract(GameInstanceSaveDataContract other) : this() {
      // Value fields and strings are copied directly. Strings are immutable, so sharing them with
      // the source is harmless.
      version1_ = other.version1_;
      instanceGUID1_ = other.instanceGUID1_;
      timestamp1_ = other.timestamp1_;
      // Each non-null message field is set from the result of its own Clone call, and a null field
      // stays null.
      SimGameSave1 = other.simGameSave1_ != null ? other.SimGameSave1.Clone() : null;
      CombatGameState1 = other.combatGameState1_ != null ? other.CombatGameState1.Clone() : null;
      // ByteString is immutable, so the copy can refer to the same payload as the source.
      referencesDataStream1_ = other.referencesDataStream1_;
      SaveReason1 = other.saveReason1_ != null ? other.SaveReason1.Clone() : null;
      hasSerializationTargetSaveGame1_ = other.hasSerializationTargetSaveGame1_;
      lastKnownReferenceID1_ = other.lastKnownReferenceID1_;
      productVersion1_ = other.productVersion1_;
      buildNumber1_ = other.buildNumber1_;
      campaignResult1_ = other.campaignResult1_;
      buildNumberAsInt1_ = other.buildNumberAsInt1_;
      saveNameOverride1_ = other.saveNameOverride1_;
      lastKnownCustomPortraitID1_ = other.lastKnownCustomPortraitID1_;
      OwnedContentPacks1 = other.ownedContentPacks1_ != null ? other.OwnedContentPacks1.Clone() : null;
      RequiredModIDs1 = other.requiredModIDs1_ != null ? other.RequiredModIDs1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GameInstanceSaveDataContract Clone() {
      return new GameInstanceSaveDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InstanceGUID1 {
      get { return instanceGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps the empty string as the
        // only form of an unset value.
        instanceGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Timestamp1 {
      get { return timestamp1_; }
      set {
        timestamp1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass SimGameSave1 {
      get { return simGameSave1_; }
      set {
        simGameSave1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CombatGameState1 {
      get { return combatGameState1_; }
      set {
        combatGameState1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ReferencesDataStream1 {
      get { return referencesDataStream1_; }
      set {
        referencesDataStream1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember SaveReason1 {
      get { return saveReason1_; }
      set {
        saveReason1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasSerializationTargetSaveGame1 {
      get { return hasSerializationTargetSaveGame1_; }
      set {
        hasSerializationTargetSaveGame1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint LastKnownReferenceID1 {
      get { return lastKnownReferenceID1_; }
      set {
        lastKnownReferenceID1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ProductVersion1 {
      get { return productVersion1_; }
      set {
        productVersion1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string BuildNumber1 {
      get { return buildNumber1_; }
      set {
        buildNumber1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CampaignResult1 {
      get { return campaignResult1_; }
      set {
        campaignResult1_ = value;
      }
    }

    /// <summary>
    /// Marked Obsolete, so code that uses it gets an obsolete warning at build time. It is still
    /// serialized, compared, hashed and merged like every other field.
    /// </summary>
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BuildNumberAsInt1 {
      get { return buildNumberAsInt1_; }
      set {
        buildNumberAsInt1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SaveNameOverride1 {
      get { return saveNameOverride1_; }
      set {
        saveNameOverride1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint LastKnownCustomPortraitID1 {
      get { return lastKnownCustomPortraitID1_; }
      set {
        lastKnownCustomPortraitID1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray OwnedContentPacks1 {
      get { return ownedContentPacks1_; }
      set {
        ownedContentPacks1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray RequiredModIDs1 {
      get { return requiredModIDs1_; }
      set {
        requiredModIDs1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload then returns false.
      return Equals(other as GameInstanceSaveDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(GameInstanceSaveDataContract other) {
      // A null argument is never equal. The same reference is equal without comparing any fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Version1 != other.Version1) return false;
      // Strings are compared by value here, not by reference.
      if (InstanceGUID1 != other.InstanceGUID1) return false;
      if (Timestamp1 != other.Timestamp1) return false;
      // object.Equals returns true when both sides are null and false when only one is. Otherwise
      // it defers to the nested message's own Equals.
      if (!object.Equals(SimGameSave1, other.SimGameSave1)) return false;
      if (!object.Equals(CombatGameState1, other.CombatGameState1)) return false;
      // ByteString's != operator compares byte contents, so two separately read payloads with the
      // same bytes are equal.
      if (ReferencesDataStream1 != other.ReferencesDataStream1) return false;
      if (!object.Equals(SaveReason1, other.SaveReason1)) return false;
      if (HasSerializationTargetSaveGame1 != other.HasSerializationTargetSaveGame1) return false;
      if (LastKnownReferenceID1 != other.LastKnownReferenceID1) return false;
      if (ProductVersion1 != other.ProductVersion1) return false;
      if (BuildNumber1 != other.BuildNumber1) return false;
      if (CampaignResult1 != other.CampaignResult1) return false;
      if (BuildNumberAsInt1 != other.BuildNumberAsInt1) return false;
      if (SaveNameOverride1 != other.SaveNameOverride1) return false;
      if (LastKnownCustomPortraitID1 != other.LastKnownCustomPortraitID1) return false;
      if (!object.Equals(OwnedContentPacks1, other.OwnedContentPacks1)) return false;
      if (!object.Equals(RequiredModIDs1, other.RequiredModIDs1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of every field that differs from its default, so a
      // message with all defaults hashes to 1. An unset field contributes nothing, which matches
      // Equals treating unset and default as the same.
      int hash = 1;
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (InstanceGUID1.Length != 0) hash ^= InstanceGUID1.GetHashCode();
      if (Timestamp1 != 0L) hash ^= Timestamp1.GetHashCode();
      // Message fields are tested on the backing field, so a null message is skipped instead of
      // calling GetHashCode on null.
      if (simGameSave1_ != null) hash ^= SimGameSave1.GetHashCode();
      if (combatGameState1_ != null) hash ^= CombatGameState1.GetHashCode();
      if (ReferencesDataStream1.Length != 0) hash ^= ReferencesDataStream1.GetHashCode();
      if (saveReason1_ != null) hash ^= SaveReason1.GetHashCode();
      if (HasSerializationTargetSaveGame1 != false) hash ^= HasSerializationTargetSaveGame1.GetHashCode();
      if (LastKnownReferenceID1 != 0) hash ^= LastKnownReferenceID1.GetHashCode();
      if (ProductVersion1.Length != 0) hash ^= ProductVersion1.GetHashCode();
      if (BuildNumber1.Length != 0) hash ^= BuildNumber1.GetHashCode();
      if (CampaignResult1 != false) hash ^= CampaignResult1.GetHashCode();
      if (BuildNumberAsInt1 != 0) hash ^= BuildNumberAsInt1.GetHashCode();
      if (SaveNameOverride1.Length != 0) hash ^= SaveNameOverride1.GetHashCode();
      if (LastKnownCustomPortraitID1 != 0) hash ^= LastKnownCustomPortraitID1.GetHashCode();
      if (ownedContentPacks1_ != null) hash ^= OwnedContentPacks1.GetHashCode();
      if (requiredModIDs1_ != null) hash ^= RequiredModIDs1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text through the library's diagnostic formatter, meant for logs and
      // debugging rather than for storage.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order and only when not at their default, so a zero
      // Version1 produces no bytes at all.
      if (Version1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Version1);
      }
      if (InstanceGUID1.Length != 0) {
        // Tag 18 is field 2 with wire type 2 (length-delimited): 2 × 8 + 2 = 18. WriteString then
        // writes the UTF-8 byte length followed by the bytes.
        output.WriteRawTag(18);
        output.WriteString(InstanceGUID1);
      }
      if (Timestamp1 != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Timestamp1);
      }
      if (simGameSave1_ != null) {
        // Message fields are written whenever non-null, even if every field inside them is
        // default. Presence therefore survives a round trip as an empty nested message.
        output.WriteRawTag(34);
        output.WriteMessage(SimGameSave1);
      }
      if (combatGameState1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(CombatGameState1);
      }
      if (ReferencesDataStream1.Length != 0) {
        // Field 6 is length-delimited, so its tag is 6 × 8 + 2 = 50.
        output.WriteRawTag(50);
        output.WriteBytes(ReferencesDataStream1);
      }
      if (saveReason1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(SaveReason1);
      }
      if (HasSerializationTargetSaveGame1 != false) {
        // Tag 64 is field 8 with wire type 0 (varint): 8 × 8 + 0 = 64. Only a true value ever
        // reaches this write.
        output.WriteRawTag(64);
        output.WriteBool(HasSerializationTargetSaveGame1);
      }
      if (LastKnownReferenceID1 != 0) {
        output.WriteRawTag(72);
        output.WriteUInt32(LastKnownReferenceID1);
      }
      if (ProductVersion1.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(ProductVersion1);
      }
      if (BuildNumber1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(BuildNumber1);
      }
      if (CampaignResult1 != false) {
        output.WriteRawTag(96);
        output.WriteBool(CampaignResult1);
      }
      if (BuildNumberAsInt1 != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(BuildNumberAsInt1);
      }
      if (SaveNameOverride1.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(SaveNameOverride1);
      }
      if (LastKnownCustomPortraitID1 != 0) {
        output.WriteRawTag(120);
        output.WriteUInt32(LastKnownCustomPortraitID1);
      }
      if (ownedContentPacks1_ != null) {
        // Field 16 length-delimited gives tag 16 × 8 + 2 = 130, which needs two varint bytes. The
        // first is 130 & 127 = 2 with the high bit set, giving 130, and the second is 130 >> 7 =
        // 1. Field 17 likewise gives 138, encoded as 138, 1.
        output.WriteRawTag(130, 1);
        output.WriteMessage(OwnedContentPacks1);
      }
      if (requiredModIDs1_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(RequiredModIDs1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must count exactly the bytes WriteTo emits, under the same conditions. The leading 1 is
      // the one-byte tag for fields 1 to 15. The Compute helpers add the encoded value and, for
      // strings, bytes and messages, also the length prefix.
      int size = 0;
      if (Version1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (InstanceGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InstanceGUID1);
      }
      if (Timestamp1 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp1);
      }
      if (simGameSave1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SimGameSave1);
      }
      if (combatGameState1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CombatGameState1);
      }
      if (ReferencesDataStream1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ReferencesDataStream1);
      }
      if (saveReason1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SaveReason1);
      }
      if (HasSerializationTargetSaveGame1 != false) {
        // A true bool is one tag byte plus a one-byte varint, so its size is fixed at 2 with no
        // helper call.
        size += 1 + 1;
      }
      if (LastKnownReferenceID1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LastKnownReferenceID1);
      }
      if (ProductVersion1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ProductVersion1);
      }
      if (BuildNumber1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BuildNumber1);
      }
      if (CampaignResult1 != false) {
        size += 1 + 1;
      }
      if (BuildNumberAsInt1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuildNumberAsInt1);
      }
      if (SaveNameOverride1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SaveNameOverride1);
      }
      if (LastKnownCustomPortraitID1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LastKnownCustomPortraitID1);
      }
      if (ownedContentPacks1_ != null) {
        // Fields 16 and 17 have two-byte tags, as shown in WriteTo, hence 2 here instead of 1.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OwnedContentPacks1);
      }
      if (requiredModIDs1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(RequiredModIDs1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(GameInstanceSaveDataContract other) {
      // Merging null is a no-op.
      if (other == null) {
        return;
      }
      // Only non-default values from other overwrite this instance, so a zero, false or empty
      // value in other never clears a value set here. For example, merging an other with Version1
      // = 0 into an instance with Version1 = 3 leaves 3.
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.InstanceGUID1.Length != 0) {
        InstanceGUID1 = other.InstanceGUID1;
      }
      if (other.Timestamp1 != 0L) {
        Timestamp1 = other.Timestamp1;
      }
      // A nested message is merged field by field rather than replaced. When this side is null, an
      // empty instance is created first so the merge has a target.
      if (other.simGameSave1_ != null) {
        if (simGameSave1_ == null) {
          simGameSave1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        SimGameSave1.MergeFrom(other.SimGameSave1);
      }
      if (other.combatGameState1_ != null) {
        if (combatGameState1_ == null) {
          combatGameState1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CombatGameState1.MergeFrom(other.CombatGameState1);
      }
      if (other.ReferencesDataStream1.Length != 0) {
        ReferencesDataStream1 = other.ReferencesDataStream1;
      }
      if (other.saveReason1_ != null) {
        if (saveReason1_ == null) {
          saveReason1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        SaveReason1.MergeFrom(other.SaveReason1);
      }
      if (other.HasSerializationTargetSaveGame1 != false) {
        HasSerializationTargetSaveGame1 = other.HasSerializationTargetSaveGame1;
      }
      if (other.LastKnownReferenceID1 != 0) {
        LastKnownReferenceID1 = other.LastKnownReferenceID1;
      }
      if (other.ProductVersion1.Length != 0) {
        ProductVersion1 = other.ProductVersion1;
      }
      if (other.BuildNumber1.Length != 0) {
        BuildNumber1 = other.BuildNumber1;
      }
      if (other.CampaignResult1 != false) {
        CampaignResult1 = other.CampaignResult1;
      }
      if (other.BuildNumberAsInt1 != 0) {
        BuildNumberAsInt1 = other.BuildNumberAsInt1;
      }
      if (other.SaveNameOverride1.Length != 0) {
        SaveNameOverride1 = other.SaveNameOverride1;
      }
      if (other.LastKnownCustomPortraitID1 != 0) {
        LastKnownCustomPortraitID1 = other.LastKnownCustomPortraitID1;
      }
      if (other.ownedContentPacks1_ != null) {
        if (ownedContentPacks1_ == null) {
          ownedContentPacks1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        OwnedContentPacks1.MergeFrom(other.OwnedContentPacks1);
      }
      if (other.requiredModIDs1_ != null) {
        if (requiredModIDs1_ == null) {
          requiredModIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        RequiredModIDs1.MergeFrom(other.RequiredModIDs1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each tag is the field
      // number times 8 plus the wire type, matching what WriteTo emits.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed, including fields unknown to this type, are skipped and their data
            // is dropped, so a later WriteTo does not reproduce them.
            input.SkipLastField();
            break;
          // When a scalar field occurs more than once in the input, each read overwrites the
          // previous one, so the final occurrence wins.
          case 8: {
            Version1 = input.ReadInt32();
            break;
          }
          case 18: {
            InstanceGUID1 = input.ReadString();
            break;
          }
          case 24: {
            Timestamp1 = input.ReadInt64();
            break;
          }
          case 34: {
            // A repeated occurrence of a message field merges into the instance already read
            // instead of replacing it.
            if (simGameSave1_ == null) {
              simGameSave1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(simGameSave1_);
            break;
          }
          case 42: {
            if (combatGameState1_ == null) {
              combatGameState1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(combatGameState1_);
            break;
          }
          case 50: {
            // A bytes field is replaced outright by each occurrence rather than appended to.
            ReferencesDataStream1 = input.ReadBytes();
            break;
          }
          case 58: {
            if (saveReason1_ == null) {
              saveReason1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(saveReason1_);
            break;
          }
          case 64: {
            HasSerializationTargetSaveGame1 = input.ReadBool();
            break;
          }
          case 72: {
            LastKnownReferenceID1 = input.ReadUInt32();
            break;
          }
          case 82: {
            ProductVersion1 = input.ReadString();
            break;
          }
          case 90: {
            BuildNumber1 = input.ReadString();
            break;
          }
          case 96: {
            CampaignResult1 = input.ReadBool();
            break;
          }
          case 104: {
            BuildNumberAsInt1 = input.ReadInt32();
            break;
          }
          case 114: {
            SaveNameOverride1 = input.ReadString();
            break;
          }
          case 120: {
            LastKnownCustomPortraitID1 = input.ReadUInt32();
            break;
          }
          // ReadTag decodes the two-byte varint 130, 1 back to the single value 130, so the case
          // label is 130 even though two bytes were written.
          case 130: {
            if (ownedContentPacks1_ == null) {
              ownedContentPacks1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(ownedContentPacks1_);
            break;
          }
          case 138: {
            if (requiredModIDs1_ == null) {
              requiredModIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(requiredModIDs1_);
            break;
          }
        }
      }
    }

    #endregion

  }

}
