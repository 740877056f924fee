/*
 * Defines two protocol-buffer message classes for component data. The first describes a special
 * component: its type and subtype, prefab, battle value, inventory size, tonnage, allowed and
 * disallowed locations, critical flag and two bonus strings. The second refers to one component
 * instance by definition id, damage level, prefab name with a separate flag, sim-game and global
 * ids, definition type and hardpoint slot. Both follow one cycle: a static parser makes empty
 * instances, MergeFrom(CodedInputStream) fills them from wire tags, WriteTo emits the non-default
 * fields in field-number order, and CalculateSize predicts WriteTo's byte count. Equality, hashing
 * and merging all treat a zero, empty or null field as absent, so such a field is never written.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  #region Messages
  /// <summary>
  /// Message for a special component definition. Every public property is marked obsolete, yet
  /// copying, equality, hashing, serialization and merging still read and write all twelve fields
  /// through them.
  /// </summary>
  public sealed class SpecialComponentDefDataContract : pb::IMessage<SpecialComponentDefDataContract> {
    /// <summary>
    /// One parser object serves every call. Its factory returns a fresh empty instance, and the
    /// parsed bytes are merged into that instance.
    /// </summary>
    private static readonly pb::MessageParser<SpecialComponentDefDataContract> _parser = new pb::MessageParser<SpecialComponentDefDataContract>(() => new SpecialComponentDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SpecialComponentDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The schema is looked up by position in the reflection descriptor's message list. The index
      // must match this message's place in that list, or reflection and JSON formatting will
      // describe the wrong type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[374]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SpecialComponentDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SpecialComponentDefDataContract(SpecialComponentDefDataContract other) : this() {
      // Nested messages are deep-copied through Clone, so later edits to the copy never reach the
      // source. A null field stays null, so the field stays absent in the copy too.
      Description1 = other.description1_ != null ? other.Description1.Clone() : null;
      ComponentType1 = other.componentType1_ != null ? other.ComponentType1.Clone() : null;
      ComponentSubType1 = other.componentSubType1_ != null ? other.ComponentSubType1.Clone() : null;
      // Strings and scalars are copied directly. Sharing a string reference has no visible effect
      // because .NET strings are immutable.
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
    public SpecialComponentDefDataContract Clone() {
      // Delegates to the copy constructor, so the clone owns its own nested message instances.
      return new SpecialComponentDefDataContract(this);
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 1;
    /// <summary>
    /// Null means the field is absent. WriteTo, CalculateSize and GetHashCode skip it, and the
    /// merge methods create it only when the incoming data carries this field.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass description1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Description1 {
      get { return description1_; }
      set {
        description1_ = value;
      }
    }

    /// <summary>Field number for the "ComponentType1" field.</summary>
    public const int ComponentType1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember componentType1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ComponentType1 {
      get { return componentType1_; }
      set {
        componentType1_ = value;
      }
    }

    /// <summary>Field number for the "ComponentSubType1" field.</summary>
    public const int ComponentSubType1FieldNumber = 3;
    private global::BattleTech.DataObjects.EnumMember componentSubType1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ComponentSubType1 {
      get { return componentSubType1_; }
      set {
        componentSubType1_ = value;
      }
    }

    /// <summary>Field number for the "PrefabIdentifier1" field.</summary>
    public const int PrefabIdentifier1FieldNumber = 4;
    /// <summary>
    /// Starts empty rather than null, and the setter rejects null through CheckNotNull, which
    /// throws ArgumentNullException. The Length checks elsewhere therefore never meet a null. An
    /// empty string counts as unset and is never written.
    /// </summary>
    private string prefabIdentifier1_ = "";
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PrefabIdentifier1 {
      get { return prefabIdentifier1_; }
      set {
        prefabIdentifier1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BattleValue1" field.</summary>
    public const int BattleValue1FieldNumber = 5;
    /// <summary>
    /// Zero is the unset value: a BattleValue1 of 0 is neither serialized nor copied over by
    /// MergeFrom(other).
    /// </summary>
    private int battleValue1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BattleValue1 {
      get { return battleValue1_; }
      set {
        battleValue1_ = value;
      }
    }

    /// <summary>Field number for the "InventorySize1" field.</summary>
    public const int InventorySize1FieldNumber = 6;
    /// <summary>
    /// Same rule as BattleValue1: zero means unset, so an inventory size of 0 leaves no trace on
    /// the wire.
    /// </summary>
    private int inventorySize1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int InventorySize1 {
      get { return inventorySize1_; }
      set {
        inventorySize1_ = value;
      }
    }

    /// <summary>Field number for the "Tonnage1" field.</summary>
    public const int Tonnage1FieldNumber = 7;
    /// <summary>
    /// Encoded as a fixed 4-byte float. 0F counts as unset, so a tonnage of exactly zero is never
    /// written.
    /// </summary>
    private float tonnage1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Tonnage1 {
      get { return tonnage1_; }
      set {
        tonnage1_ = value;
      }
    }

    /// <summary>Field number for the "AllowedLocations1" field.</summary>
    public const int AllowedLocations1FieldNumber = 8;
    /// <summary>
    /// Allowed and disallowed locations are separate nested messages. Each stays null until set and
    /// is written, hashed and merged on its own.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember allowedLocations1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember AllowedLocations1 {
      get { return allowedLocations1_; }
      set {
        allowedLocations1_ = value;
      }
    }

    /// <summary>Field number for the "DisallowedLocations1" field.</summary>
    public const int DisallowedLocations1FieldNumber = 9;
    private global::BattleTech.DataObjects.EnumMember disallowedLocations1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember DisallowedLocations1 {
      get { return disallowedLocations1_; }
      set {
        disallowedLocations1_ = value;
      }
    }

    /// <summary>Field number for the "CriticalComponent1" field.</summary>
    public const int CriticalComponent1FieldNumber = 10;
    /// <summary>
    /// Only true is serialized. False is the default and produces no bytes.
    /// </summary>
    private bool criticalComponent1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CriticalComponent1 {
      get { return criticalComponent1_; }
      set {
        criticalComponent1_ = value;
      }
    }

    /// <summary>Field number for the "BonusValueA1" field.</summary>
    public const int BonusValueA1FieldNumber = 11;
    /// <summary>
    /// The bonus strings follow the same rules as PrefabIdentifier1: never null, and empty means
    /// unset.
    /// </summary>
    private string bonusValueA1_ = "";
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string BonusValueA1 {
      get { return bonusValueA1_; }
      set {
        bonusValueA1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BonusValueB1" field.</summary>
    public const int BonusValueB1FieldNumber = 12;
    private string bonusValueB1_ = "";
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string BonusValueB1 {
      get { return bonusValueB1_; }
      set {
        bonusValueB1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The 'as' cast turns an object of any other type into null, so the typed overload returns
      // false for it.
      return Equals(other as SpecialComponentDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SpecialComponentDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The reference shortcut skips the field walk when both sides are the same instance.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal; otherwise it defers to
      // the nested message's own Equals.
      if (!object.Equals(Description1, other.Description1)) return false;
      if (!object.Equals(ComponentType1, other.ComponentType1)) return false;
      if (!object.Equals(ComponentSubType1, other.ComponentSubType1)) return false;
      // String != compares by value and ordinally, so case differences count as differences.
      if (PrefabIdentifier1 != other.PrefabIdentifier1) return false;
      if (BattleValue1 != other.BattleValue1) return false;
      if (InventorySize1 != other.InventorySize1) return false;
      // Tonnage is compared with a plain float !=, with no tolerance.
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
      // Starts at 1 and XORs in the hash of each non-default field, so an all-default message
      // hashes to 1. Skipping defaults keeps two messages that Equals accepts at the same hash.
      int hash = 1;
      if (description1_ != null) hash ^= Description1.GetHashCode();
      if (componentType1_ != null) hash ^= ComponentType1.GetHashCode();
      if (componentSubType1_ != null) hash ^= ComponentSubType1.GetHashCode();
      if (PrefabIdentifier1.Length != 0) hash ^= PrefabIdentifier1.GetHashCode();
      if (BattleValue1 != 0) hash ^= BattleValue1.GetHashCode();
      if (InventorySize1 != 0) hash ^= InventorySize1.GetHashCode();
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
      // Renders the message as JSON through the descriptor. Default-valued fields are left out of
      // that text.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each non-default field as a one-byte tag and then its value, in field-number order.
    /// The raw tag is field number × 8 + wire type; for example, 10 = 1 × 8 + 2, the
    /// length-delimited type used for nested messages.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (description1_ != null) {
        output.WriteRawTag(10);
        // WriteMessage puts the nested message's byte length before its body, so a reader can tell
        // where it ends.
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
        // 34 = 4 × 8 + 2, so the string is written length-prefixed in UTF-8.
        output.WriteRawTag(34);
        output.WriteString(PrefabIdentifier1);
      }
      if (BattleValue1 != 0) {
        output.WriteRawTag(40);
        // 40 = 5 × 8 + 0, the varint type. A negative int32 expands to ten bytes in this encoding.
        output.WriteInt32(BattleValue1);
      }
      if (InventorySize1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(InventorySize1);
      }
      if (Tonnage1 != 0F) {
        // 61 = 7 × 8 + 5, the fixed 32-bit type, so the float always takes exactly four bytes
        // after the tag.
        output.WriteRawTag(61);
        output.WriteFloat(Tonnage1);
      }
      if (allowedLocations1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(AllowedLocations1);
      }
      if (disallowedLocations1_ != null) {
        // 74 = 9 × 8 + 2: DisallowedLocations1 is length-delimited like the other nested messages.
        output.WriteRawTag(74);
        output.WriteMessage(DisallowedLocations1);
      }
      if (CriticalComponent1 != false) {
        // 80 = 10 × 8 + 0: the bool is a one-byte varint.
        output.WriteRawTag(80);
        output.WriteBool(CriticalComponent1);
      }
      if (BonusValueA1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(BonusValueA1);
      }
      if (BonusValueB1.Length != 0) {
        output.WriteRawTag(98);
        // 98 = 12 × 8 + 2, the last string field.
        output.WriteString(BonusValueB1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must mirror WriteTo field for field, because callers size buffers and length prefixes from
      // it. Each tag costs one byte: every field number here is below 16, so field number × 8 +
      // wire type stays under 128.
      int size = 0;
      if (description1_ != null) {
        // ComputeMessageSize counts both the nested message's length prefix and its body.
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
        // ComputeInt32Size follows the varint rules, e.g. 1 byte for values 0 to 127 and 10 bytes
        // for any negative value.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BattleValue1);
      }
      if (InventorySize1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(InventorySize1);
      }
      if (Tonnage1 != 0F) {
        // One tag byte plus four fixed bytes for the float, whatever its value.
        size += 1 + 4;
      }
      if (allowedLocations1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AllowedLocations1);
      }
      if (disallowedLocations1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisallowedLocations1);
      }
      if (CriticalComponent1 != false) {
        // One tag byte plus one byte for the encoded true.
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

    /// <summary>
    /// Overlays another instance onto this one; a null other is ignored. Scalars and strings are
    /// taken only when they are non-default in other, and nested messages are merged recursively
    /// rather than replaced. Example: this.BattleValue1 = 5 with other.BattleValue1 = 0 stays 5,
    /// while other = 7 gives 7. A merge can never reset a field to its default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SpecialComponentDefDataContract other) {
      if (other == null) {
        return;
      }
      if (other.description1_ != null) {
        // An absent nested field first gets an empty instance, so merging into it yields a copy of
        // other's value rather than a shared reference.
        if (description1_ == null) {
          description1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Description1.MergeFrom(other.Description1);
      }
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
        // Assigning through the property runs the null check, which a non-empty string always
        // passes.
        PrefabIdentifier1 = other.PrefabIdentifier1;
      }
      if (other.BattleValue1 != 0) {
        BattleValue1 = other.BattleValue1;
      }
      if (other.InventorySize1 != 0) {
        InventorySize1 = other.InventorySize1;
      }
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
      // Only a true value in other has any effect, so a merge can set CriticalComponent1 but never
      // clear it.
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

    /// <summary>
    /// Reads tags until ReadTag returns 0, which happens at the end of the input or of the current
    /// message's length limit, and dispatches on each raw tag.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unlisted tags are skipped and not kept, including a known field number arriving with
            // an unexpected wire type. WriteTo will therefore not reproduce them.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated occurrence of a message field merges into the existing instance instead
            // of replacing it, so its parts from both occurrences combine.
            if (description1_ == null) {
              description1_ = new global::BattleTech.DataObjects.NestedClass();
            }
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
            // For strings and scalars, a later occurrence simply overwrites an earlier one. Unlike
            // MergeFrom(other), an explicit empty string or zero read here does replace the
            // current value.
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
            // Reads the four fixed bytes promised by wire type 5 in tag 61.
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
            // An explicit false on the wire clears a previous true, which MergeFrom(other) cannot
            // do.
            CriticalComponent1 = input.ReadBool();
            break;
          }
          case 90: {
            BonusValueA1 = input.ReadString();
            break;
          }
          case 98: {
            BonusValueB1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message that refers to one component instance. It uses the same parse, write, size, merge,
  /// clone and equality cycle as the class above, and none of its properties are marked obsolete.
  /// </summary>
  public sealed class BaseComponentRefDataContract : pb::IMessage<BaseComponentRefDataContract> {
    private static readonly pb::MessageParser<BaseComponentRefDataContract> _parser = new pb::MessageParser<BaseComponentRefDataContract>(() => new BaseComponentRefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BaseComponentRefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Positional schema lookup, one slot after the previous message; the index must track this
      // message's place in the descriptor list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[375]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BaseComponentRefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BaseComponentRefDataContract(BaseComponentRefDataContract other) : this() {
      // Only the two nested messages, DamageLevel1 and ComponentDefType1, are cloned. The strings,
      // the flag and the slot number are copied directly.
      componentDefID1_ = other.componentDefID1_;
      DamageLevel1 = other.damageLevel1_ != null ? other.DamageLevel1.Clone() : null;
      prefabName1_ = other.prefabName1_;
      // The flag is copied on its own. Nothing here ties it to whether PrefabName1 is empty, so
      // the two values can disagree.
      hasPrefabName1_ = other.hasPrefabName1_;
      simGameUID1_ = other.simGameUID1_;
      ComponentDefType1 = other.componentDefType1_ != null ? other.ComponentDefType1.Clone() : null;
      hardpointSlot1_ = other.hardpointSlot1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BaseComponentRefDataContract Clone() {
      return new BaseComponentRefDataContract(this);
    }

    /// <summary>Field number for the "ComponentDefID1" field.</summary>
    public const int ComponentDefID1FieldNumber = 1;
    /// <summary>
    /// Never null, because the setter throws on null. Empty means unset, and such a field is
    /// omitted on write.
    /// </summary>
    private string componentDefID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ComponentDefID1 {
      get { return componentDefID1_; }
      set {
        componentDefID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DamageLevel1" field.</summary>
    public const int DamageLevel1FieldNumber = 2;
    /// <summary>
    /// Null means no damage level is present. The field is then skipped by every serialization and
    /// hashing step.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember damageLevel1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember DamageLevel1 {
      get { return damageLevel1_; }
      set {
        damageLevel1_ = value;
      }
    }

    /// <summary>Field number for the "PrefabName1" field.</summary>
    public const int PrefabName1FieldNumber = 3;
    private string prefabName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PrefabName1 {
      get { return prefabName1_; }
      set {
        prefabName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "HasPrefabName1" field.</summary>
    public const int HasPrefabName1FieldNumber = 4;
    /// <summary>
    /// Stored independently of PrefabName1, and serialized only when true.
    /// </summary>
    private bool hasPrefabName1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasPrefabName1 {
      get { return hasPrefabName1_; }
      set {
        hasPrefabName1_ = value;
      }
    }

    /// <summary>Field number for the "SimGameUID1" field.</summary>
    public const int SimGameUID1FieldNumber = 5;
    private string simGameUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SimGameUID1 {
      get { return simGameUID1_; }
      set {
        simGameUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ComponentDefType1" field.</summary>
    public const int ComponentDefType1FieldNumber = 6;
    private global::BattleTech.DataObjects.EnumMember componentDefType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ComponentDefType1 {
      get { return componentDefType1_; }
      set {
        componentDefType1_ = value;
      }
    }

    /// <summary>Field number for the "HardpointSlot1" field.</summary>
    public const int HardpointSlot1FieldNumber = 7;
    /// <summary>
    /// Zero counts as unset, so slot 0 cannot be told apart from no slot once serialized.
    /// </summary>
    private int hardpointSlot1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HardpointSlot1 {
      get { return hardpointSlot1_; }
      set {
        hardpointSlot1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 8;
    /// <summary>
    /// Same string rules as the other ids: never null, and empty means unset.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A null or a different type ends as false in the typed overload.
      return Equals(other as BaseComponentRefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BaseComponentRefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares field by field in declaration order and returns at the first difference. The
      // nested messages go through object.Equals so that nulls are handled.
      if (ComponentDefID1 != other.ComponentDefID1) return false;
      if (!object.Equals(DamageLevel1, other.DamageLevel1)) return false;
      if (PrefabName1 != other.PrefabName1) return false;
      if (HasPrefabName1 != other.HasPrefabName1) return false;
      if (SimGameUID1 != other.SimGameUID1) return false;
      if (!object.Equals(ComponentDefType1, other.ComponentDefType1)) return false;
      if (HardpointSlot1 != other.HardpointSlot1) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR of the non-default fields' hashes, seeded with 1. A reference with every field at its
      // default hashes to 1.
      int hash = 1;
      if (ComponentDefID1.Length != 0) hash ^= ComponentDefID1.GetHashCode();
      if (damageLevel1_ != null) hash ^= DamageLevel1.GetHashCode();
      if (PrefabName1.Length != 0) hash ^= PrefabName1.GetHashCode();
      if (HasPrefabName1 != false) hash ^= HasPrefabName1.GetHashCode();
      if (SimGameUID1.Length != 0) hash ^= SimGameUID1.GetHashCode();
      if (componentDefType1_ != null) hash ^= ComponentDefType1.GetHashCode();
      if (HardpointSlot1 != 0) hash ^= HardpointSlot1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Same tag scheme as above: 10 is field 1 as a string, 18 is field 2 as a message, 32 is field
    /// 4 as a varint bool, 56 is field 7 as a varint int32 and 66 is field 8 as a string.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ComponentDefID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ComponentDefID1);
      }
      if (damageLevel1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(DamageLevel1);
      }
      if (PrefabName1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(PrefabName1);
      }
      if (HasPrefabName1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(HasPrefabName1);
      }
      if (SimGameUID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(SimGameUID1);
      }
      if (componentDefType1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ComponentDefType1);
      }
      if (HardpointSlot1 != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(HardpointSlot1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must stay in step with WriteTo. Every tag is a single byte because all eight field numbers
      // are below 16.
      int size = 0;
      if (ComponentDefID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ComponentDefID1);
      }
      if (damageLevel1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DamageLevel1);
      }
      if (PrefabName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PrefabName1);
      }
      if (HasPrefabName1 != false) {
        // One tag byte plus one byte for the true flag.
        size += 1 + 1;
      }
      if (SimGameUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SimGameUID1);
      }
      if (componentDefType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ComponentDefType1);
      }
      if (HardpointSlot1 != 0) {
        // A negative slot number costs ten bytes here, matching what WriteInt32 emits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HardpointSlot1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    /// <summary>
    /// Non-default fields of other overwrite this instance's values, and nested messages merge
    /// recursively. HasPrefabName1 can only be switched on by this merge, never off, because a
    /// false in other is treated as unset.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BaseComponentRefDataContract other) {
      if (other == null) {
        return;
      }
      if (other.ComponentDefID1.Length != 0) {
        ComponentDefID1 = other.ComponentDefID1;
      }
      if (other.damageLevel1_ != null) {
        // Allocates an empty damage level first, so the merged result is a separate object from
        // other's.
        if (damageLevel1_ == null) {
          damageLevel1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DamageLevel1.MergeFrom(other.DamageLevel1);
      }
      if (other.PrefabName1.Length != 0) {
        PrefabName1 = other.PrefabName1;
      }
      if (other.HasPrefabName1 != false) {
        HasPrefabName1 = other.HasPrefabName1;
      }
      if (other.SimGameUID1.Length != 0) {
        SimGameUID1 = other.SimGameUID1;
      }
      if (other.componentDefType1_ != null) {
        if (componentDefType1_ == null) {
          componentDefType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ComponentDefType1.MergeFrom(other.ComponentDefType1);
      }
      if (other.HardpointSlot1 != 0) {
        HardpointSlot1 = other.HardpointSlot1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of the input or of this message's length limit.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are discarded, so they do not survive a later WriteTo.
            input.SkipLastField();
            break;
          case 10: {
            ComponentDefID1 = input.ReadString();
            break;
          }
          case 18: {
            // A second DamageLevel1 occurrence merges into the first instead of replacing it.
            if (damageLevel1_ == null) {
              damageLevel1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(damageLevel1_);
            break;
          }
          case 26: {
            PrefabName1 = input.ReadString();
            break;
          }
          case 32: {
            // Reads the flag as sent. An explicit false clears an earlier true, unlike
            // MergeFrom(other).
            HasPrefabName1 = input.ReadBool();
            break;
          }
          case 42: {
            SimGameUID1 = input.ReadString();
            break;
          }
          case 50: {
            if (componentDefType1_ == null) {
              componentDefType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(componentDefType1_);
            break;
          }
          case 56: {
            // Read as a varint int32, so the ten-byte form of a negative slot written by WriteTo
            // reads back as the same negative value.
            HardpointSlot1 = input.ReadInt32();
            break;
          }
          case 66: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}
