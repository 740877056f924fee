/*
 * Holds three optional FlattenedArray messages, for override member keys, override value keys and
 * override values, and converts them to and from the protobuf binary format. Each field is absent
 * while null. WriteTo and CalculateSize handle only present fields, in field-number order, so the
 * reported size matches the bytes written. The copy constructor takes each present field through
 * Clone, and both MergeFrom overloads merge into an instance held by this object, creating an
 * empty one first when needed.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// SimGameConstantOverride.cs
  ///  Data used to Serialize/Deserialize data in the SimGameConstantOverride.cs
  /// </summary>
  public sealed partial class SimGameConstantOverrideSaveDataContract : pb::IMessage<SimGameConstantOverrideSaveDataContract> {
    /// <summary>
    /// One parser serves every caller; each parse starts from a new empty instance that
    /// MergeFrom(CodedInputStream) fills.
    /// </summary>
    private static readonly pb::MessageParser<SimGameConstantOverrideSaveDataContract> _parser = new pb::MessageParser<SimGameConstantOverrideSaveDataContract>(() => new SimGameConstantOverrideSaveDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameConstantOverrideSaveDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position of this message in the reflection descriptor's message list; it has to agree with
      // the descriptor's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[16]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameConstantOverrideSaveDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameConstantOverrideSaveDataContract(SimGameConstantOverrideSaveDataContract other) : this() {
      // Each present field is copied through FlattenedArray.Clone and each absent one stays null,
      // so the copy keeps the same set of present fields.
      OverrideMemberKeys1 = other.overrideMemberKeys1_ != null ? other.OverrideMemberKeys1.Clone() : null;
      OverrideValueKeys1 = other.overrideValueKeys1_ != null ? other.OverrideValueKeys1.Clone() : null;
      OverrideValues1 = other.overrideValues1_ != null ? other.OverrideValues1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameConstantOverrideSaveDataContract Clone() {
      return new SimGameConstantOverrideSaveDataContract(this);
    }

    /// <summary>Field number for the "OverrideMemberKeys1" field.</summary>
    public const int OverrideMemberKeys1FieldNumber = 1;
    /// <summary>
    /// The setter stores any reference as is, null included; assigning an instance shares it with
    /// the caller, unlike the copy constructor.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray overrideMemberKeys1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray OverrideMemberKeys1 {
      get { return overrideMemberKeys1_; }
      set {
        overrideMemberKeys1_ = value;
      }
    }

    /// <summary>Field number for the "OverrideValueKeys1" field.</summary>
    public const int OverrideValueKeys1FieldNumber = 2;
    private global::BattleTech.DataObjects.FlattenedArray overrideValueKeys1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray OverrideValueKeys1 {
      get { return overrideValueKeys1_; }
      set {
        overrideValueKeys1_ = value;
      }
    }

    /// <summary>Field number for the "OverrideValues1" field.</summary>
    public const int OverrideValues1FieldNumber = 3;
    private global::BattleTech.DataObjects.FlattenedArray overrideValues1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray OverrideValues1 {
      get { return overrideValues1_; }
      set {
        overrideValues1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SimGameConstantOverrideSaveDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameConstantOverrideSaveDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and null against a present array as unequal, and
      // otherwise defers to FlattenedArray's Equals; an absent field and a present but empty array
      // therefore differ.
      if (!object.Equals(OverrideMemberKeys1, other.OverrideMemberKeys1)) return false;
      if (!object.Equals(OverrideValueKeys1, other.OverrideValueKeys1)) return false;
      if (!object.Equals(OverrideValues1, other.OverrideValues1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Absent fields leave the hash unchanged, while present ones, even empty, XOR in their own
      // hash.
      if (overrideMemberKeys1_ != null) hash ^= OverrideMemberKeys1.GetHashCode();
      if (overrideValueKeys1_ != null) hash ^= OverrideValueKeys1.GetHashCode();
      if (overrideValues1_ != null) hash ^= OverrideValues1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (overrideMemberKeys1_ != null) {
        // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2: (n << 3) | 2. A present field
        // is written even when its nested message has nothing in it, as the tag and a zero length.
        output.WriteRawTag(10);
        output.WriteMessage(OverrideMemberKeys1);
      }
      if (overrideValueKeys1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(OverrideValueKeys1);
      }
      if (overrideValues1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(OverrideValues1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (overrideMemberKeys1_ != null) {
        // Tag byte plus length-prefixed message size, so a nested message whose own size is 0
        // costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OverrideMemberKeys1);
      }
      if (overrideValueKeys1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OverrideValueKeys1);
      }
      if (overrideValues1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OverrideValues1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SimGameConstantOverrideSaveDataContract other) {
      // A null source is ignored, leaving every field unchanged.
      if (other == null) {
        return;
      }
      // A present field in the other instance is merged into this object's own, which is created
      // empty first if absent; the other's FlattenedArray is never stored here.
      if (other.overrideMemberKeys1_ != null) {
        if (overrideMemberKeys1_ == null) {
          overrideMemberKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        OverrideMemberKeys1.MergeFrom(other.OverrideMemberKeys1);
      }
      if (other.overrideValueKeys1_ != null) {
        if (overrideValueKeys1_ == null) {
          overrideValueKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        OverrideValueKeys1.MergeFrom(other.OverrideValueKeys1);
      }
      if (other.overrideValues1_ != null) {
        if (overrideValues1_ == null) {
          overrideValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        OverrideValues1.MergeFrom(other.OverrideValues1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of input; unknown tags are skipped and dropped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // ReadMessage fills the existing instance, so a field repeated in the input merges its
            // occurrences instead of keeping only the last.
            if (overrideMemberKeys1_ == null) {
              overrideMemberKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(overrideMemberKeys1_);
            break;
          }
          case 18: {
            if (overrideValueKeys1_ == null) {
              overrideValueKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(overrideValueKeys1_);
            break;
          }
          case 26: {
            if (overrideValues1_ == null) {
              overrideValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(overrideValues1_);
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
