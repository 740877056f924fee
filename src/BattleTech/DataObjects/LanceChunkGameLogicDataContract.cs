/*
 * Holds one lance chunk's game-logic state as a Protocol Buffers message and converts it to and
 * from the wire format. Plain values (two ints, two strings, a byte string, five bools) sit beside
 * nine sub-message fields typed NestedClass, FlattenedArray or EnumMember. WriteTo, CalculateSize
 * and MergeFrom(CodedInputStream) follow proto3 rules: a field holding its default (0, false,
 * empty, or null) is never written, so a reader leaves it at that default. CalculateSize must
 * match WriteTo byte for byte, because the library uses it for the length prefix when this message
 * is nested in another. Clone, Equals and GetHashCode handle sub-messages by value, through the
 * sub-messages' own methods.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// Each field number below is tied to a wire tag in WriteTo and MergeFrom and to a tag length in
  /// CalculateSize. Renumbering a field means changing the constant, both tag values and the size
  /// term together.
  /// </summary>
  public sealed class LanceChunkGameLogicDataContract : pb::IMessage<LanceChunkGameLogicDataContract> {
      /// <summary>
      /// A single shared parser whose factory builds a fresh empty instance for each parse;
      /// MergeFrom(CodedInputStream) then fills that instance.
      /// </summary>
      private static readonly pb::MessageParser<LanceChunkGameLogicDataContract> _parser = new pb::MessageParser<LanceChunkGameLogicDataContract>(() => new LanceChunkGameLogicDataContract());
      /// <summary>
      /// Sub-message fields are length-delimited (wire type 2), so field 1's tag is (1 &lt;&lt; 3)
      /// | 2 = 10. Fields 5 to 9 and 12 use the same formula.
      /// </summary>
      public const int UnitSpawnGroup1FieldNumber = 1;
      /// <summary>
      /// Null means the field is absent. WriteTo and CalculateSize skip it, and both MergeFrom
      /// overloads create it on first use.
      /// </summary>
      private global::BattleTech.DataObjects.NestedClass unitSpawnGroup1_;

      /// <summary>Field number for the "Version1" field.</summary>
      public const int Version1FieldNumber = 2;
      /// <summary>
      /// A varint field with tag (2 &lt;&lt; 3) | 0 = 16. Zero is never written, so a stored 0 and
      /// a missing field read back the same.
      /// </summary>
      private int version1_;

      /// <summary>Field number for the "LastVersionApplied1" field.</summary>
      public const int LastVersionApplied1FieldNumber = 3;
      private int lastVersionApplied1_;

      /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
      public const int EncounterObjectGuid1FieldNumber = 4;
      /// <summary>
      /// Starts as empty rather than null, because the setter rejects null and GetHashCode, WriteTo
      /// and CalculateSize read Length without a null check.
      /// </summary>
      private string encounterObjectGuid1_ = "";

      /// <summary>Field number for the "EncounterTags1" field.</summary>
      public const int EncounterTags1FieldNumber = 5;
      private global::BattleTech.DataObjects.NestedClass encounterTags1_;

      /// <summary>Field number for the "ChildEncounterObjectGameLogicList1" field.</summary>
      public const int ChildEncounterObjectGameLogicList1FieldNumber = 6;
      private global::BattleTech.DataObjects.FlattenedArray childEncounterObjectGameLogicList1_;

      /// <summary>Field number for the "Position1" field.</summary>
      public const int Position1FieldNumber = 7;
      private global::BattleTech.DataObjects.NestedClass position1_;

      /// <summary>Field number for the "LocalPosition1" field.</summary>
      public const int LocalPosition1FieldNumber = 8;
      private global::BattleTech.DataObjects.NestedClass localPosition1_;

      /// <summary>Field number for the "Rotation1" field.</summary>
      public const int Rotation1FieldNumber = 9;
      private global::BattleTech.DataObjects.NestedClass rotation1_;

      /// <summary>Field number for the "EncounterObjectName1" field.</summary>
      public const int EncounterObjectName1FieldNumber = 10;
      private string encounterObjectName1_ = "";

      /// <summary>Field number for the "MachineBytes1" field.</summary>
      public const int MachineBytes1FieldNumber = 11;
      /// <summary>
      /// Starts as ByteString.Empty for the same reason as the strings: the setter rejects null,
      /// and several methods read Length directly.
      /// </summary>
      private pb::ByteString machineBytes1_ = pb::ByteString.Empty;

      /// <summary>Field number for the "MessageMemory1" field.</summary>
      public const int MessageMemory1FieldNumber = 12;
      private global::BattleTech.DataObjects.NestedClass messageMemory1_;

      /// <summary>Field number for the "SubscribedToSignals1" field.</summary>
      public const int SubscribedToSignals1FieldNumber = 13;
      /// <summary>
      /// Bool fields 13, 14 and 15 have the one-byte tags 104, 112 and 120. A false value is never
      /// written.
      /// </summary>
      private bool subscribedToSignals1_;

      /// <summary>Field number for the "SubscribedToMessages1" field.</summary>
      public const int SubscribedToMessages1FieldNumber = 14;
      private bool subscribedToMessages1_;

      /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
      public const int SavedMessageMemory1FieldNumber = 15;
      private bool savedMessageMemory1_;

      /// <summary>Field number for the "BuiltItemRegistry1" field.</summary>
      public const int BuiltItemRegistry1FieldNumber = 16;
      /// <summary>
      /// Field 16 is the first whose tag needs two varint bytes: (16 &lt;&lt; 3) | 0 = 128, which
      /// is encoded as the bytes 128, 1.
      /// </summary>
      private bool builtItemRegistry1_;

      /// <summary>Field number for the "DidSerializeStartingStatus1" field.</summary>
      public const int DidSerializeStartingStatus1FieldNumber = 17;
      private bool didSerializeStartingStatus1_;

      /// <summary>Field number for the "SerializedStartingStatus1" field.</summary>
      public const int SerializedStartingStatus1FieldNumber = 18;
      /// <summary>
      /// Field 18's tag is (18 &lt;&lt; 3) | 2 = 146, which goes on the wire as the two bytes 146,
      /// 1.
      /// </summary>
      private global::BattleTech.DataObjects.EnumMember serializedStartingStatus1_;

      /// <summary>Field number for the "ControlledByContractChunkGroupList1" field.</summary>
      public const int ControlledByContractChunkGroupList1FieldNumber = 19;
      /// <summary>
      /// Field 19's tag is (19 &lt;&lt; 3) | 2 = 154, written as the bytes 154, 1.
      /// </summary>
      private global::BattleTech.DataObjects.FlattenedArray controlledByContractChunkGroupList1_;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<LanceChunkGameLogicDataContract> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // Finds this message's descriptor by its position in the reflection class's message list,
        // so the index must follow the order of messages in that descriptor.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[108]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        // Lets code that only holds an IMessage reach the same static descriptor.
        get { return Descriptor; }
      }

      /// <summary>
      /// Leaves every field at its default: zero ints, false bools, an empty string and byte
      /// string, and null sub-messages.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public LanceChunkGameLogicDataContract() {
      }

      /// <summary>
      /// Makes a deep copy. Each non-null sub-message is cloned, so later edits to either instance
      /// don't reach the other. Strings and the ByteString are immutable, so their references are
      /// shared.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public LanceChunkGameLogicDataContract(LanceChunkGameLogicDataContract other) : this() {
        // The backing field is tested first so that a null sub-message stays null in the copy
        // instead of having Clone called on it.
        UnitSpawnGroup1 = other.unitSpawnGroup1_ != null ? other.UnitSpawnGroup1.Clone() : null;
        version1_ = other.version1_;
        lastVersionApplied1_ = other.lastVersionApplied1_;
        encounterObjectGuid1_ = other.encounterObjectGuid1_;
        EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
        ChildEncounterObjectGameLogicList1 = other.childEncounterObjectGameLogicList1_ != null ? other.ChildEncounterObjectGameLogicList1.Clone() : null;
        Position1 = other.position1_ != null ? other.Position1.Clone() : null;
        LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
        Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
        encounterObjectName1_ = other.encounterObjectName1_;
        // Sharing the reference is enough, because a ByteString cannot be changed after it is
        // built.
        machineBytes1_ = other.machineBytes1_;
        MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
        subscribedToSignals1_ = other.subscribedToSignals1_;
        subscribedToMessages1_ = other.subscribedToMessages1_;
        savedMessageMemory1_ = other.savedMessageMemory1_;
        builtItemRegistry1_ = other.builtItemRegistry1_;
        didSerializeStartingStatus1_ = other.didSerializeStartingStatus1_;
        SerializedStartingStatus1 = other.serializedStartingStatus1_ != null ? other.SerializedStartingStatus1.Clone() : null;
        ControlledByContractChunkGroupList1 = other.controlledByContractChunkGroupList1_ != null ? other.ControlledByContractChunkGroupList1.Clone() : null;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public LanceChunkGameLogicDataContract Clone() {
        // Routes through the copy constructor, so the clone is deep in the same way.
        return new LanceChunkGameLogicDataContract(this);
      }

      /// <summary>
      /// Sub-message setters accept null, which clears the field. They store the caller's object
      /// without copying it, so later changes to that object show up here too.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::BattleTech.DataObjects.NestedClass UnitSpawnGroup1 {
        get { return unitSpawnGroup1_; }
        set {
          unitSpawnGroup1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int Version1 {
        get { return version1_; }
        set {
          version1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int LastVersionApplied1 {
        get { return lastVersionApplied1_; }
        set {
          lastVersionApplied1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string EncounterObjectGuid1 {
        get { return encounterObjectGuid1_; }
        set {
          // CheckNotNull throws ArgumentNullException for null. Assign an empty string to clear
          // the field; an empty string is then left out of the output.
          encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
        get { return encounterTags1_; }
        set {
          encounterTags1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::BattleTech.DataObjects.FlattenedArray ChildEncounterObjectGameLogicList1 {
        get { return childEncounterObjectGameLogicList1_; }
        set {
          childEncounterObjectGameLogicList1_ = value;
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

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string EncounterObjectName1 {
        get { return encounterObjectName1_; }
        set {
          // Same null rule as EncounterObjectGuid1: clear the field with an empty string, not
          // null.
          encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public pb::ByteString MachineBytes1 {
        get { return machineBytes1_; }
        set {
          // Rejects null the same way. Use ByteString.Empty to clear the field.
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
      public bool DidSerializeStartingStatus1 {
        get { return didSerializeStartingStatus1_; }
        set {
          didSerializeStartingStatus1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::BattleTech.DataObjects.EnumMember SerializedStartingStatus1 {
        get { return serializedStartingStatus1_; }
        set {
          serializedStartingStatus1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::BattleTech.DataObjects.FlattenedArray ControlledByContractChunkGroupList1 {
        get { return controlledByContractChunkGroupList1_; }
        set {
          controlledByContractChunkGroupList1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        // Sends anything else to the typed overload. An object of another type becomes null
        // through the as cast, so it compares unequal.
        return Equals(other as LanceChunkGameLogicDataContract);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(LanceChunkGameLogicDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (!object.Equals(UnitSpawnGroup1, other.UnitSpawnGroup1)) return false;
        if (Version1 != other.Version1) return false;
        if (LastVersionApplied1 != other.LastVersionApplied1) return false;
        // String inequality in C# compares contents, not references.
        if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
        if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
        if (!object.Equals(ChildEncounterObjectGameLogicList1, other.ChildEncounterObjectGameLogicList1)) return false;
        if (!object.Equals(Position1, other.Position1)) return false;
        if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
        if (!object.Equals(Rotation1, other.Rotation1)) return false;
        if (EncounterObjectName1 != other.EncounterObjectName1) return false;
        // ByteString overloads != to compare byte contents.
        if (MachineBytes1 != other.MachineBytes1) return false;
        if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
        if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
        if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
        if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
        if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
        if (DidSerializeStartingStatus1 != other.DidSerializeStartingStatus1) return false;
        if (!object.Equals(SerializedStartingStatus1, other.SerializedStartingStatus1)) return false;
        if (!object.Equals(ControlledByContractChunkGroupList1, other.ControlledByContractChunkGroupList1)) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        int hash = 1;
        if (unitSpawnGroup1_ != null) hash ^= UnitSpawnGroup1.GetHashCode();
        if (Version1 != 0) hash ^= Version1.GetHashCode();
        if (LastVersionApplied1 != 0) hash ^= LastVersionApplied1.GetHashCode();
        if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
        if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
        if (childEncounterObjectGameLogicList1_ != null) hash ^= ChildEncounterObjectGameLogicList1.GetHashCode();
        if (position1_ != null) hash ^= Position1.GetHashCode();
        if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
        if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
        if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
        if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
        if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
        if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
        if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
        if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
        if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
        if (DidSerializeStartingStatus1 != false) hash ^= DidSerializeStartingStatus1.GetHashCode();
        if (serializedStartingStatus1_ != null) hash ^= SerializedStartingStatus1.GetHashCode();
        if (controlledByContractChunkGroupList1_ != null) hash ^= ControlledByContractChunkGroupList1.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
        // Renders the message as JSON with the library's diagnostic formatter, for logs and
        // debugging.
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
        if (unitSpawnGroup1_ != null) {
          // Tag 10 is field 1 with wire type 2. WriteMessage then writes the sub-message's size
          // and its bytes.
          output.WriteRawTag(10);
          output.WriteMessage(UnitSpawnGroup1);
        }
        if (Version1 != 0) {
          // Tag 16 is field 2 as a varint. WriteInt32 sign-extends negative values, so any
          // negative number takes ten bytes.
          output.WriteRawTag(16);
          output.WriteInt32(Version1);
        }
        if (LastVersionApplied1 != 0) {
          output.WriteRawTag(24);
          output.WriteInt32(LastVersionApplied1);
        }
        if (EncounterObjectGuid1.Length != 0) {
          // Tag 34 is field 4 with wire type 2. The string is written as a UTF-8 length and then
          // its bytes.
          output.WriteRawTag(34);
          output.WriteString(EncounterObjectGuid1);
        }
        if (encounterTags1_ != null) {
          output.WriteRawTag(42);
          output.WriteMessage(EncounterTags1);
        }
        if (childEncounterObjectGameLogicList1_ != null) {
          output.WriteRawTag(50);
          output.WriteMessage(ChildEncounterObjectGameLogicList1);
        }
        if (position1_ != null) {
          output.WriteRawTag(58);
          output.WriteMessage(Position1);
        }
        if (localPosition1_ != null) {
          output.WriteRawTag(66);
          output.WriteMessage(LocalPosition1);
        }
        if (rotation1_ != null) {
          output.WriteRawTag(74);
          output.WriteMessage(Rotation1);
        }
        if (EncounterObjectName1.Length != 0) {
          output.WriteRawTag(82);
          output.WriteString(EncounterObjectName1);
        }
        if (MachineBytes1.Length != 0) {
          // Tag 90 is field 11, length-delimited raw bytes.
          output.WriteRawTag(90);
          output.WriteBytes(MachineBytes1);
        }
        if (messageMemory1_ != null) {
          output.WriteRawTag(98);
          output.WriteMessage(MessageMemory1);
        }
        if (SubscribedToSignals1 != false) {
          // Tag 104 is field 13 as a varint. A true bool is written as the single byte 1.
          output.WriteRawTag(104);
          output.WriteBool(SubscribedToSignals1);
        }
        if (SubscribedToMessages1 != false) {
          output.WriteRawTag(112);
          output.WriteBool(SubscribedToMessages1);
        }
        if (SavedMessageMemory1 != false) {
          output.WriteRawTag(120);
          output.WriteBool(SavedMessageMemory1);
        }
        if (BuiltItemRegistry1 != false) {
          // WriteRawTag takes the tag already varint-encoded, so field 16's tag 128 is passed as
          // the two bytes 128, 1.
          output.WriteRawTag(128, 1);
          output.WriteBool(BuiltItemRegistry1);
        }
        if (DidSerializeStartingStatus1 != false) {
          output.WriteRawTag(136, 1);
          output.WriteBool(DidSerializeStartingStatus1);
        }
        if (serializedStartingStatus1_ != null) {
          // 146, 1 is field 18 with wire type 2, followed by the EnumMember sub-message with its
          // length prefix.
          output.WriteRawTag(146, 1);
          output.WriteMessage(SerializedStartingStatus1);
        }
        if (controlledByContractChunkGroupList1_ != null) {
          // 154, 1 is field 19 with wire type 2.
          output.WriteRawTag(154, 1);
          output.WriteMessage(ControlledByContractChunkGroupList1);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        if (unitSpawnGroup1_ != null) {
          // The leading 1 is the one-byte tag. ComputeMessageSize already includes the
          // sub-message's length prefix as well as its body.
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnitSpawnGroup1);
        }
        if (Version1 != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
        }
        if (LastVersionApplied1 != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
        }
        if (EncounterObjectGuid1.Length != 0) {
          // ComputeStringSize counts the UTF-8 byte length plus its varint length prefix, not the
          // number of characters.
          size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
        }
        if (encounterTags1_ != null) {
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
        }
        if (childEncounterObjectGameLogicList1_ != null) {
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChildEncounterObjectGameLogicList1);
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
          // One tag byte plus one byte for the bool value.
          size += 1 + 1;
        }
        if (SubscribedToMessages1 != false) {
          size += 1 + 1;
        }
        if (SavedMessageMemory1 != false) {
          size += 1 + 1;
        }
        if (BuiltItemRegistry1 != false) {
          // From field 16 on, the tag takes two bytes, matching the 128, 1 that WriteTo writes.
          size += 2 + 1;
        }
        if (DidSerializeStartingStatus1 != false) {
          size += 2 + 1;
        }
        if (serializedStartingStatus1_ != null) {
          // A two-byte tag plus the sub-message's prefixed size.
          size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerializedStartingStatus1);
        }
        if (controlledByContractChunkGroupList1_ != null) {
          size += 2 + pb::CodedOutputStream.ComputeMessageSize(ControlledByContractChunkGroupList1);
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(LanceChunkGameLogicDataContract other) {
        if (other == null) {
          return;
        }
        if (other.unitSpawnGroup1_ != null) {
          if (unitSpawnGroup1_ == null) {
            // An empty instance is created first, so the merge below copies other's contents into
            // it instead of sharing other's object.
            unitSpawnGroup1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          UnitSpawnGroup1.MergeFrom(other.UnitSpawnGroup1);
        }
        // Example: this.Version1 = 3 merged with other.Version1 = 0 stays 3, while other.Version1
        // = 7 sets it to 7.
        if (other.Version1 != 0) {
          Version1 = other.Version1;
        }
        if (other.LastVersionApplied1 != 0) {
          LastVersionApplied1 = other.LastVersionApplied1;
        }
        if (other.EncounterObjectGuid1.Length != 0) {
          EncounterObjectGuid1 = other.EncounterObjectGuid1;
        }
        if (other.encounterTags1_ != null) {
          if (encounterTags1_ == null) {
            encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          EncounterTags1.MergeFrom(other.EncounterTags1);
        }
        if (other.childEncounterObjectGameLogicList1_ != null) {
          if (childEncounterObjectGameLogicList1_ == null) {
            childEncounterObjectGameLogicList1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          ChildEncounterObjectGameLogicList1.MergeFrom(other.ChildEncounterObjectGameLogicList1);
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
        // Only true is copied, so merging cannot turn a true flag back to false.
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
        if (other.DidSerializeStartingStatus1 != false) {
          DidSerializeStartingStatus1 = other.DidSerializeStartingStatus1;
        }
        if (other.serializedStartingStatus1_ != null) {
          if (serializedStartingStatus1_ == null) {
            serializedStartingStatus1_ = new global::BattleTech.DataObjects.EnumMember();
          }
          SerializedStartingStatus1.MergeFrom(other.SerializedStartingStatus1);
        }
        if (other.controlledByContractChunkGroupList1_ != null) {
          if (controlledByContractChunkGroupList1_ == null) {
            controlledByContractChunkGroupList1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          ControlledByContractChunkGroupList1.MergeFrom(other.ControlledByContractChunkGroupList1);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Unknown tags are skipped and their data is dropped. This includes a known field
              // number sent with a different wire type, because that gives a different tag value.
              input.SkipLastField();
              break;
            case 10: {
              if (unitSpawnGroup1_ == null) {
                unitSpawnGroup1_ = new global::BattleTech.DataObjects.NestedClass();
              }
              // ReadMessage reads the length prefix and merges that many bytes into the existing
              // instance, which is why it is created only when null.
              input.ReadMessage(unitSpawnGroup1_);
              break;
            }
            case 16: {
              Version1 = input.ReadInt32();
              break;
            }
            case 24: {
              LastVersionApplied1 = input.ReadInt32();
              break;
            }
            case 34: {
              // Goes through the setter. ReadString returns a string, never null, so the setter's
              // null check passes.
              EncounterObjectGuid1 = input.ReadString();
              break;
            }
            case 42: {
              if (encounterTags1_ == null) {
                encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
              }
              input.ReadMessage(encounterTags1_);
              break;
            }
            case 50: {
              if (childEncounterObjectGameLogicList1_ == null) {
                childEncounterObjectGameLogicList1_ = new global::BattleTech.DataObjects.FlattenedArray();
              }
              input.ReadMessage(childEncounterObjectGameLogicList1_);
              break;
            }
            case 58: {
              if (position1_ == null) {
                position1_ = new global::BattleTech.DataObjects.NestedClass();
              }
              input.ReadMessage(position1_);
              break;
            }
            case 66: {
              if (localPosition1_ == null) {
                localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
              }
              input.ReadMessage(localPosition1_);
              break;
            }
            case 74: {
              if (rotation1_ == null) {
                rotation1_ = new global::BattleTech.DataObjects.NestedClass();
              }
              input.ReadMessage(rotation1_);
              break;
            }
            case 82: {
              EncounterObjectName1 = input.ReadString();
              break;
            }
            case 90: {
              // The bytes replace any earlier value for this field rather than being appended.
              MachineBytes1 = input.ReadBytes();
              break;
            }
            case 98: {
              if (messageMemory1_ == null) {
                messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
              }
              input.ReadMessage(messageMemory1_);
              break;
            }
            case 104: {
              // ReadBool treats any non-zero varint as true.
              SubscribedToSignals1 = input.ReadBool();
              break;
            }
            case 112: {
              SubscribedToMessages1 = input.ReadBool();
              break;
            }
            case 120: {
              SavedMessageMemory1 = input.ReadBool();
              break;
            }
            // The case label is the decoded tag 128, the same value WriteTo writes as the two
            // bytes 128, 1.
            case 128: {
              BuiltItemRegistry1 = input.ReadBool();
              break;
            }
            case 136: {
              DidSerializeStartingStatus1 = input.ReadBool();
              break;
            }
            case 146: {
              // 146 is field 18's decoded tag. As with the other sub-message fields, the instance
              // is reused across repeats so that their contents merge.
              if (serializedStartingStatus1_ == null) {
                serializedStartingStatus1_ = new global::BattleTech.DataObjects.EnumMember();
              }
              input.ReadMessage(serializedStartingStatus1_);
              break;
            }
            case 154: {
              // 154 is field 19's decoded tag, the last field this reader knows; any higher tag
              // goes to the default branch.
              if (controlledByContractChunkGroupList1_ == null) {
                controlledByContractChunkGroupList1_ = new global::BattleTech.DataObjects.FlattenedArray();
              }
              input.ReadMessage(controlledByContractChunkGroupList1_);
              break;
            }
          }
        }
      }

  }

}
