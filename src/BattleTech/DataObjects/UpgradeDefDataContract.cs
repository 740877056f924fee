/*
 * Holds one upgrade definition record as a protocol buffer message and converts it to and from the
 * binary wire format. Decoding goes through Parser or MergeFrom(CodedInputStream), which fills the
 * backing fields tag by tag; encoding goes through CalculateSize and WriteTo, which must test the
 * same conditions field by field. Fields at their default (null message, empty string, zero,
 * false) are never written, so after a round trip a default value and an unset field look the
 * same. Clone, Equals, GetHashCode and MergeFrom(UpgradeDefDataContract) each walk the same twelve
 * fields, so a field change must touch all of them. The warning suppression lets these methods use
 * the Obsolete-marked properties without warnings.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// ComponentDef
  /// </summary>
  public sealed class UpgradeDefDataContract : pb::IMessage<UpgradeDefDataContract> {
    /// <summary>
    /// One shared parser; its factory lambda gives every parse a fresh empty instance, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<UpgradeDefDataContract> _parser = new pb::MessageParser<UpgradeDefDataContract>(() => new UpgradeDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UpgradeDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the reflection file's message list,
      // so the index must match the declaration order there; reflection users such as
      // JsonFormatter in ToString read field names and types from it.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[381]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface member forwards to the static descriptor so code holding a plain
      // IMessage sees the same object.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpgradeDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpgradeDefDataContract(UpgradeDefDataContract other) : this() {
      // Nested messages are deep-copied with Clone so later edits to one instance do not show up
      // in the other, and a null source stays null instead of becoming an empty message. Strings
      // and scalars below are assigned straight to the fields: strings are immutable and the
      // source's are already non-null, so the setter check is not needed.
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
    public UpgradeDefDataContract Clone() {
      // Returns a deep copy through the copy constructor; changing the copy's nested messages
      // leaves this instance untouched.
      return new UpgradeDefDataContract(this);
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 1;
    /// <summary>
    /// Null means absent: WriteTo, CalculateSize and GetHashCode skip it, and both MergeFrom
    /// overloads create it on demand.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass description1_;
    /// <summary>
    /// Embedded Class
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass Description1 {
      get { return description1_; }
      set {
        // The setter takes null, which clears the field so it is left out on write.
        description1_ = value;
      }
    }

    /// <summary>Field number for the "ComponentType1" field.</summary>
    public const int ComponentType1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember componentType1_;
    /// <summary>
    /// Enum member
    /// </summary>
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
    /// Starts as empty rather than null because the setter rejects null and CalculateSize, WriteTo
    /// and GetHashCode read Length without a null check.
    /// </summary>
    private string prefabIdentifier1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string PrefabIdentifier1 {
      get { return prefabIdentifier1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so to clear the field assign the
        // empty string instead.
        prefabIdentifier1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BattleValue1" field.</summary>
    public const int BattleValue1FieldNumber = 5;
    /// <summary>
    /// Zero is the default and is never written, so a stored 0 and a missing field decode to the
    /// same value.
    /// </summary>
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
    /// Sent on the wire as a fixed four-byte float, not a varint, which is why its tag and size
    /// differ from the int fields.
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
    /// False is the default and is left out of the output.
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
    /// <summary>
    /// Empty is the default and is not written; like PrefabIdentifier1, the setter keeps it
    /// non-null.
    /// </summary>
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
      // The as cast turns null or any object of another type into null, which the typed overload
      // reports as unequal.
      return Equals(other as UpgradeDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UpgradeDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference is equal without comparing fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a set message as unequal, so an
      // empty but present nested message differs from an absent one.
      if (!object.Equals(Description1, other.Description1)) return false;
      if (!object.Equals(ComponentType1, other.ComponentType1)) return false;
      if (!object.Equals(ComponentSubType1, other.ComponentSubType1)) return false;
      // Strings compare by value through the != operator.
      if (PrefabIdentifier1 != other.PrefabIdentifier1) return false;
      if (BattleValue1 != other.BattleValue1) return false;
      if (InventorySize1 != other.InventorySize1) return false;
      // Floats compare with !=, so 0 and -0 count as equal here.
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
      // XOR makes the result independent of field order, and skipping default fields means an
      // instance with every field at its default hashes to 1.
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
      // Produces JSON text for debugging and logs; ParseFrom does not read this form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each field goes out in field-number order behind its tag, computed as field number << 3 |
      // wire type; Description1 is field 1 and length-delimited (type 2), giving 1 << 3 | 2 = 10.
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
      // Empty strings are skipped just as in CalculateSize; if the two disagree, the length
      // written ahead of an enclosing message will not match the bytes that follow.
      if (PrefabIdentifier1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(PrefabIdentifier1);
      }
      if (BattleValue1 != 0) {
        // Tag 40 is field 5 << 3 with wire type 0, a varint.
        output.WriteRawTag(40);
        output.WriteInt32(BattleValue1);
      }
      if (InventorySize1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(InventorySize1);
      }
      if (Tonnage1 != 0F) {
        // Tag 61 is field 7 << 3 | 5, the fixed 32-bit wire type, so four raw bytes follow.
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
        // Tag 80 is field 10 as a varint; true is written as the single byte 1.
        output.WriteRawTag(80);
        output.WriteBool(CriticalComponent1);
      }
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
      // Every present field costs one tag byte, because all field numbers here are below 16 and
      // their tags fit one varint byte, plus its payload; PrefabIdentifier1 "abc" adds 1 + (1
      // length byte + 3) = 5.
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
        // ComputeInt32Size sizes the varint, and a negative value is sign-extended to ten bytes,
        // so BattleValue1 = -1 adds 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BattleValue1);
      }
      if (InventorySize1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(InventorySize1);
      }
      if (Tonnage1 != 0F) {
        // A float payload is always four bytes, so a non-zero Tonnage1 adds exactly 5.
        size += 1 + 4;
      }
      if (allowedLocations1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AllowedLocations1);
      }
      if (disallowedLocations1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisallowedLocations1);
      }
      if (CriticalComponent1 != false) {
        // A bool payload is one byte, so true adds 2.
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
    public void MergeFrom(UpgradeDefDataContract other) {
      // Merging from null changes nothing.
      if (other == null) {
        return;
      }
      // Nested messages merge into the existing value, which is created empty first if absent,
      // rather than being replaced, so subfields set only on this side survive.
      if (other.description1_ != null) {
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
      // Strings and scalars are overwritten only when the source holds a non-default value, so a
      // merge can never reset a field to empty, 0 or false.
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
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop; the case labels are the same tags WriteTo emits.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags, including a known field number arriving with an unexpected wire type,
          // are skipped and dropped, so writing the message again loses them.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A message field that occurs more than once merges each occurrence into the same
            // instance.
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
            // For strings and scalars a later occurrence overwrites the earlier one.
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

#endregion
