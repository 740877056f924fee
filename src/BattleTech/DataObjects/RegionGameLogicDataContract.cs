/*
 * Holds region state as a Google.Protobuf message of 29 fields: strings, floats, bools, one byte
 * string, and nested messages of the NestedClass, FlattenedArray and EnumMember types. Data comes
 * in through the property setters, the copy constructor, MergeFrom of another instance, or
 * MergeFrom of a CodedInputStream, which Parser drives. It goes out through WriteTo, and
 * CalculateSize must predict WriteTo's byte count exactly. Each of these paths skips a field that
 * holds its default (empty string or bytes, 0F, false, or a null message), so a default is never
 * written and reads back the same as an absent field. Equals, GetHashCode, the copy constructor,
 * WriteTo, CalculateSize and both MergeFrom overloads each walk the full field list, so a new
 * field must be added to all of them together.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// Implements IMessage of itself, so library code can parse, merge, size and write it through the
  /// generic interface. All state lives in the private fields below. There is no store for
  /// unrecognized fields, so unknown input is dropped rather than kept.
  /// </summary>
  public sealed class RegionGameLogicDataContract : pb::IMessage<RegionGameLogicDataContract> {
    /// <summary>
    /// One shared parser for the type. Its factory makes a blank instance; parsing through it
    /// creates that instance and then fills it through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<RegionGameLogicDataContract> _parser = new pb::MessageParser<RegionGameLogicDataContract>(() => new RegionGameLogicDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RegionGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by position 126 in the message list of
      // DataObjectsReflection.Descriptor. The result is right only while that list keeps this type
      // at that index.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[126]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface member returns the same static descriptor, so code holding only an
      // IMessage sees the same metadata as code using the type directly.
      get { return Descriptor; }
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 1;
    /// <summary>
    /// Strings start as "" rather than null, and their setters reject null, so the rest of the
    /// class can read .Length without null checks.
    /// </summary>
    private string encounterObjectGuid1_ = "";

    /// <summary>Field number for the "EncounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 2;
    /// <summary>
    /// Message-typed fields start as null, and null means "not present" throughout. WriteTo and
    /// CalculateSize skip them, both MergeFrom overloads create them on demand, and Equals treats
    /// null and an empty instance as different.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;

    /// <summary>Field number for the "RegionPointList1" field.</summary>
    public const int RegionPointList1FieldNumber = 3;
    /// <summary>
    /// Follows the same null-means-absent rule as the other message-typed fields.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray regionPointList1_;

    /// <summary>Field number for the "Bottom1" field.</summary>
    public const int Bottom1FieldNumber = 4;
    /// <summary>
    /// A 0F value is the default and is never serialized. Negative zero also compares equal to 0F,
    /// so it is skipped too and reads back as 0F.
    /// </summary>
    private float bottom1_;

    /// <summary>Field number for the "Top1" field.</summary>
    public const int Top1FieldNumber = 5;
    private float top1_;

    /// <summary>Field number for the "Position1" field.</summary>
    public const int Position1FieldNumber = 6;
    private global::BattleTech.DataObjects.NestedClass position1_;

    /// <summary>Field number for the "LocalPosition1" field.</summary>
    public const int LocalPosition1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;

    /// <summary>Field number for the "Rotation1" field.</summary>
    public const int Rotation1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass rotation1_;

    /// <summary>Field number for the "EncounterObjectName1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 9;
    private string encounterObjectName1_ = "";

    /// <summary>Field number for the "RegionVersion1" field.</summary>
    public const int RegionVersion1FieldNumber = 10;
    /// <summary>
    /// Held as a nested EnumMember message rather than a C# enum. It follows the null rules of
    /// message fields and is written with a length-delimited tag.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember regionVersion1_;

    /// <summary>Field number for the "Radius1" field.</summary>
    public const int Radius1FieldNumber = 11;
    private float radius1_;

    /// <summary>Field number for the "RegionDisplayType1" field.</summary>
    public const int RegionDisplayType1FieldNumber = 12;
    private global::BattleTech.DataObjects.EnumMember regionDisplayType1_;

    /// <summary>Field number for the "BuildingGuidsInRegion1" field.</summary>
    public const int BuildingGuidsInRegion1FieldNumber = 13;
    private global::BattleTech.DataObjects.FlattenedArray buildingGuidsInRegion1_;

    /// <summary>Field number for the "ObjectiveRefList1" field.</summary>
    public const int ObjectiveRefList1FieldNumber = 14;
    private global::BattleTech.DataObjects.FlattenedArray objectiveRefList1_;

    /// <summary>Field number for the "DrawRegionDisplayType1" field.</summary>
    public const int DrawRegionDisplayType1FieldNumber = 15;
    private global::BattleTech.DataObjects.EnumMember drawRegionDisplayType1_;

    /// <summary>Field number for the "AlwaysShowRegionWhenActive1" field.</summary>
    public const int AlwaysShowRegionWhenActive1FieldNumber = 16;
    /// <summary>
    /// Field 16 is the first field number above 15, and from here on every tag takes two bytes on
    /// the wire.
    /// </summary>
    private bool alwaysShowRegionWhenActive1_;

    /// <summary>Field number for the "MachineBytes1" field.</summary>
    public const int MachineBytes1FieldNumber = 17;
    /// <summary>
    /// Starts as ByteString.Empty, never null. ByteString is immutable, so the copy constructor and
    /// MergeFrom share the instance instead of copying the bytes.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;

    /// <summary>Field number for the "MessageMemory1" field.</summary>
    public const int MessageMemory1FieldNumber = 18;
    /// <summary>
    /// Another nested message using the null-means-absent rule. Its presence is independent of the
    /// SavedMessageMemory1 bool; neither field is set from the other in this class.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;

    /// <summary>Field number for the "SubscribedToSignals1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 19;
    private bool subscribedToSignals1_;

    /// <summary>Field number for the "SubscribedToMessages1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 20;
    private bool subscribedToMessages1_;

    /// <summary>Field number for the "AppliedTerrainMask1" field.</summary>
    public const int AppliedTerrainMask1FieldNumber = 21;
    private bool appliedTerrainMask1_;

    /// <summary>Field number for the "Active1" field.</summary>
    public const int Active1FieldNumber = 22;
    private bool active1_;

    /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 23;
    private bool savedMessageMemory1_;

    /// <summary>Field number for the "BuiltItemRegistry1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 24;
    private bool builtItemRegistry1_;

    /// <summary>Field number for the "ShowPreviewOfRegion1" field.</summary>
    public const int ShowPreviewOfRegion1FieldNumber = 25;
    private bool showPreviewOfRegion1_;

    /// <summary>Field number for the "RegionDefId1" field.</summary>
    public const int RegionDefId1FieldNumber = 26;
    /// <summary>
    /// The last four fields are strings with numbers 26 to 29, so each uses a two-byte tag and the
    /// non-null rule of the string setters.
    /// </summary>
    private string regionDefId1_ = "";

    /// <summary>Field number for the "DrawRegionDefIdDisplay1" field.</summary>
    public const int DrawRegionDefIdDisplay1FieldNumber = 27;
    private string drawRegionDefIdDisplay1_ = "";

    /// <summary>Field number for the "OverrideFutureRegionLabel1" field.</summary>
    public const int OverrideFutureRegionLabel1FieldNumber = 28;
    private string overrideFutureRegionLabel1_ = "";

    /// <summary>Field number for the "OverrideActiveRegionLabel1" field.</summary>
    public const int OverrideActiveRegionLabel1FieldNumber = 29;
    private string overrideActiveRegionLabel1_ = "";

    /// <summary>
    /// Leaves every field at its default: empty strings and bytes, 0F, false and null messages.
    /// Parser and the copy constructor both start from this state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RegionGameLogicDataContract() {
    }

    /// <summary>
    /// Copy constructor. It runs the empty constructor first, then copies each field. Nested
    /// messages are deep-copied through their own Clone, and a null stays null. Strings and the
    /// ByteString are shared because they are immutable. Floats and bools are copied by value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RegionGameLogicDataContract(RegionGameLogicDataContract other) : this() {
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      // The field is null-checked first, and only then is the property read and cloned, so an
      // absent field is never dereferenced.
      encounterTags1_ = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      regionPointList1_ = other.regionPointList1_ != null ? other.RegionPointList1.Clone() : null;
      bottom1_ = other.bottom1_;
      top1_ = other.top1_;
      position1_ = other.position1_ != null ? other.Position1.Clone() : null;
      localPosition1_ = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      rotation1_ = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      regionVersion1_ = other.regionVersion1_ != null ? other.RegionVersion1.Clone() : null;
      radius1_ = other.radius1_;
      regionDisplayType1_ = other.regionDisplayType1_ != null ? other.RegionDisplayType1.Clone() : null;
      buildingGuidsInRegion1_ = other.buildingGuidsInRegion1_ != null ? other.BuildingGuidsInRegion1.Clone() : null;
      objectiveRefList1_ = other.objectiveRefList1_ != null ? other.ObjectiveRefList1.Clone() : null;
      drawRegionDisplayType1_ = other.drawRegionDisplayType1_ != null ? other.DrawRegionDisplayType1.Clone() : null;
      alwaysShowRegionWhenActive1_ = other.alwaysShowRegionWhenActive1_;
      // The ByteString reference is shared, not duplicated, which is enough because its contents
      // cannot change.
      machineBytes1_ = other.machineBytes1_;
      messageMemory1_ = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      appliedTerrainMask1_ = other.appliedTerrainMask1_;
      active1_ = other.active1_;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
      showPreviewOfRegion1_ = other.showPreviewOfRegion1_;
      regionDefId1_ = other.regionDefId1_;
      drawRegionDefIdDisplay1_ = other.drawRegionDefIdDisplay1_;
      overrideFutureRegionLabel1_ = other.overrideFutureRegionLabel1_;
      overrideActiveRegionLabel1_ = other.overrideActiveRegionLabel1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RegionGameLogicDataContract Clone() {
      // Produces an independent deep copy through the copy constructor, so changing a nested
      // message of the clone leaves this instance untouched.
      return new RegionGameLogicDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null. To clear the field, assign "", which
        // is also the value WriteTo treats as absent.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        // Accepts null, which clears the field: a null nested message is then left out of WriteTo,
        // CalculateSize and GetHashCode.
        encounterTags1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray RegionPointList1 {
      get { return regionPointList1_; }
      set {
        regionPointList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Bottom1 {
      get { return bottom1_; }
      set {
        // No range check is made. NaN and infinities are stored and serialized as given.
        bottom1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Top1 {
      get { return top1_; }
      set {
        top1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember RegionVersion1 {
      get { return regionVersion1_; }
      set {
        regionVersion1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Radius1 {
      get { return radius1_; }
      set {
        radius1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember RegionDisplayType1 {
      get { return regionDisplayType1_; }
      set {
        regionDisplayType1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray BuildingGuidsInRegion1 {
      get { return buildingGuidsInRegion1_; }
      set {
        buildingGuidsInRegion1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ObjectiveRefList1 {
      get { return objectiveRefList1_; }
      set {
        objectiveRefList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember DrawRegionDisplayType1 {
      get { return drawRegionDisplayType1_; }
      set {
        drawRegionDisplayType1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AlwaysShowRegionWhenActive1 {
      get { return alwaysShowRegionWhenActive1_; }
      set {
        alwaysShowRegionWhenActive1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        // Null is rejected; assign ByteString.Empty to clear the field instead.
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AppliedTerrainMask1 {
      get { return appliedTerrainMask1_; }
      set {
        appliedTerrainMask1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Active1 {
      get { return active1_; }
      set {
        active1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShowPreviewOfRegion1 {
      get { return showPreviewOfRegion1_; }
      set {
        showPreviewOfRegion1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RegionDefId1 {
      get { return regionDefId1_; }
      set {
        regionDefId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DrawRegionDefIdDisplay1 {
      get { return drawRegionDefIdDisplay1_; }
      set {
        drawRegionDefIdDisplay1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OverrideFutureRegionLabel1 {
      get { return overrideFutureRegionLabel1_; }
      set {
        overrideFutureRegionLabel1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OverrideActiveRegionLabel1 {
      get { return overrideActiveRegionLabel1_; }
      set {
        overrideActiveRegionLabel1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The 'as' cast yields null for any other type, and the typed overload then returns false.
      return Equals(other as RegionGameLogicDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RegionGameLogicDataContract other) {
      // A null argument is never equal. The reference check that follows saves the field walk when
      // both sides are the same object.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      // object.Equals returns true when both sides are null and false when only one is, and
      // otherwise calls the nested type's Equals. So an unset message never equals a set but empty
      // one.
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(RegionPointList1, other.RegionPointList1)) return false;
      // Floats are compared with ==, so 0F equals -0F and NaN equals nothing. Two distinct
      // instances holding NaN here therefore compare unequal.
      if (Bottom1 != other.Bottom1) return false;
      if (Top1 != other.Top1) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      if (!object.Equals(RegionVersion1, other.RegionVersion1)) return false;
      if (Radius1 != other.Radius1) return false;
      if (!object.Equals(RegionDisplayType1, other.RegionDisplayType1)) return false;
      if (!object.Equals(BuildingGuidsInRegion1, other.BuildingGuidsInRegion1)) return false;
      if (!object.Equals(ObjectiveRefList1, other.ObjectiveRefList1)) return false;
      if (!object.Equals(DrawRegionDisplayType1, other.DrawRegionDisplayType1)) return false;
      if (AlwaysShowRegionWhenActive1 != other.AlwaysShowRegionWhenActive1) return false;
      // ByteString overloads the equality operators to compare contents, so two separate instances
      // with the same bytes are equal here.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (AppliedTerrainMask1 != other.AppliedTerrainMask1) return false;
      if (Active1 != other.Active1) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      if (ShowPreviewOfRegion1 != other.ShowPreviewOfRegion1) return false;
      if (RegionDefId1 != other.RegionDefId1) return false;
      if (DrawRegionDefIdDisplay1 != other.DrawRegionDefIdDisplay1) return false;
      if (OverrideFutureRegionLabel1 != other.OverrideFutureRegionLabel1) return false;
      if (OverrideActiveRegionLabel1 != other.OverrideActiveRegionLabel1) return false;
      // Reached only when all 29 fields match, checked in field-number order.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that holds a non-default value. A default
      // field adds nothing, so two instances that Equals accepts get the same hash. Because XOR is
      // order-free, the order of the checks does not change the result.
      int hash = 1;
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      // Tests the backing field for null before calling the property, so an absent nested message
      // is skipped instead of dereferenced.
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (regionPointList1_ != null) hash ^= RegionPointList1.GetHashCode();
      if (Bottom1 != 0F) hash ^= Bottom1.GetHashCode();
      if (Top1 != 0F) hash ^= Top1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (regionVersion1_ != null) hash ^= RegionVersion1.GetHashCode();
      if (Radius1 != 0F) hash ^= Radius1.GetHashCode();
      if (regionDisplayType1_ != null) hash ^= RegionDisplayType1.GetHashCode();
      if (buildingGuidsInRegion1_ != null) hash ^= BuildingGuidsInRegion1.GetHashCode();
      if (objectiveRefList1_ != null) hash ^= ObjectiveRefList1.GetHashCode();
      if (drawRegionDisplayType1_ != null) hash ^= DrawRegionDisplayType1.GetHashCode();
      if (AlwaysShowRegionWhenActive1 != false) hash ^= AlwaysShowRegionWhenActive1.GetHashCode();
      // An empty ByteString is skipped, matching the default rule used for strings.
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (AppliedTerrainMask1 != false) hash ^= AppliedTerrainMask1.GetHashCode();
      if (Active1 != false) hash ^= Active1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      if (ShowPreviewOfRegion1 != false) hash ^= ShowPreviewOfRegion1.GetHashCode();
      if (RegionDefId1.Length != 0) hash ^= RegionDefId1.GetHashCode();
      if (DrawRegionDefIdDisplay1.Length != 0) hash ^= DrawRegionDefIdDisplay1.GetHashCode();
      if (OverrideFutureRegionLabel1.Length != 0) hash ^= OverrideFutureRegionLabel1.GetHashCode();
      if (OverrideActiveRegionLabel1.Length != 0) hash ^= OverrideActiveRegionLabel1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter, for logs and
      // debugging output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes the fields in ascending field-number order, each block writing a precomputed tag
      // and then the value. A tag is (field number << 3) | wire type, varint-encoded. Each block
      // is guarded by the same default test CalculateSize uses.
      if (EncounterObjectGuid1.Length != 0) {
        // Field 1, wire type 2 (length-delimited): (1 << 3) | 2 = 10, a single byte.
        output.WriteRawTag(10);
        output.WriteString(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        // (2 << 3) | 2 = 18. WriteMessage writes a length prefix and then the body, so an empty
        // but non-null nested message still costs two bytes: 18 and then 0.
        output.WriteRawTag(18);
        output.WriteMessage(EncounterTags1);
      }
      if (regionPointList1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(RegionPointList1);
      }
      if (Bottom1 != 0F) {
        // Wire type 5 (fixed 32-bit) for floats: (4 << 3) | 5 = 37, followed by four bytes.
        output.WriteRawTag(37);
        output.WriteFloat(Bottom1);
      }
      if (Top1 != 0F) {
        output.WriteRawTag(45);
        output.WriteFloat(Top1);
      }
      if (position1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Position1);
      }
      if (localPosition1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(LocalPosition1);
      }
      if (rotation1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(EncounterObjectName1);
      }
      if (regionVersion1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(RegionVersion1);
      }
      if (Radius1 != 0F) {
        // (11 << 3) | 5 = 93, still below 128, so the tag is one byte.
        output.WriteRawTag(93);
        output.WriteFloat(Radius1);
      }
      if (regionDisplayType1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(RegionDisplayType1);
      }
      if (buildingGuidsInRegion1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(BuildingGuidsInRegion1);
      }
      if (objectiveRefList1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(ObjectiveRefList1);
      }
      if (drawRegionDisplayType1_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(DrawRegionDisplayType1);
      }
      if (AlwaysShowRegionWhenActive1 != false) {
        // Field 16 with wire type 0 (varint): (16 << 3) | 0 = 128. As a varint that needs two
        // bytes, 0x80 and then 0x01, which is why two raw bytes are passed.
        output.WriteRawTag(128, 1);
        output.WriteBool(AlwaysShowRegionWhenActive1);
      }
      if (MachineBytes1.Length != 0) {
        // (17 << 3) | 2 = 138, so the low seven bits with the continuation bit make 0x8A, followed
        // by 0x01.
        output.WriteRawTag(138, 1);
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        output.WriteRawTag(152, 1);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(SubscribedToMessages1);
      }
      if (AppliedTerrainMask1 != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(AppliedTerrainMask1);
      }
      if (Active1 != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(Active1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(184, 1);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1 != false) {
        output.WriteRawTag(192, 1);
        output.WriteBool(BuiltItemRegistry1);
      }
      if (ShowPreviewOfRegion1 != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(ShowPreviewOfRegion1);
      }
      if (RegionDefId1.Length != 0) {
        // (26 << 3) | 2 = 210, encoded as 0xD2 and then 0x01.
        output.WriteRawTag(210, 1);
        output.WriteString(RegionDefId1);
      }
      if (DrawRegionDefIdDisplay1.Length != 0) {
        output.WriteRawTag(218, 1);
        output.WriteString(DrawRegionDefIdDisplay1);
      }
      if (OverrideFutureRegionLabel1.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(OverrideFutureRegionLabel1);
      }
      if (OverrideActiveRegionLabel1.Length != 0) {
        // The highest tag here: (29 << 3) | 2 = 234, encoded as 0xEA and then 0x01.
        output.WriteRawTag(234, 1);
        output.WriteString(OverrideActiveRegionLabel1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must agree with WriteTo byte for byte: the library uses this count to write the length
      // prefix when this message is nested in another, so any mismatch corrupts the surrounding
      // data. Each field adds its tag length (1 byte for fields 1 to 15, 2 bytes from field 16)
      // plus its value size.
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For "abc" that gives 1
        // + 3, so the field adds 5 in total.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        // ComputeMessageSize counts the nested message's length prefix plus its body, so an empty
        // nested message adds 1 + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
      if (regionPointList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RegionPointList1);
      }
      if (Bottom1 != 0F) {
        // A float always takes four bytes on the wire, so with its one-byte tag the field adds
        // exactly 5.
        size += 1 + 4;
      }
      if (Top1 != 0F) {
        size += 1 + 4;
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
      if (regionVersion1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RegionVersion1);
      }
      if (Radius1 != 0F) {
        size += 1 + 4;
      }
      if (regionDisplayType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RegionDisplayType1);
      }
      if (buildingGuidsInRegion1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BuildingGuidsInRegion1);
      }
      if (objectiveRefList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ObjectiveRefList1);
      }
      if (drawRegionDisplayType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DrawRegionDisplayType1);
      }
      if (AlwaysShowRegionWhenActive1 != false) {
        // Two tag bytes plus one varint byte for true make 3 bytes. A false value is never
        // written, so it adds nothing.
        size += 2 + 1;
      }
      if (MachineBytes1.Length != 0) {
        // ComputeBytesSize counts the length prefix plus the raw bytes, under a two-byte tag.
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        size += 2 + 1;
      }
      if (SubscribedToMessages1 != false) {
        size += 2 + 1;
      }
      if (AppliedTerrainMask1 != false) {
        size += 2 + 1;
      }
      if (Active1 != false) {
        size += 2 + 1;
      }
      if (SavedMessageMemory1 != false) {
        size += 2 + 1;
      }
      if (BuiltItemRegistry1 != false) {
        size += 2 + 1;
      }
      if (ShowPreviewOfRegion1 != false) {
        size += 2 + 1;
      }
      if (RegionDefId1.Length != 0) {
        // Same string rule as field 1, but with a two-byte tag: "abc" here adds 2 + 1 + 3 = 6.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(RegionDefId1);
      }
      if (DrawRegionDefIdDisplay1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DrawRegionDefIdDisplay1);
      }
      if (OverrideFutureRegionLabel1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OverrideFutureRegionLabel1);
      }
      if (OverrideActiveRegionLabel1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OverrideActiveRegionLabel1);
      }
      // The total for an all-default instance is 0, matching WriteTo, which then writes nothing.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RegionGameLogicDataContract other) {
      // Merging from null does nothing.
      if (other == null) {
        return;
      }
      // A scalar is copied only when the other side holds a non-default value. A default there can
      // never clear a value here: merging an instance whose EncounterObjectGuid1 is "" keeps this
      // one's string.
      if (other.EncounterObjectGuid1.Length != 0) {
        // The assignment goes through the setter, but the value is already known to be non-null.
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      if (other.encounterTags1_ != null) {
        // An empty instance is created first and then merged into, so this message never holds a
        // reference to the other message's nested object.
        if (encounterTags1_ == null) {
          encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        // Merges field by field into the existing nested message instead of replacing it, so any
        // values set here that the other side leaves at default survive.
        EncounterTags1.MergeFrom(other.EncounterTags1);
      }
      if (other.regionPointList1_ != null) {
        if (regionPointList1_ == null) {
          regionPointList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        RegionPointList1.MergeFrom(other.RegionPointList1);
      }
      if (other.Bottom1 != 0F) {
        // Float merge uses the same non-default test, so an incoming 0F or -0F leaves Bottom1
        // unchanged.
        Bottom1 = other.Bottom1;
      }
      if (other.Top1 != 0F) {
        Top1 = other.Top1;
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
      if (other.regionVersion1_ != null) {
        if (regionVersion1_ == null) {
          regionVersion1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        RegionVersion1.MergeFrom(other.RegionVersion1);
      }
      if (other.Radius1 != 0F) {
        Radius1 = other.Radius1;
      }
      if (other.regionDisplayType1_ != null) {
        if (regionDisplayType1_ == null) {
          regionDisplayType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        RegionDisplayType1.MergeFrom(other.RegionDisplayType1);
      }
      if (other.buildingGuidsInRegion1_ != null) {
        if (buildingGuidsInRegion1_ == null) {
          buildingGuidsInRegion1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        BuildingGuidsInRegion1.MergeFrom(other.BuildingGuidsInRegion1);
      }
      if (other.objectiveRefList1_ != null) {
        if (objectiveRefList1_ == null) {
          objectiveRefList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ObjectiveRefList1.MergeFrom(other.ObjectiveRefList1);
      }
      if (other.drawRegionDisplayType1_ != null) {
        if (drawRegionDisplayType1_ == null) {
          drawRegionDisplayType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DrawRegionDisplayType1.MergeFrom(other.DrawRegionDisplayType1);
      }
      if (other.AlwaysShowRegionWhenActive1 != false) {
        // A false on the other side never resets a true here; bool fields can only be switched on
        // by a merge.
        AlwaysShowRegionWhenActive1 = other.AlwaysShowRegionWhenActive1;
      }
      if (other.MachineBytes1.Length != 0) {
        // The ByteString is shared, not copied, as in the copy constructor.
        MachineBytes1 = other.MachineBytes1;
      }
      if (other.messageMemory1_ != null) {
        if (messageMemory1_ == null) {
          messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
      if (other.SubscribedToSignals1 != false) {
        SubscribedToSignals1 = other.SubscribedToSignals1;
      }
      if (other.SubscribedToMessages1 != false) {
        SubscribedToMessages1 = other.SubscribedToMessages1;
      }
      if (other.AppliedTerrainMask1 != false) {
        AppliedTerrainMask1 = other.AppliedTerrainMask1;
      }
      if (other.Active1 != false) {
        Active1 = other.Active1;
      }
      if (other.SavedMessageMemory1 != false) {
        SavedMessageMemory1 = other.SavedMessageMemory1;
      }
      if (other.BuiltItemRegistry1 != false) {
        BuiltItemRegistry1 = other.BuiltItemRegistry1;
      }
      if (other.ShowPreviewOfRegion1 != false) {
        ShowPreviewOfRegion1 = other.ShowPreviewOfRegion1;
      }
      if (other.RegionDefId1.Length != 0) {
        RegionDefId1 = other.RegionDefId1;
      }
      if (other.DrawRegionDefIdDisplay1.Length != 0) {
        DrawRegionDefIdDisplay1 = other.DrawRegionDefIdDisplay1;
      }
      if (other.OverrideFutureRegionLabel1.Length != 0) {
        OverrideFutureRegionLabel1 = other.OverrideFutureRegionLabel1;
      }
      if (other.OverrideActiveRegionLabel1.Length != 0) {
        OverrideActiveRegionLabel1 = other.OverrideActiveRegionLabel1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        // Dispatch is on the whole tag, field number and wire type together. A known field number
        // arriving with another wire type does not match any case and falls to the default branch.
        switch(tag) {
          default:
            // SkipLastField steps over an unknown or mismatched field. Its data is discarded, so
            // fields this class does not know are lost on a read and write round trip.
            input.SkipLastField();
            break;
          case 10: {
            // For scalars, a later occurrence of the same tag overwrites an earlier one, so the
            // last value in the stream wins.
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 18: {
            // The nested message is created only if absent, and ReadMessage then merges into it.
            // Repeated occurrences of the tag therefore combine instead of replacing each other.
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 26: {
            if (regionPointList1_ == null) {
              regionPointList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(regionPointList1_);
            break;
          }
          case 37: {
            // Reads the four fixed bytes that follow tag 37.
            Bottom1 = input.ReadFloat();
            break;
          }
          case 45: {
            Top1 = input.ReadFloat();
            break;
          }
          case 50: {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 58: {
            if (localPosition1_ == null) {
              localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(localPosition1_);
            break;
          }
          case 66: {
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          case 74: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 82: {
            if (regionVersion1_ == null) {
              regionVersion1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(regionVersion1_);
            break;
          }
          case 93: {
            Radius1 = input.ReadFloat();
            break;
          }
          case 98: {
            if (regionDisplayType1_ == null) {
              regionDisplayType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(regionDisplayType1_);
            break;
          }
          case 106: {
            if (buildingGuidsInRegion1_ == null) {
              buildingGuidsInRegion1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(buildingGuidsInRegion1_);
            break;
          }
          case 114: {
            if (objectiveRefList1_ == null) {
              objectiveRefList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(objectiveRefList1_);
            break;
          }
          case 122: {
            if (drawRegionDisplayType1_ == null) {
              drawRegionDisplayType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(drawRegionDisplayType1_);
            break;
          }
          case 128: {
            // The two-byte tag 0x80 0x01 comes back from ReadTag as the single value 128, so the
            // case label uses the decoded number rather than the raw bytes.
            AlwaysShowRegionWhenActive1 = input.ReadBool();
            break;
          }
          case 138: {
            // ReadBytes returns a new ByteString, which the setter stores after its null check.
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 146: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // Merges into the existing MessageMemory1 instance if one is already there, as with
            // the other nested messages.
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 152: {
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 160: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 168: {
            AppliedTerrainMask1 = input.ReadBool();
            break;
          }
          case 176: {
            Active1 = input.ReadBool();
            break;
          }
          case 184: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 192: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
          case 200: {
            ShowPreviewOfRegion1 = input.ReadBool();
            break;
          }
          case 210: {
            // The decoded tag 210 for field 26, the first of the four trailing string fields.
            RegionDefId1 = input.ReadString();
            break;
          }
          case 218: {
            DrawRegionDefIdDisplay1 = input.ReadString();
            break;
          }
          case 226: {
            OverrideFutureRegionLabel1 = input.ReadString();
            break;
          }
          case 234: {
            // Tag 234 for field 29 is the last known case. Anything higher falls to the default
            // branch and is skipped.
            OverrideActiveRegionLabel1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}

#endregion Designer generated code
