/*
 * Holds one location's loadout values as a protocol-buffer message: a nested location message,
 * five float armor and structure amounts, and a nested damage-level message. Values leave through
 * WriteTo, with the byte count known in advance from CalculateSize, and come back through
 * MergeFrom on a coded stream, normally driven by Parser. Both paths must agree tag for tag, so
 * changing a field number means editing WriteTo, CalculateSize and the read switch together. A
 * null message or a 0F float counts as absent: it is never written, adds nothing to the hash and
 * is skipped by the object MergeFrom.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  public sealed class LocationLoadoutDefDataContract : pb::IMessage<LocationLoadoutDefDataContract> {
    /// <summary>
    /// Shared by all callers. Its factory yields an empty instance, which the library's parse
    /// methods then fill through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<LocationLoadoutDefDataContract> _parser = new pb::MessageParser<LocationLoadoutDefDataContract>(() => new LocationLoadoutDefDataContract());

    public const int Location1FieldNumber = 1;
    /// <summary>
    /// Field 1. It stays null until it is set, merged or read, and null means the field is absent
    /// on the wire.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember location1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LocationLoadoutDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message by its position in the reflection descriptor's message list, so the
      // index has to stay in step with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[391]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LocationLoadoutDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LocationLoadoutDefDataContract(LocationLoadoutDefDataContract other) : this() {
      // Each non-null nested message is given its own instance through Clone instead of sharing
      // the source's reference. Floats are plain value copies.
      Location1 = other.location1_ != null ? other.Location1.Clone() : null;
      currentArmor1_ = other.currentArmor1_;
      currentRearArmor1_ = other.currentRearArmor1_;
      currentInternalStructure1_ = other.currentInternalStructure1_;
      assignedArmor1_ = other.assignedArmor1_;
      assignedRearArmor1_ = other.assignedRearArmor1_;
      DamageLevel1 = other.damageLevel1_ != null ? other.DamageLevel1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LocationLoadoutDefDataContract Clone() {
      return new LocationLoadoutDefDataContract(this);
    }

    /// <summary>Field number for the "CurrentArmor1" field.</summary>
    public const int CurrentArmor1FieldNumber = 2;
    private float currentArmor1_;

    /// <summary>Field number for the "CurrentRearArmor1" field.</summary>
    public const int CurrentRearArmor1FieldNumber = 3;
    private float currentRearArmor1_;

    /// <summary>Field number for the "CurrentInternalStructure1" field.</summary>
    public const int CurrentInternalStructure1FieldNumber = 4;
    private float currentInternalStructure1_;

    /// <summary>Field number for the "AssignedArmor1" field.</summary>
    public const int AssignedArmor1FieldNumber = 5;
    private float assignedArmor1_;

    /// <summary>Field number for the "AssignedRearArmor1" field.</summary>
    public const int AssignedRearArmor1FieldNumber = 6;
    private float assignedRearArmor1_;

    /// <summary>Field number for the "DamageLevel1" field.</summary>
    public const int DamageLevel1FieldNumber = 7;
    private global::BattleTech.DataObjects.EnumMember damageLevel1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Location1 {
      get { return location1_; }
      set {
        location1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CurrentArmor1 {
      get { return currentArmor1_; }
      set {
        currentArmor1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CurrentRearArmor1 {
      get { return currentRearArmor1_; }
      set {
        currentRearArmor1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CurrentInternalStructure1 {
      get { return currentInternalStructure1_; }
      set {
        currentInternalStructure1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float AssignedArmor1 {
      get { return assignedArmor1_; }
      set {
        assignedArmor1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float AssignedRearArmor1 {
      get { return assignedRearArmor1_; }
      set {
        assignedRearArmor1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember DamageLevel1 {
      get { return damageLevel1_; }
      set {
        damageLevel1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LocationLoadoutDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LocationLoadoutDefDataContract other) {
      // A null argument returns false, and the same instance returns true before any field is
      // compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Location1, other.Location1)) return false;
      // Floats are compared with !=, so 0F and -0F count as equal. Since -0F != 0F is false,
      // WriteTo and GetHashCode also treat -0F as the default.
      if (CurrentArmor1 != other.CurrentArmor1) return false;
      if (CurrentRearArmor1 != other.CurrentRearArmor1) return false;
      if (CurrentInternalStructure1 != other.CurrentInternalStructure1) return false;
      if (AssignedArmor1 != other.AssignedArmor1) return false;
      if (AssignedRearArmor1 != other.AssignedRearArmor1) return false;
      if (!object.Equals(DamageLevel1, other.DamageLevel1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field. Default fields add nothing, so two
      // messages that differ only in unset fields cannot differ in hash.
      int hash = 1;
      if (location1_ != null) hash ^= Location1.GetHashCode();
      if (CurrentArmor1 != 0F) hash ^= CurrentArmor1.GetHashCode();
      if (CurrentRearArmor1 != 0F) hash ^= CurrentRearArmor1.GetHashCode();
      if (CurrentInternalStructure1 != 0F) hash ^= CurrentInternalStructure1.GetHashCode();
      if (AssignedArmor1 != 0F) hash ^= AssignedArmor1.GetHashCode();
      if (AssignedRearArmor1 != 0F) hash ^= AssignedRearArmor1.GetHashCode();
      if (damageLevel1_ != null) hash ^= DamageLevel1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2. WriteMessage then
      // writes the nested message's length ahead of its bytes.
      if (location1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Location1);
      }
      if (CurrentArmor1 != 0F) {
        // Tag 21 is field 2 with wire type 5, a fixed 4-byte value: (2 << 3) | 5 = 21. Tags 29,
        // 37, 45 and 53 follow the same rule for fields 3 to 6.
        output.WriteRawTag(21);
        output.WriteFloat(CurrentArmor1);
      }
      if (CurrentRearArmor1 != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(CurrentRearArmor1);
      }
      if (CurrentInternalStructure1 != 0F) {
        output.WriteRawTag(37);
        output.WriteFloat(CurrentInternalStructure1);
      }
      if (AssignedArmor1 != 0F) {
        output.WriteRawTag(45);
        output.WriteFloat(AssignedArmor1);
      }
      if (AssignedRearArmor1 != 0F) {
        output.WriteRawTag(53);
        output.WriteFloat(AssignedRearArmor1);
      }
      if (damageLevel1_ != null) {
        // Tag 58 is field 7, length-delimited: (7 << 3) | 2.
        output.WriteRawTag(58);
        output.WriteMessage(DamageLevel1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must add up to exactly what WriteTo emits, and each tag costs one byte because every field
      // number here is below 16. Example: with only CurrentArmor1 and AssignedArmor1 set, the size
      // is (1 + 4) + (1 + 4) = 10 bytes.
      int size = 0;
      if (location1_ != null) {
        // ComputeMessageSize includes the nested message's length prefix, so only the tag byte is
        // added here.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Location1);
      }
      if (CurrentArmor1 != 0F) {
        // A float always takes 4 bytes on the wire whatever its value, so nothing needs computing.
        size += 1 + 4;
      }
      if (CurrentRearArmor1 != 0F) {
        size += 1 + 4;
      }
      if (CurrentInternalStructure1 != 0F) {
        size += 1 + 4;
      }
      if (AssignedArmor1 != 0F) {
        size += 1 + 4;
      }
      if (AssignedRearArmor1 != 0F) {
        size += 1 + 4;
      }
      if (damageLevel1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DamageLevel1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LocationLoadoutDefDataContract other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      // A set nested message is merged into the existing one, which is created empty first if
      // needed, rather than replacing it.
      if (other.location1_ != null) {
        if (location1_ == null) {
          location1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Location1.MergeFrom(other.Location1);
      }
      // Floats overwrite only when the source value is non-zero, so merging can never reset a
      // field back to 0F.
      if (other.CurrentArmor1 != 0F) {
        CurrentArmor1 = other.CurrentArmor1;
      }
      if (other.CurrentRearArmor1 != 0F) {
        CurrentRearArmor1 = other.CurrentRearArmor1;
      }
      if (other.CurrentInternalStructure1 != 0F) {
        CurrentInternalStructure1 = other.CurrentInternalStructure1;
      }
      if (other.AssignedArmor1 != 0F) {
        AssignedArmor1 = other.AssignedArmor1;
      }
      if (other.AssignedRearArmor1 != 0F) {
        AssignedRearArmor1 = other.AssignedRearArmor1;
      }
      if (other.damageLevel1_ != null) {
        if (damageLevel1_ == null) {
          damageLevel1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DamageLevel1.MergeFrom(other.DamageLevel1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the limit of the nested message being
      // read, and that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped rather than failing. This covers fields from a newer schema
            // and also a known field number arriving with a different wire type.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated occurrence of field 1 merges into the message already read. A repeated
            // float just overwrites, so the last value wins.
            if (location1_ == null) {
              location1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(location1_);
            break;
          }
          case 21: {
            CurrentArmor1 = input.ReadFloat();
            break;
          }
          case 29: {
            CurrentRearArmor1 = input.ReadFloat();
            break;
          }
          case 37: {
            CurrentInternalStructure1 = input.ReadFloat();
            break;
          }
          case 45: {
            AssignedArmor1 = input.ReadFloat();
            break;
          }
          case 53: {
            AssignedRearArmor1 = input.ReadFloat();
            break;
          }
          case 58: {
            if (damageLevel1_ == null) {
              damageLevel1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(damageLevel1_);
            break;
          }
        }
      }
    }
  }
}
