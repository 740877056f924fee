/*
 * Holds one vehicle component reference as a protocol buffer message made of four strings, three
 * nested messages, a bool and an int. CalculateSize and WriteTo emit only non-default fields in
 * field-number order, and MergeFrom(CodedInputStream) reads them back by tag, so default values
 * and missing fields decode the same way. Clone, Equals, GetHashCode and
 * MergeFrom(VehicleComponentRefDataContract) each cover the same nine fields and must be kept in
 * step when one changes. HasPrefabName1 is stored on its own; nothing here sets it when
 * PrefabName1 changes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// ComponentRef
  /// </summary>
  public sealed class VehicleComponentRefDataContract : pb::IMessage<VehicleComponentRefDataContract> {
    /// <summary>
    /// One shared parser whose factory lambda makes a fresh empty instance for each parse.
    /// </summary>
    private static readonly pb::MessageParser<VehicleComponentRefDataContract> _parser = new pb::MessageParser<VehicleComponentRefDataContract>(() => new VehicleComponentRefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VehicleComponentRefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the reflection file's message list;
      // the index must match the declaration order there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[382]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VehicleComponentRefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VehicleComponentRefDataContract(VehicleComponentRefDataContract other) : this() {
      // Strings and scalars are copied straight into the fields, since strings are immutable and
      // the source's are already non-null.
      componentDefID1_ = other.componentDefID1_;
      // Nested messages are deep-cloned so the copy can be changed on its own; a null source stays
      // null.
      DamageLevel1 = other.damageLevel1_ != null ? other.DamageLevel1.Clone() : null;
      prefabName1_ = other.prefabName1_;
      hasPrefabName1_ = other.hasPrefabName1_;
      simGameUID1_ = other.simGameUID1_;
      ComponentDefType1 = other.componentDefType1_ != null ? other.ComponentDefType1.Clone() : null;
      hardpointSlot1_ = other.hardpointSlot1_;
      MountedLocation1 = other.mountedLocation1_ != null ? other.MountedLocation1.Clone() : null;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VehicleComponentRefDataContract Clone() {
      // Returns a deep copy through the copy constructor.
      return new VehicleComponentRefDataContract(this);
    }

    /// <summary>Field number for the "ComponentDefID1" field.</summary>
    public const int ComponentDefID1FieldNumber = 1;
    /// <summary>
    /// Starts as empty so that Length checks in WriteTo, CalculateSize and GetHashCode never meet
    /// null.
    /// </summary>
    private string componentDefID1_ = "";
    /// <summary>
    /// ComponentRefs have a ref to a ComponentDef they reference
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ComponentDefID1 {
      get { return componentDefID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null; assign the empty string to clear the
        // field.
        componentDefID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DamageLevel1" field.</summary>
    public const int DamageLevel1FieldNumber = 2;
    /// <summary>
    /// Null means absent and is skipped on write; the merges create it when needed.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember damageLevel1_;
    /// <summary>
    /// ComponentDamageLevel - ENUMERATION MEMBER overrides for ComponentDamageLevel
    /// </summary>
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
    /// False is the default and is not written; its value is not linked to whether PrefabName1 is
    /// empty.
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
    /// <summary>
    /// ComponentType- ENUMERATION MEMBER overrides for ComponentType
    /// </summary>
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
    /// Zero is the default and is never written, so slot 0 and a missing slot decode the same way.
    /// </summary>
    private int hardpointSlot1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HardpointSlot1 {
      get { return hardpointSlot1_; }
      set {
        hardpointSlot1_ = value;
      }
    }

    /// <summary>Field number for the "MountedLocation1" field.</summary>
    public const int MountedLocation1FieldNumber = 8;
    private global::BattleTech.DataObjects.EnumMember mountedLocation1_;
    /// <summary>
    /// VehicleChassisLocations - ENUMERATION MEMBER overrides for VehicleChassisLocations
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember MountedLocation1 {
      get { return mountedLocation1_; }
      set {
        mountedLocation1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 9;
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
      // The as cast maps null and objects of other types to null, which the typed overload reports
      // as unequal.
      return Equals(other as VehicleComponentRefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(VehicleComponentRefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference is equal without comparing fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ComponentDefID1 != other.ComponentDefID1) return false;
      // object.Equals treats two nulls as equal and null against a set message as unequal, so an
      // empty present message differs from an absent one.
      if (!object.Equals(DamageLevel1, other.DamageLevel1)) return false;
      if (PrefabName1 != other.PrefabName1) return false;
      if (HasPrefabName1 != other.HasPrefabName1) return false;
      if (SimGameUID1 != other.SimGameUID1) return false;
      if (!object.Equals(ComponentDefType1, other.ComponentDefType1)) return false;
      if (HardpointSlot1 != other.HardpointSlot1) return false;
      if (!object.Equals(MountedLocation1, other.MountedLocation1)) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR of the non-default fields only; an instance whose fields are all at their defaults
      // hashes to 1.
      int hash = 1;
      if (ComponentDefID1.Length != 0) hash ^= ComponentDefID1.GetHashCode();
      if (damageLevel1_ != null) hash ^= DamageLevel1.GetHashCode();
      if (PrefabName1.Length != 0) hash ^= PrefabName1.GetHashCode();
      if (HasPrefabName1 != false) hash ^= HasPrefabName1.GetHashCode();
      if (SimGameUID1.Length != 0) hash ^= SimGameUID1.GetHashCode();
      if (componentDefType1_ != null) hash ^= ComponentDefType1.GetHashCode();
      if (HardpointSlot1 != 0) hash ^= HardpointSlot1.GetHashCode();
      if (mountedLocation1_ != null) hash ^= MountedLocation1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // JSON text for debugging and logs.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order behind tags equal to field number << 3 | wire
      // type; ComponentDefID1 is field 1 and length-delimited (type 2), so 1 << 3 | 2 = 10.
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
      // Tag 32 is field 4 << 3 with varint type 0; true is written as the byte 1.
      if (HasPrefabName1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(HasPrefabName1);
      }
      if (SimGameUID1.Length != 0) {
        // Tag 42 is field 5 << 3 | 2, a length-delimited string.
        output.WriteRawTag(42);
        output.WriteString(SimGameUID1);
      }
      if (componentDefType1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ComponentDefType1);
      }
      if (HardpointSlot1 != 0) {
        // Tag 56 is field 7 << 3 | 0; a negative slot is sign-extended to a ten-byte varint.
        output.WriteRawTag(56);
        output.WriteInt32(HardpointSlot1);
      }
      if (mountedLocation1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(MountedLocation1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field adds one tag byte, as every field number is below 16, plus its payload;
      // ComponentDefID1 "ab" adds 1 + (1 length byte + 2) = 4. The conditions must match WriteTo
      // exactly.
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
        // A bool payload is one byte, so true adds 2.
        size += 1 + 1;
      }
      if (SimGameUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SimGameUID1);
      }
      if (componentDefType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ComponentDefType1);
      }
      if (HardpointSlot1 != 0) {
        // A varint of 1 to 127 takes one byte, so HardpointSlot1 = 3 adds 2, while -1 adds 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HardpointSlot1);
      }
      if (mountedLocation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MountedLocation1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(VehicleComponentRefDataContract other) {
      // Merging from null changes nothing.
      if (other == null) {
        return;
      }
      // Strings and scalars are overwritten only when the source value is non-default, so a merge
      // cannot clear a field or reset it to 0 or false.
      if (other.ComponentDefID1.Length != 0) {
        ComponentDefID1 = other.ComponentDefID1;
      }
      // Nested messages merge into the existing value, created empty first if absent, so subfields
      // set only on this side are kept.
      if (other.damageLevel1_ != null) {
        if (damageLevel1_ == null) {
          damageLevel1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DamageLevel1.MergeFrom(other.DamageLevel1);
      }
      if (other.PrefabName1.Length != 0) {
        PrefabName1 = other.PrefabName1;
      }
      // Since false is never copied, a merge can set HasPrefabName1 but never unset it.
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
      if (other.mountedLocation1_ != null) {
        if (mountedLocation1_ == null) {
          mountedLocation1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        MountedLocation1.MergeFrom(other.MountedLocation1);
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags, and known field numbers with an unexpected wire type, are skipped and
          // not kept.
          default:
            input.SkipLastField();
            break;
          case 10: {
            ComponentDefID1 = input.ReadString();
            break;
          }
          case 18: {
            // Repeated occurrences of a nested message merge into one instance; repeated strings
            // and scalars keep the last value.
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
            // Read by its own tag, separately from PrefabName1, so a stream may carry either one
            // without the other.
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
            HardpointSlot1 = input.ReadInt32();
            break;
          }
          case 66: {
            if (mountedLocation1_ == null) {
              mountedLocation1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(mountedLocation1_);
            break;
          }
          case 74: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}

#endregion
