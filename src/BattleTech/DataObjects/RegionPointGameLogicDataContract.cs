/*
 * Defines a Protocol Buffers message class with thirteen fields: two strings, six nested
 * NestedClass messages, one byte string and four booleans. It supports the usual message
 * operations: copying, equality, hashing, encoding to the wire, computing the encoded size, and
 * merging from another instance or from an input stream. Encoding and decoding agree on one fixed
 * tag per field, and CalculateSize mirrors WriteTo field for field. Fields still at their default
 * value (empty string or bytes, null message, false) are left out of the encoding, the hash and
 * merges. A decoded message therefore cannot tell an explicit default from an absent field.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace BattleTech.DataObjects {

  /// <summary>
  /// Each field has a numeric constant, a backing field and a property. Nested-message properties
  /// accept null, which means absent. String and bytes properties reject null, so they are never
  /// null and their default is empty.
  /// </summary>
  public sealed class RegionPointGameLogicDataContract : pb::IMessage<RegionPointGameLogicDataContract> {
    /// <summary>
    /// A single shared parser whose factory builds an empty instance. Parsing then fills that
    /// instance through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<RegionPointGameLogicDataContract> _parser = new pb::MessageParser<RegionPointGameLogicDataContract>(() => new RegionPointGameLogicDataContract());
    public static pb::MessageParser<RegionPointGameLogicDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 127 must match this message's position in the file descriptor built by
      // DataObjectsReflection. If it points elsewhere, reflection and JSON formatting describe the
      // wrong type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[127]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public RegionPointGameLogicDataContract() {
    }

    /// <summary>
    /// Makes a deep copy. Nested messages are cloned, so changing the copy's nested objects leaves
    /// the source untouched. Strings and bools are copied directly.
    /// </summary>
    public RegionPointGameLogicDataContract(RegionPointGameLogicDataContract other) : this() {
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      // The null check reads the backing field, so an absent nested message stays null in the copy
      // instead of becoming an empty instance.
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      HexPosition1 = other.hexPosition1_ != null ? other.HexPosition1.Clone() : null;
      // ByteString is immutable in Google.Protobuf, so sharing the same instance between the two
      // messages is enough.
      machineBytes1_ = other.machineBytes1_;
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
    }

    public RegionPointGameLogicDataContract Clone() {
      return new RegionPointGameLogicDataContract(this);
    }

    public const int EncounterObjectGuid1FieldNumber = 1;
    /// <summary>
    /// Starts as the empty string, which is the wire default and is never written by WriteTo.
    /// </summary>
    private string encounterObjectGuid1_ = "";
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the invariant that the
        // Length checks elsewhere can never hit a null.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int EncounterTags1FieldNumber = 2;
    /// <summary>
    /// Null here means the field is absent: WriteTo skips it, and GetHashCode and CalculateSize
    /// ignore it.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    public const int Position1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass position1_;
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    public const int LocalPosition1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    public const int Rotation1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    public const int EncounterObjectName1FieldNumber = 6;
    private string encounterObjectName1_ = "";
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int HexPosition1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass hexPosition1_;
    /// <summary>
    /// The property is marked obsolete, but field 7 is still copied, compared, hashed, written and
    /// read like every other nested field.
    /// </summary>
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass HexPosition1 {
      get { return hexPosition1_; }
      set {
        hexPosition1_ = value;
      }
    }

    public const int MachineBytes1FieldNumber = 8;
    /// <summary>
    /// Starts as ByteString.Empty, so MachineBytes1.Length is always safe to read.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MessageMemory1FieldNumber = 9;
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    public const int SubscribedToSignals1FieldNumber = 10;
    /// <summary>
    /// Defaults to false. Only true is encoded, taking two bytes: a one-byte tag plus a one-byte
    /// varint.
    /// </summary>
    private bool subscribedToSignals1_;
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    public const int SubscribedToMessages1FieldNumber = 11;
    private bool subscribedToMessages1_;
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    public const int SavedMessageMemory1FieldNumber = 12;
    private bool savedMessageMemory1_;
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    public const int BuiltItemRegistry1FieldNumber = 13;
    private bool builtItemRegistry1_;
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    public override bool Equals(object other) {
      // The as cast turns any object of another type into null, so the typed overload returns
      // false for it.
      return Equals(other as RegionPointGameLogicDataContract);
    }

    public bool Equals(RegionPointGameLogicDataContract other) {
      if (ReferenceEquals(other, null))
      {
        return false;
      }
      if (ReferenceEquals(other, this))
      {
        return true;
      }
      // String != compares by value, so two distinct but equal strings pass.
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      // object.Equals treats two nulls as equal and a null against a non-null as unequal, then
      // defers to the nested message's own Equals.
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

    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so equal messages hash equally. For
      // example, with only SubscribedToSignals1 set, true hashes to 1 and the result is 1 ^ 1 = 0.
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

    public override string ToString() {
      // Produces a JSON-style text of the message meant for debugging output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in ascending field-number order, each as a tag followed by its value. The
    /// number of bytes written must equal CalculateSize for callers that pre-size buffers or write
    /// length prefixes.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (EncounterObjectGuid1.Length != 0) {
        // The tag is the field number shifted left three bits, ORed with the wire type. Field 1 is
        // length-delimited (type 2), so 1 << 3 | 2 = 10. Each later length-delimited field adds 8:
        // 18, 26, up to 74 for field 9.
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
        // Booleans use wire type 0 (varint), so field 10 gives 10 << 3 | 0 = 80. Fields 11, 12 and
        // 13 give 88, 96 and 104.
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

    /// <summary>
    /// Returns the exact byte count WriteTo will produce, using the same non-default conditions for
    /// each field.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        // The leading 1 is the tag byte. Every tag here is below 128 and fits in a single varint
        // byte. ComputeStringSize adds the length prefix and the UTF-8 bytes.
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

    /// <summary>
    /// A null source is ignored. Non-default scalars and bytes overwrite the current values. Nested
    /// messages are merged recursively instead of replaced. A default value in the source never
    /// clears a value already set here.
    /// </summary>
    public void MergeFrom(RegionPointGameLogicDataContract other) {
      if (other == null) {
        return;
      }
      // An empty source string counts as unset, so it leaves the existing value in place.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      if (other.encounterTags1_ != null) {
        // An empty instance is created first so that the source's nested fields are merged into
        // it. The source object itself is never stored, so later changes to it do not leak in.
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
      // Only true is copied, so merging can turn a flag on but never off.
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

    /// <summary>
    /// Reads tag and value pairs until ReadTag returns 0, which marks the end of the input or of
    /// the current length-limited message. Repeated scalar fields keep the last value, and repeated
    /// nested fields are merged together.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags that match none of the cases, including known field numbers arriving with an
            // unexpected wire type, are skipped and discarded, so they are lost when the message
            // is written out again.
            input.SkipLastField();
            break;
          case 10: {
            // ReadString returns a string, never null, so the setter's null check passes.
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 18: {
            // The existing nested instance is reused when present, so a second occurrence of tag
            // 18 merges into it instead of replacing it.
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
            // ReadBool decodes a varint and treats any non-zero value as true.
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
