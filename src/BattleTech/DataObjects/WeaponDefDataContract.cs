#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class WeaponDefDataContract : pb::IMessage<WeaponDefDataContract> {
    /// <summary>
    /// Shared parser whose factory returns a fresh empty instance, which parsing then fills through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<WeaponDefDataContract> _parser = new pb::MessageParser<WeaponDefDataContract>(() => new WeaponDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WeaponDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's descriptor by its position in the reflection file's message list, so
      // the index must match where this type sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[384]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WeaponDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WeaponDefDataContract(WeaponDefDataContract other) : this() {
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
    public WeaponDefDataContract Clone() {
      return new WeaponDefDataContract(this);
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 1;
    private NestedClass description1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public NestedClass Description1 {
      get { return description1_; }
      set {
        description1_ = value;
      }
    }

    /// <summary>Field number for the "ComponentType1" field.</summary>
    public const int ComponentType1FieldNumber = 2;
    /// <summary>
    /// EnumMember fields are nested messages, not C# enums: null means absent, and the setter
    /// accepts null, which drops the field from output.
    /// </summary>
    private EnumMember componentType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public EnumMember ComponentType1 {
      get { return componentType1_; }
      set {
        componentType1_ = value;
      }
    }

    /// <summary>Field number for the "ComponentSubType1" field.</summary>
    public const int ComponentSubType1FieldNumber = 3;
    private EnumMember componentSubType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public EnumMember ComponentSubType1 {
      get { return componentSubType1_; }
      set {
        componentSubType1_ = value;
      }
    }

    /// <summary>Field number for the "PrefabIdentifier1" field.</summary>
    public const int PrefabIdentifier1FieldNumber = 4;
    /// <summary>
    /// Defaults to the empty string, and the setter rejects null through CheckNotNull, so the other
    /// methods can read .Length without a null check.
    /// </summary>
    private string prefabIdentifier1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public string PrefabIdentifier1 {
      get { return prefabIdentifier1_; }
      set {
        prefabIdentifier1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BattleValue1" field.</summary>
    public const int BattleValue1FieldNumber = 5;
    private int battleValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public int BattleValue1 {
      get { return battleValue1_; }
      set {
        battleValue1_ = value;
      }
    }

    /// <summary>Field number for the "InventorySize1" field.</summary>
    public const int InventorySize1FieldNumber = 6;
    private int inventorySize1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public int InventorySize1 {
      get { return inventorySize1_; }
      set {
        inventorySize1_ = value;
      }
    }

    /// <summary>Field number for the "Tonnage1" field.</summary>
    public const int Tonnage1FieldNumber = 7;
    /// <summary>
    /// 0F counts as unset in every method, so a zero tonnage is never written, hashed or merged.
    /// Negative zero compares equal to 0F, so it is dropped as well.
    /// </summary>
    private float tonnage1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public float Tonnage1 {
      get { return tonnage1_; }
      set {
        tonnage1_ = value;
      }
    }

    /// <summary>Field number for the "AllowedLocations1" field.</summary>
    public const int AllowedLocations1FieldNumber = 8;
    private EnumMember allowedLocations1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public EnumMember AllowedLocations1 {
      get { return allowedLocations1_; }
      set {
        allowedLocations1_ = value;
      }
    }

    /// <summary>Field number for the "DisallowedLocations1" field.</summary>
    public const int DisallowedLocations1FieldNumber = 9;
    private EnumMember disallowedLocations1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public EnumMember DisallowedLocations1 {
      get { return disallowedLocations1_; }
      set {
        disallowedLocations1_ = value;
      }
    }

    /// <summary>Field number for the "CriticalComponent1" field.</summary>
    public const int CriticalComponent1FieldNumber = 10;
    /// <summary>
    /// False is the unset value, so only true is ever written, hashed or merged.
    /// </summary>
    private bool criticalComponent1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public bool CriticalComponent1 {
      get { return criticalComponent1_; }
      set {
        criticalComponent1_ = value;
      }
    }

    /// <summary>Field number for the "BonusValueA1" field.</summary>
    public const int BonusValueA1FieldNumber = 11;
    private string bonusValueA1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public string BonusValueA1 {
      get { return bonusValueA1_; }
      set {
        bonusValueA1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BonusValueB1" field.</summary>
    public const int BonusValueB1FieldNumber = 12;
    private string bonusValueB1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public string BonusValueB1 {
      get { return bonusValueB1_; }
      set {
        bonusValueB1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any argument that is not a WeaponDefDataContract becomes null through the as cast, so it
      // compares unequal.
      return Equals(other as WeaponDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WeaponDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Message fields use object.Equals, so two nulls match; otherwise the nested type's Equals
      // decides. Tonnage1 uses float equality, so 0F and -0F count as equal.
      if (!object.Equals(Description1, other.Description1)) return false;
      if (!object.Equals(ComponentType1, other.ComponentType1)) return false;
      if (!object.Equals(ComponentSubType1, other.ComponentSubType1)) return false;
      if (PrefabIdentifier1 != other.PrefabIdentifier1) return false;
      if (BattleValue1 != other.BattleValue1) return false;
      if (InventorySize1 != other.InventorySize1) return false;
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
      // Starts at 1 and XORs in the hash of each field not at its default, so an empty message
      // hashes to 1. Because fields at their default contribute nothing, two instances that Equals
      // calls equal get the same hash.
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
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is the field number shifted left by 3, ORed with the wire type. 10, 18 and 26 are
      // fields 1 to 3 with wire type 2, each written as a length-prefixed nested message. A null
      // field is skipped entirely.
      if (description1_ != null) {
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
      // 40 and 48 are fields 5 and 6 with wire type 0 (varint): 5 << 3 = 40 and 6 << 3 = 48.
      if (BattleValue1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(BattleValue1);
      }
      if (InventorySize1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(InventorySize1);
      }
      // 61 is field 7 with wire type 5, a fixed 4-byte float: 7 << 3 | 5 = 61.
      if (Tonnage1 != 0F) {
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
      // 80 is field 10 as a varint (10 << 3 = 80). The bool is written as a single byte, and only
      // for true.
      if (CriticalComponent1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(CriticalComponent1);
      }
      // 90 and 98 are fields 11 and 12 with wire type 2, written as length-prefixed strings.
      if (BonusValueA1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(BonusValueA1);
      }
      if (BonusValueB1.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(BonusValueB1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must count exactly what WriteTo writes. Every tag fits in one byte because all field
      // numbers are below 16. The fixed-width fields have constant sizes: the float costs 1 + 4
      // bytes and the bool 1 + 1. For BattleValue1 = 300, ComputeInt32Size gives 2, since 300
      // needs two 7-bit groups, so that field adds 3 bytes.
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
        size += 1 + 4;
      }
      if (allowedLocations1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AllowedLocations1);
      }
      if (disallowedLocations1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisallowedLocations1);
      }
      if (CriticalComponent1 != false) {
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
    public void MergeFrom(WeaponDefDataContract other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      // A message field is merged rather than replaced: the target is created if it is absent, and
      // the source's set fields are then merged into it. The same pattern repeats for the four
      // EnumMember fields.
      if (other.description1_ != null) {
        if (description1_ == null) {
          Description1 = new NestedClass();
        }
        Description1.MergeFrom(other.Description1);
      }
      if (other.componentType1_ != null) {
        if (componentType1_ == null) {
          ComponentType1 = new EnumMember();
        }
        ComponentType1.MergeFrom(other.ComponentType1);
      }
      if (other.componentSubType1_ != null) {
        if (componentSubType1_ == null) {
          ComponentSubType1 = new EnumMember();
        }
        ComponentSubType1.MergeFrom(other.ComponentSubType1);
      }
      // Only non-default values are copied, so a merge can overwrite a field but can never reset
      // it to empty, zero, 0F or false.
      if (other.PrefabIdentifier1.Length != 0) {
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
          AllowedLocations1 = new EnumMember();
        }
        AllowedLocations1.MergeFrom(other.AllowedLocations1);
      }
      if (other.disallowedLocations1_ != null) {
        if (disallowedLocations1_ == null) {
          DisallowedLocations1 = new EnumMember();
        }
        DisallowedLocations1.MergeFrom(other.DisallowedLocations1);
      }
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
      // ReadTag returns 0 at the end of the input, which ends the loop. Unknown tags are skipped
      // with SkipLastField and their data is dropped. If a scalar tag repeats, the last value read
      // wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // The instance is created only when it is missing. A repeated occurrence of this tag
            // then merges into the existing message rather than replacing it.
            if (description1_ == null) {
              Description1 = new NestedClass();
            }
            input.ReadMessage(Description1);
            break;
          }
          case 18: {
            if (componentType1_ == null) {
              ComponentType1 = new EnumMember();
            }
            input.ReadMessage(ComponentType1);
            break;
          }
          case 26: {
            if (componentSubType1_ == null) {
              ComponentSubType1 = new EnumMember();
            }
            input.ReadMessage(ComponentSubType1);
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
          // Reads a fixed 32-bit float. If field 7 arrives with any other wire type, its tag is
          // not 61, so it falls to the default case and is skipped.
          case 61: {
            Tonnage1 = input.ReadFloat();
            break;
          }
          case 66: {
            if (allowedLocations1_ == null) {
              AllowedLocations1 = new EnumMember();
            }
            input.ReadMessage(AllowedLocations1);
            break;
          }
          case 74: {
            if (disallowedLocations1_ == null) {
              DisallowedLocations1 = new EnumMember();
            }
            input.ReadMessage(DisallowedLocations1);
            break;
          }
          case 80: {
            // ReadBool treats any non-zero varint as true.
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
}

#endregion Designer generated code
