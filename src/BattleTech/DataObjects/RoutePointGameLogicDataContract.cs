/*
 * Holds one route point's game-logic state as a Protocol Buffers message: two strings, a byte
 * payload, six nested NestedClass messages and four flags, each tied to a fixed field number. Data
 * comes in through Parser or MergeFrom(CodedInputStream), which reads tag after tag and fills the
 * matching fields. It goes out through CalculateSize and WriteTo, which must agree byte for byte.
 * Default values (empty string or bytes, null message, false) are never written, so they read back
 * as unset. MergeFrom(other) overlays only non-default fields and merges nested messages into
 * existing ones, while Clone makes a copy whose nested messages are cloned rather than shared.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  /// <summary>
  /// Instances are mutable: nested-message fields use null for "not set", while the string and
  /// bytes fields use empty values and can never be null.
  /// </summary>
  public sealed class RoutePointGameLogicDataContract : pb::IMessage<RoutePointGameLogicDataContract> {

    /// <summary>Field number for the "EncounterObjectGuid_1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 1;

    /// <summary>Field number for the "EncounterTags_1" field.</summary>
    public const int EncounterTags1FieldNumber = 2;
    /// <summary>
    /// Null means the field is not set. WriteTo and CalculateSize skip it, and both MergeFrom
    /// overloads create a fresh NestedClass before merging into it. The same holds for every other
    /// NestedClass field below.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;

    /// <summary>Field number for the "Position_1" field.</summary>
    public const int Position1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass position1_;

    /// <summary>Field number for the "LocalPosition_1" field.</summary>
    public const int LocalPosition1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;

    /// <summary>Field number for the "Rotation_1" field.</summary>
    public const int Rotation1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass rotation1_;

    /// <summary>Field number for the "EncounterObjectName_1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 6;

    /// <summary>Field number for the "HexPosition_1" field.</summary>
    public const int HexPosition1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass hexPosition1_;

    /// <summary>Field number for the "MachineBytes_1" field.</summary>
    public const int MachineBytes1FieldNumber = 8;

    /// <summary>Field number for the "MessageMemory_1" field.</summary>
    public const int MessageMemory1FieldNumber = 9;
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;

    /// <summary>Field number for the "SubscribedToSignals_1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 10;
    /// <summary>
    /// Like the other three flags, false is the default and is never written, so a false flag and a
    /// missing one read back the same.
    /// </summary>
    private bool subscribedToSignals1_;

    /// <summary>Field number for the "SubscribedToMessages_1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 11;
    private bool subscribedToMessages1_;

    /// <summary>Field number for the "SavedMessageMemory_1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 12;
    private bool savedMessageMemory1_;

    /// <summary>Field number for the "BuiltItemRegistry_1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 13;
    private bool builtItemRegistry1_;

    /// <summary>
    /// A single parser is shared by all callers; its factory yields an empty instance, which is
    /// then filled through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<RoutePointGameLogicDataContract> _parser = new pb::MessageParser<RoutePointGameLogicDataContract>(() => new RoutePointGameLogicDataContract());

    /// <summary>Gets the parser.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RoutePointGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's descriptor by position in the reflection descriptor's MessageTypes
      // list, so the index must follow the order in which message types are declared there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[129]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoutePointGameLogicDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoutePointGameLogicDataContract(RoutePointGameLogicDataContract other) : this() {
      // Strings and ByteString values are immutable, so the copy can share them. Nested messages
      // go through Clone instead, so changing the copy's nested objects leaves the source alone; a
      // null source field stays null.
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      HexPosition1 = other.hexPosition1_ != null ? other.HexPosition1.Clone() : null;
      machineBytes1_ = other.machineBytes1_;
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoutePointGameLogicDataContract Clone() {
      return new RoutePointGameLogicDataContract(this);
    }

    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so the field is never null; the empty
        // string stands for "not set" and is not serialized.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The setter accepts null, which clears the field so it is left out of WriteTo, CalculateSize
    /// and the hash.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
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

    private string encounterObjectName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The Obsolete attribute only warns callers. The field is still copied, compared, hashed,
    /// merged and serialized as field 7 like the rest.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.NestedClass HexPosition1 {
      get { return hexPosition1_; }
      set {
        hexPosition1_ = value;
      }
    }

    /// <summary>
    /// ByteString.Empty is the unset value, and CheckNotNull in the setter keeps null out.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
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
    public override bool Equals(object other) {
      // The as cast gives null for any other type, which the typed overload turns into false.
      return Equals(other as RoutePointGameLogicDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RoutePointGameLogicDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same instance returns true at once without comparing fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      // object.Equals treats two nulls as equal and a null against a set message as different;
      // otherwise it uses the nested message's own Equals.
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      if (!object.Equals(HexPosition1, other.HexPosition1)) return false;
      // ByteString overloads != to compare contents, not references.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts from 1 and XORs in only fields holding non-default values, matching how WriteTo
      // skips defaults. Equals compares every field, so equal messages always get equal hashes.
      int hash = 1;
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (hexPosition1_ != null) hash ^= HexPosition1.GetHashCode();
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (EncounterObjectGuid1.Length != 0) {
        // Each raw tag is (field number << 3) | wire type. Here 10 is (1 << 3) | 2: field 1 with
        // the length-delimited wire type used for strings, bytes and nested messages. Fields are
        // written in ascending field-number order.
        output.WriteRawTag(10);
        output.WriteString(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(EncounterTags1);
      }
      if (position1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Position1);
      }
      if (localPosition1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(LocalPosition1);
      }
      if (rotation1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(EncounterObjectName1);
      }
      if (hexPosition1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(HexPosition1);
      }
      if (MachineBytes1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // 80 is (10 << 3) | 0, field 10 as a varint. The other flags use the same wire type, so
        // 88, 96 and 104 are fields 11, 12 and 13.
        output.WriteRawTag(80);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(88);
        output.WriteBool(SubscribedToMessages1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(96);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1 != false) {
        output.WriteRawTag(104);
        output.WriteBool(BuiltItemRegistry1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must match WriteTo field for field, because ComputeMessageSize and the length prefix of
      // any enclosing message rely on it. A field written but not counted here, or the reverse,
      // corrupts the framing.
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        // The leading 1 is the tag byte. Every field number here is at most 15, so every tag (at
        // most 104) fits in one varint byte. ComputeStringSize adds the length prefix and the
        // UTF-8 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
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
      if (hexPosition1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HexPosition1);
      }
      if (MachineBytes1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // One tag byte plus one byte for the varint-encoded true.
        size += 1 + 1;
      }
      if (SubscribedToMessages1 != false) {
        size += 1 + 1;
      }
      if (SavedMessageMemory1 != false) {
        size += 1 + 1;
      }
      if (BuiltItemRegistry1 != false) {
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RoutePointGameLogicDataContract other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values are copied, so an empty string in other never wipes a set one
      // here. The flags below likewise can turn false into true, but never true into false.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      if (other.encounterTags1_ != null) {
        // A nested field is merged into the existing instance field by field rather than replaced;
        // one is created first if this side has none.
        if (encounterTags1_ == null) {
          encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        EncounterTags1.MergeFrom(other.EncounterTags1);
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
      if (other.hexPosition1_ != null) {
        if (hexPosition1_ == null) {
          hexPosition1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        HexPosition1.MergeFrom(other.HexPosition1);
      }
      if (other.MachineBytes1.Length != 0) {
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
      if (other.SavedMessageMemory1 != false) {
        SavedMessageMemory1 = other.SavedMessageMemory1;
      }
      if (other.BuiltItemRegistry1 != false) {
        BuiltItemRegistry1 = other.BuiltItemRegistry1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the current length limit when
      // this is a nested message, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags not listed below are skipped and discarded. This includes a known field number
            // arriving with a different wire type. Such data is not kept when the message is
            // written again.
            input.SkipLastField();
            break;
          case 10: {
            // For strings, bytes and flags, a later occurrence of the same field overwrites an
            // earlier one.
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 18: {
            // If the field appears more than once, or this instance already holds a value, the new
            // data is merged into the existing nested message instead of replacing it.
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 26: {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 34: {
            if (localPosition1_ == null) {
              localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(localPosition1_);
            break;
          }
          case 42: {
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          case 50: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 58: {
            if (hexPosition1_ == null) {
              hexPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(hexPosition1_);
            break;
          }
          case 66: {
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 74: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 80: {
            // A false read from the wire is stored as well, even though WriteTo never emits false.
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 88: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 96: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 104: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion
