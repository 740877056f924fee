#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  #region Messages
  /// <summary>
  /// Message with eight fields numbered 1 to 8: four strings, two int32 values and two nested
  /// NestedClass messages. Equality, hashing, writing, sizing and both merges all walk the fields
  /// in the same field-number order.
  /// </summary>
  public sealed class PilotableActorDefDataContract : pb::IMessage<PilotableActorDefDataContract> {
    /// <summary>
    /// Shared parser whose factory yields a fresh empty instance for each parse, so parsed messages
    /// never share state with one another.
    /// </summary>
    private static readonly pb::MessageParser<PilotableActorDefDataContract> _parser = new pb::MessageParser<PilotableActorDefDataContract>(() => new PilotableActorDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PilotableActorDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up entry 366 of the file descriptor's message list; this index has to match where
      // this message sits in that list, or reflection and JSON formatting will describe the wrong
      // type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[366]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PilotableActorDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PilotableActorDefDataContract(PilotableActorDefDataContract other) : this() {
      // Strings and ints are assigned directly, which is enough because both are immutable. The
      // two nested messages below are cloned so that a change to the copy's nested data cannot
      // reach the original.
      chassisID1_ = other.chassisID1_;
      battleValue1_ = other.battleValue1_;
      version1_ = other.version1_;
      // A null nested message stays null in the copy, which keeps the field absent instead of
      // creating an empty one that would then be serialized.
      Description1 = other.description1_ != null ? other.Description1.Clone() : null;
      heraldryID1_ = other.heraldryID1_;
      gUID1_ = other.gUID1_;
      paintTextureID1_ = other.paintTextureID1_;
      RequiredToSpawnCompanyTags1 = other.requiredToSpawnCompanyTags1_ != null ? other.RequiredToSpawnCompanyTags1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PilotableActorDefDataContract Clone() {
      // Deep copy through the copy constructor; string contents are shared, nested messages are
      // duplicated.
      return new PilotableActorDefDataContract(this);
    }

    /// <summary>Field number for the "ChassisID1" field.</summary>
    public const int ChassisID1FieldNumber = 1;
    /// <summary>
    /// Starts as "" rather than null because WriteTo, CalculateSize and GetHashCode call .Length on
    /// it without a null check.
    /// </summary>
    private string chassisID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ChassisID1 {
      get { return chassisID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the never-null rule that
        // the .Length checks rely on; "" is how to clear the field.
        chassisID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BattleValue1" field.</summary>
    public const int BattleValue1FieldNumber = 2;
    private int battleValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BattleValue1 {
      get { return battleValue1_; }
      set {
        battleValue1_ = value;
      }
    }

    /// <summary>Field number for the "Version1" field.</summary>
    public const int Version1FieldNumber = 3;
    private int version1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 4;
    /// <summary>
    /// Null means the field is absent: it is not written, not hashed, and equal only to another
    /// null.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass description1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Description1 {
      get { return description1_; }
      set {
        description1_ = value;
      }
    }

    /// <summary>Field number for the "HeraldryID1" field.</summary>
    public const int HeraldryID1FieldNumber = 5;
    private string heraldryID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HeraldryID1 {
      get { return heraldryID1_; }
      set {
        heraldryID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 6;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PaintTextureID1" field.</summary>
    public const int PaintTextureID1FieldNumber = 7;
    private string paintTextureID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PaintTextureID1 {
      get { return paintTextureID1_; }
      set {
        paintTextureID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RequiredToSpawnCompanyTags1" field.</summary>
    public const int RequiredToSpawnCompanyTags1FieldNumber = 8;
    /// <summary>
    /// Reads of this obsolete-marked property inside the class are what warning 0612 would report.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass requiredToSpawnCompanyTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass RequiredToSpawnCompanyTags1 {
      get { return requiredToSpawnCompanyTags1_; }
      set {
        requiredToSpawnCompanyTags1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A non-matching type, or null, becomes null through `as`, and the typed overload then
      // returns false.
      return Equals(other as PilotableActorDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PilotableActorDefDataContract other) {
      // Null never equals an instance, and a reference to itself is equal without comparing
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings are compared by ordinal content with ==, so "" and an unset field are equal
      // because both hold "".
      if (ChassisID1 != other.ChassisID1) return false;
      if (BattleValue1 != other.BattleValue1) return false;
      if (Version1 != other.Version1) return false;
      // object.Equals treats two nulls as equal and otherwise calls the nested message's own
      // Equals, so nested contents are compared, not references.
      if (!object.Equals(Description1, other.Description1)) return false;
      if (HeraldryID1 != other.HeraldryID1) return false;
      if (GUID1 != other.GUID1) return false;
      if (PaintTextureID1 != other.PaintTextureID1) return false;
      if (!object.Equals(RequiredToSpawnCompanyTags1, other.RequiredToSpawnCompanyTags1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs in only non-default fields, which keeps the hash consistent with Equals, since
      // defaults compare equal. Example: with only BattleValue1 = 5 set, int.GetHashCode returns 5
      // and the hash is 1 ^ 5 = 4.
      int hash = 1;
      if (ChassisID1.Length != 0) hash ^= ChassisID1.GetHashCode();
      if (BattleValue1 != 0) hash ^= BattleValue1.GetHashCode();
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (description1_ != null) hash ^= Description1.GetHashCode();
      if (HeraldryID1.Length != 0) hash ^= HeraldryID1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (PaintTextureID1.Length != 0) hash ^= PaintTextureID1.GetHashCode();
      if (requiredToSpawnCompanyTags1_ != null) hash ^= RequiredToSpawnCompanyTags1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text through the message descriptor, so it relies on the index in Descriptor
      // being correct.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is (field number << 3) | wire type. For ChassisID1, 10 = (1 << 3) | 2, where 2
      // marks a length-prefixed value; it is followed by the UTF-8 byte length and the bytes.
      if (ChassisID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ChassisID1);
      }
      if (BattleValue1 != 0) {
        // 16 = (2 << 3) | 0, where wire type 0 is a varint. A negative int32 is sign-extended and
        // always takes ten bytes.
        output.WriteRawTag(16);
        output.WriteInt32(BattleValue1);
      }
      if (Version1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Version1);
      }
      if (description1_ != null) {
        // 34 = (4 << 3) | 2: the nested message is written as its byte length followed by its own
        // fields, and WriteMessage gets that length from the nested CalculateSize.
        output.WriteRawTag(34);
        output.WriteMessage(Description1);
      }
      if (HeraldryID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(HeraldryID1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(GUID1);
      }
      if (PaintTextureID1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(PaintTextureID1);
      }
      if (requiredToSpawnCompanyTags1_ != null) {
        // 66 = (8 << 3) | 2. The last field uses the largest tag here, and it still fits in a
        // single byte.
        output.WriteRawTag(66);
        output.WriteMessage(RequiredToSpawnCompanyTags1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Has to mirror WriteTo's conditions exactly, because the size it returns is used to
      // allocate buffers and to prefix this message when it is nested. Each field adds 1 for its
      // tag byte, since every tag here is below 128.
      int size = 0;
      if (ChassisID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ChassisID1);
      }
      if (BattleValue1 != 0) {
        // Example: BattleValue1 = 300 needs a two-byte varint, so this adds 1 + 2 = 3. A value of
        // -1 adds 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BattleValue1);
      }
      if (Version1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (description1_ != null) {
        // ComputeMessageSize counts both the length prefix and the nested message's own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description1);
      }
      if (HeraldryID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HeraldryID1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (PaintTextureID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PaintTextureID1);
      }
      if (requiredToSpawnCompanyTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredToSpawnCompanyTags1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PilotableActorDefDataContract other) {
      // Merging from null changes nothing.
      if (other == null) {
        return;
      }
      // Scalars are copied only when the source is non-default, so a merge can never reset a field
      // to ""; a source left at default keeps this instance's value.
      if (other.ChassisID1.Length != 0) {
        ChassisID1 = other.ChassisID1;
      }
      if (other.BattleValue1 != 0) {
        BattleValue1 = other.BattleValue1;
      }
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.description1_ != null) {
        // An empty nested message is created first so the source's fields merge into it, instead
        // of sharing the source's instance. When one already exists, its fields not set in the
        // source survive.
        if (description1_ == null) {
          description1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Description1.MergeFrom(other.Description1);
      }
      if (other.HeraldryID1.Length != 0) {
        HeraldryID1 = other.HeraldryID1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.PaintTextureID1.Length != 0) {
        PaintTextureID1 = other.PaintTextureID1;
      }
      if (other.requiredToSpawnCompanyTags1_ != null) {
        if (requiredToSpawnCompanyTags1_ == null) {
          requiredToSpawnCompanyTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        RequiredToSpawnCompanyTags1.MergeFrom(other.RequiredToSpawnCompanyTags1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested length limit, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed, including a known field number sent with a different wire type,
            // is skipped and dropped. It will not appear if this instance is written out again.
            input.SkipLastField();
            break;
          case 10: {
            // The setter runs again for each occurrence, so when a field number repeats in the
            // input, the last value wins.
            ChassisID1 = input.ReadString();
            break;
          }
          case 16: {
            BattleValue1 = input.ReadInt32();
            break;
          }
          case 24: {
            Version1 = input.ReadInt32();
            break;
          }
          case 34: {
            // Reuses an existing nested instance, so repeated occurrences of field 4, or a prior
            // value, are merged together instead of replaced.
            if (description1_ == null) {
              description1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(description1_);
            break;
          }
          case 42: {
            HeraldryID1 = input.ReadString();
            break;
          }
          case 50: {
            GUID1 = input.ReadString();
            break;
          }
          case 58: {
            PaintTextureID1 = input.ReadString();
            break;
          }
          case 66: {
            if (requiredToSpawnCompanyTags1_ == null) {
              requiredToSpawnCompanyTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requiredToSpawnCompanyTags1_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with twelve fields, all marked obsolete: five nested messages (one NestedClass and
  /// four EnumMember), three strings, two int32 values, one float and one bool. It follows the same
  /// write, size, merge and equality rules as the class above.
  /// </summary>
  public sealed class AmmunitionBoxDefDataContract : pb::IMessage<AmmunitionBoxDefDataContract> {
    private static readonly pb::MessageParser<AmmunitionBoxDefDataContract> _parser = new pb::MessageParser<AmmunitionBoxDefDataContract>(() => new AmmunitionBoxDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AmmunitionBoxDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Entry 367 of the same descriptor list, directly after the pilotable actor message; it has
      // to stay aligned with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[367]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AmmunitionBoxDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AmmunitionBoxDefDataContract(AmmunitionBoxDefDataContract other) : this() {
      // The five nested message fields are cloned when present and kept null when absent; the
      // seven scalar and string fields are copied by assignment.
      Description1 = other.description1_ != null ? other.Description1.Clone() : null;
      ComponentType1 = other.componentType1_ != null ? other.ComponentType1.Clone() : null;
      ComponentSubType1 = other.componentSubType1_ != null ? other.ComponentSubType1.Clone() : null;
      prefabIdentifier1_ = other.prefabIdentifier1_;
      battleValue1_ = other.battleValue1_;
      inventorySize1_ = other.inventorySize1_;
      tonnage1_ = other.tonnage1_;
      AllowedLocations1 = other.allowedLocations1_ != null ? other.AllowedLocations1.Clone() : null;
      DisallowedLocations1 = other.disallowedLocations1_ != null ? other.DisallowedLocations1.Clone() : null;
      criticalComponent1_ = other.criticalComponent1_;
      bonusValueA1_ = other.bonusValueA1_;
      bonusValueB1_ = other.bonusValueB1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AmmunitionBoxDefDataContract Clone() {
      return new AmmunitionBoxDefDataContract(this);
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 1;
    /// <summary>
    /// Every property in this class carries ObsoleteAttribute, so each use inside the class depends
    /// on the 0612 suppression.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass description1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass Description1 {
      get { return description1_; }
      set {
        description1_ = value;
      }
    }

    /// <summary>Field number for the "ComponentType1" field.</summary>
    public const int ComponentType1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember componentType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.EnumMember ComponentType1 {
      get { return componentType1_; }
      set {
        componentType1_ = value;
      }
    }

    /// <summary>Field number for the "ComponentSubType1" field.</summary>
    public const int ComponentSubType1FieldNumber = 3;
    private global::BattleTech.DataObjects.EnumMember componentSubType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.EnumMember ComponentSubType1 {
      get { return componentSubType1_; }
      set {
        componentSubType1_ = value;
      }
    }

    /// <summary>Field number for the "PrefabIdentifier1" field.</summary>
    public const int PrefabIdentifier1FieldNumber = 4;
    /// <summary>
    /// Never null, through the initializer and the CheckNotNull setter, as with the other string
    /// fields.
    /// </summary>
    private string prefabIdentifier1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string PrefabIdentifier1 {
      get { return prefabIdentifier1_; }
      set {
        prefabIdentifier1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BattleValue1" field.</summary>
    public const int BattleValue1FieldNumber = 5;
    private int battleValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int BattleValue1 {
      get { return battleValue1_; }
      set {
        battleValue1_ = value;
      }
    }

    /// <summary>Field number for the "InventorySize1" field.</summary>
    public const int InventorySize1FieldNumber = 6;
    private int inventorySize1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int InventorySize1 {
      get { return inventorySize1_; }
      set {
        inventorySize1_ = value;
      }
    }

    /// <summary>Field number for the "Tonnage1" field.</summary>
    public const int Tonnage1FieldNumber = 7;
    /// <summary>
    /// Sent as a fixed four-byte value, not a varint, so its size does not depend on its magnitude.
    /// </summary>
    private float tonnage1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public float Tonnage1 {
      get { return tonnage1_; }
      set {
        tonnage1_ = value;
      }
    }

    /// <summary>Field number for the "AllowedLocations1" field.</summary>
    public const int AllowedLocations1FieldNumber = 8;
    private global::BattleTech.DataObjects.EnumMember allowedLocations1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.EnumMember AllowedLocations1 {
      get { return allowedLocations1_; }
      set {
        allowedLocations1_ = value;
      }
    }

    /// <summary>Field number for the "DisallowedLocations1" field.</summary>
    public const int DisallowedLocations1FieldNumber = 9;
    private global::BattleTech.DataObjects.EnumMember disallowedLocations1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.EnumMember DisallowedLocations1 {
      get { return disallowedLocations1_; }
      set {
        disallowedLocations1_ = value;
      }
    }

    /// <summary>Field number for the "CriticalComponent1" field.</summary>
    public const int CriticalComponent1FieldNumber = 10;
    /// <summary>
    /// False is the default, so only true is ever written.
    /// </summary>
    private bool criticalComponent1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool CriticalComponent1 {
      get { return criticalComponent1_; }
      set {
        criticalComponent1_ = value;
      }
    }

    /// <summary>Field number for the "BonusValueA1" field.</summary>
    public const int BonusValueA1FieldNumber = 11;
    private string bonusValueA1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string BonusValueA1 {
      get { return bonusValueA1_; }
      set {
        bonusValueA1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BonusValueB1" field.</summary>
    public const int BonusValueB1FieldNumber = 12;
    private string bonusValueB1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string BonusValueB1 {
      get { return bonusValueB1_; }
      set {
        bonusValueB1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AmmunitionBoxDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AmmunitionBoxDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Description1, other.Description1)) return false;
      if (!object.Equals(ComponentType1, other.ComponentType1)) return false;
      if (!object.Equals(ComponentSubType1, other.ComponentSubType1)) return false;
      if (PrefabIdentifier1 != other.PrefabIdentifier1) return false;
      if (BattleValue1 != other.BattleValue1) return false;
      if (InventorySize1 != other.InventorySize1) return false;
      // Compared with the float != operator, so 0F and -0F count as equal here.
      if (Tonnage1 != other.Tonnage1) return false;
      if (!object.Equals(AllowedLocations1, other.AllowedLocations1)) return false;
      if (!object.Equals(DisallowedLocations1, other.DisallowedLocations1)) return false;
      if (CriticalComponent1 != other.CriticalComponent1) return false;
      if (BonusValueA1 != other.BonusValueA1) return false;
      if (BonusValueB1 != other.BonusValueB1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (description1_ != null) hash ^= Description1.GetHashCode();
      if (componentType1_ != null) hash ^= ComponentType1.GetHashCode();
      if (componentSubType1_ != null) hash ^= ComponentSubType1.GetHashCode();
      if (PrefabIdentifier1.Length != 0) hash ^= PrefabIdentifier1.GetHashCode();
      if (BattleValue1 != 0) hash ^= BattleValue1.GetHashCode();
      if (InventorySize1 != 0) hash ^= InventorySize1.GetHashCode();
      // Because a 0F value is skipped before hashing, -0F is also left out of the hash, matching
      // the equality above.
      if (Tonnage1 != 0F) hash ^= Tonnage1.GetHashCode();
      if (allowedLocations1_ != null) hash ^= AllowedLocations1.GetHashCode();
      if (disallowedLocations1_ != null) hash ^= DisallowedLocations1.GetHashCode();
      if (CriticalComponent1 != false) hash ^= CriticalComponent1.GetHashCode();
      if (BonusValueA1.Length != 0) hash ^= BonusValueA1.GetHashCode();
      if (BonusValueB1.Length != 0) hash ^= BonusValueB1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (description1_ != null) {
        // 10 = (1 << 3) | 2, the same tag byte the other class uses for its field 1, although here
        // it carries a nested message instead of a string.
        output.WriteRawTag(10);
        output.WriteMessage(Description1);
      }
      if (componentType1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ComponentType1);
      }
      if (componentSubType1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(ComponentSubType1);
      }
      if (PrefabIdentifier1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(PrefabIdentifier1);
      }
      if (BattleValue1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(BattleValue1);
      }
      if (InventorySize1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(InventorySize1);
      }
      if (Tonnage1 != 0F) {
        // 61 = (7 << 3) | 5, where wire type 5 is a fixed 32-bit value; WriteFloat writes the four
        // bytes little-endian.
        output.WriteRawTag(61);
        output.WriteFloat(Tonnage1);
      }
      if (allowedLocations1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(AllowedLocations1);
      }
      if (disallowedLocations1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(DisallowedLocations1);
      }
      if (CriticalComponent1 != false) {
        // 80 = (10 << 3) | 0: the bool is sent as a one-byte varint holding 1.
        output.WriteRawTag(80);
        output.WriteBool(CriticalComponent1);
      }
      if (BonusValueA1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(BonusValueA1);
      }
      if (BonusValueB1.Length != 0) {
        output.WriteRawTag(98);
        // 98 = (12 << 3) | 2, the largest tag in this class, still one byte because it is below
        // 128.
        output.WriteString(BonusValueB1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (description1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description1);
      }
      if (componentType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ComponentType1);
      }
      if (componentSubType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ComponentSubType1);
      }
      if (PrefabIdentifier1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PrefabIdentifier1);
      }
      if (BattleValue1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BattleValue1);
      }
      if (InventorySize1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(InventorySize1);
      }
      if (Tonnage1 != 0F) {
        // A fixed tag byte plus four value bytes, so no size computation is needed.
        size += 1 + 4;
      }
      if (allowedLocations1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AllowedLocations1);
      }
      if (disallowedLocations1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisallowedLocations1);
      }
      if (CriticalComponent1 != false) {
        // One tag byte plus one byte for the varint 1 that represents true.
        size += 1 + 1;
      }
      if (BonusValueA1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BonusValueA1);
      }
      if (BonusValueB1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BonusValueB1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AmmunitionBoxDefDataContract other) {
      // A null source is ignored, which also makes Parser results safe to merge in any order.
      if (other == null) {
        return;
      }
      if (other.description1_ != null) {
        if (description1_ == null) {
          description1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Description1.MergeFrom(other.Description1);
      }
      // Each of the four EnumMember fields is merged recursively into a local instance, created
      // empty when missing, never aliased to the source's instance.
      if (other.componentType1_ != null) {
        if (componentType1_ == null) {
          componentType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ComponentType1.MergeFrom(other.ComponentType1);
      }
      if (other.componentSubType1_ != null) {
        if (componentSubType1_ == null) {
          componentSubType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ComponentSubType1.MergeFrom(other.ComponentSubType1);
      }
      if (other.PrefabIdentifier1.Length != 0) {
        PrefabIdentifier1 = other.PrefabIdentifier1;
      }
      if (other.BattleValue1 != 0) {
        BattleValue1 = other.BattleValue1;
      }
      if (other.InventorySize1 != 0) {
        InventorySize1 = other.InventorySize1;
      }
      // A source Tonnage1 of 0F leaves the current tonnage unchanged, so a merge cannot zero the
      // tonnage.
      if (other.Tonnage1 != 0F) {
        Tonnage1 = other.Tonnage1;
      }
      if (other.allowedLocations1_ != null) {
        if (allowedLocations1_ == null) {
          allowedLocations1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        AllowedLocations1.MergeFrom(other.AllowedLocations1);
      }
      if (other.disallowedLocations1_ != null) {
        if (disallowedLocations1_ == null) {
          disallowedLocations1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DisallowedLocations1.MergeFrom(other.DisallowedLocations1);
      }
      // Only a true source value is copied, so merging can set the flag but never clear it.
      if (other.CriticalComponent1 != false) {
        CriticalComponent1 = other.CriticalComponent1;
      }
      if (other.BonusValueA1.Length != 0) {
        BonusValueA1 = other.BonusValueA1;
      }
      if (other.BonusValueB1.Length != 0) {
        BonusValueB1 = other.BonusValueB1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tag and value pairs until the input or the enclosing length limit runs out; the tag
      // numbers have to match the ones WriteTo emits.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are skipped by their wire type, so input that carries extra fields
            // still parses the known ones.
            input.SkipLastField();
            break;
          case 10: {
            if (description1_ == null) {
              description1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage reads a length prefix and merges exactly that many bytes into the
            // existing or newly created instance.
            input.ReadMessage(description1_);
            break;
          }
          case 18: {
            if (componentType1_ == null) {
              componentType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(componentType1_);
            break;
          }
          case 26: {
            if (componentSubType1_ == null) {
              componentSubType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(componentSubType1_);
            break;
          }
          case 34: {
            PrefabIdentifier1 = input.ReadString();
            break;
          }
          case 40: {
            BattleValue1 = input.ReadInt32();
            break;
          }
          case 48: {
            InventorySize1 = input.ReadInt32();
            break;
          }
          case 61: {
            // Reads the four little-endian bytes that match wire type 5 in tag 61.
            Tonnage1 = input.ReadFloat();
            break;
          }
          case 66: {
            if (allowedLocations1_ == null) {
              allowedLocations1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(allowedLocations1_);
            break;
          }
          case 74: {
            if (disallowedLocations1_ == null) {
              disallowedLocations1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(disallowedLocations1_);
            break;
          }
          case 80: {
            // Any nonzero varint reads as true.
            CriticalComponent1 = input.ReadBool();
            break;
          }
          case 90: {
            BonusValueA1 = input.ReadString();
            break;
          }
          case 98: {
            // As with the other string fields, a later occurrence of tag 98 overwrites an earlier
            // one.
            BonusValueB1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion


}

#endregion Designer generated code
