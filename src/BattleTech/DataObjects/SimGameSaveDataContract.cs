/*
 * Holds one save record of a simulation game as a Protocol Buffers message and converts it to and
 * from the protobuf wire format. The message has one hundred field numbers, and field 23 is a
 * string-to-string map. Saving calls CalculateSize to size the output and then WriteTo, which
 * emits fields in ascending field-number order and skips any field still at its default. Loading
 * goes through Parser into MergeFrom(CodedInputStream), which dispatches on each tag, sets
 * scalars, and creates or merges nested messages in place. The copy constructor, Equals,
 * GetHashCode, WriteTo, CalculateSize and both MergeFrom overloads each walk the same field list,
 * so adding or renumbering a field means editing all of them together with the tag values. Every
 * nested message is one of three types defined elsewhere in the namespace and is held as a
 * nullable reference; strings and bytes are never null.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591
#region Designer generated code

namespace BattleTech.DataObjects {

  /// <summary>
  /// Mutable message class implementing IMessage&lt;T&gt;. It has no locking, so one thread should
  /// not set properties while another writes, hashes or clones the same instance. The class is
  /// sealed, so the field walks in Equals, WriteTo and the others cannot be extended by a subclass.
  /// </summary>
  public sealed class SimGameSaveDataContract : pb::IMessage<SimGameSaveDataContract> {
    /// <summary>
    /// Shared parser. Its factory lambda makes a fresh empty instance for each parse, and the
    /// parser then feeds the input to MergeFrom(CodedInputStream). Every parsed object therefore
    /// starts from the same defaults as the public constructor.
    /// </summary>
    private static readonly pb::MessageParser<SimGameSaveDataContract> _parser = new pb::MessageParser<SimGameSaveDataContract>(() => new SimGameSaveDataContract());
    /// <summary>
    /// Codec for the map in field 23. Under the standard wire rule, a tag is (field number &lt;&lt;
    /// 3) | wire type. The key tag 10 is field 1 with wire type 2, the value tag 18 is field 2 with
    /// wire type 2, and the entry tag 186 is 23 &lt;&lt; 3 | 2 = 184 + 2. WriteTo, CalculateSize
    /// and the parse case 186 all use this one codec, so the three stay in agreement.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_referencesJSON1_codec = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 186);

    /// <summary>
    /// DebuggerNonUserCode makes debuggers treat these members as library code, so stepping passes
    /// over them unless the debugger is set to show non-user code.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameSaveDataContract> Parser { get { return _parser; } }

    /// <summary>
    /// Schema descriptor for this message, used by reflection-based tools such as the JSON
    /// formatter behind ToString.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the file-level descriptor's
      // MessageTypes list. The index must match the order in which that file declares its
      // messages; if another message is inserted before this one, the lookup returns the wrong
      // descriptor.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[357]; }
    }

    /// <summary>
    /// Explicit implementation of the non-generic IMessage.Descriptor. It forwards to the static
    /// property, so code holding only an IMessage reference sees the same descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Creates an empty record. Each integer and bool is zero or false, each string is empty,
    /// ReferenceClasses1 is ByteString.Empty, every nested message is null, and the map is an empty
    /// MapField. In this state WriteTo emits nothing and CalculateSize returns 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameSaveDataContract() {
    }

    /// <summary>
    /// Copy constructor behind Clone. It chains to the default constructor first, so any field it
    /// does not assign keeps its default. It then copies every field of other in field-number
    /// order.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameSaveDataContract(SimGameSaveDataContract other) : this() {
      // Integers, bools and strings are assigned directly. Strings are immutable in .NET, so
      // sharing the reference lets no change in one record show through the other.
      dummyMetaDataData1_ = other.dummyMetaDataData1_;
      dumySaveData1_ = other.dumySaveData1_;
      dummySaveDataAndMetaDataData1_ = other.dummySaveDataAndMetaDataData1_;
      randomCalls1_ = other.randomCalls1_;
      seed1_ = other.seed1_;
      day1_ = other.day1_;
      daysRemainingInQuarter1_ = other.daysRemainingInQuarter1_;
      // Pattern for every message field: a null field stays null, and a non-null one is replaced
      // by whatever that message's Clone returns. The null test reads the private field and the
      // copy reads the public property; both refer to the same value.
      CompanyStats1 = other.companyStats1_ != null ? other.CompanyStats1.Clone() : null;
      CompanyTags1 = other.companyTags1_ != null ? other.CompanyTags1.Clone() : null;
      proRatedRefund1_ = other.proRatedRefund1_;
      MechDefs1 = other.mechDefs1_ != null ? other.MechDefs1.Clone() : null;
      Pilots1 = other.pilots1_ != null ? other.Pilots1.Clone() : null;
      StarSystems1 = other.starSystems1_ != null ? other.StarSystems1.Clone() : null;
      ShopDefItems1 = other.shopDefItems1_ != null ? other.ShopDefItems1.Clone() : null;
      Graveyard1 = other.graveyard1_ != null ? other.Graveyard1.Clone() : null;
      PilotRoster1 = other.pilotRoster1_ != null ? other.PilotRoster1.Clone() : null;
      CompanyEventTracker1 = other.companyEventTracker1_ != null ? other.CompanyEventTracker1.Clone() : null;
      MechWarriorEventTracker1 = other.mechWarriorEventTracker1_ != null ? other.MechWarriorEventTracker1.Clone() : null;
      DeadEventTracker1 = other.deadEventTracker1_ != null ? other.DeadEventTracker1.Clone() : null;
      SpecialEventTracker1 = other.specialEventTracker1_ != null ? other.SpecialEventTracker1.Clone() : null;
      MoraleEventTracker1 = other.moraleEventTracker1_ != null ? other.MoraleEventTracker1.Clone() : null;
      ConsumedMilestones1 = other.consumedMilestones1_ != null ? other.ConsumedMilestones1.Clone() : null;
      // The map has no null test because its field is readonly and always initialised.
      // MapField.Clone gives the new record its own map with the same entries, so adding a key to
      // one record's ReferencesJSON1 does not affect the other.
      referencesJSON1_ = other.referencesJSON1_.Clone();
      TempSimGameDaysElapsed1 = other.tempSimGameDaysElapsed1_ != null ? other.TempSimGameDaysElapsed1.Clone() : null;
      MechTechs1 = other.mechTechs1_ != null ? other.MechTechs1.Clone() : null;
      MedTechs1 = other.medTechs1_ != null ? other.MedTechs1.Clone() : null;
      MechLabQueue1 = other.mechLabQueue1_ != null ? other.MechLabQueue1.Clone() : null;
      MedBayQueue1 = other.medBayQueue1_ != null ? other.MedBayQueue1.Clone() : null;
      WorkOrderRefs1 = other.workOrderRefs1_ != null ? other.WorkOrderRefs1.Clone() : null;
      TempResultTracker1 = other.tempResultTracker1_ != null ? other.TempResultTracker1.Clone() : null;
      CurDropship1 = other.curDropship1_ != null ? other.CurDropship1.Clone() : null;
      ContractBits1 = other.contractBits1_ != null ? other.ContractBits1.Clone() : null;
      Breadcrumb1 = other.breadcrumb1_ != null ? other.Breadcrumb1.Clone() : null;
      GlobalContracts1 = other.globalContracts1_ != null ? other.GlobalContracts1.Clone() : null;
      ContractScope1 = other.contractScope1_ != null ? other.ContractScope1.Clone() : null;
      timestamp1_ = other.timestamp1_;
      version1_ = other.version1_;
      testMetaDataGUID1_ = other.testMetaDataGUID1_;
      instanceGUID1_ = other.instanceGUID1_;
      isCampaign1_ = other.isCampaign1_;
      SaveType1 = other.saveType1_ != null ? other.SaveType1.Clone() : null;
      currentSystemName1_ = other.currentSystemName1_;
      Commander1 = other.commander1_ != null ? other.Commander1.Clone() : null;
      SimGameContext1 = other.simGameContext1_ != null ? other.SimGameContext1.Clone() : null;
      // ByteString is immutable, so the copy can share the same instance as the source. This
      // assignment writes the field directly and skips the null check in the setter.
      referenceClasses1_ = other.referenceClasses1_;
      ActiveTravelPath1 = other.activeTravelPath1_ != null ? other.ActiveTravelPath1.Clone() : null;
      travelIndex1_ = other.travelIndex1_;
      MetaDataCommander1 = other.metaDataCommander1_ != null ? other.MetaDataCommander1.Clone() : null;
      Heraldry1 = other.heraldry1_ != null ? other.Heraldry1.Clone() : null;
      travelStatus1_ = other.travelStatus1_;
      prevTravelStatus1_ = other.prevTravelStatus1_;
      activeEventID1_ = other.activeEventID1_;
      activeEventOptionIndex1_ = other.activeEventOptionIndex1_;
      activeEventResultSetIndex1_ = other.activeEventResultSetIndex1_;
      RepairStateKeys1 = other.repairStateKeys1_ != null ? other.RepairStateKeys1.Clone() : null;
      RepairStateValues1 = other.repairStateValues1_ != null ? other.RepairStateValues1.Clone() : null;
      UsedRoninIDs1 = other.usedRoninIDs1_ != null ? other.UsedRoninIDs1.Clone() : null;
      CharacterList1 = other.characterList1_ != null ? other.CharacterList1.Clone() : null;
      CharacterStatus1 = other.characterStatus1_ != null ? other.CharacterStatus1.Clone() : null;
      MapDiscardPile1 = other.mapDiscardPile1_ != null ? other.MapDiscardPile1.Clone() : null;
      ContractDiscardPile1 = other.contractDiscardPile1_ != null ? other.ContractDiscardPile1.Clone() : null;
      PurchasedShipUpgrades1 = other.purchasedShipUpgrades1_ != null ? other.PurchasedShipUpgrades1.Clone() : null;
      uIDCount1_ = other.uIDCount1_;
      PilotGenCallsignDiscardPile1 = other.pilotGenCallsignDiscardPile1_ != null ? other.PilotGenCallsignDiscardPile1.Clone() : null;
      PilotGenVoiceDiscardPile1 = other.pilotGenVoiceDiscardPile1_ != null ? other.PilotGenVoiceDiscardPile1.Clone() : null;
      PilotGenPortraitDiscardPile1 = other.pilotGenPortraitDiscardPile1_ != null ? other.PilotGenPortraitDiscardPile1.Clone() : null;
      allowDebug1_ = other.allowDebug1_;
      previouslyAttachedHeadState1_ = other.previouslyAttachedHeadState1_;
      IgnoredContractEmployers1 = other.ignoredContractEmployers1_ != null ? other.IgnoredContractEmployers1.Clone() : null;
      IgnoredContractTargets1 = other.ignoredContractTargets1_ != null ? other.IgnoredContractTargets1.Clone() : null;
      LastUsedMechs1 = other.lastUsedMechs1_ != null ? other.LastUsedMechs1.Clone() : null;
      LastUsedPilots1 = other.lastUsedPilots1_ != null ? other.LastUsedPilots1.Clone() : null;
      DisplayedFactions1 = other.displayedFactions1_ != null ? other.DisplayedFactions1.Clone() : null;
      ConversationIDRefsWeHaveSelected1 = other.conversationIDRefsWeHaveSelected1_ != null ? other.ConversationIDRefsWeHaveSelected1.Clone() : null;
      activeContractName1_ = other.activeContractName1_;
      isIronmanCampaign1_ = other.isIronmanCampaign1_;
      ConstantOverrides1 = other.constantOverrides1_ != null ? other.ConstantOverrides1.Clone() : null;
      DifficultySettings1 = other.difficultySettings1_ != null ? other.DifficultySettings1.Clone() : null;
      failedCampaign1_ = other.failedCampaign1_;
      FactionDefContainerValues1 = other.factionDefContainerValues1_ != null ? other.FactionDefContainerValues1.Clone() : null;
      FactionDefContainerTags1 = other.factionDefContainerTags1_ != null ? other.FactionDefContainerTags1.Clone() : null;
      FlashpointDiscardPile1 = other.flashpointDiscardPile1_ != null ? other.FlashpointDiscardPile1.Clone() : null;
      ActiveFlashpointList1 = other.activeFlashpointList1_ != null ? other.ActiveFlashpointList1.Clone() : null;
      inProgressFlashpoint1_ = other.inProgressFlashpoint1_;
      inFlashpointCooldownHasValue1_ = other.inFlashpointCooldownHasValue1_;
      flashpointCooldownDaysHasValue1_ = other.flashpointCooldownDaysHasValue1_;
      inFlashpointCooldown1_ = other.inFlashpointCooldown1_;
      flashpointCooldownDays1_ = other.flashpointCooldownDays1_;
      WhitelistedRonin1 = other.whitelistedRonin1_ != null ? other.WhitelistedRonin1.Clone() : null;
      careerMode1_ = other.careerMode1_;
      AvailableFlashpointList1 = other.availableFlashpointList1_ != null ? other.AvailableFlashpointList1.Clone() : null;
      activeFlashpoint1_ = other.activeFlashpoint1_;
      SimGameMode1 = other.simGameMode1_ != null ? other.SimGameMode1.Clone() : null;
      AlliedFactions1 = other.alliedFactions1_ != null ? other.AlliedFactions1.Clone() : null;
      VisitedStarSystems1 = other.visitedStarSystems1_ != null ? other.VisitedStarSystems1.Clone() : null;
      careerModeFlashpointStartDate1_ = other.careerModeFlashpointStartDate1_;
      CareerModeEndAlliedFactions1 = other.careerModeEndAlliedFactions1_ != null ? other.CareerModeEndAlliedFactions1.Clone() : null;
      careerModeLocked1_ = other.careerModeLocked1_;
      CompletedFlashpoints1 = other.completedFlashpoints1_ != null ? other.CompletedFlashpoints1.Clone() : null;
      campaignStartDate1_ = other.campaignStartDate1_;
    }

    /// <summary>
    /// Returns a new record built by the copy constructor. The new record equals this one under
    /// Equals until either is changed.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameSaveDataContract Clone() {
      return new SimGameSaveDataContract(this);
    }

    /// <summary>Field number for the "DummyMetaDataData1" field.</summary>
    public const int DummyMetaDataData1FieldNumber = 1;
    /// <summary>
    /// Obsolete string field, number 1. Like every string field here it starts as empty and never
    /// holds null. Obsolete only warns code that uses the property; the field is still copied,
    /// compared, hashed, written and read like any other.
    /// </summary>
    private string dummyMetaDataData1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string DummyMetaDataData1 {
      get { return dummyMetaDataData1_; }
      set {
        // CheckNotNull throws ArgumentNullException when given null, so the setter never stores
        // null. Because of this, GetHashCode, WriteTo, CalculateSize and MergeFrom can read
        // .Length on string fields without testing for null first.
        dummyMetaDataData1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DumySaveData1" field.</summary>
    public const int DumySaveData1FieldNumber = 2;
    private string dumySaveData1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string DumySaveData1 {
      get { return dumySaveData1_; }
      set {
        dumySaveData1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DummySaveDataAndMetaDataData1" field.</summary>
    public const int DummySaveDataAndMetaDataData1FieldNumber = 3;
    private string dummySaveDataAndMetaDataData1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string DummySaveDataAndMetaDataData1 {
      get { return dummySaveDataAndMetaDataData1_; }
      set {
        dummySaveDataAndMetaDataData1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RandomCalls1" field.</summary>
    public const int RandomCalls1FieldNumber = 4;
    /// <summary>
    /// Plain int32 field. Zero is its default and counts as absent: WriteTo skips it, GetHashCode
    /// ignores it, and MergeFrom(other) never copies a zero over an existing value.
    /// </summary>
    private int randomCalls1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomCalls1 {
      get { return randomCalls1_; }
      set {
        randomCalls1_ = value;
      }
    }

    /// <summary>Field number for the "Seed1" field.</summary>
    public const int Seed1FieldNumber = 5;
    /// <summary>
    /// Any int32 value is accepted. On the wire a negative value is sign-extended to 64 bits and
    /// written as a 10-byte varint, so a negative seed costs 11 bytes including its tag.
    /// </summary>
    private int seed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Seed1 {
      get { return seed1_; }
      set {
        seed1_ = value;
      }
    }

    /// <summary>Field number for the "Day1" field.</summary>
    public const int Day1FieldNumber = 6;
    /// <summary>
    /// Field number 6 with wire type 0 (varint) gives the tag 6 &lt;&lt; 3 | 0 = 48, the value
    /// WriteTo emits and the parse switch matches.
    /// </summary>
    private int day1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Day1 {
      get { return day1_; }
      set {
        day1_ = value;
      }
    }

    /// <summary>Field number for the "DaysRemainingInQuarter1" field.</summary>
    public const int DaysRemainingInQuarter1FieldNumber = 7;
    private int daysRemainingInQuarter1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DaysRemainingInQuarter1 {
      get { return daysRemainingInQuarter1_; }
      set {
        daysRemainingInQuarter1_ = value;
      }
    }

    /// <summary>Field number for the "CompanyStats1" field.</summary>
    public const int CompanyStats1FieldNumber = 8;
    /// <summary>
    /// First message-valued field. A null reference means the field is absent: nothing is written,
    /// and Equals treats two nulls as equal. Setting a non-null instance makes the field present,
    /// even if that instance has no content, and WriteTo then emits a tag and a zero length.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass companyStats1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CompanyStats1 {
      get { return companyStats1_; }
      set {
        companyStats1_ = value;
      }
    }

    /// <summary>Field number for the "CompanyTags1" field.</summary>
    public const int CompanyTags1FieldNumber = 9;
    /// <summary>
    /// The setter stores the reference it is given, so a caller that keeps the instance and changes
    /// it later also changes this record. Only the copy constructor calls Clone on a message field.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass companyTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CompanyTags1 {
      get { return companyTags1_; }
      set {
        companyTags1_ = value;
      }
    }

    /// <summary>Field number for the "ProRatedRefund1" field.</summary>
    public const int ProRatedRefund1FieldNumber = 10;
    /// <summary>
    /// Field 10 is the last int32 field with a one-byte tag: 10 &lt;&lt; 3 | 0 = 80. Field numbers
    /// 1 to 15 fit their tag in one byte.
    /// </summary>
    private int proRatedRefund1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ProRatedRefund1 {
      get { return proRatedRefund1_; }
      set {
        proRatedRefund1_ = value;
      }
    }

    /// <summary>Field number for the "MechDefs1" field.</summary>
    public const int MechDefs1FieldNumber = 11;
    /// <summary>
    /// Obsolete message field. It is still written, read, merged and compared, so an old save that
    /// has it keeps it through a load and save round trip.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass mechDefs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass MechDefs1 {
      get { return mechDefs1_; }
      set {
        mechDefs1_ = value;
      }
    }

    /// <summary>Field number for the "Pilots1" field.</summary>
    public const int Pilots1FieldNumber = 12;
    private global::BattleTech.DataObjects.NestedClass pilots1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass Pilots1 {
      get { return pilots1_; }
      set {
        pilots1_ = value;
      }
    }

    /// <summary>Field number for the "StarSystems1" field.</summary>
    public const int StarSystems1FieldNumber = 13;
    private global::BattleTech.DataObjects.NestedClass starSystems1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass StarSystems1 {
      get { return starSystems1_; }
      set {
        starSystems1_ = value;
      }
    }

    /// <summary>Field number for the "ShopDefItems1" field.</summary>
    public const int ShopDefItems1FieldNumber = 14;
    private global::BattleTech.DataObjects.NestedClass shopDefItems1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass ShopDefItems1 {
      get { return shopDefItems1_; }
      set {
        shopDefItems1_ = value;
      }
    }

    /// <summary>Field number for the "Graveyard1" field.</summary>
    public const int Graveyard1FieldNumber = 15;
    /// <summary>
    /// Field 15 is the highest field number whose tag fits in one byte: 15 &lt;&lt; 3 | 2 = 122.
    /// From field 16 onward every tag takes two bytes, which is why CalculateSize adds 2 instead of
    /// 1 from PilotRoster1 on.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass graveyard1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Graveyard1 {
      get { return graveyard1_; }
      set {
        graveyard1_ = value;
      }
    }

    /// <summary>Field number for the "PilotRoster1" field.</summary>
    public const int PilotRoster1FieldNumber = 16;
    /// <summary>
    /// Field 16 gives the tag 16 &lt;&lt; 3 | 2 = 130. As a varint that value needs two bytes, 130
    /// and 1, which is how WriteTo emits it.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass pilotRoster1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass PilotRoster1 {
      get { return pilotRoster1_; }
      set {
        pilotRoster1_ = value;
      }
    }

    /// <summary>Field number for the "CompanyEventTracker1" field.</summary>
    public const int CompanyEventTracker1FieldNumber = 17;
    private global::BattleTech.DataObjects.NestedClass companyEventTracker1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass CompanyEventTracker1 {
      get { return companyEventTracker1_; }
      set {
        companyEventTracker1_ = value;
      }
    }

    /// <summary>Field number for the "MechWarriorEventTracker1" field.</summary>
    public const int MechWarriorEventTracker1FieldNumber = 18;
    private global::BattleTech.DataObjects.NestedClass mechWarriorEventTracker1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass MechWarriorEventTracker1 {
      get { return mechWarriorEventTracker1_; }
      set {
        mechWarriorEventTracker1_ = value;
      }
    }

    /// <summary>Field number for the "DeadEventTracker1" field.</summary>
    public const int DeadEventTracker1FieldNumber = 19;
    private global::BattleTech.DataObjects.NestedClass deadEventTracker1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass DeadEventTracker1 {
      get { return deadEventTracker1_; }
      set {
        deadEventTracker1_ = value;
      }
    }

    /// <summary>Field number for the "SpecialEventTracker1" field.</summary>
    public const int SpecialEventTracker1FieldNumber = 20;
    /// <summary>
    /// First field whose type is FlattenedArray rather than NestedClass. The two types cannot be
    /// swapped: MergeFrom and the parse switch construct the declared type before filling it.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray specialEventTracker1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SpecialEventTracker1 {
      get { return specialEventTracker1_; }
      set {
        specialEventTracker1_ = value;
      }
    }

    /// <summary>Field number for the "MoraleEventTracker1" field.</summary>
    public const int MoraleEventTracker1FieldNumber = 21;
    private global::BattleTech.DataObjects.FlattenedArray moraleEventTracker1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray MoraleEventTracker1 {
      get { return moraleEventTracker1_; }
      set {
        moraleEventTracker1_ = value;
      }
    }

    /// <summary>Field number for the "ConsumedMilestones1" field.</summary>
    public const int ConsumedMilestones1FieldNumber = 22;
    /// <summary>
    /// Not obsolete, unlike its two neighbours above. The obsolete flag changes only compiler
    /// warnings for callers and has no effect on how the field is serialised.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray consumedMilestones1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ConsumedMilestones1 {
      get { return consumedMilestones1_; }
      set {
        consumedMilestones1_ = value;
      }
    }

    /// <summary>Field number for the "ReferencesJSON1" field.</summary>
    public const int ReferencesJSON1FieldNumber = 23;
    /// <summary>
    /// Map field 23, keyed and valued by strings. It is readonly and has only a getter, so callers
    /// add, change or remove entries on the map itself instead of replacing it. An empty map is
    /// treated like an absent field and writes nothing.
    /// </summary>
    private readonly pbc::MapField<string, string> referencesJSON1_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public pbc::MapField<string, string> ReferencesJSON1 {
      get { return referencesJSON1_; }
    }

    /// <summary>Field number for the "TempSimGameDaysElapsed1" field.</summary>
    public const int TempSimGameDaysElapsed1FieldNumber = 24;
    /// <summary>
    /// Field 24 follows the map in field order. WriteTo emits the map entries before this field, so
    /// the bytes on the wire stay in ascending field-number order.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray tempSimGameDaysElapsed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TempSimGameDaysElapsed1 {
      get { return tempSimGameDaysElapsed1_; }
      set {
        tempSimGameDaysElapsed1_ = value;
      }
    }

    /// <summary>Field number for the "MechTechs1" field.</summary>
    public const int MechTechs1FieldNumber = 25;
    private global::BattleTech.DataObjects.FlattenedArray mechTechs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray MechTechs1 {
      get { return mechTechs1_; }
      set {
        mechTechs1_ = value;
      }
    }

    /// <summary>Field number for the "MedTechs1" field.</summary>
    public const int MedTechs1FieldNumber = 26;
    private global::BattleTech.DataObjects.FlattenedArray medTechs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray MedTechs1 {
      get { return medTechs1_; }
      set {
        medTechs1_ = value;
      }
    }

    /// <summary>Field number for the "MechLabQueue1" field.</summary>
    public const int MechLabQueue1FieldNumber = 27;
    private global::BattleTech.DataObjects.FlattenedArray mechLabQueue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray MechLabQueue1 {
      get { return mechLabQueue1_; }
      set {
        mechLabQueue1_ = value;
      }
    }

    /// <summary>Field number for the "MedBayQueue1" field.</summary>
    public const int MedBayQueue1FieldNumber = 28;
    /// <summary>
    /// Unlike the FlattenedArray queue just above, this one is a NestedClass. Copy, merge and parse
    /// each create the matching type, so changing the declared type here means changing it in all
    /// of them.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass medBayQueue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass MedBayQueue1 {
      get { return medBayQueue1_; }
      set {
        medBayQueue1_ = value;
      }
    }

    /// <summary>Field number for the "WorkOrderRefs1" field.</summary>
    public const int WorkOrderRefs1FieldNumber = 29;
    private global::BattleTech.DataObjects.NestedClass workOrderRefs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass WorkOrderRefs1 {
      get { return workOrderRefs1_; }
      set {
        workOrderRefs1_ = value;
      }
    }

    /// <summary>Field number for the "TempResultTracker1" field.</summary>
    public const int TempResultTracker1FieldNumber = 30;
    private global::BattleTech.DataObjects.FlattenedArray tempResultTracker1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TempResultTracker1 {
      get { return tempResultTracker1_; }
      set {
        tempResultTracker1_ = value;
      }
    }

    /// <summary>Field number for the "CurDropship1" field.</summary>
    public const int CurDropship1FieldNumber = 31;
    /// <summary>
    /// EnumMember is a message type, not a C# enum. It is written with WriteMessage and a length
    /// prefix, and its absence is null, not a zero value.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember curDropship1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember CurDropship1 {
      get { return curDropship1_; }
      set {
        curDropship1_ = value;
      }
    }

    /// <summary>Field number for the "ContractBits1" field.</summary>
    public const int ContractBits1FieldNumber = 32;
    private global::BattleTech.DataObjects.FlattenedArray contractBits1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ContractBits1 {
      get { return contractBits1_; }
      set {
        contractBits1_ = value;
      }
    }

    /// <summary>Field number for the "Breadcrumb1" field.</summary>
    public const int Breadcrumb1FieldNumber = 33;
    private global::BattleTech.DataObjects.NestedClass breadcrumb1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Breadcrumb1 {
      get { return breadcrumb1_; }
      set {
        breadcrumb1_ = value;
      }
    }

    /// <summary>Field number for the "GlobalContracts1" field.</summary>
    public const int GlobalContracts1FieldNumber = 34;
    private global::BattleTech.DataObjects.FlattenedArray globalContracts1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray GlobalContracts1 {
      get { return globalContracts1_; }
      set {
        globalContracts1_ = value;
      }
    }

    /// <summary>Field number for the "ContractScope1" field.</summary>
    public const int ContractScope1FieldNumber = 35;
    private global::BattleTech.DataObjects.EnumMember contractScope1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ContractScope1 {
      get { return contractScope1_; }
      set {
        contractScope1_ = value;
      }
    }

    /// <summary>Field number for the "Timestamp1" field.</summary>
    public const int Timestamp1FieldNumber = 36;
    /// <summary>
    /// Only 64-bit integer field. Zero counts as absent. The value is written as an int64 varint
    /// under tag 288, which is 36 &lt;&lt; 3 | 0, so a negative value takes 10 bytes after the tag.
    /// </summary>
    private long timestamp1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public long Timestamp1 {
      get { return timestamp1_; }
      set {
        timestamp1_ = value;
      }
    }

    /// <summary>Field number for the "Version1" field.</summary>
    public const int Version1FieldNumber = 37;
    /// <summary>
    /// Version number saved with the record. This class only stores and round-trips it and applies
    /// no migration based on its value. A value of 0 is not written and reads back as 0.
    /// </summary>
    private int version1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    /// <summary>Field number for the "TestMetaDataGUID1" field.</summary>
    public const int TestMetaDataGUID1FieldNumber = 38;
    private string testMetaDataGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string TestMetaDataGUID1 {
      get { return testMetaDataGUID1_; }
      set {
        testMetaDataGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "InstanceGUID1" field.</summary>
    public const int InstanceGUID1FieldNumber = 39;
    /// <summary>
    /// Like the other string fields, an empty InstanceGUID1 is not written, so a record saved with
    /// an empty value reads back with an empty value rather than a missing one.
    /// </summary>
    private string instanceGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InstanceGUID1 {
      get { return instanceGUID1_; }
      set {
        instanceGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsCampaign1" field.</summary>
    public const int IsCampaign1FieldNumber = 40;
    /// <summary>
    /// Bool field. Only true is written, as tag 320 and one byte with the value 1. False is the
    /// default, so it is never emitted and cannot be told apart from an absent field.
    /// </summary>
    private bool isCampaign1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool IsCampaign1 {
      get { return isCampaign1_; }
      set {
        isCampaign1_ = value;
      }
    }

    /// <summary>Field number for the "SaveType1" field.</summary>
    public const int SaveType1FieldNumber = 41;
    private global::BattleTech.DataObjects.EnumMember saveType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.EnumMember SaveType1 {
      get { return saveType1_; }
      set {
        saveType1_ = value;
      }
    }

    /// <summary>Field number for the "CurrentSystemName1" field.</summary>
    public const int CurrentSystemName1FieldNumber = 42;
    /// <summary>
    /// String field 42 with wire type 2 gives tag 338. The value is written as UTF-8 behind a
    /// varint length prefix.
    /// </summary>
    private string currentSystemName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string CurrentSystemName1 {
      get { return currentSystemName1_; }
      set {
        currentSystemName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Commander1" field.</summary>
    public const int Commander1FieldNumber = 43;
    private global::BattleTech.DataObjects.NestedClass commander1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass Commander1 {
      get { return commander1_; }
      set {
        commander1_ = value;
      }
    }

    /// <summary>Field number for the "SimGameContext1" field.</summary>
    public const int SimGameContext1FieldNumber = 44;
    private global::BattleTech.DataObjects.NestedClass simGameContext1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass SimGameContext1 {
      get { return simGameContext1_; }
      set {
        simGameContext1_ = value;
      }
    }

    /// <summary>Field number for the "ReferenceClasses1" field.</summary>
    public const int ReferenceClasses1FieldNumber = 45;
    /// <summary>
    /// Raw bytes field that starts as ByteString.Empty, not null. The class treats the content as
    /// opaque: it stores, compares, hashes and writes the bytes without reading them.
    /// </summary>
    private pb::ByteString referenceClasses1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public pb::ByteString ReferenceClasses1 {
      get { return referenceClasses1_; }
      set {
		// Runs the same null check as the string setters, so ReferenceClasses1 is never null and
		// ReferenceClasses1.Length is always safe to read.
		referenceClasses1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActiveTravelPath1" field.</summary>
    public const int ActiveTravelPath1FieldNumber = 46;
    /// <summary>
    /// FlattenedArray field 46 is read together with TravelIndex1 (field 47) as separate fields.
    /// This class does not check that the index fits the path.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray activeTravelPath1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ActiveTravelPath1 {
      get { return activeTravelPath1_; }
      set {
        activeTravelPath1_ = value;
      }
    }

    /// <summary>Field number for the "TravelIndex1" field.</summary>
    public const int TravelIndex1FieldNumber = 47;
    private int travelIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TravelIndex1 {
      get { return travelIndex1_; }
      set {
        travelIndex1_ = value;
      }
    }

    /// <summary>Field number for the "MetaDataCommander1" field.</summary>
    public const int MetaDataCommander1FieldNumber = 48;
    private global::BattleTech.DataObjects.NestedClass metaDataCommander1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass MetaDataCommander1 {
      get { return metaDataCommander1_; }
      set {
        metaDataCommander1_ = value;
      }
    }

    /// <summary>Field number for the "Heraldry1" field.</summary>
    public const int Heraldry1FieldNumber = 49;
    private global::BattleTech.DataObjects.NestedClass heraldry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Heraldry1 {
      get { return heraldry1_; }
      set {
        heraldry1_ = value;
      }
    }

    /// <summary>Field number for the "TravelStatus1" field.</summary>
    public const int TravelStatus1FieldNumber = 50;
    /// <summary>
    /// TravelStatus1 is stored as a plain int32, not as an enum. Any integer round-trips unchanged,
    /// and zero counts as absent.
    /// </summary>
    private int travelStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TravelStatus1 {
      get { return travelStatus1_; }
      set {
        travelStatus1_ = value;
      }
    }

    /// <summary>Field number for the "PrevTravelStatus1" field.</summary>
    public const int PrevTravelStatus1FieldNumber = 51;
    private int prevTravelStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int PrevTravelStatus1 {
      get { return prevTravelStatus1_; }
      set {
        prevTravelStatus1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveEventID1" field.</summary>
    public const int ActiveEventID1FieldNumber = 52;
    /// <summary>
    /// ActiveEventID1 together with the two index fields below make up three separate fields. Each
    /// is written only when non-default, so an index of 0 is not saved and reads back as 0.
    /// </summary>
    private string activeEventID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string ActiveEventID1 {
      get { return activeEventID1_; }
      set {
        activeEventID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActiveEventOptionIndex1" field.</summary>
    public const int ActiveEventOptionIndex1FieldNumber = 53;
    private int activeEventOptionIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int ActiveEventOptionIndex1 {
      get { return activeEventOptionIndex1_; }
      set {
        activeEventOptionIndex1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveEventResultSetIndex1" field.</summary>
    public const int ActiveEventResultSetIndex1FieldNumber = 54;
    private int activeEventResultSetIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int ActiveEventResultSetIndex1 {
      get { return activeEventResultSetIndex1_; }
      set {
        activeEventResultSetIndex1_ = value;
      }
    }

    /// <summary>Field number for the "RepairStateKeys1" field.</summary>
    public const int RepairStateKeys1FieldNumber = 55;
    /// <summary>
    /// RepairStateKeys1 and RepairStateValues1 are two independent messages. This class does not
    /// check that they have matching lengths; any pairing of keys with values is done by code
    /// outside this class.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray repairStateKeys1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray RepairStateKeys1 {
      get { return repairStateKeys1_; }
      set {
        repairStateKeys1_ = value;
      }
    }

    /// <summary>Field number for the "RepairStateValues1" field.</summary>
    public const int RepairStateValues1FieldNumber = 56;
    private global::BattleTech.DataObjects.FlattenedArray repairStateValues1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray RepairStateValues1 {
      get { return repairStateValues1_; }
      set {
        repairStateValues1_ = value;
      }
    }

    /// <summary>Field number for the "UsedRoninIDs1" field.</summary>
    public const int UsedRoninIDs1FieldNumber = 57;
    private global::BattleTech.DataObjects.FlattenedArray usedRoninIDs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray UsedRoninIDs1 {
      get { return usedRoninIDs1_; }
      set {
        usedRoninIDs1_ = value;
      }
    }

    /// <summary>Field number for the "CharacterList1" field.</summary>
    public const int CharacterList1FieldNumber = 58;
    private global::BattleTech.DataObjects.FlattenedArray characterList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray CharacterList1 {
      get { return characterList1_; }
      set {
        characterList1_ = value;
      }
    }

    /// <summary>Field number for the "CharacterStatus1" field.</summary>
    public const int CharacterStatus1FieldNumber = 59;
    private global::BattleTech.DataObjects.FlattenedArray characterStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray CharacterStatus1 {
      get { return characterStatus1_; }
      set {
        characterStatus1_ = value;
      }
    }

    /// <summary>Field number for the "MapDiscardPile1" field.</summary>
    public const int MapDiscardPile1FieldNumber = 60;
    private global::BattleTech.DataObjects.FlattenedArray mapDiscardPile1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray MapDiscardPile1 {
      get { return mapDiscardPile1_; }
      set {
        mapDiscardPile1_ = value;
      }
    }

    /// <summary>Field number for the "ContractDiscardPile1" field.</summary>
    public const int ContractDiscardPile1FieldNumber = 61;
    private global::BattleTech.DataObjects.FlattenedArray contractDiscardPile1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ContractDiscardPile1 {
      get { return contractDiscardPile1_; }
      set {
        contractDiscardPile1_ = value;
      }
    }

    /// <summary>Field number for the "PurchasedShipUpgrades1" field.</summary>
    public const int PurchasedShipUpgrades1FieldNumber = 62;
    private global::BattleTech.DataObjects.FlattenedArray purchasedShipUpgrades1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray PurchasedShipUpgrades1 {
      get { return purchasedShipUpgrades1_; }
      set {
        purchasedShipUpgrades1_ = value;
      }
    }

    /// <summary>Field number for the "UIDCount1" field.</summary>
    public const int UIDCount1FieldNumber = 63;
    /// <summary>
    /// Only unsigned field. Being uint32, it never needs sign extension, so its varint is at most 5
    /// bytes. Its tag is 63 &lt;&lt; 3 | 0 = 504.
    /// </summary>
    private uint uIDCount1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint UIDCount1 {
      get { return uIDCount1_; }
      set {
        uIDCount1_ = value;
      }
    }

    /// <summary>Field number for the "PilotGenCallsignDiscardPile1" field.</summary>
    public const int PilotGenCallsignDiscardPile1FieldNumber = 64;
    /// <summary>
    /// Three FlattenedArray fields in a row (64, 65, 66). Their tags are 514, 522 and 530, written
    /// as the byte pairs (130, 4), (138, 4) and (146, 4).
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray pilotGenCallsignDiscardPile1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray PilotGenCallsignDiscardPile1 {
      get { return pilotGenCallsignDiscardPile1_; }
      set {
        pilotGenCallsignDiscardPile1_ = value;
      }
    }

    /// <summary>Field number for the "PilotGenVoiceDiscardPile1" field.</summary>
    public const int PilotGenVoiceDiscardPile1FieldNumber = 65;
    private global::BattleTech.DataObjects.FlattenedArray pilotGenVoiceDiscardPile1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray PilotGenVoiceDiscardPile1 {
      get { return pilotGenVoiceDiscardPile1_; }
      set {
        pilotGenVoiceDiscardPile1_ = value;
      }
    }

    /// <summary>Field number for the "PilotGenPortraitDiscardPile1" field.</summary>
    public const int PilotGenPortraitDiscardPile1FieldNumber = 66;
    private global::BattleTech.DataObjects.FlattenedArray pilotGenPortraitDiscardPile1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray PilotGenPortraitDiscardPile1 {
      get { return pilotGenPortraitDiscardPile1_; }
      set {
        pilotGenPortraitDiscardPile1_ = value;
      }
    }

    /// <summary>Field number for the "AllowDebug1" field.</summary>
    public const int AllowDebug1FieldNumber = 67;
    /// <summary>
    /// Bool field 67 gives tag 536. Like every bool here, it is written only when true and costs 3
    /// bytes: 2 for the tag and 1 for the value.
    /// </summary>
    private bool allowDebug1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AllowDebug1 {
      get { return allowDebug1_; }
      set {
        allowDebug1_ = value;
      }
    }

    /// <summary>Field number for the "PreviouslyAttachedHeadState1" field.</summary>
    public const int PreviouslyAttachedHeadState1FieldNumber = 68;
    private bool previouslyAttachedHeadState1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool PreviouslyAttachedHeadState1 {
      get { return previouslyAttachedHeadState1_; }
      set {
        previouslyAttachedHeadState1_ = value;
      }
    }

    /// <summary>Field number for the "IgnoredContractEmployers1" field.</summary>
    public const int IgnoredContractEmployers1FieldNumber = 69;
    private global::BattleTech.DataObjects.FlattenedArray ignoredContractEmployers1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray IgnoredContractEmployers1 {
      get { return ignoredContractEmployers1_; }
      set {
        ignoredContractEmployers1_ = value;
      }
    }

    /// <summary>Field number for the "IgnoredContractTargets1" field.</summary>
    public const int IgnoredContractTargets1FieldNumber = 70;
    private global::BattleTech.DataObjects.FlattenedArray ignoredContractTargets1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray IgnoredContractTargets1 {
      get { return ignoredContractTargets1_; }
      set {
        ignoredContractTargets1_ = value;
      }
    }

    /// <summary>Field number for the "LastUsedMechs1" field.</summary>
    public const int LastUsedMechs1FieldNumber = 71;
    private global::BattleTech.DataObjects.FlattenedArray lastUsedMechs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray LastUsedMechs1 {
      get { return lastUsedMechs1_; }
      set {
        lastUsedMechs1_ = value;
      }
    }

    /// <summary>Field number for the "LastUsedPilots1" field.</summary>
    public const int LastUsedPilots1FieldNumber = 72;
    private global::BattleTech.DataObjects.FlattenedArray lastUsedPilots1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray LastUsedPilots1 {
      get { return lastUsedPilots1_; }
      set {
        lastUsedPilots1_ = value;
      }
    }

    /// <summary>Field number for the "DisplayedFactions1" field.</summary>
    public const int DisplayedFactions1FieldNumber = 73;
    private global::BattleTech.DataObjects.FlattenedArray displayedFactions1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray DisplayedFactions1 {
      get { return displayedFactions1_; }
      set {
        displayedFactions1_ = value;
      }
    }

    /// <summary>Field number for the "ConversationIDRefsWeHaveSelected1" field.</summary>
    public const int ConversationIDRefsWeHaveSelected1FieldNumber = 74;
    private global::BattleTech.DataObjects.FlattenedArray conversationIDRefsWeHaveSelected1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ConversationIDRefsWeHaveSelected1 {
      get { return conversationIDRefsWeHaveSelected1_; }
      set {
        conversationIDRefsWeHaveSelected1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveContractName1" field.</summary>
    public const int ActiveContractName1FieldNumber = 75;
    /// <summary>
    /// String field 75. A null assignment throws, so code that clears the active contract must
    /// assign an empty string instead.
    /// </summary>
    private string activeContractName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActiveContractName1 {
      get { return activeContractName1_; }
      set {
        activeContractName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsIronmanCampaign1" field.</summary>
    public const int IsIronmanCampaign1FieldNumber = 76;
    private bool isIronmanCampaign1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsIronmanCampaign1 {
      get { return isIronmanCampaign1_; }
      set {
        isIronmanCampaign1_ = value;
      }
    }

    /// <summary>Field number for the "ConstantOverrides1" field.</summary>
    public const int ConstantOverrides1FieldNumber = 77;
    /// <summary>
    /// Message field 77. A null here is left out of WriteTo and skipped by MergeFrom(other), so
    /// merging cannot remove overrides that are already present.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass constantOverrides1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass ConstantOverrides1 {
      get { return constantOverrides1_; }
      set {
        constantOverrides1_ = value;
      }
    }

    /// <summary>Field number for the "DifficultySettings1" field.</summary>
    public const int DifficultySettings1FieldNumber = 78;
    private global::BattleTech.DataObjects.NestedClass difficultySettings1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass DifficultySettings1 {
      get { return difficultySettings1_; }
      set {
        difficultySettings1_ = value;
      }
    }

    /// <summary>Field number for the "FailedCampaign1" field.</summary>
    public const int FailedCampaign1FieldNumber = 79;
    private bool failedCampaign1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool FailedCampaign1 {
      get { return failedCampaign1_; }
      set {
        failedCampaign1_ = value;
      }
    }

    /// <summary>Field number for the "FactionDefContainerValues1" field.</summary>
    public const int FactionDefContainerValues1FieldNumber = 80;
    private global::BattleTech.DataObjects.FlattenedArray factionDefContainerValues1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray FactionDefContainerValues1 {
      get { return factionDefContainerValues1_; }
      set {
        factionDefContainerValues1_ = value;
      }
    }

    /// <summary>Field number for the "FactionDefContainerTags1" field.</summary>
    public const int FactionDefContainerTags1FieldNumber = 81;
    private global::BattleTech.DataObjects.FlattenedArray factionDefContainerTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray FactionDefContainerTags1 {
      get { return factionDefContainerTags1_; }
      set {
        factionDefContainerTags1_ = value;
      }
    }

    /// <summary>Field number for the "FlashpointDiscardPile1" field.</summary>
    public const int FlashpointDiscardPile1FieldNumber = 82;
    private global::BattleTech.DataObjects.FlattenedArray flashpointDiscardPile1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray FlashpointDiscardPile1 {
      get { return flashpointDiscardPile1_; }
      set {
        flashpointDiscardPile1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveFlashpointList1" field.</summary>
    public const int ActiveFlashpointList1FieldNumber = 83;
    private global::BattleTech.DataObjects.FlattenedArray activeFlashpointList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ActiveFlashpointList1 {
      get { return activeFlashpointList1_; }
      set {
        activeFlashpointList1_ = value;
      }
    }

    /// <summary>Field number for the "InProgressFlashpoint1" field.</summary>
    public const int InProgressFlashpoint1FieldNumber = 84;
    private string inProgressFlashpoint1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string InProgressFlashpoint1 {
      get { return inProgressFlashpoint1_; }
      set {
        inProgressFlashpoint1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "InFlashpointCooldownHasValue1" field.</summary>
    public const int InFlashpointCooldownHasValue1FieldNumber = 85;
    /// <summary>
    /// This flag and InFlashpointCooldown1 below are stored, compared and written independently.
    /// Nothing in this class keeps them consistent, for example by clearing the value when the flag
    /// is false.
    /// </summary>
    private bool inFlashpointCooldownHasValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool InFlashpointCooldownHasValue1 {
      get { return inFlashpointCooldownHasValue1_; }
      set {
        inFlashpointCooldownHasValue1_ = value;
      }
    }

    /// <summary>Field number for the "FlashpointCooldownDaysHasValue1" field.</summary>
    public const int FlashpointCooldownDaysHasValue1FieldNumber = 86;
    /// <summary>
    /// Like the flag above, this bool is separate from FlashpointCooldownDays1. A days value of 0
    /// is not written even when this flag is true.
    /// </summary>
    private bool flashpointCooldownDaysHasValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool FlashpointCooldownDaysHasValue1 {
      get { return flashpointCooldownDaysHasValue1_; }
      set {
        flashpointCooldownDaysHasValue1_ = value;
      }
    }

    /// <summary>Field number for the "InFlashpointCooldown1" field.</summary>
    public const int InFlashpointCooldown1FieldNumber = 87;
    private bool inFlashpointCooldown1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool InFlashpointCooldown1 {
      get { return inFlashpointCooldown1_; }
      set {
        inFlashpointCooldown1_ = value;
      }
    }

    /// <summary>Field number for the "FlashpointCooldownDays1" field.</summary>
    public const int FlashpointCooldownDays1FieldNumber = 88;
    private int flashpointCooldownDays1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int FlashpointCooldownDays1 {
      get { return flashpointCooldownDays1_; }
      set {
        flashpointCooldownDays1_ = value;
      }
    }

    /// <summary>Field number for the "WhitelistedRonin1" field.</summary>
    public const int WhitelistedRonin1FieldNumber = 89;
    private global::BattleTech.DataObjects.FlattenedArray whitelistedRonin1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray WhitelistedRonin1 {
      get { return whitelistedRonin1_; }
      set {
        whitelistedRonin1_ = value;
      }
    }

    /// <summary>Field number for the "CareerMode1" field.</summary>
    public const int CareerMode1FieldNumber = 90;
    /// <summary>
    /// Obsolete bool that is still fully serialised. A saved true survives a load and a later save.
    /// </summary>
    private bool careerMode1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool CareerMode1 {
      get { return careerMode1_; }
      set {
        careerMode1_ = value;
      }
    }

    /// <summary>Field number for the "AvailableFlashpointList1" field.</summary>
    public const int AvailableFlashpointList1FieldNumber = 91;
    private global::BattleTech.DataObjects.FlattenedArray availableFlashpointList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray AvailableFlashpointList1 {
      get { return availableFlashpointList1_; }
      set {
        availableFlashpointList1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveFlashpoint1" field.</summary>
    public const int ActiveFlashpoint1FieldNumber = 92;
    /// <summary>
    /// String field 92 with tag 738. An empty string counts as no active flashpoint on the wire and
    /// is not written.
    /// </summary>
    private string activeFlashpoint1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActiveFlashpoint1 {
      get { return activeFlashpoint1_; }
      set {
        activeFlashpoint1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SimGameMode1" field.</summary>
    public const int SimGameMode1FieldNumber = 93;
    private global::BattleTech.DataObjects.EnumMember simGameMode1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember SimGameMode1 {
      get { return simGameMode1_; }
      set {
        simGameMode1_ = value;
      }
    }

    /// <summary>Field number for the "AlliedFactions1" field.</summary>
    public const int AlliedFactions1FieldNumber = 94;
    private global::BattleTech.DataObjects.FlattenedArray alliedFactions1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray AlliedFactions1 {
      get { return alliedFactions1_; }
      set {
        alliedFactions1_ = value;
      }
    }

    /// <summary>Field number for the "VisitedStarSystems1" field.</summary>
    public const int VisitedStarSystems1FieldNumber = 95;
    private global::BattleTech.DataObjects.FlattenedArray visitedStarSystems1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray VisitedStarSystems1 {
      get { return visitedStarSystems1_; }
      set {
        visitedStarSystems1_ = value;
      }
    }

    /// <summary>Field number for the "CareerModeFlashpointStartDate1" field.</summary>
    public const int CareerModeFlashpointStartDate1FieldNumber = 96;
    /// <summary>
    /// Stored as an int32 rather than a date type, so any conversion to and from a date is done
    /// outside this class. Zero is not written.
    /// </summary>
    private int careerModeFlashpointStartDate1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CareerModeFlashpointStartDate1 {
      get { return careerModeFlashpointStartDate1_; }
      set {
        careerModeFlashpointStartDate1_ = value;
      }
    }

    /// <summary>Field number for the "CareerModeEndAlliedFactions1" field.</summary>
    public const int CareerModeEndAlliedFactions1FieldNumber = 97;
    private global::BattleTech.DataObjects.FlattenedArray careerModeEndAlliedFactions1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray CareerModeEndAlliedFactions1 {
      get { return careerModeEndAlliedFactions1_; }
      set {
        careerModeEndAlliedFactions1_ = value;
      }
    }

    /// <summary>Field number for the "CareerModeLocked1" field.</summary>
    public const int CareerModeLocked1FieldNumber = 98;
    private bool careerModeLocked1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CareerModeLocked1 {
      get { return careerModeLocked1_; }
      set {
        careerModeLocked1_ = value;
      }
    }

    /// <summary>Field number for the "CompletedFlashpoints1" field.</summary>
    public const int CompletedFlashpoints1FieldNumber = 99;
    private global::BattleTech.DataObjects.FlattenedArray completedFlashpoints1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray CompletedFlashpoints1 {
      get { return completedFlashpoints1_; }
      set {
        completedFlashpoints1_ = value;
      }
    }

    /// <summary>Field number for the "CampaignStartDate1" field.</summary>
    public const int CampaignStartDate1FieldNumber = 100;
    /// <summary>
    /// Last field, number 100. It is a string, not a date type, and its tag 802 is written as the
    /// bytes (162, 6). A new field should take number 101 or higher and needs matching entries in
    /// every method below.
    /// </summary>
    private string campaignStartDate1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CampaignStartDate1 {
      get { return campaignStartDate1_; }
      set {
        campaignStartDate1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Casts with as, so a null or an object of another type becomes null. The typed overload then
    /// returns false for it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SimGameSaveDataContract);
    }

    /// <summary>
    /// Value equality over all fields in field-number order. It returns at the first difference, so
    /// records that differ only in a late field are compared in full first.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameSaveDataContract other) {
      // A null argument is never equal to this record. This check runs first, so later lines can
      // read other's properties without risk.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same instance is equal to itself, which skips comparing a hundred fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String == in C# is an ordinal, case-sensitive comparison, so "Abc" and "abc" make the
      // records unequal.
      if (DummyMetaDataData1 != other.DummyMetaDataData1) return false;
      if (DumySaveData1 != other.DumySaveData1) return false;
      if (DummySaveDataAndMetaDataData1 != other.DummySaveDataAndMetaDataData1) return false;
      if (RandomCalls1 != other.RandomCalls1) return false;
      if (Seed1 != other.Seed1) return false;
      if (Day1 != other.Day1) return false;
      if (DaysRemainingInQuarter1 != other.DaysRemainingInQuarter1) return false;
      // object.Equals(a, b) returns true when both are null, false when only one is null, and
      // otherwise calls a.Equals(b). A record with a null message field is therefore not equal to
      // one holding an empty instance of that message, even though both write the same bytes only
      // if the empty instance is also left out, which it is not.
      if (!object.Equals(CompanyStats1, other.CompanyStats1)) return false;
      if (!object.Equals(CompanyTags1, other.CompanyTags1)) return false;
      if (ProRatedRefund1 != other.ProRatedRefund1) return false;
      if (!object.Equals(MechDefs1, other.MechDefs1)) return false;
      if (!object.Equals(Pilots1, other.Pilots1)) return false;
      if (!object.Equals(StarSystems1, other.StarSystems1)) return false;
      if (!object.Equals(ShopDefItems1, other.ShopDefItems1)) return false;
      if (!object.Equals(Graveyard1, other.Graveyard1)) return false;
      if (!object.Equals(PilotRoster1, other.PilotRoster1)) return false;
      if (!object.Equals(CompanyEventTracker1, other.CompanyEventTracker1)) return false;
      if (!object.Equals(MechWarriorEventTracker1, other.MechWarriorEventTracker1)) return false;
      if (!object.Equals(DeadEventTracker1, other.DeadEventTracker1)) return false;
      if (!object.Equals(SpecialEventTracker1, other.SpecialEventTracker1)) return false;
      if (!object.Equals(MoraleEventTracker1, other.MoraleEventTracker1)) return false;
      if (!object.Equals(ConsumedMilestones1, other.ConsumedMilestones1)) return false;
      // MapField.Equals compares entries by key and value regardless of insertion order. Maps with
      // the same pairs added in different orders are equal.
      if (!ReferencesJSON1.Equals(other.ReferencesJSON1)) return false;
      if (!object.Equals(TempSimGameDaysElapsed1, other.TempSimGameDaysElapsed1)) return false;
      if (!object.Equals(MechTechs1, other.MechTechs1)) return false;
      if (!object.Equals(MedTechs1, other.MedTechs1)) return false;
      if (!object.Equals(MechLabQueue1, other.MechLabQueue1)) return false;
      if (!object.Equals(MedBayQueue1, other.MedBayQueue1)) return false;
      if (!object.Equals(WorkOrderRefs1, other.WorkOrderRefs1)) return false;
      if (!object.Equals(TempResultTracker1, other.TempResultTracker1)) return false;
      if (!object.Equals(CurDropship1, other.CurDropship1)) return false;
      if (!object.Equals(ContractBits1, other.ContractBits1)) return false;
      if (!object.Equals(Breadcrumb1, other.Breadcrumb1)) return false;
      if (!object.Equals(GlobalContracts1, other.GlobalContracts1)) return false;
      if (!object.Equals(ContractScope1, other.ContractScope1)) return false;
      if (Timestamp1 != other.Timestamp1) return false;
      if (Version1 != other.Version1) return false;
      if (TestMetaDataGUID1 != other.TestMetaDataGUID1) return false;
      if (InstanceGUID1 != other.InstanceGUID1) return false;
      if (IsCampaign1 != other.IsCampaign1) return false;
      if (!object.Equals(SaveType1, other.SaveType1)) return false;
      if (CurrentSystemName1 != other.CurrentSystemName1) return false;
      if (!object.Equals(Commander1, other.Commander1)) return false;
      if (!object.Equals(SimGameContext1, other.SimGameContext1)) return false;
      // ByteString overloads != to compare content byte by byte, so two separate instances with
      // the same bytes count as equal.
      if (ReferenceClasses1 != other.ReferenceClasses1) return false;
      if (!object.Equals(ActiveTravelPath1, other.ActiveTravelPath1)) return false;
      if (TravelIndex1 != other.TravelIndex1) return false;
      if (!object.Equals(MetaDataCommander1, other.MetaDataCommander1)) return false;
      if (!object.Equals(Heraldry1, other.Heraldry1)) return false;
      if (TravelStatus1 != other.TravelStatus1) return false;
      if (PrevTravelStatus1 != other.PrevTravelStatus1) return false;
      if (ActiveEventID1 != other.ActiveEventID1) return false;
      if (ActiveEventOptionIndex1 != other.ActiveEventOptionIndex1) return false;
      if (ActiveEventResultSetIndex1 != other.ActiveEventResultSetIndex1) return false;
      if (!object.Equals(RepairStateKeys1, other.RepairStateKeys1)) return false;
      if (!object.Equals(RepairStateValues1, other.RepairStateValues1)) return false;
      if (!object.Equals(UsedRoninIDs1, other.UsedRoninIDs1)) return false;
      if (!object.Equals(CharacterList1, other.CharacterList1)) return false;
      if (!object.Equals(CharacterStatus1, other.CharacterStatus1)) return false;
      if (!object.Equals(MapDiscardPile1, other.MapDiscardPile1)) return false;
      if (!object.Equals(ContractDiscardPile1, other.ContractDiscardPile1)) return false;
      if (!object.Equals(PurchasedShipUpgrades1, other.PurchasedShipUpgrades1)) return false;
      if (UIDCount1 != other.UIDCount1) return false;
      if (!object.Equals(PilotGenCallsignDiscardPile1, other.PilotGenCallsignDiscardPile1)) return false;
      if (!object.Equals(PilotGenVoiceDiscardPile1, other.PilotGenVoiceDiscardPile1)) return false;
      if (!object.Equals(PilotGenPortraitDiscardPile1, other.PilotGenPortraitDiscardPile1)) return false;
      if (AllowDebug1 != other.AllowDebug1) return false;
      if (PreviouslyAttachedHeadState1 != other.PreviouslyAttachedHeadState1) return false;
      if (!object.Equals(IgnoredContractEmployers1, other.IgnoredContractEmployers1)) return false;
      if (!object.Equals(IgnoredContractTargets1, other.IgnoredContractTargets1)) return false;
      if (!object.Equals(LastUsedMechs1, other.LastUsedMechs1)) return false;
      if (!object.Equals(LastUsedPilots1, other.LastUsedPilots1)) return false;
      if (!object.Equals(DisplayedFactions1, other.DisplayedFactions1)) return false;
      if (!object.Equals(ConversationIDRefsWeHaveSelected1, other.ConversationIDRefsWeHaveSelected1)) return false;
      if (ActiveContractName1 != other.ActiveContractName1) return false;
      if (IsIronmanCampaign1 != other.IsIronmanCampaign1) return false;
      if (!object.Equals(ConstantOverrides1, other.ConstantOverrides1)) return false;
      if (!object.Equals(DifficultySettings1, other.DifficultySettings1)) return false;
      if (FailedCampaign1 != other.FailedCampaign1) return false;
      if (!object.Equals(FactionDefContainerValues1, other.FactionDefContainerValues1)) return false;
      if (!object.Equals(FactionDefContainerTags1, other.FactionDefContainerTags1)) return false;
      if (!object.Equals(FlashpointDiscardPile1, other.FlashpointDiscardPile1)) return false;
      if (!object.Equals(ActiveFlashpointList1, other.ActiveFlashpointList1)) return false;
      if (InProgressFlashpoint1 != other.InProgressFlashpoint1) return false;
      if (InFlashpointCooldownHasValue1 != other.InFlashpointCooldownHasValue1) return false;
      if (FlashpointCooldownDaysHasValue1 != other.FlashpointCooldownDaysHasValue1) return false;
      if (InFlashpointCooldown1 != other.InFlashpointCooldown1) return false;
      if (FlashpointCooldownDays1 != other.FlashpointCooldownDays1) return false;
      if (!object.Equals(WhitelistedRonin1, other.WhitelistedRonin1)) return false;
      if (CareerMode1 != other.CareerMode1) return false;
      if (!object.Equals(AvailableFlashpointList1, other.AvailableFlashpointList1)) return false;
      if (ActiveFlashpoint1 != other.ActiveFlashpoint1) return false;
      if (!object.Equals(SimGameMode1, other.SimGameMode1)) return false;
      if (!object.Equals(AlliedFactions1, other.AlliedFactions1)) return false;
      if (!object.Equals(VisitedStarSystems1, other.VisitedStarSystems1)) return false;
      if (CareerModeFlashpointStartDate1 != other.CareerModeFlashpointStartDate1) return false;
      if (!object.Equals(CareerModeEndAlliedFactions1, other.CareerModeEndAlliedFactions1)) return false;
      if (CareerModeLocked1 != other.CareerModeLocked1) return false;
      if (!object.Equals(CompletedFlashpoints1, other.CompletedFlashpoints1)) return false;
      if (CampaignStartDate1 != other.CampaignStartDate1) return false;
      // Reached only when all hundred fields match. The result is consistent with GetHashCode,
      // because equal records have the same default and non-default fields.
      return true;
    }

    /// <summary>
    /// Combines field hashes with XOR, starting from 1. The result can change whenever a field
    /// changes, so a record used as a dictionary key or set member must not be changed while stored
    /// there.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Worked example: with only Seed1 = 5 and Day1 = 5 set, Int32.GetHashCode returns the value
      // itself, so hash goes 1 to 1 ^ 5 = 4 and then 4 ^ 5 = 1. Equal values in two fields cancel
      // out, which is allowed for a hash but raises the collision rate.
      int hash = 1;
      // Fields at their default are skipped, so an empty string adds nothing. This matches Equals,
      // which sees two empty strings as equal.
      if (DummyMetaDataData1.Length != 0) hash ^= DummyMetaDataData1.GetHashCode();
      if (DumySaveData1.Length != 0) hash ^= DumySaveData1.GetHashCode();
      if (DummySaveDataAndMetaDataData1.Length != 0) hash ^= DummySaveDataAndMetaDataData1.GetHashCode();
      if (RandomCalls1 != 0) hash ^= RandomCalls1.GetHashCode();
      if (Seed1 != 0) hash ^= Seed1.GetHashCode();
      if (Day1 != 0) hash ^= Day1.GetHashCode();
      if (DaysRemainingInQuarter1 != 0) hash ^= DaysRemainingInQuarter1.GetHashCode();
      // Message fields are tested through the private field and hashed through the public
      // property. A null message adds nothing, and a present one adds whatever its own GetHashCode
      // returns.
      if (companyStats1_ != null) hash ^= CompanyStats1.GetHashCode();
      if (companyTags1_ != null) hash ^= CompanyTags1.GetHashCode();
      if (ProRatedRefund1 != 0) hash ^= ProRatedRefund1.GetHashCode();
      if (mechDefs1_ != null) hash ^= MechDefs1.GetHashCode();
      if (pilots1_ != null) hash ^= Pilots1.GetHashCode();
      if (starSystems1_ != null) hash ^= StarSystems1.GetHashCode();
      if (shopDefItems1_ != null) hash ^= ShopDefItems1.GetHashCode();
      if (graveyard1_ != null) hash ^= Graveyard1.GetHashCode();
      if (pilotRoster1_ != null) hash ^= PilotRoster1.GetHashCode();
      if (companyEventTracker1_ != null) hash ^= CompanyEventTracker1.GetHashCode();
      if (mechWarriorEventTracker1_ != null) hash ^= MechWarriorEventTracker1.GetHashCode();
      if (deadEventTracker1_ != null) hash ^= DeadEventTracker1.GetHashCode();
      if (specialEventTracker1_ != null) hash ^= SpecialEventTracker1.GetHashCode();
      if (moraleEventTracker1_ != null) hash ^= MoraleEventTracker1.GetHashCode();
      if (consumedMilestones1_ != null) hash ^= ConsumedMilestones1.GetHashCode();
      // The map is always hashed, with no null or empty test, because the field is never null. An
      // empty map contributes its own empty-map hash.
      hash ^= ReferencesJSON1.GetHashCode();
      if (tempSimGameDaysElapsed1_ != null) hash ^= TempSimGameDaysElapsed1.GetHashCode();
      if (mechTechs1_ != null) hash ^= MechTechs1.GetHashCode();
      if (medTechs1_ != null) hash ^= MedTechs1.GetHashCode();
      if (mechLabQueue1_ != null) hash ^= MechLabQueue1.GetHashCode();
      if (medBayQueue1_ != null) hash ^= MedBayQueue1.GetHashCode();
      if (workOrderRefs1_ != null) hash ^= WorkOrderRefs1.GetHashCode();
      if (tempResultTracker1_ != null) hash ^= TempResultTracker1.GetHashCode();
      if (curDropship1_ != null) hash ^= CurDropship1.GetHashCode();
      if (contractBits1_ != null) hash ^= ContractBits1.GetHashCode();
      if (breadcrumb1_ != null) hash ^= Breadcrumb1.GetHashCode();
      if (globalContracts1_ != null) hash ^= GlobalContracts1.GetHashCode();
      if (contractScope1_ != null) hash ^= ContractScope1.GetHashCode();
      if (Timestamp1 != 0L) hash ^= Timestamp1.GetHashCode();
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (TestMetaDataGUID1.Length != 0) hash ^= TestMetaDataGUID1.GetHashCode();
      if (InstanceGUID1.Length != 0) hash ^= InstanceGUID1.GetHashCode();
      // Boolean.GetHashCode returns 1 for true, so a true IsCampaign1 flips only the lowest bit of
      // the running hash.
      if (IsCampaign1 != false) hash ^= IsCampaign1.GetHashCode();
      if (saveType1_ != null) hash ^= SaveType1.GetHashCode();
      if (CurrentSystemName1.Length != 0) hash ^= CurrentSystemName1.GetHashCode();
      if (commander1_ != null) hash ^= Commander1.GetHashCode();
      if (simGameContext1_ != null) hash ^= SimGameContext1.GetHashCode();
      // The ByteString hash is based on content, so two records with the same bytes in separate
      // instances hash the same, as Equals requires.
      if (ReferenceClasses1.Length != 0) hash ^= ReferenceClasses1.GetHashCode();
      if (activeTravelPath1_ != null) hash ^= ActiveTravelPath1.GetHashCode();
      if (TravelIndex1 != 0) hash ^= TravelIndex1.GetHashCode();
      if (metaDataCommander1_ != null) hash ^= MetaDataCommander1.GetHashCode();
      if (heraldry1_ != null) hash ^= Heraldry1.GetHashCode();
      if (TravelStatus1 != 0) hash ^= TravelStatus1.GetHashCode();
      if (PrevTravelStatus1 != 0) hash ^= PrevTravelStatus1.GetHashCode();
      if (ActiveEventID1.Length != 0) hash ^= ActiveEventID1.GetHashCode();
      if (ActiveEventOptionIndex1 != 0) hash ^= ActiveEventOptionIndex1.GetHashCode();
      if (ActiveEventResultSetIndex1 != 0) hash ^= ActiveEventResultSetIndex1.GetHashCode();
      if (repairStateKeys1_ != null) hash ^= RepairStateKeys1.GetHashCode();
      if (repairStateValues1_ != null) hash ^= RepairStateValues1.GetHashCode();
      if (usedRoninIDs1_ != null) hash ^= UsedRoninIDs1.GetHashCode();
      if (characterList1_ != null) hash ^= CharacterList1.GetHashCode();
      if (characterStatus1_ != null) hash ^= CharacterStatus1.GetHashCode();
      if (mapDiscardPile1_ != null) hash ^= MapDiscardPile1.GetHashCode();
      if (contractDiscardPile1_ != null) hash ^= ContractDiscardPile1.GetHashCode();
      if (purchasedShipUpgrades1_ != null) hash ^= PurchasedShipUpgrades1.GetHashCode();
      if (UIDCount1 != 0) hash ^= UIDCount1.GetHashCode();
      if (pilotGenCallsignDiscardPile1_ != null) hash ^= PilotGenCallsignDiscardPile1.GetHashCode();
      if (pilotGenVoiceDiscardPile1_ != null) hash ^= PilotGenVoiceDiscardPile1.GetHashCode();
      if (pilotGenPortraitDiscardPile1_ != null) hash ^= PilotGenPortraitDiscardPile1.GetHashCode();
      if (AllowDebug1 != false) hash ^= AllowDebug1.GetHashCode();
      if (PreviouslyAttachedHeadState1 != false) hash ^= PreviouslyAttachedHeadState1.GetHashCode();
      if (ignoredContractEmployers1_ != null) hash ^= IgnoredContractEmployers1.GetHashCode();
      if (ignoredContractTargets1_ != null) hash ^= IgnoredContractTargets1.GetHashCode();
      if (lastUsedMechs1_ != null) hash ^= LastUsedMechs1.GetHashCode();
      if (lastUsedPilots1_ != null) hash ^= LastUsedPilots1.GetHashCode();
      if (displayedFactions1_ != null) hash ^= DisplayedFactions1.GetHashCode();
      if (conversationIDRefsWeHaveSelected1_ != null) hash ^= ConversationIDRefsWeHaveSelected1.GetHashCode();
      if (ActiveContractName1.Length != 0) hash ^= ActiveContractName1.GetHashCode();
      if (IsIronmanCampaign1 != false) hash ^= IsIronmanCampaign1.GetHashCode();
      if (constantOverrides1_ != null) hash ^= ConstantOverrides1.GetHashCode();
      if (difficultySettings1_ != null) hash ^= DifficultySettings1.GetHashCode();
      if (FailedCampaign1 != false) hash ^= FailedCampaign1.GetHashCode();
      if (factionDefContainerValues1_ != null) hash ^= FactionDefContainerValues1.GetHashCode();
      if (factionDefContainerTags1_ != null) hash ^= FactionDefContainerTags1.GetHashCode();
      if (flashpointDiscardPile1_ != null) hash ^= FlashpointDiscardPile1.GetHashCode();
      if (activeFlashpointList1_ != null) hash ^= ActiveFlashpointList1.GetHashCode();
      if (InProgressFlashpoint1.Length != 0) hash ^= InProgressFlashpoint1.GetHashCode();
      if (InFlashpointCooldownHasValue1 != false) hash ^= InFlashpointCooldownHasValue1.GetHashCode();
      if (FlashpointCooldownDaysHasValue1 != false) hash ^= FlashpointCooldownDaysHasValue1.GetHashCode();
      if (InFlashpointCooldown1 != false) hash ^= InFlashpointCooldown1.GetHashCode();
      if (FlashpointCooldownDays1 != 0) hash ^= FlashpointCooldownDays1.GetHashCode();
      if (whitelistedRonin1_ != null) hash ^= WhitelistedRonin1.GetHashCode();
      if (CareerMode1 != false) hash ^= CareerMode1.GetHashCode();
      if (availableFlashpointList1_ != null) hash ^= AvailableFlashpointList1.GetHashCode();
      if (ActiveFlashpoint1.Length != 0) hash ^= ActiveFlashpoint1.GetHashCode();
      if (simGameMode1_ != null) hash ^= SimGameMode1.GetHashCode();
      if (alliedFactions1_ != null) hash ^= AlliedFactions1.GetHashCode();
      if (visitedStarSystems1_ != null) hash ^= VisitedStarSystems1.GetHashCode();
      if (CareerModeFlashpointStartDate1 != 0) hash ^= CareerModeFlashpointStartDate1.GetHashCode();
      if (careerModeEndAlliedFactions1_ != null) hash ^= CareerModeEndAlliedFactions1.GetHashCode();
      if (CareerModeLocked1 != false) hash ^= CareerModeLocked1.GetHashCode();
      if (completedFlashpoints1_ != null) hash ^= CompletedFlashpoints1.GetHashCode();
      if (CampaignStartDate1.Length != 0) hash ^= CampaignStartDate1.GetHashCode();
      // The final value depends on which fields are set, not on the order in which they were set,
      // because XOR is commutative.
      return hash;
    }

    /// <summary>
    /// Returns the record as diagnostic JSON through the protobuf JsonFormatter. This builds the
    /// output through the descriptor, so it is much slower than WriteTo and meant for logging
    /// rather than storage.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each non-default field as a tag followed by its value, in ascending field number. It
    /// writes nothing else, so the CodedOutputStream must already be sized or growable. When a
    /// caller pre-sizes a buffer, CalculateSize must report exactly the bytes this method writes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Empty strings are skipped, so a field set to an empty string and one never set produce
      // identical bytes.
      if (DummyMetaDataData1.Length != 0) {
        // Tag 10 is field 1 with wire type 2, the length-delimited type that strings, bytes and
        // messages use.
        output.WriteRawTag(10);
        output.WriteString(DummyMetaDataData1);
      }
      if (DumySaveData1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(DumySaveData1);
      }
      if (DummySaveDataAndMetaDataData1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(DummySaveDataAndMetaDataData1);
      }
      if (RandomCalls1 != 0) {
        // Tag 32 is field 4 with wire type 0: 4 << 3 | 0 = 32. The int32 then follows as a varint.
        output.WriteRawTag(32);
        output.WriteInt32(RandomCalls1);
      }
      if (Seed1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Seed1);
      }
      if (Day1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Day1);
      }
      if (DaysRemainingInQuarter1 != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(DaysRemainingInQuarter1);
      }
      if (companyStats1_ != null) {
        // Tag 66 is 8 << 3 | 2. WriteMessage then writes the nested record's length as a varint
        // and its bytes, both taken from that message's own CalculateSize and WriteTo.
        output.WriteRawTag(66);
        output.WriteMessage(CompanyStats1);
      }
      if (companyTags1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(CompanyTags1);
      }
      if (ProRatedRefund1 != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(ProRatedRefund1);
      }
      if (mechDefs1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(MechDefs1);
      }
      if (pilots1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(Pilots1);
      }
      if (starSystems1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(StarSystems1);
      }
      if (shopDefItems1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(ShopDefItems1);
      }
      if (graveyard1_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(Graveyard1);
      }
      if (pilotRoster1_ != null) {
        // A tag of 130 needs two varint bytes: the low seven bits of 130 are 2, which with the
        // continuation bit set gives 130, and the remaining 130 >> 7 = 1 gives the second byte.
        output.WriteRawTag(130, 1);
        output.WriteMessage(PilotRoster1);
      }
      if (companyEventTracker1_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(CompanyEventTracker1);
      }
      if (mechWarriorEventTracker1_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(MechWarriorEventTracker1);
      }
      if (deadEventTracker1_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(DeadEventTracker1);
      }
      if (specialEventTracker1_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(SpecialEventTracker1);
      }
      if (moraleEventTracker1_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(MoraleEventTracker1);
      }
      if (consumedMilestones1_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(ConsumedMilestones1);
      }
      // Writes one length-delimited entry with tag 186 for each map pair, containing the key under
      // tag 10 and the value under tag 18. An empty map writes nothing. Entries are written in the
      // map's own iteration order.
      referencesJSON1_.WriteTo(output, _map_referencesJSON1_codec);
      if (tempSimGameDaysElapsed1_ != null) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(TempSimGameDaysElapsed1);
      }
      if (mechTechs1_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(MechTechs1);
      }
      if (medTechs1_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(MedTechs1);
      }
      if (mechLabQueue1_ != null) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(MechLabQueue1);
      }
      if (medBayQueue1_ != null) {
        output.WriteRawTag(226, 1);
        output.WriteMessage(MedBayQueue1);
      }
      if (workOrderRefs1_ != null) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(WorkOrderRefs1);
      }
      if (tempResultTracker1_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(TempResultTracker1);
      }
      if (curDropship1_ != null) {
        output.WriteRawTag(250, 1);
        output.WriteMessage(CurDropship1);
      }
      if (contractBits1_ != null) {
        // Field 32 gives tag 32 << 3 | 2 = 258. As a varint that is 258 & 127 = 2 with the high
        // bit set, giving 130, followed by 258 >> 7 = 2, so the bytes are (130, 2).
        output.WriteRawTag(130, 2);
        output.WriteMessage(ContractBits1);
      }
      if (breadcrumb1_ != null) {
        output.WriteRawTag(138, 2);
        output.WriteMessage(Breadcrumb1);
      }
      if (globalContracts1_ != null) {
        output.WriteRawTag(146, 2);
        output.WriteMessage(GlobalContracts1);
      }
      if (contractScope1_ != null) {
        output.WriteRawTag(154, 2);
        output.WriteMessage(ContractScope1);
      }
      if (Timestamp1 != 0L) {
        // Field 36 with wire type 0 gives tag 288, whose varint bytes are (288 & 127) | 128 = 160
        // and 288 >> 7 = 2.
        output.WriteRawTag(160, 2);
        output.WriteInt64(Timestamp1);
      }
      if (Version1 != 0) {
        output.WriteRawTag(168, 2);
        output.WriteInt32(Version1);
      }
      if (TestMetaDataGUID1.Length != 0) {
        output.WriteRawTag(178, 2);
        output.WriteString(TestMetaDataGUID1);
      }
      if (InstanceGUID1.Length != 0) {
        output.WriteRawTag(186, 2);
        output.WriteString(InstanceGUID1);
      }
      if (IsCampaign1 != false) {
        // Field 40 gives tag 320, written as (192, 2). WriteBool then writes the single byte 1,
        // since false never reaches this point.
        output.WriteRawTag(192, 2);
        output.WriteBool(IsCampaign1);
      }
      if (saveType1_ != null) {
        output.WriteRawTag(202, 2);
        output.WriteMessage(SaveType1);
      }
      if (CurrentSystemName1.Length != 0) {
        output.WriteRawTag(210, 2);
        output.WriteString(CurrentSystemName1);
      }
      if (commander1_ != null) {
        output.WriteRawTag(218, 2);
        output.WriteMessage(Commander1);
      }
      if (simGameContext1_ != null) {
        output.WriteRawTag(226, 2);
        output.WriteMessage(SimGameContext1);
      }
      if (ReferenceClasses1.Length != 0) {
        output.WriteRawTag(234, 2);
        // Bytes fields use wire type 2 like strings: a varint length followed by the raw bytes
        // unchanged. Field 45 gives tag 362, written as (234, 2).
        output.WriteBytes(ReferenceClasses1);
      }
      if (activeTravelPath1_ != null) {
        output.WriteRawTag(242, 2);
        output.WriteMessage(ActiveTravelPath1);
      }
      if (TravelIndex1 != 0) {
        output.WriteRawTag(248, 2);
        output.WriteInt32(TravelIndex1);
      }
      if (metaDataCommander1_ != null) {
        output.WriteRawTag(130, 3);
        output.WriteMessage(MetaDataCommander1);
      }
      if (heraldry1_ != null) {
        output.WriteRawTag(138, 3);
        output.WriteMessage(Heraldry1);
      }
      if (TravelStatus1 != 0) {
        output.WriteRawTag(144, 3);
        output.WriteInt32(TravelStatus1);
      }
      if (PrevTravelStatus1 != 0) {
        output.WriteRawTag(152, 3);
        output.WriteInt32(PrevTravelStatus1);
      }
      if (ActiveEventID1.Length != 0) {
        output.WriteRawTag(162, 3);
        output.WriteString(ActiveEventID1);
      }
      if (ActiveEventOptionIndex1 != 0) {
        output.WriteRawTag(168, 3);
        output.WriteInt32(ActiveEventOptionIndex1);
      }
      if (ActiveEventResultSetIndex1 != 0) {
        output.WriteRawTag(176, 3);
        output.WriteInt32(ActiveEventResultSetIndex1);
      }
      if (repairStateKeys1_ != null) {
        output.WriteRawTag(186, 3);
        output.WriteMessage(RepairStateKeys1);
      }
      if (repairStateValues1_ != null) {
        output.WriteRawTag(194, 3);
        output.WriteMessage(RepairStateValues1);
      }
      if (usedRoninIDs1_ != null) {
        output.WriteRawTag(202, 3);
        output.WriteMessage(UsedRoninIDs1);
      }
      if (characterList1_ != null) {
        output.WriteRawTag(210, 3);
        output.WriteMessage(CharacterList1);
      }
      if (characterStatus1_ != null) {
        output.WriteRawTag(218, 3);
        output.WriteMessage(CharacterStatus1);
      }
      if (mapDiscardPile1_ != null) {
        output.WriteRawTag(226, 3);
        output.WriteMessage(MapDiscardPile1);
      }
      if (contractDiscardPile1_ != null) {
        output.WriteRawTag(234, 3);
        output.WriteMessage(ContractDiscardPile1);
      }
      if (purchasedShipUpgrades1_ != null) {
        output.WriteRawTag(242, 3);
        output.WriteMessage(PurchasedShipUpgrades1);
      }
      if (UIDCount1 != 0) {
        output.WriteRawTag(248, 3);
        // WriteUInt32 encodes the value without sign extension. For example, a count of 300 takes
        // two bytes after the tag 504, which is written as (248, 3).
        output.WriteUInt32(UIDCount1);
      }
      if (pilotGenCallsignDiscardPile1_ != null) {
        output.WriteRawTag(130, 4);
        output.WriteMessage(PilotGenCallsignDiscardPile1);
      }
      if (pilotGenVoiceDiscardPile1_ != null) {
        output.WriteRawTag(138, 4);
        output.WriteMessage(PilotGenVoiceDiscardPile1);
      }
      if (pilotGenPortraitDiscardPile1_ != null) {
        output.WriteRawTag(146, 4);
        output.WriteMessage(PilotGenPortraitDiscardPile1);
      }
      if (AllowDebug1 != false) {
        // AllowDebug1 follows the bool rule: only true is written, under tag 67 << 3 = 536, which
        // is written as (152, 4).
        output.WriteRawTag(152, 4);
        output.WriteBool(AllowDebug1);
      }
      if (PreviouslyAttachedHeadState1 != false) {
        output.WriteRawTag(160, 4);
        output.WriteBool(PreviouslyAttachedHeadState1);
      }
      if (ignoredContractEmployers1_ != null) {
        output.WriteRawTag(170, 4);
        output.WriteMessage(IgnoredContractEmployers1);
      }
      if (ignoredContractTargets1_ != null) {
        output.WriteRawTag(178, 4);
        output.WriteMessage(IgnoredContractTargets1);
      }
      if (lastUsedMechs1_ != null) {
        output.WriteRawTag(186, 4);
        output.WriteMessage(LastUsedMechs1);
      }
      if (lastUsedPilots1_ != null) {
        output.WriteRawTag(194, 4);
        output.WriteMessage(LastUsedPilots1);
      }
      if (displayedFactions1_ != null) {
        output.WriteRawTag(202, 4);
        output.WriteMessage(DisplayedFactions1);
      }
      if (conversationIDRefsWeHaveSelected1_ != null) {
        output.WriteRawTag(210, 4);
        output.WriteMessage(ConversationIDRefsWeHaveSelected1);
      }
      if (ActiveContractName1.Length != 0) {
        output.WriteRawTag(218, 4);
        output.WriteString(ActiveContractName1);
      }
      if (IsIronmanCampaign1 != false) {
        output.WriteRawTag(224, 4);
        output.WriteBool(IsIronmanCampaign1);
      }
      if (constantOverrides1_ != null) {
        output.WriteRawTag(234, 4);
        output.WriteMessage(ConstantOverrides1);
      }
      if (difficultySettings1_ != null) {
        output.WriteRawTag(242, 4);
        output.WriteMessage(DifficultySettings1);
      }
      if (FailedCampaign1 != false) {
        output.WriteRawTag(248, 4);
        output.WriteBool(FailedCampaign1);
      }
      if (factionDefContainerValues1_ != null) {
        // Field 80 gives tag 642, written as (130, 5). The second byte of the tag steps up by one
        // for every 16 field numbers from field 16 onward.
        output.WriteRawTag(130, 5);
        output.WriteMessage(FactionDefContainerValues1);
      }
      if (factionDefContainerTags1_ != null) {
        output.WriteRawTag(138, 5);
        output.WriteMessage(FactionDefContainerTags1);
      }
      if (flashpointDiscardPile1_ != null) {
        output.WriteRawTag(146, 5);
        output.WriteMessage(FlashpointDiscardPile1);
      }
      if (activeFlashpointList1_ != null) {
        output.WriteRawTag(154, 5);
        output.WriteMessage(ActiveFlashpointList1);
      }
      if (InProgressFlashpoint1.Length != 0) {
        output.WriteRawTag(162, 5);
        output.WriteString(InProgressFlashpoint1);
      }
      if (InFlashpointCooldownHasValue1 != false) {
        output.WriteRawTag(168, 5);
        output.WriteBool(InFlashpointCooldownHasValue1);
      }
      if (FlashpointCooldownDaysHasValue1 != false) {
        output.WriteRawTag(176, 5);
        output.WriteBool(FlashpointCooldownDaysHasValue1);
      }
      if (InFlashpointCooldown1 != false) {
        output.WriteRawTag(184, 5);
        output.WriteBool(InFlashpointCooldown1);
      }
      if (FlashpointCooldownDays1 != 0) {
        // FlashpointCooldownDays1 is written whenever it is non-zero, whatever the flags written
        // just before it hold.
        output.WriteRawTag(192, 5);
        output.WriteInt32(FlashpointCooldownDays1);
      }
      if (whitelistedRonin1_ != null) {
        output.WriteRawTag(202, 5);
        output.WriteMessage(WhitelistedRonin1);
      }
      if (CareerMode1 != false) {
        output.WriteRawTag(208, 5);
        output.WriteBool(CareerMode1);
      }
      if (availableFlashpointList1_ != null) {
        output.WriteRawTag(218, 5);
        output.WriteMessage(AvailableFlashpointList1);
      }
      if (ActiveFlashpoint1.Length != 0) {
        output.WriteRawTag(226, 5);
        output.WriteString(ActiveFlashpoint1);
      }
      if (simGameMode1_ != null) {
        output.WriteRawTag(234, 5);
        output.WriteMessage(SimGameMode1);
      }
      if (alliedFactions1_ != null) {
        output.WriteRawTag(242, 5);
        output.WriteMessage(AlliedFactions1);
      }
      if (visitedStarSystems1_ != null) {
        output.WriteRawTag(250, 5);
        output.WriteMessage(VisitedStarSystems1);
      }
      if (CareerModeFlashpointStartDate1 != 0) {
        // Field 96 gives tag 768, an exact multiple of 128. Its low seven bits are 0, so the first
        // byte is just the continuation bit, 128, followed by 6.
        output.WriteRawTag(128, 6);
        output.WriteInt32(CareerModeFlashpointStartDate1);
      }
      if (careerModeEndAlliedFactions1_ != null) {
        output.WriteRawTag(138, 6);
        output.WriteMessage(CareerModeEndAlliedFactions1);
      }
      if (CareerModeLocked1 != false) {
        output.WriteRawTag(144, 6);
        output.WriteBool(CareerModeLocked1);
      }
      if (completedFlashpoints1_ != null) {
        output.WriteRawTag(154, 6);
        output.WriteMessage(CompletedFlashpoints1);
      }
      if (CampaignStartDate1.Length != 0) {
        // Last write, for field 100: tag 802 gives bytes 34 | 128 = 162 and 802 >> 7 = 6. Nothing
        // follows, and the stream carries no end marker; the record ends where the enclosing
        // buffer or length prefix ends.
        output.WriteRawTag(162, 6);
        output.WriteString(CampaignStartDate1);
      }
    }

    /// <summary>
    /// Returns the exact number of bytes WriteTo will produce. It repeats the same default tests
    /// field by field, so changing a condition in one method without the other breaks length
    /// prefixes when this record is nested, and breaks pre-sized buffers.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Starts at 0, so a record with every field at its default takes no bytes on the wire.
      int size = 0;
      if (DummyMetaDataData1.Length != 0) {
        // One byte for a tag whose field number is 15 or less, plus ComputeStringSize, which
        // counts the length varint and the UTF-8 bytes. For example, "abc" gives 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DummyMetaDataData1);
      }
      if (DumySaveData1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DumySaveData1);
      }
      if (DummySaveDataAndMetaDataData1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DummySaveDataAndMetaDataData1);
      }
      if (RandomCalls1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomCalls1);
      }
      if (Seed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Seed1);
      }
      if (Day1 != 0) {
        // Worked example: Day1 = 300 needs a two-byte varint, since it is at least 128 and below
        // 16384. With the one-byte tag 48 the field costs 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Day1);
      }
      if (DaysRemainingInQuarter1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DaysRemainingInQuarter1);
      }
      if (companyStats1_ != null) {
        // ComputeMessageSize includes the nested message's length prefix as well as its content,
        // so only the tag byte is added here.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CompanyStats1);
      }
      if (companyTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CompanyTags1);
      }
      if (ProRatedRefund1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ProRatedRefund1);
      }
      if (mechDefs1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MechDefs1);
      }
      if (pilots1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pilots1);
      }
      if (starSystems1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StarSystems1);
      }
      if (shopDefItems1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ShopDefItems1);
      }
      if (graveyard1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Graveyard1);
      }
      if (pilotRoster1_ != null) {
        // From field 16 onward the tag costs 2 bytes, matching the byte pairs written by WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PilotRoster1);
      }
      if (companyEventTracker1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CompanyEventTracker1);
      }
      if (mechWarriorEventTracker1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MechWarriorEventTracker1);
      }
      if (deadEventTracker1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DeadEventTracker1);
      }
      if (specialEventTracker1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SpecialEventTracker1);
      }
      if (moraleEventTracker1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MoraleEventTracker1);
      }
      if (consumedMilestones1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ConsumedMilestones1);
      }
      // The map's size comes from its codec, which counts the tag, entry length, key and value of
      // every pair, and gives 0 for an empty map.
      size += referencesJSON1_.CalculateSize(_map_referencesJSON1_codec);
      if (tempSimGameDaysElapsed1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TempSimGameDaysElapsed1);
      }
      if (mechTechs1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MechTechs1);
      }
      if (medTechs1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MedTechs1);
      }
      if (mechLabQueue1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MechLabQueue1);
      }
      if (medBayQueue1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MedBayQueue1);
      }
      if (workOrderRefs1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WorkOrderRefs1);
      }
      if (tempResultTracker1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TempResultTracker1);
      }
      if (curDropship1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CurDropship1);
      }
      if (contractBits1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ContractBits1);
      }
      if (breadcrumb1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Breadcrumb1);
      }
      if (globalContracts1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(GlobalContracts1);
      }
      if (contractScope1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ContractScope1);
      }
      if (Timestamp1 != 0L) {
        // An int64 costs between 1 and 10 bytes. Any negative timestamp takes the full 10, for a
        // field total of 12 with the two-byte tag.
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(Timestamp1);
      }
      if (Version1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (TestMetaDataGUID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestMetaDataGUID1);
      }
      if (InstanceGUID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InstanceGUID1);
      }
      if (IsCampaign1 != false) {
        // A true bool costs a fixed 3 bytes: 2 for the tag and 1 for the value. No call is needed
        // to size it.
        size += 2 + 1;
      }
      if (saveType1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SaveType1);
      }
      if (CurrentSystemName1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CurrentSystemName1);
      }
      if (commander1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Commander1);
      }
      if (simGameContext1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SimGameContext1);
      }
      if (ReferenceClasses1.Length != 0) {
        // ComputeBytesSize counts the length prefix plus the raw byte count. A 200-byte value
        // gives 2 + 2 + 200 = 204 with the tag.
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(ReferenceClasses1);
      }
      if (activeTravelPath1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ActiveTravelPath1);
      }
      if (TravelIndex1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(TravelIndex1);
      }
      if (metaDataCommander1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MetaDataCommander1);
      }
      if (heraldry1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Heraldry1);
      }
      if (TravelStatus1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(TravelStatus1);
      }
      if (PrevTravelStatus1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(PrevTravelStatus1);
      }
      if (ActiveEventID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ActiveEventID1);
      }
      if (ActiveEventOptionIndex1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ActiveEventOptionIndex1);
      }
      if (ActiveEventResultSetIndex1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ActiveEventResultSetIndex1);
      }
      if (repairStateKeys1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(RepairStateKeys1);
      }
      if (repairStateValues1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(RepairStateValues1);
      }
      if (usedRoninIDs1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UsedRoninIDs1);
      }
      if (characterList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CharacterList1);
      }
      if (characterStatus1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CharacterStatus1);
      }
      if (mapDiscardPile1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MapDiscardPile1);
      }
      if (contractDiscardPile1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ContractDiscardPile1);
      }
      if (purchasedShipUpgrades1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PurchasedShipUpgrades1);
      }
      if (UIDCount1 != 0) {
        // The uint32 size ranges from 1 to 5 bytes depending on magnitude, with no 10-byte case
        // because there is no sign extension.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(UIDCount1);
      }
      if (pilotGenCallsignDiscardPile1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PilotGenCallsignDiscardPile1);
      }
      if (pilotGenVoiceDiscardPile1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PilotGenVoiceDiscardPile1);
      }
      if (pilotGenPortraitDiscardPile1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PilotGenPortraitDiscardPile1);
      }
      if (AllowDebug1 != false) {
        size += 2 + 1;
      }
      if (PreviouslyAttachedHeadState1 != false) {
        size += 2 + 1;
      }
      if (ignoredContractEmployers1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IgnoredContractEmployers1);
      }
      if (ignoredContractTargets1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IgnoredContractTargets1);
      }
      if (lastUsedMechs1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastUsedMechs1);
      }
      if (lastUsedPilots1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastUsedPilots1);
      }
      if (displayedFactions1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DisplayedFactions1);
      }
      if (conversationIDRefsWeHaveSelected1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ConversationIDRefsWeHaveSelected1);
      }
      if (ActiveContractName1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ActiveContractName1);
      }
      if (IsIronmanCampaign1 != false) {
        size += 2 + 1;
      }
      if (constantOverrides1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ConstantOverrides1);
      }
      if (difficultySettings1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DifficultySettings1);
      }
      if (FailedCampaign1 != false) {
        size += 2 + 1;
      }
      if (factionDefContainerValues1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FactionDefContainerValues1);
      }
      if (factionDefContainerTags1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FactionDefContainerTags1);
      }
      if (flashpointDiscardPile1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FlashpointDiscardPile1);
      }
      if (activeFlashpointList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ActiveFlashpointList1);
      }
      if (InProgressFlashpoint1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InProgressFlashpoint1);
      }
      if (InFlashpointCooldownHasValue1 != false) {
        size += 2 + 1;
      }
      if (FlashpointCooldownDaysHasValue1 != false) {
        size += 2 + 1;
      }
      if (InFlashpointCooldown1 != false) {
        size += 2 + 1;
      }
      if (FlashpointCooldownDays1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(FlashpointCooldownDays1);
      }
      if (whitelistedRonin1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WhitelistedRonin1);
      }
      if (CareerMode1 != false) {
        size += 2 + 1;
      }
      if (availableFlashpointList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AvailableFlashpointList1);
      }
      if (ActiveFlashpoint1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ActiveFlashpoint1);
      }
      if (simGameMode1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SimGameMode1);
      }
      if (alliedFactions1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AlliedFactions1);
      }
      if (visitedStarSystems1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VisitedStarSystems1);
      }
      if (CareerModeFlashpointStartDate1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(CareerModeFlashpointStartDate1);
      }
      if (careerModeEndAlliedFactions1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CareerModeEndAlliedFactions1);
      }
      if (CareerModeLocked1 != false) {
        size += 2 + 1;
      }
      if (completedFlashpoints1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CompletedFlashpoints1);
      }
      if (CampaignStartDate1.Length != 0) {
        // The last string field is sized the same way as the others. Its size, like every other,
        // must match the conditions in WriteTo exactly.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CampaignStartDate1);
      }
      // The sum is plain int arithmetic with no overflow check, and protobuf messages are limited
      // to below 2 GiB anyway.
      return size;
    }

    /// <summary>
    /// Merges another record into this one using protobuf merge rules: non-default scalars, strings
    /// and bytes overwrite, nested messages merge recursively, and map entries are added. It
    /// changes only this record; other is read and left as it was.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SimGameSaveDataContract other) {
      // Merging null does nothing, so callers can pass an optional source without testing it
      // first.
      if (other == null) {
        return;
      }
      // Only a non-empty source value is copied. Worked example: if this Day1 is 12 and other's is
      // 0, Day1 stays 12; if other's is 3, it becomes 3. A merge can therefore never reset a field
      // to zero, empty or false.
      if (other.DummyMetaDataData1.Length != 0) {
        DummyMetaDataData1 = other.DummyMetaDataData1;
      }
      if (other.DumySaveData1.Length != 0) {
        DumySaveData1 = other.DumySaveData1;
      }
      if (other.DummySaveDataAndMetaDataData1.Length != 0) {
        DummySaveDataAndMetaDataData1 = other.DummySaveDataAndMetaDataData1;
      }
      if (other.RandomCalls1 != 0) {
        RandomCalls1 = other.RandomCalls1;
      }
      if (other.Seed1 != 0) {
        Seed1 = other.Seed1;
      }
      if (other.Day1 != 0) {
        Day1 = other.Day1;
      }
      if (other.DaysRemainingInQuarter1 != 0) {
        DaysRemainingInQuarter1 = other.DaysRemainingInQuarter1;
      }
      // When the source has the message and this record does not, an empty instance is created
      // first and then filled by MergeFrom. This record never shares the source's nested object.
      if (other.companyStats1_ != null) {
        if (companyStats1_ == null) {
          companyStats1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        // The nested merge follows the same rules one level down, so the existing contents of
        // CompanyStats1 are kept and the source's non-default parts are layered on top.
        CompanyStats1.MergeFrom(other.CompanyStats1);
      }
      if (other.companyTags1_ != null) {
        if (companyTags1_ == null) {
          companyTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CompanyTags1.MergeFrom(other.CompanyTags1);
      }
      if (other.ProRatedRefund1 != 0) {
        ProRatedRefund1 = other.ProRatedRefund1;
      }
      if (other.mechDefs1_ != null) {
        if (mechDefs1_ == null) {
          mechDefs1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MechDefs1.MergeFrom(other.MechDefs1);
      }
      if (other.pilots1_ != null) {
        if (pilots1_ == null) {
          pilots1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Pilots1.MergeFrom(other.Pilots1);
      }
      if (other.starSystems1_ != null) {
        if (starSystems1_ == null) {
          starSystems1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        StarSystems1.MergeFrom(other.StarSystems1);
      }
      if (other.shopDefItems1_ != null) {
        if (shopDefItems1_ == null) {
          shopDefItems1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        ShopDefItems1.MergeFrom(other.ShopDefItems1);
      }
      if (other.graveyard1_ != null) {
        if (graveyard1_ == null) {
          graveyard1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Graveyard1.MergeFrom(other.Graveyard1);
      }
      if (other.pilotRoster1_ != null) {
        if (pilotRoster1_ == null) {
          pilotRoster1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        PilotRoster1.MergeFrom(other.PilotRoster1);
      }
      if (other.companyEventTracker1_ != null) {
        if (companyEventTracker1_ == null) {
          companyEventTracker1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CompanyEventTracker1.MergeFrom(other.CompanyEventTracker1);
      }
      if (other.mechWarriorEventTracker1_ != null) {
        if (mechWarriorEventTracker1_ == null) {
          mechWarriorEventTracker1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MechWarriorEventTracker1.MergeFrom(other.MechWarriorEventTracker1);
      }
      if (other.deadEventTracker1_ != null) {
        if (deadEventTracker1_ == null) {
          deadEventTracker1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        DeadEventTracker1.MergeFrom(other.DeadEventTracker1);
      }
      // The created instance is a FlattenedArray to match the declared type. Each message field
      // builds its own declared type here, not a common base.
      if (other.specialEventTracker1_ != null) {
        if (specialEventTracker1_ == null) {
          specialEventTracker1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SpecialEventTracker1.MergeFrom(other.SpecialEventTracker1);
      }
      if (other.moraleEventTracker1_ != null) {
        if (moraleEventTracker1_ == null) {
          moraleEventTracker1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        MoraleEventTracker1.MergeFrom(other.MoraleEventTracker1);
      }
      if (other.consumedMilestones1_ != null) {
        if (consumedMilestones1_ == null) {
          consumedMilestones1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ConsumedMilestones1.MergeFrom(other.ConsumedMilestones1);
      }
      // MapField.Add of a dictionary adds each pair by key and throws ArgumentException when a key
      // already exists here. Merging two records that share a ReferencesJSON1 key therefore fails
      // at this point and does not overwrite, and any fields merged before it stay merged.
      referencesJSON1_.Add(other.referencesJSON1_);
      if (other.tempSimGameDaysElapsed1_ != null) {
        if (tempSimGameDaysElapsed1_ == null) {
          tempSimGameDaysElapsed1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TempSimGameDaysElapsed1.MergeFrom(other.TempSimGameDaysElapsed1);
      }
      if (other.mechTechs1_ != null) {
        if (mechTechs1_ == null) {
          mechTechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        MechTechs1.MergeFrom(other.MechTechs1);
      }
      if (other.medTechs1_ != null) {
        if (medTechs1_ == null) {
          medTechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        MedTechs1.MergeFrom(other.MedTechs1);
      }
      if (other.mechLabQueue1_ != null) {
        if (mechLabQueue1_ == null) {
          mechLabQueue1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        MechLabQueue1.MergeFrom(other.MechLabQueue1);
      }
      if (other.medBayQueue1_ != null) {
        if (medBayQueue1_ == null) {
          medBayQueue1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MedBayQueue1.MergeFrom(other.MedBayQueue1);
      }
      if (other.workOrderRefs1_ != null) {
        if (workOrderRefs1_ == null) {
          workOrderRefs1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        WorkOrderRefs1.MergeFrom(other.WorkOrderRefs1);
      }
      if (other.tempResultTracker1_ != null) {
        if (tempResultTracker1_ == null) {
          tempResultTracker1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TempResultTracker1.MergeFrom(other.TempResultTracker1);
      }
      if (other.curDropship1_ != null) {
        if (curDropship1_ == null) {
          curDropship1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        CurDropship1.MergeFrom(other.CurDropship1);
      }
      if (other.contractBits1_ != null) {
        if (contractBits1_ == null) {
          contractBits1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ContractBits1.MergeFrom(other.ContractBits1);
      }
      if (other.breadcrumb1_ != null) {
        if (breadcrumb1_ == null) {
          breadcrumb1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Breadcrumb1.MergeFrom(other.Breadcrumb1);
      }
      if (other.globalContracts1_ != null) {
        if (globalContracts1_ == null) {
          globalContracts1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        GlobalContracts1.MergeFrom(other.GlobalContracts1);
      }
      if (other.contractScope1_ != null) {
        if (contractScope1_ == null) {
          contractScope1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ContractScope1.MergeFrom(other.ContractScope1);
      }
      // Timestamp1 follows the scalar rule: a zero timestamp in the source leaves the current
      // value untouched.
      if (other.Timestamp1 != 0L) {
        Timestamp1 = other.Timestamp1;
      }
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.TestMetaDataGUID1.Length != 0) {
        TestMetaDataGUID1 = other.TestMetaDataGUID1;
      }
      if (other.InstanceGUID1.Length != 0) {
        InstanceGUID1 = other.InstanceGUID1;
      }
      // A false bool in the source is never copied. Merging cannot turn a flag off, only on.
      if (other.IsCampaign1 != false) {
        IsCampaign1 = other.IsCampaign1;
      }
      if (other.saveType1_ != null) {
        if (saveType1_ == null) {
          saveType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        SaveType1.MergeFrom(other.SaveType1);
      }
      if (other.CurrentSystemName1.Length != 0) {
        CurrentSystemName1 = other.CurrentSystemName1;
      }
      if (other.commander1_ != null) {
        if (commander1_ == null) {
          commander1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Commander1.MergeFrom(other.Commander1);
      }
      if (other.simGameContext1_ != null) {
        if (simGameContext1_ == null) {
          simGameContext1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        SimGameContext1.MergeFrom(other.SimGameContext1);
      }
      // A non-empty byte string replaces the current one completely; the bytes are not
      // concatenated.
      if (other.ReferenceClasses1.Length != 0) {
        ReferenceClasses1 = other.ReferenceClasses1;
      }
      if (other.activeTravelPath1_ != null) {
        if (activeTravelPath1_ == null) {
          activeTravelPath1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ActiveTravelPath1.MergeFrom(other.ActiveTravelPath1);
      }
      if (other.TravelIndex1 != 0) {
        TravelIndex1 = other.TravelIndex1;
      }
      if (other.metaDataCommander1_ != null) {
        if (metaDataCommander1_ == null) {
          metaDataCommander1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MetaDataCommander1.MergeFrom(other.MetaDataCommander1);
      }
      if (other.heraldry1_ != null) {
        if (heraldry1_ == null) {
          heraldry1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Heraldry1.MergeFrom(other.Heraldry1);
      }
      if (other.TravelStatus1 != 0) {
        TravelStatus1 = other.TravelStatus1;
      }
      if (other.PrevTravelStatus1 != 0) {
        PrevTravelStatus1 = other.PrevTravelStatus1;
      }
      if (other.ActiveEventID1.Length != 0) {
        ActiveEventID1 = other.ActiveEventID1;
      }
      if (other.ActiveEventOptionIndex1 != 0) {
        ActiveEventOptionIndex1 = other.ActiveEventOptionIndex1;
      }
      if (other.ActiveEventResultSetIndex1 != 0) {
        ActiveEventResultSetIndex1 = other.ActiveEventResultSetIndex1;
      }
      if (other.repairStateKeys1_ != null) {
        if (repairStateKeys1_ == null) {
          repairStateKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        RepairStateKeys1.MergeFrom(other.RepairStateKeys1);
      }
      if (other.repairStateValues1_ != null) {
        if (repairStateValues1_ == null) {
          repairStateValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        RepairStateValues1.MergeFrom(other.RepairStateValues1);
      }
      if (other.usedRoninIDs1_ != null) {
        if (usedRoninIDs1_ == null) {
          usedRoninIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        UsedRoninIDs1.MergeFrom(other.UsedRoninIDs1);
      }
      if (other.characterList1_ != null) {
        if (characterList1_ == null) {
          characterList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        CharacterList1.MergeFrom(other.CharacterList1);
      }
      if (other.characterStatus1_ != null) {
        if (characterStatus1_ == null) {
          characterStatus1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        CharacterStatus1.MergeFrom(other.CharacterStatus1);
      }
      if (other.mapDiscardPile1_ != null) {
        if (mapDiscardPile1_ == null) {
          mapDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        MapDiscardPile1.MergeFrom(other.MapDiscardPile1);
      }
      if (other.contractDiscardPile1_ != null) {
        if (contractDiscardPile1_ == null) {
          contractDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ContractDiscardPile1.MergeFrom(other.ContractDiscardPile1);
      }
      if (other.purchasedShipUpgrades1_ != null) {
        if (purchasedShipUpgrades1_ == null) {
          purchasedShipUpgrades1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PurchasedShipUpgrades1.MergeFrom(other.PurchasedShipUpgrades1);
      }
      if (other.UIDCount1 != 0) {
        UIDCount1 = other.UIDCount1;
      }
      if (other.pilotGenCallsignDiscardPile1_ != null) {
        if (pilotGenCallsignDiscardPile1_ == null) {
          pilotGenCallsignDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PilotGenCallsignDiscardPile1.MergeFrom(other.PilotGenCallsignDiscardPile1);
      }
      if (other.pilotGenVoiceDiscardPile1_ != null) {
        if (pilotGenVoiceDiscardPile1_ == null) {
          pilotGenVoiceDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PilotGenVoiceDiscardPile1.MergeFrom(other.PilotGenVoiceDiscardPile1);
      }
      if (other.pilotGenPortraitDiscardPile1_ != null) {
        if (pilotGenPortraitDiscardPile1_ == null) {
          pilotGenPortraitDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PilotGenPortraitDiscardPile1.MergeFrom(other.PilotGenPortraitDiscardPile1);
      }
      // Same one-way rule for AllowDebug1: a source value of true sets it, and a source value of
      // false leaves it as it is.
      if (other.AllowDebug1 != false) {
        AllowDebug1 = other.AllowDebug1;
      }
      if (other.PreviouslyAttachedHeadState1 != false) {
        PreviouslyAttachedHeadState1 = other.PreviouslyAttachedHeadState1;
      }
      if (other.ignoredContractEmployers1_ != null) {
        if (ignoredContractEmployers1_ == null) {
          ignoredContractEmployers1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        IgnoredContractEmployers1.MergeFrom(other.IgnoredContractEmployers1);
      }
      if (other.ignoredContractTargets1_ != null) {
        if (ignoredContractTargets1_ == null) {
          ignoredContractTargets1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        IgnoredContractTargets1.MergeFrom(other.IgnoredContractTargets1);
      }
      if (other.lastUsedMechs1_ != null) {
        if (lastUsedMechs1_ == null) {
          lastUsedMechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        LastUsedMechs1.MergeFrom(other.LastUsedMechs1);
      }
      if (other.lastUsedPilots1_ != null) {
        if (lastUsedPilots1_ == null) {
          lastUsedPilots1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        LastUsedPilots1.MergeFrom(other.LastUsedPilots1);
      }
      if (other.displayedFactions1_ != null) {
        if (displayedFactions1_ == null) {
          displayedFactions1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        DisplayedFactions1.MergeFrom(other.DisplayedFactions1);
      }
      if (other.conversationIDRefsWeHaveSelected1_ != null) {
        if (conversationIDRefsWeHaveSelected1_ == null) {
          conversationIDRefsWeHaveSelected1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ConversationIDRefsWeHaveSelected1.MergeFrom(other.ConversationIDRefsWeHaveSelected1);
      }
      if (other.ActiveContractName1.Length != 0) {
        ActiveContractName1 = other.ActiveContractName1;
      }
      if (other.IsIronmanCampaign1 != false) {
        IsIronmanCampaign1 = other.IsIronmanCampaign1;
      }
      if (other.constantOverrides1_ != null) {
        if (constantOverrides1_ == null) {
          constantOverrides1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        ConstantOverrides1.MergeFrom(other.ConstantOverrides1);
      }
      if (other.difficultySettings1_ != null) {
        if (difficultySettings1_ == null) {
          difficultySettings1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        DifficultySettings1.MergeFrom(other.DifficultySettings1);
      }
      if (other.FailedCampaign1 != false) {
        FailedCampaign1 = other.FailedCampaign1;
      }
      if (other.factionDefContainerValues1_ != null) {
        if (factionDefContainerValues1_ == null) {
          factionDefContainerValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        FactionDefContainerValues1.MergeFrom(other.FactionDefContainerValues1);
      }
      if (other.factionDefContainerTags1_ != null) {
        if (factionDefContainerTags1_ == null) {
          factionDefContainerTags1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        FactionDefContainerTags1.MergeFrom(other.FactionDefContainerTags1);
      }
      if (other.flashpointDiscardPile1_ != null) {
        if (flashpointDiscardPile1_ == null) {
          flashpointDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        FlashpointDiscardPile1.MergeFrom(other.FlashpointDiscardPile1);
      }
      if (other.activeFlashpointList1_ != null) {
        if (activeFlashpointList1_ == null) {
          activeFlashpointList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ActiveFlashpointList1.MergeFrom(other.ActiveFlashpointList1);
      }
      if (other.InProgressFlashpoint1.Length != 0) {
        InProgressFlashpoint1 = other.InProgressFlashpoint1;
      }
      // The two cooldown flags and their values below are each merged on their own terms, so a
      // merge can leave a flag set from one record next to a value taken from another.
      if (other.InFlashpointCooldownHasValue1 != false) {
        InFlashpointCooldownHasValue1 = other.InFlashpointCooldownHasValue1;
      }
      if (other.FlashpointCooldownDaysHasValue1 != false) {
        FlashpointCooldownDaysHasValue1 = other.FlashpointCooldownDaysHasValue1;
      }
      if (other.InFlashpointCooldown1 != false) {
        InFlashpointCooldown1 = other.InFlashpointCooldown1;
      }
      if (other.FlashpointCooldownDays1 != 0) {
        FlashpointCooldownDays1 = other.FlashpointCooldownDays1;
      }
      if (other.whitelistedRonin1_ != null) {
        if (whitelistedRonin1_ == null) {
          whitelistedRonin1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        WhitelistedRonin1.MergeFrom(other.WhitelistedRonin1);
      }
      if (other.CareerMode1 != false) {
        CareerMode1 = other.CareerMode1;
      }
      if (other.availableFlashpointList1_ != null) {
        if (availableFlashpointList1_ == null) {
          availableFlashpointList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AvailableFlashpointList1.MergeFrom(other.AvailableFlashpointList1);
      }
      if (other.ActiveFlashpoint1.Length != 0) {
        ActiveFlashpoint1 = other.ActiveFlashpoint1;
      }
      if (other.simGameMode1_ != null) {
        if (simGameMode1_ == null) {
          simGameMode1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        SimGameMode1.MergeFrom(other.SimGameMode1);
      }
      if (other.alliedFactions1_ != null) {
        if (alliedFactions1_ == null) {
          alliedFactions1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AlliedFactions1.MergeFrom(other.AlliedFactions1);
      }
      if (other.visitedStarSystems1_ != null) {
        if (visitedStarSystems1_ == null) {
          visitedStarSystems1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        VisitedStarSystems1.MergeFrom(other.VisitedStarSystems1);
      }
      if (other.CareerModeFlashpointStartDate1 != 0) {
        CareerModeFlashpointStartDate1 = other.CareerModeFlashpointStartDate1;
      }
      if (other.careerModeEndAlliedFactions1_ != null) {
        if (careerModeEndAlliedFactions1_ == null) {
          careerModeEndAlliedFactions1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        CareerModeEndAlliedFactions1.MergeFrom(other.CareerModeEndAlliedFactions1);
      }
      if (other.CareerModeLocked1 != false) {
        CareerModeLocked1 = other.CareerModeLocked1;
      }
      if (other.completedFlashpoints1_ != null) {
        if (completedFlashpoints1_ == null) {
          completedFlashpoints1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        CompletedFlashpoints1.MergeFrom(other.CompletedFlashpoints1);
      }
      // Last step of the merge. Every field except the map has now been handled without
      // exceptions; only the map Add above can throw partway through.
      if (other.CampaignStartDate1.Length != 0) {
        CampaignStartDate1 = other.CampaignStartDate1;
      }
    }

    /// <summary>
    /// Reads fields from a protobuf stream into this record, merging with what is already here.
    /// Parser calls this on a fresh instance, and calling it on an existing record layers the
    /// stream's fields over the current values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Holds the full decoded tag, (field number << 3) | wire type. Multi-byte tags arrive here
      // as single values, so the (130, 1) written by WriteTo appears as 130.
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the current length-limited
      // nested message, which stops the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any unrecognised tag is skipped and not kept. This covers both unknown field numbers
          // and a known field sent with an unexpected wire type, such as field 8 as varint tag 64.
          // Writing the record again drops such data.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Strings go through the property setter. ReadString never returns null, so the null
            // check always passes; a field seen twice keeps the later value.
            DummyMetaDataData1 = input.ReadString();
            break;
          }
          case 18: {
            DumySaveData1 = input.ReadString();
            break;
          }
          case 26: {
            DummySaveDataAndMetaDataData1 = input.ReadString();
            break;
          }
          case 32: {
            RandomCalls1 = input.ReadInt32();
            break;
          }
          case 40: {
            Seed1 = input.ReadInt32();
            break;
          }
          case 48: {
            Day1 = input.ReadInt32();
            break;
          }
          case 56: {
            DaysRemainingInQuarter1 = input.ReadInt32();
            break;
          }
          case 66: {
            // The message is created only when missing. A second occurrence of tag 66 therefore
            // merges into the object from the first, the standard protobuf rule for repeated
            // message fields.
            if (companyStats1_ == null) {
              companyStats1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage reads a length prefix and limits the nested parse to that many bytes. A
            // length that runs past the end of the input makes the library throw
            // InvalidProtocolBufferException.
            input.ReadMessage(companyStats1_);
            break;
          }
          case 74: {
            if (companyTags1_ == null) {
              companyTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(companyTags1_);
            break;
          }
          case 80: {
            ProRatedRefund1 = input.ReadInt32();
            break;
          }
          case 90: {
            if (mechDefs1_ == null) {
              mechDefs1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(mechDefs1_);
            break;
          }
          case 98: {
            if (pilots1_ == null) {
              pilots1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(pilots1_);
            break;
          }
          case 106: {
            if (starSystems1_ == null) {
              starSystems1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(starSystems1_);
            break;
          }
          case 114: {
            if (shopDefItems1_ == null) {
              shopDefItems1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(shopDefItems1_);
            break;
          }
          case 122: {
            if (graveyard1_ == null) {
              graveyard1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(graveyard1_);
            break;
          }
          // Case 130 is field 16 with wire type 2, the decoded form of the two bytes (130, 1)
          // written by WriteTo.
          case 130: {
            if (pilotRoster1_ == null) {
              pilotRoster1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(pilotRoster1_);
            break;
          }
          case 138: {
            if (companyEventTracker1_ == null) {
              companyEventTracker1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(companyEventTracker1_);
            break;
          }
          case 146: {
            if (mechWarriorEventTracker1_ == null) {
              mechWarriorEventTracker1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(mechWarriorEventTracker1_);
            break;
          }
          case 154: {
            if (deadEventTracker1_ == null) {
              deadEventTracker1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(deadEventTracker1_);
            break;
          }
          case 162: {
            if (specialEventTracker1_ == null) {
              specialEventTracker1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(specialEventTracker1_);
            break;
          }
          case 170: {
            if (moraleEventTracker1_ == null) {
              moraleEventTracker1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(moraleEventTracker1_);
            break;
          }
          case 178: {
            if (consumedMilestones1_ == null) {
              consumedMilestones1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(consumedMilestones1_);
            break;
          }
          case 186: {
            // Reads one map entry, and any directly following entries with the same tag, from the
            // stream. Each entry is stored by indexer, so a key seen again replaces the earlier
            // value instead of throwing as MergeFrom(other) does.
            referencesJSON1_.AddEntriesFrom(input, _map_referencesJSON1_codec);
            break;
          }
          case 194: {
            if (tempSimGameDaysElapsed1_ == null) {
              tempSimGameDaysElapsed1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(tempSimGameDaysElapsed1_);
            break;
          }
          case 202: {
            if (mechTechs1_ == null) {
              mechTechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(mechTechs1_);
            break;
          }
          case 210: {
            if (medTechs1_ == null) {
              medTechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(medTechs1_);
            break;
          }
          case 218: {
            if (mechLabQueue1_ == null) {
              mechLabQueue1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(mechLabQueue1_);
            break;
          }
          case 226: {
            if (medBayQueue1_ == null) {
              medBayQueue1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(medBayQueue1_);
            break;
          }
          case 234: {
            if (workOrderRefs1_ == null) {
              workOrderRefs1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(workOrderRefs1_);
            break;
          }
          case 242: {
            if (tempResultTracker1_ == null) {
              tempResultTracker1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(tempResultTracker1_);
            break;
          }
          case 250: {
            if (curDropship1_ == null) {
              curDropship1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(curDropship1_);
            break;
          }
          // 258 is field 32 with wire type 2, the decoded form of (130, 2). Case values must be
          // the decoded integers, not the first byte on the wire.
          case 258: {
            if (contractBits1_ == null) {
              contractBits1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(contractBits1_);
            break;
          }
          case 266: {
            if (breadcrumb1_ == null) {
              breadcrumb1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(breadcrumb1_);
            break;
          }
          case 274: {
            if (globalContracts1_ == null) {
              globalContracts1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(globalContracts1_);
            break;
          }
          case 282: {
            if (contractScope1_ == null) {
              contractScope1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(contractScope1_);
            break;
          }
          case 288: {
            // Reads the varint as a signed 64-bit value, so the 10-byte form written for a
            // negative Timestamp1 comes back as the same negative number.
            Timestamp1 = input.ReadInt64();
            break;
          }
          case 296: {
            Version1 = input.ReadInt32();
            break;
          }
          case 306: {
            TestMetaDataGUID1 = input.ReadString();
            break;
          }
          case 314: {
            InstanceGUID1 = input.ReadString();
            break;
          }
          case 320: {
            // Tag 320 is field 40 with wire type 0. ReadBool treats any non-zero varint as true,
            // so a byte value of 2 from another writer is still read as true.
            IsCampaign1 = input.ReadBool();
            break;
          }
          case 330: {
            if (saveType1_ == null) {
              saveType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(saveType1_);
            break;
          }
          case 338: {
            CurrentSystemName1 = input.ReadString();
            break;
          }
          case 346: {
            if (commander1_ == null) {
              commander1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(commander1_);
            break;
          }
          case 354: {
            if (simGameContext1_ == null) {
              simGameContext1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(simGameContext1_);
            break;
          }
          case 362: {
            // ReadBytes returns a new ByteString holding exactly the length-prefixed bytes. The
            // setter then rejects null, which cannot occur here.
            ReferenceClasses1 = input.ReadBytes();
            break;
          }
          case 370: {
            if (activeTravelPath1_ == null) {
              activeTravelPath1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(activeTravelPath1_);
            break;
          }
          case 376: {
            TravelIndex1 = input.ReadInt32();
            break;
          }
          case 386: {
            if (metaDataCommander1_ == null) {
              metaDataCommander1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(metaDataCommander1_);
            break;
          }
          case 394: {
            if (heraldry1_ == null) {
              heraldry1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(heraldry1_);
            break;
          }
          case 400: {
            TravelStatus1 = input.ReadInt32();
            break;
          }
          case 408: {
            PrevTravelStatus1 = input.ReadInt32();
            break;
          }
          case 418: {
            ActiveEventID1 = input.ReadString();
            break;
          }
          case 424: {
            ActiveEventOptionIndex1 = input.ReadInt32();
            break;
          }
          case 432: {
            ActiveEventResultSetIndex1 = input.ReadInt32();
            break;
          }
          case 442: {
            if (repairStateKeys1_ == null) {
              repairStateKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(repairStateKeys1_);
            break;
          }
          case 450: {
            if (repairStateValues1_ == null) {
              repairStateValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(repairStateValues1_);
            break;
          }
          case 458: {
            if (usedRoninIDs1_ == null) {
              usedRoninIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(usedRoninIDs1_);
            break;
          }
          case 466: {
            if (characterList1_ == null) {
              characterList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(characterList1_);
            break;
          }
          case 474: {
            if (characterStatus1_ == null) {
              characterStatus1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(characterStatus1_);
            break;
          }
          case 482: {
            if (mapDiscardPile1_ == null) {
              mapDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(mapDiscardPile1_);
            break;
          }
          case 490: {
            if (contractDiscardPile1_ == null) {
              contractDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(contractDiscardPile1_);
            break;
          }
          case 498: {
            if (purchasedShipUpgrades1_ == null) {
              purchasedShipUpgrades1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(purchasedShipUpgrades1_);
            break;
          }
          case 504: {
            // Tag 504 is 63 << 3 | 0. ReadUInt32 keeps the low 32 bits of the varint, so the value
            // written by WriteUInt32 comes back unchanged.
            UIDCount1 = input.ReadUInt32();
            break;
          }
          case 514: {
            if (pilotGenCallsignDiscardPile1_ == null) {
              pilotGenCallsignDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(pilotGenCallsignDiscardPile1_);
            break;
          }
          case 522: {
            if (pilotGenVoiceDiscardPile1_ == null) {
              pilotGenVoiceDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(pilotGenVoiceDiscardPile1_);
            break;
          }
          case 530: {
            if (pilotGenPortraitDiscardPile1_ == null) {
              pilotGenPortraitDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(pilotGenPortraitDiscardPile1_);
            break;
          }
          case 536: {
            AllowDebug1 = input.ReadBool();
            break;
          }
          case 544: {
            PreviouslyAttachedHeadState1 = input.ReadBool();
            break;
          }
          case 554: {
            if (ignoredContractEmployers1_ == null) {
              ignoredContractEmployers1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(ignoredContractEmployers1_);
            break;
          }
          case 562: {
            if (ignoredContractTargets1_ == null) {
              ignoredContractTargets1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(ignoredContractTargets1_);
            break;
          }
          case 570: {
            if (lastUsedMechs1_ == null) {
              lastUsedMechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(lastUsedMechs1_);
            break;
          }
          case 578: {
            if (lastUsedPilots1_ == null) {
              lastUsedPilots1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(lastUsedPilots1_);
            break;
          }
          case 586: {
            if (displayedFactions1_ == null) {
              displayedFactions1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(displayedFactions1_);
            break;
          }
          case 594: {
            if (conversationIDRefsWeHaveSelected1_ == null) {
              conversationIDRefsWeHaveSelected1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(conversationIDRefsWeHaveSelected1_);
            break;
          }
          case 602: {
            ActiveContractName1 = input.ReadString();
            break;
          }
          case 608: {
            IsIronmanCampaign1 = input.ReadBool();
            break;
          }
          case 618: {
            if (constantOverrides1_ == null) {
              constantOverrides1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(constantOverrides1_);
            break;
          }
          case 626: {
            if (difficultySettings1_ == null) {
              difficultySettings1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(difficultySettings1_);
            break;
          }
          case 632: {
            // FailedCampaign1 is tag 632, which is 79 << 3. Once read as true, it stays true
            // unless a later occurrence of the same tag carries false.
            FailedCampaign1 = input.ReadBool();
            break;
          }
          case 642: {
            if (factionDefContainerValues1_ == null) {
              factionDefContainerValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(factionDefContainerValues1_);
            break;
          }
          case 650: {
            if (factionDefContainerTags1_ == null) {
              factionDefContainerTags1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(factionDefContainerTags1_);
            break;
          }
          case 658: {
            if (flashpointDiscardPile1_ == null) {
              flashpointDiscardPile1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(flashpointDiscardPile1_);
            break;
          }
          case 666: {
            if (activeFlashpointList1_ == null) {
              activeFlashpointList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(activeFlashpointList1_);
            break;
          }
          case 674: {
            InProgressFlashpoint1 = input.ReadString();
            break;
          }
          case 680: {
            // Tags 680, 688 and 696 are fields 85 to 87 as varints. Each cooldown flag is read on
            // its own, so the stream can hold any mix of them.
            InFlashpointCooldownHasValue1 = input.ReadBool();
            break;
          }
          case 688: {
            FlashpointCooldownDaysHasValue1 = input.ReadBool();
            break;
          }
          case 696: {
            InFlashpointCooldown1 = input.ReadBool();
            break;
          }
          case 704: {
            // FlashpointCooldownDays1 is tag 704, which is 88 << 3. Its value is accepted whatever
            // the two HasValue flags were read as.
            FlashpointCooldownDays1 = input.ReadInt32();
            break;
          }
          case 714: {
            if (whitelistedRonin1_ == null) {
              whitelistedRonin1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(whitelistedRonin1_);
            break;
          }
          case 720: {
            CareerMode1 = input.ReadBool();
            break;
          }
          case 730: {
            if (availableFlashpointList1_ == null) {
              availableFlashpointList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(availableFlashpointList1_);
            break;
          }
          case 738: {
            ActiveFlashpoint1 = input.ReadString();
            break;
          }
          case 746: {
            if (simGameMode1_ == null) {
              simGameMode1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(simGameMode1_);
            break;
          }
          case 754: {
            if (alliedFactions1_ == null) {
              alliedFactions1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(alliedFactions1_);
            break;
          }
          case 762: {
            if (visitedStarSystems1_ == null) {
              visitedStarSystems1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(visitedStarSystems1_);
            break;
          }
          case 768: {
            // Tag 768 is field 96, the decoded form of the bytes (128, 6). It is read as int32
            // whatever the bytes stand for.
            CareerModeFlashpointStartDate1 = input.ReadInt32();
            break;
          }
          case 778: {
            if (careerModeEndAlliedFactions1_ == null) {
              careerModeEndAlliedFactions1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(careerModeEndAlliedFactions1_);
            break;
          }
          case 784: {
            CareerModeLocked1 = input.ReadBool();
            break;
          }
          case 794: {
            if (completedFlashpoints1_ == null) {
              completedFlashpoints1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(completedFlashpoints1_);
            break;
          }
          case 802: {
            // Tag 802 is field 100, the last field. A tag above this value, or one from a field
            // added later by another writer, falls to the default case and is skipped.
            CampaignStartDate1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion
