/*
 * Defines two protocol-buffer message classes in the BattleTech.DataObjects namespace, and
 * suppresses the listed compiler warnings for the whole file. The first class holds two strings, a
 * byte blob, five sub-messages of the shared NestedClass type and four flags; the second wraps a
 * single NestedClass sub-message. Both classes follow the same cycle. Properties hold the values,
 * and CalculateSize and WriteTo serialize only fields that differ from their defaults.
 * MergeFrom(CodedInputStream) reads fields back by wire tag, and the static Parser creates an
 * empty instance and merges input into it. Descriptor links each class to an entry of the shared
 * DataObjectsReflection file descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Message with twelve fields whose field numbers run from 1 to 12, and whose reading, writing,
  /// sizing, merging, equality and hashing code all visit those fields in the same order. Unset
  /// fields keep proto3 defaults: empty string, empty bytes, false, or null for a sub-message. A
  /// maintainer adding a field must extend the copy constructor, Equals, GetHashCode, WriteTo,
  /// CalculateSize and both MergeFrom overloads together, or round trips and comparisons will
  /// silently drop it.
  /// </summary>
  public sealed class EncounterObjectGameLogicDataContract : pb::IMessage<EncounterObjectGameLogicDataContract> {
    /// <summary>
    /// The factory lambda gives the parser a fresh, all-default instance to merge parsed bytes
    /// into, so each parse starts from an empty message.
    /// </summary>
    private static readonly pb::MessageParser<EncounterObjectGameLogicDataContract> _parser = new pb::MessageParser<EncounterObjectGameLogicDataContract>(() => new EncounterObjectGameLogicDataContract());
    public static pb::MessageParser<EncounterObjectGameLogicDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by its fixed position in the file descriptor's message list, so
      // reflection and JSON formatting depend on that position matching this class.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[117]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public EncounterObjectGameLogicDataContract() {
    }

    /// <summary>
    /// Copies field by field: strings and ByteString are immutable and are shared by reference,
    /// while each non-null sub-message goes through its own Clone and a null one stays null.
    /// </summary>
    public EncounterObjectGameLogicDataContract(EncounterObjectGameLogicDataContract other) : this() {
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      // Assigns through the property rather than the backing field; for message fields the setter
      // accepts null, which keeps an absent sub-message absent in the copy.
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      machineBytes1_ = other.machineBytes1_;
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
    }

    public EncounterObjectGameLogicDataContract Clone() {
      return new EncounterObjectGameLogicDataContract(this);
    }

    public const int EncounterObjectGuid1FieldNumber = 1;
    /// <summary>
    /// Starts as empty rather than null, and the setter rejects null, so Length checks elsewhere
    /// can run without a null guard.
    /// </summary>
    private string encounterObjectGuid1_ = "";
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null, so the only way
        // to clear this field is to assign an empty string.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int EncounterTags1FieldNumber = 2;
    /// <summary>
    /// Sub-message fields use null to mean "not present"; WriteTo, CalculateSize and GetHashCode
    /// all skip a null one.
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

    public const int MachineBytes1FieldNumber = 7;
    /// <summary>
    /// ByteString.Empty is the unset default, and WriteTo omits a blob whose Length is 0, so an
    /// empty blob and an unset one look the same after a round trip.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MessageMemory1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    public const int SubscribedToSignals1FieldNumber = 9;
    /// <summary>
    /// False is both the default and the "not present" value, so a false flag is never written to
    /// the stream.
    /// </summary>
    private bool subscribedToSignals1_;
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    public const int SubscribedToMessages1FieldNumber = 10;
    private bool subscribedToMessages1_;
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    public const int SavedMessageMemory1FieldNumber = 11;
    private bool savedMessageMemory1_;
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    public const int BuiltItemRegistry1FieldNumber = 12;
    private bool builtItemRegistry1_;
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as EncounterObjectGameLogicDataContract);
    }

    /// <summary>
    /// Compares by value: a null argument gives false, the same reference gives true, otherwise
    /// every field must match.
    /// </summary>
    public bool Equals(EncounterObjectGameLogicDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      // object.Equals treats two nulls as equal and one null as unequal, and only calls
      // NestedClass.Equals when both sides are present.
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      // ByteString overloads != to compare byte contents, not references, so two separately read
      // blobs with the same bytes compare equal.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      return true;
    }

    public override int GetHashCode() {
      // XORs in only the fields that are not at their default, so a message with every field unset
      // hashes to 1.
      int hash = 1;
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      // bool.GetHashCode is 1 for true, so with only this flag set the hash is 1 ^ 1 = 0, and two
      // set flags cancel each other's contribution.
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      // Renders the message through the library's JSON formatter for diagnostics, using the
      // descriptor to find field names.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in ascending field-number order and skips every default-valued field, matching
    /// what CalculateSize counts.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (EncounterObjectGuid1.Length != 0) {
        // Each raw tag is (field number << 3) | wire type; here field 1 with the length-delimited
        // wire type 2 gives (1 << 3) | 2 = 10.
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
      if (MachineBytes1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // Booleans use the varint wire type 0, so field 9 gets the tag (9 << 3) | 0 = 72, followed
        // by a single byte for the value.
        output.WriteRawTag(72);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(SubscribedToMessages1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(88);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1 != false) {
        output.WriteRawTag(96);
        output.WriteBool(BuiltItemRegistry1);
      }
    }

    /// <summary>
    /// Sums the encoded length of the same non-default fields that WriteTo emits; a size that
    /// differs from what WriteTo writes corrupts any length prefix built from it.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        // The leading 1 is the tag byte: every field number here is at most 15, so each tag fits
        // into one varint byte, and ComputeStringSize adds the length prefix and the UTF-8 bytes.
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
      if (MachineBytes1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // One tag byte plus one byte for the value, because a true bool encodes as the single
        // varint byte 1.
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
    /// Overlays another message onto this one; a null argument leaves this message unchanged.
    /// </summary>
    public void MergeFrom(EncounterObjectGameLogicDataContract other) {
      if (other == null) {
        return;
      }
      if (other.EncounterObjectGuid1.Length != 0) {
        // Scalars are copied only when non-default in the source, so an empty string there never
        // clears a value already set here.
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      if (other.encounterTags1_ != null) {
        // Creates an empty sub-message first so the source's sub-message is merged field by field
        // into it, instead of replacing an existing one outright.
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
      if (other.MachineBytes1.Length != 0) {
        MachineBytes1 = other.MachineBytes1;
      }
      if (other.messageMemory1_ != null) {
        if (messageMemory1_ == null) {
          messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
      // Only a true value is copied, so merging cannot turn a flag that is already true back to
      // false.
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
    /// Reads tag after tag and dispatches on the full tag value, so a known field number arriving
    /// with an unexpected wire type falls into the default branch.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not kept, so fields this class does not know are lost
            // if the message is written again.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated scalar field overwrites the earlier value, so the last occurrence in the
            // stream wins.
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 18: {
            // A repeated sub-message field is merged into the instance created by its first
            // occurrence rather than replacing it.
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
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 66: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 72: {
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 80: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 88: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 96: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Single-field message holding one NestedClass sub-message at field 1, with the same copy,
  /// equality, hashing, sizing, write and merge rules as the class above.
  /// </summary>
  public sealed class EncounterObjectMachineDataContract : pb::IMessage<EncounterObjectMachineDataContract> {
    private static readonly pb::MessageParser<EncounterObjectMachineDataContract> _parser = new pb::MessageParser<EncounterObjectMachineDataContract>(() => new EncounterObjectMachineDataContract());
    public static pb::MessageParser<EncounterObjectMachineDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Uses the next position in the same file descriptor's message list as the class above.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[118]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public EncounterObjectMachineDataContract() {
    }

    public EncounterObjectMachineDataContract(EncounterObjectMachineDataContract other) : this() {
      // A null sub-message stays null in the copy; a present one is duplicated through its Clone.
      CurrentState1 = other.currentState1_ != null ? other.CurrentState1.Clone() : null;
    }

    public EncounterObjectMachineDataContract Clone() {
      return new EncounterObjectMachineDataContract(this);
    }

    public const int CurrentState1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass currentState1_;
    public global::BattleTech.DataObjects.NestedClass CurrentState1 {
      get { return currentState1_; }
      set {
        currentState1_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as EncounterObjectMachineDataContract);
    }

    public bool Equals(EncounterObjectMachineDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(CurrentState1, other.CurrentState1)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // With the sub-message absent the hash stays 1; otherwise the sub-message's own hash is
      // XORed into the 1.
      if (currentState1_ != null) hash ^= CurrentState1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (currentState1_ != null) {
        // Tag 10 is field 1 with the length-delimited wire type: (1 << 3) | 2.
        output.WriteRawTag(10);
        output.WriteMessage(CurrentState1);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (currentState1_ != null) {
        // One tag byte plus the length prefix and body as computed by ComputeMessageSize; an
        // absent sub-message adds nothing, giving size 0.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentState1);
      }
      return size;
    }

    public void MergeFrom(EncounterObjectMachineDataContract other) {
      if (other == null) {
        return;
      }
      // Merges into an existing sub-message, or into a newly created empty one, so fields already
      // set here survive unless the source overrides them.
      if (other.currentState1_ != null) {
        if (currentState1_ == null) {
          currentState1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CurrentState1.MergeFrom(other.CurrentState1);
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Same loop as the class above: reading stops at tag 0 and skips any tag other than 10.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A second occurrence of field 1 merges into the sub-message already read rather than
            // replacing it.
            if (currentState1_ == null) {
              currentState1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(currentState1_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
