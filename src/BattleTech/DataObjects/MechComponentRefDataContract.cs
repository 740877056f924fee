/*
 * Holds one component reference and converts it to and from the protobuf wire format. It has four
 * strings (an ID, a prefab name, a sim-game UID and a GUID), a flag, a slot number, and three
 * EnumMember sub-messages for damage level, definition type and mounted location. Strings, the
 * flag and the int treat their defaults (empty, false, zero) as absent, while the sub-messages use
 * null; absent fields are not written, counted, hashed or copied by an object merge. Parser
 * creates empty instances that MergeFrom(CodedInputStream) fills by switching on each tag. WriteTo
 * writes fields in field-number order, and CalculateSize checks the same conditions, so the
 * computed size matches the bytes written.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// MechComponentRef.cs
  ///  Data used to Serialize/Deserialize data in the MechComponentRef.cs
  /// </summary>
  public sealed partial class MechComponentRefDataContract : pb::IMessage<MechComponentRefDataContract> {
    /// <summary>
    /// The parser is shared, and its factory gives each parse a new instance with all fields at
    /// their defaults.
    /// </summary>
    private static readonly pb::MessageParser<MechComponentRefDataContract> _parser = new pb::MessageParser<MechComponentRefDataContract>(() => new MechComponentRefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MechComponentRefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds the descriptor by its position in the file descriptor's message list, so the index
      // has to match where this message sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[382]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechComponentRefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechComponentRefDataContract(MechComponentRefDataContract other) : this() {
      // Strings, the bool and the int are copied directly; strings are immutable, so sharing the
      // references is harmless.
      componentDefID1_ = other.componentDefID1_;
      // Each present EnumMember is cloned so the copy owns its own sub-message; a null field stays
      // null.
      DamageLevel1 = other.damageLevel1_ != null ? other.DamageLevel1.Clone() : null;
      prefabName1_ = other.prefabName1_;
      // The flag is copied as its own field; nothing in this class sets it from PrefabName1 or
      // checks the two against each other.
      hasPrefabName1_ = other.hasPrefabName1_;
      simGameUID1_ = other.simGameUID1_;
      ComponentDefType1 = other.componentDefType1_ != null ? other.ComponentDefType1.Clone() : null;
      hardpointSlot1_ = other.hardpointSlot1_;
      MountedLocation1 = other.mountedLocation1_ != null ? other.MountedLocation1.Clone() : null;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechComponentRefDataContract Clone() {
      return new MechComponentRefDataContract(this);
    }

    /// <summary>Field number for the "ComponentDefID1" field.</summary>
    public const int ComponentDefID1FieldNumber = 1;
    /// <summary>
    /// Like the other string fields, it starts empty rather than null, and the setter's
    /// CheckNotNull throws on null, so the Length checks below are always safe to call.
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
    /// Null means not set. The getter returns null rather than an empty EnumMember, so callers have
    /// to check before using it.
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
    /// False is the default and is never written, so false and unset look the same once serialized.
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
    /// Zero is the default and is never written, so slot 0 cannot be told apart from no slot after
    /// a round trip.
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
      return Equals(other as MechComponentRefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MechComponentRefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ComponentDefID1 != other.ComponentDefID1) return false;
      // object.Equals treats two nulls as equal and a null and a non-null as unequal; otherwise it
      // calls EnumMember's Equals.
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
      int hash = 1;
      if (ComponentDefID1.Length != 0) hash ^= ComponentDefID1.GetHashCode();
      if (damageLevel1_ != null) hash ^= DamageLevel1.GetHashCode();
      if (PrefabName1.Length != 0) hash ^= PrefabName1.GetHashCode();
      // Each field joins the hash only when it differs from its default, matching the write rules;
      // an all-default instance hashes to 1.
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
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ComponentDefID1.Length != 0) {
        // Tag 10 is (1 << 3) | 2, length-delimited. Each tag below follows the pattern field
        // number << 3 | wire type.
        output.WriteRawTag(10);
        output.WriteString(ComponentDefID1);
      }
      if (damageLevel1_ != null) {
        // Tag 18 is (2 << 3) | 2. The sub-message is written with a length prefix.
        output.WriteRawTag(18);
        output.WriteMessage(DamageLevel1);
      }
      if (PrefabName1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(PrefabName1);
      }
      if (HasPrefabName1 != false) {
        // Tag 32 is (4 << 3) | 0, a varint; since only true reaches this point, it always writes
        // 1.
        output.WriteRawTag(32);
        output.WriteBool(HasPrefabName1);
      }
      if (SimGameUID1.Length != 0) {
        // Tag 42 is (5 << 3) | 2.
        output.WriteRawTag(42);
        output.WriteString(SimGameUID1);
      }
      if (componentDefType1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ComponentDefType1);
      }
      if (HardpointSlot1 != 0) {
        // Tag 56 is (7 << 3) | 0. A negative slot is sign-extended to a 10-byte varint.
        output.WriteRawTag(56);
        output.WriteInt32(HardpointSlot1);
      }
      if (mountedLocation1_ != null) {
        // Tag 66 is (8 << 3) | 2.
        output.WriteRawTag(66);
        output.WriteMessage(MountedLocation1);
      }
      if (GUID1.Length != 0) {
        // Tag 74 is (9 << 3) | 2, the last field, written at the end to keep field-number order.
        output.WriteRawTag(74);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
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
        // One tag byte plus one byte for the bool value.
        size += 1 + 1;
      }
      if (SimGameUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SimGameUID1);
      }
      if (componentDefType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ComponentDefType1);
      }
      if (HardpointSlot1 != 0) {
        // Example: HardpointSlot1 = 2 gives 1 + 1 = 2 bytes; 200 needs a 2-byte varint, giving 3;
        // any negative value gives 1 + 10 = 11.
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
    public void MergeFrom(MechComponentRefDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-default values from other overwrite fields here, so a merge can set fields but
      // never reset one to empty, false or zero.
      if (other.ComponentDefID1.Length != 0) {
        ComponentDefID1 = other.ComponentDefID1;
      }
      if (other.damageLevel1_ != null) {
        // If this side is null, an empty EnumMember is created first, and other's sub-message is
        // then merged into it rather than assigned, so the two messages do not end up sharing a
        // reference.
        if (damageLevel1_ == null) {
          damageLevel1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DamageLevel1.MergeFrom(other.DamageLevel1);
      }
      if (other.PrefabName1.Length != 0) {
        PrefabName1 = other.PrefabName1;
      }
      // Only a true value is carried over; a false in other leaves a true here unchanged.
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
      // Same pattern as the damage level: create the sub-message if needed, then merge field by
      // field.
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
      // Reads until ReadTag returns 0 at the end of input. The default case skips unknown tags, so
      // streams with extra fields still parse.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Scalar and string fields are simply assigned, so if a tag repeats, the last value
            // read wins.
            ComponentDefID1 = input.ReadString();
            break;
          }
          case 18: {
            // A repeated sub-message tag merges into the instance already present instead of
            // replacing it.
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
            // ReadBool treats any non-zero varint as true.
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
            // ReadInt32 reads a varint and keeps its low 32 bits, so a sign-extended negative
            // written by WriteTo comes back as the same value.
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
            // GUID1 goes through the property setter, so it gets the same null check as values
            // assigned in code.
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
