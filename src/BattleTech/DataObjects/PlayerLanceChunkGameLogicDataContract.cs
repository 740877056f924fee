/*
 * Holds one record of nineteen numbered fields and converts it to and from the protobuf binary
 * wire format. The fields are nested messages, 32-bit counters, two strings, a raw byte blob and
 * five flags. WriteTo and CalculateSize emit and measure only fields holding a non-default value,
 * in field-number order, and must agree byte for byte. Parser, through
 * MergeFrom(CodedInputStream), rebuilds an instance from those bytes. MergeFrom(other) overlays
 * one instance onto another. The copy constructor and Clone make deep copies, while Equals and
 * GetHashCode compare by value, so instances can be used as keys and checked after a round trip.
 */
namespace BattleTech.DataObjects {

/// <summary>
/// The class implements the generic and non-generic protobuf message interfaces, value equality and
/// deep cloning, so the protobuf library's parsers and formatters can handle it like any other
/// message. Being sealed, its equality, hashing and merge rules cannot be changed by a subclass.
/// </summary>
public sealed class PlayerLanceChunkGameLogicDataContract : Google.Protobuf.IMessage<PlayerLanceChunkGameLogicDataContract>, Google.Protobuf.IMessage, System.IEquatable<PlayerLanceChunkGameLogicDataContract>, Google.Protobuf.IDeepCloneable<PlayerLanceChunkGameLogicDataContract> {
    /// <summary>
    /// Each FieldNumber constant is a protobuf field number. The wire tags written by WriteTo and
    /// matched by MergeFrom are (number &lt;&lt; 3) | wire type: for example, field 1 as a
    /// length-delimited message gives (1 &lt;&lt; 3) | 2 = 10. Those tags appear below as literals,
    /// so changing a constant alone does not change what goes on the wire.
    /// </summary>
    public const int PlayerSpawnPointGroup1FieldNumber = 1;

    /// <summary>
    /// Message-typed fields are null when absent, and null is the only state in which WriteTo,
    /// CalculateSize and GetHashCode skip them. An empty but non-null nested message is still
    /// written, as a tag plus a zero length, which costs 2 bytes.
    /// </summary>
    private BattleTech.DataObjects.NestedClass playerSpawnPointGroup1_;

    public const int Version1FieldNumber = 2;

    /// <summary>
    /// Int32 fields keep the proto3 default of 0. A value of 0 is never written, so after a round
    /// trip it cannot be told apart from a field that was never set.
    /// </summary>
    private int version1_;

    public const int LastVersionApplied1FieldNumber = 3;

    private int lastVersionApplied1_;

    public const int EncounterObjectGuid1FieldNumber = 4;

    public const int EncounterTags1FieldNumber = 5;

    private BattleTech.DataObjects.NestedClass encounterTags1_;

    public const int ChildEncounterObjectGameLogicList1FieldNumber = 6;

    /// <summary>
    /// This is one nested message rather than a repeated field. It is written once under tag 50,
    /// and MergeFrom combines it as a whole through that type's own MergeFrom.
    /// </summary>
    private BattleTech.DataObjects.FlattenedArray childEncounterObjectGameLogicList1_;

    public const int Position1FieldNumber = 7;

    private BattleTech.DataObjects.NestedClass position1_;

    public const int LocalPosition1FieldNumber = 8;

    private BattleTech.DataObjects.NestedClass localPosition1_;

    public const int Rotation1FieldNumber = 9;

    private BattleTech.DataObjects.NestedClass rotation1_;

    public const int EncounterObjectName1FieldNumber = 10;

    public const int MachineBytes1FieldNumber = 11;

    public const int MessageMemory1FieldNumber = 12;

    private BattleTech.DataObjects.NestedClass messageMemory1_;

    public const int SubscribedToSignals1FieldNumber = 13;

    /// <summary>
    /// The five flags (fields 13 to 17) are written only when true, so false and unset look the
    /// same on the wire.
    /// </summary>
    private bool subscribedToSignals1_;

    public const int SubscribedToMessages1FieldNumber = 14;

    private bool subscribedToMessages1_;

    public const int SavedMessageMemory1FieldNumber = 15;

    private bool savedMessageMemory1_;

    public const int BuiltItemRegistry1FieldNumber = 16;

    private bool builtItemRegistry1_;

    public const int DidSerializeStartingStatus1FieldNumber = 17;

    private bool didSerializeStartingStatus1_;

    public const int SerializedStartingStatus1FieldNumber = 18;

    /// <summary>
    /// Field 18 is carried as a nested message rather than a protobuf enum value, so its absent
    /// state is null rather than zero.
    /// </summary>
    private BattleTech.DataObjects.EnumMember serializedStartingStatus1_;

    public const int ControlledByContractChunkGroupList1FieldNumber = 19;

    private BattleTech.DataObjects.FlattenedArray controlledByContractChunkGroupList1_;

    /// <summary>
    /// A single shared parser whose factory hands out fresh, empty instances. Parsing fills each
    /// one through MergeFrom(CodedInputStream), so parsed fields start from the defaults set by the
    /// field initializers.
    /// </summary>
    private static readonly Google.Protobuf.MessageParser<BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract> _parser = new Google.Protobuf.MessageParser<BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract>(() => new BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract());

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract> Parser {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract._parser;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            // Looks up this type's descriptor by its position in the shared file descriptor's
            // message list. The index has to stay in step with the order of messages in that
            // descriptor, or reflection and JSON formatting would describe the wrong type.
            return BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[109];
        }
    }

    /// <summary>
    /// The explicit interface member forwards to the static Descriptor, so code holding only an
    /// IMessage reference sees the same descriptor.
    /// </summary>
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract.Descriptor;
        }
    }

    /// <summary>
    /// Strings and bytes start as empty values rather than null, and their setters reject null. The
    /// Length checks in GetHashCode, WriteTo, CalculateSize and MergeFrom therefore never meet a
    /// null reference.
    /// </summary>
    private string encounterObjectGuid1_ = "";

    private string encounterObjectName1_ = "";

    private Google.Protobuf.ByteString machineBytes1_ = Google.Protobuf.ByteString.Empty;

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PlayerLanceChunkGameLogicDataContract() {
    }

    /// <summary>
    /// Makes a deep copy. Each non-null nested message is cloned, so later edits to either instance
    /// do not reach the other, and a null source field stays null. Strings and the ByteString are
    /// assigned by reference, which is sound because both types are immutable. Clone relies on this
    /// constructor.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PlayerLanceChunkGameLogicDataContract(BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract other)
        : this() {
        this.PlayerSpawnPointGroup1 = (other.playerSpawnPointGroup1_ != null) ? other.PlayerSpawnPointGroup1.Clone() : null;
        this.version1_ = other.version1_;
        this.lastVersionApplied1_ = other.lastVersionApplied1_;
        this.encounterObjectGuid1_ = other.encounterObjectGuid1_;
        this.EncounterTags1 = (other.encounterTags1_ != null) ? other.EncounterTags1.Clone() : null;
        this.ChildEncounterObjectGameLogicList1 = (other.childEncounterObjectGameLogicList1_ != null) ? other.ChildEncounterObjectGameLogicList1.Clone() : null;
        this.Position1 = (other.position1_ != null) ? other.Position1.Clone() : null;
        this.LocalPosition1 = (other.localPosition1_ != null) ? other.LocalPosition1.Clone() : null;
        this.Rotation1 = (other.rotation1_ != null) ? other.Rotation1.Clone() : null;
        this.encounterObjectName1_ = other.encounterObjectName1_;
        this.machineBytes1_ = other.machineBytes1_;
        this.MessageMemory1 = (other.messageMemory1_ != null) ? other.MessageMemory1.Clone() : null;
        this.subscribedToSignals1_ = other.subscribedToSignals1_;
        this.subscribedToMessages1_ = other.subscribedToMessages1_;
        this.savedMessageMemory1_ = other.savedMessageMemory1_;
        this.builtItemRegistry1_ = other.builtItemRegistry1_;
        this.didSerializeStartingStatus1_ = other.didSerializeStartingStatus1_;
        this.SerializedStartingStatus1 = (other.serializedStartingStatus1_ != null) ? other.SerializedStartingStatus1.Clone() : null;
        this.ControlledByContractChunkGroupList1 = (other.controlledByContractChunkGroupList1_ != null) ? other.ControlledByContractChunkGroupList1.Clone() : null;
    }

    /// <summary>
    /// Satisfies IDeepCloneable by delegating to the copy constructor, so it has the same deep-copy
    /// behaviour for nested messages.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract Clone() {
        return new BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract(this);
    }

    /// <summary>
    /// Message-typed setters accept null. Null marks the field absent, so it is dropped from the
    /// output and ignored by GetHashCode.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.NestedClass PlayerSpawnPointGroup1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.playerSpawnPointGroup1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.playerSpawnPointGroup1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.version1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.version1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastVersionApplied1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.lastVersionApplied1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.lastVersionApplied1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.encounterObjectGuid1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            // CheckNotNull throws ArgumentNullException for null, which keeps the never-null rule
            // the serialization and equality code relies on. Assigning an empty string is the way
            // to clear this field.
            this.encounterObjectGuid1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.NestedClass EncounterTags1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.encounterTags1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.encounterTags1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.FlattenedArray ChildEncounterObjectGameLogicList1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.childEncounterObjectGameLogicList1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.childEncounterObjectGameLogicList1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.NestedClass Position1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.position1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.position1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.NestedClass LocalPosition1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.localPosition1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.localPosition1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.NestedClass Rotation1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.rotation1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.rotation1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectName1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.encounterObjectName1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            // Same never-null rule as EncounterObjectGuid1: an empty string, not null, means
            // absent, and is neither written nor hashed.
            this.encounterObjectName1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    /// <summary>
    /// Raw bytes written under tag 90 with a length prefix. An empty ByteString counts as absent,
    /// and the setter rejects null.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Google.Protobuf.ByteString MachineBytes1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.machineBytes1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            // Rejecting null keeps MachineBytes1.Length safe to read in every method that tests
            // it.
            this.machineBytes1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.NestedClass MessageMemory1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.messageMemory1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.messageMemory1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToSignals1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.subscribedToSignals1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.subscribedToSignals1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToMessages1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.subscribedToMessages1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.subscribedToMessages1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SavedMessageMemory1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.savedMessageMemory1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.savedMessageMemory1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BuiltItemRegistry1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.builtItemRegistry1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.builtItemRegistry1_ = value;
        }
    }

    /// <summary>
    /// In this class this flag and SerializedStartingStatus1 are set, written and merged
    /// independently. Nothing here keeps one in step with the other, so callers must set both
    /// themselves.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DidSerializeStartingStatus1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.didSerializeStartingStatus1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.didSerializeStartingStatus1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.EnumMember SerializedStartingStatus1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.serializedStartingStatus1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.serializedStartingStatus1_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BattleTech.DataObjects.FlattenedArray ControlledByContractChunkGroupList1 {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.controlledByContractChunkGroupList1_;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        set {
            this.controlledByContractChunkGroupList1_ = value;
        }
    }

    /// <summary>
    /// An argument of any other type becomes null through the as cast, so it reaches the typed
    /// overload as null and compares false.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
        return this.Equals(other as BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract other) {
        // A null argument is never equal, even though a fresh instance also has all default
        // fields.
        if (other == null) {
            return false;
        }
        // Reference equality is a shortcut that skips the field-by-field walk for the same object.
        if (other == this) {
            return true;
        }
        // object.Equals treats two nulls as equal and a null against a non-null as unequal;
        // otherwise it defers to the nested type's own Equals, so comparison goes by value into
        // nested messages.
        if (!object.Equals(this.PlayerSpawnPointGroup1, other.PlayerSpawnPointGroup1)) return false;
        if (this.Version1 != other.Version1) return false;
        if (this.LastVersionApplied1 != other.LastVersionApplied1) return false;
        // String inequality in C# compares character content, so two distinct string objects with
        // the same text count as equal here.
        if (this.EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
        if (!object.Equals(this.EncounterTags1, other.EncounterTags1)) return false;
        if (!object.Equals(this.ChildEncounterObjectGameLogicList1, other.ChildEncounterObjectGameLogicList1)) return false;
        if (!object.Equals(this.Position1, other.Position1)) return false;
        if (!object.Equals(this.LocalPosition1, other.LocalPosition1)) return false;
        if (!object.Equals(this.Rotation1, other.Rotation1)) return false;
        if (this.EncounterObjectName1 != other.EncounterObjectName1) return false;
        // ByteString overloads the equality operators to compare byte content, so this checks the
        // bytes themselves rather than the reference.
        if (this.MachineBytes1 != other.MachineBytes1) return false;
        if (!object.Equals(this.MessageMemory1, other.MessageMemory1)) return false;
        if (this.SubscribedToSignals1 != other.SubscribedToSignals1) return false;
        if (this.SubscribedToMessages1 != other.SubscribedToMessages1) return false;
        if (this.SavedMessageMemory1 != other.SavedMessageMemory1) return false;
        if (this.BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
        if (this.DidSerializeStartingStatus1 != other.DidSerializeStartingStatus1) return false;
        if (!object.Equals(this.SerializedStartingStatus1, other.SerializedStartingStatus1)) return false;
        if (!object.Equals(this.ControlledByContractChunkGroupList1, other.ControlledByContractChunkGroupList1)) return false;
        return true;
    }

    /// <summary>
    /// Hashes exactly the fields WriteTo would write, skipping the same default values. Two
    /// instances that Equals accepts therefore hash alike, provided the nested types keep their own
    /// Equals and GetHashCode consistent.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
        // Starts from 1 and XORs in each non-default field's hash, so matching contributions
        // cancel out. A true bool hashes to 1, so with SubscribedToSignals1 as the only set field
        // the result is 1 ^ 1 = 0, and with two flags set it returns to 1.
        int hash = 1;
        if (this.playerSpawnPointGroup1_ != null) {
            hash ^= this.PlayerSpawnPointGroup1.GetHashCode();
        }
        if (this.Version1 != 0) {
            hash ^= this.Version1.GetHashCode();
        }
        if (this.LastVersionApplied1 != 0) {
            hash ^= this.LastVersionApplied1.GetHashCode();
        }
        if (this.EncounterObjectGuid1.Length != 0) {
            hash ^= this.EncounterObjectGuid1.GetHashCode();
        }
        if (this.encounterTags1_ != null) {
            hash ^= this.EncounterTags1.GetHashCode();
        }
        if (this.childEncounterObjectGameLogicList1_ != null) {
            hash ^= this.ChildEncounterObjectGameLogicList1.GetHashCode();
        }
        if (this.position1_ != null) {
            hash ^= this.Position1.GetHashCode();
        }
        if (this.localPosition1_ != null) {
            hash ^= this.LocalPosition1.GetHashCode();
        }
        if (this.rotation1_ != null) {
            hash ^= this.Rotation1.GetHashCode();
        }
        if (this.EncounterObjectName1.Length != 0) {
            hash ^= this.EncounterObjectName1.GetHashCode();
        }
        if (this.MachineBytes1.Length != 0) {
            hash ^= this.MachineBytes1.GetHashCode();
        }
        if (this.messageMemory1_ != null) {
            hash ^= this.MessageMemory1.GetHashCode();
        }
        if (this.SubscribedToSignals1) {
            hash ^= this.SubscribedToSignals1.GetHashCode();
        }
        if (this.SubscribedToMessages1) {
            hash ^= this.SubscribedToMessages1.GetHashCode();
        }
        if (this.SavedMessageMemory1) {
            hash ^= this.SavedMessageMemory1.GetHashCode();
        }
        if (this.BuiltItemRegistry1) {
            hash ^= this.BuiltItemRegistry1.GetHashCode();
        }
        if (this.DidSerializeStartingStatus1) {
            hash ^= this.DidSerializeStartingStatus1.GetHashCode();
        }
        if (this.serializedStartingStatus1_ != null) {
            hash ^= this.SerializedStartingStatus1.GetHashCode();
        }
        if (this.controlledByContractChunkGroupList1_ != null) {
            hash ^= this.ControlledByContractChunkGroupList1.GetHashCode();
        }
        return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
        // Returns the library's JSON diagnostic rendering of the current field values, meant for
        // logs and debugging rather than as a stable storage format.
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each field holding a non-default value as tag then value, in ascending field-number
    /// order. The number of bytes written must equal CalculateSize, because the library sizes
    /// output buffers from it and uses it for the length prefix when this message is nested inside
    /// another.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
        if (this.playerSpawnPointGroup1_ != null) {
            // Tag 10 is field 1 with wire type 2 (length-delimited). WriteMessage then writes the
            // nested message's size as a varint, followed by its body.
            output.WriteRawTag(10);
            output.WriteMessage(this.PlayerSpawnPointGroup1);
        }
        if (this.Version1 != 0) {
            // Tag 16 is field 2 with wire type 0 (varint). A negative Int32 is sign-extended and
            // written as ten varint bytes.
            output.WriteRawTag(16);
            output.WriteInt32(this.Version1);
        }
        if (this.LastVersionApplied1 != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(this.LastVersionApplied1);
        }
        if (this.EncounterObjectGuid1.Length != 0) {
            // Tag 34 is field 4, length-delimited: WriteString writes the UTF-8 byte count and
            // then the UTF-8 bytes.
            output.WriteRawTag(34);
            output.WriteString(this.EncounterObjectGuid1);
        }
        if (this.encounterTags1_ != null) {
            output.WriteRawTag(42);
            output.WriteMessage(this.EncounterTags1);
        }
        if (this.childEncounterObjectGameLogicList1_ != null) {
            output.WriteRawTag(50);
            output.WriteMessage(this.ChildEncounterObjectGameLogicList1);
        }
        if (this.position1_ != null) {
            output.WriteRawTag(58);
            output.WriteMessage(this.Position1);
        }
        if (this.localPosition1_ != null) {
            output.WriteRawTag(66);
            output.WriteMessage(this.LocalPosition1);
        }
        if (this.rotation1_ != null) {
            output.WriteRawTag(74);
            output.WriteMessage(this.Rotation1);
        }
        if (this.EncounterObjectName1.Length != 0) {
            output.WriteRawTag(82);
            output.WriteString(this.EncounterObjectName1);
        }
        if (this.MachineBytes1.Length != 0) {
            // Tag 90 is field 11, length-delimited, written as a byte length followed by the raw
            // bytes unchanged.
            output.WriteRawTag(90);
            output.WriteBytes(this.MachineBytes1);
        }
        if (this.messageMemory1_ != null) {
            output.WriteRawTag(98);
            output.WriteMessage(this.MessageMemory1);
        }
        if (this.SubscribedToSignals1) {
            // Tag 104 is field 13 as a varint. Because false is skipped above, the value byte
            // written here is always 1.
            output.WriteRawTag(104);
            output.WriteBool(this.SubscribedToSignals1);
        }
        if (this.SubscribedToMessages1) {
            output.WriteRawTag(112);
            output.WriteBool(this.SubscribedToMessages1);
        }
        if (this.SavedMessageMemory1) {
            output.WriteRawTag(120);
            output.WriteBool(this.SavedMessageMemory1);
        }
        if (this.BuiltItemRegistry1) {
            // Field 16 gives (16 << 3) | 0 = 128, which no longer fits in the seven payload bits
            // of one varint byte, so its tag is written as the two bytes 128, 1. Fields 17 to 19
            // likewise take two-byte tags, 136, 146 and 154 each followed by 1.
            output.WriteRawTag(128, 1);
            output.WriteBool(this.BuiltItemRegistry1);
        }
        if (this.DidSerializeStartingStatus1) {
            output.WriteRawTag(136, 1);
            output.WriteBool(this.DidSerializeStartingStatus1);
        }
        if (this.serializedStartingStatus1_ != null) {
            // Tag 146 is (18 << 3) | 2, field 18 length-delimited, written as 146, 1 for the same
            // two-byte reason.
            output.WriteRawTag(146, 1);
            output.WriteMessage(this.SerializedStartingStatus1);
        }
        if (this.controlledByContractChunkGroupList1_ != null) {
            output.WriteRawTag(154, 1);
            output.WriteMessage(this.ControlledByContractChunkGroupList1);
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
        // Mirrors WriteTo field for field: one tag byte for fields 1 to 15, two for fields 16 to
        // 19, plus the value's encoded size. Any change to WriteTo's conditions or tags needs the
        // matching change here.
        int size = 0;
        if (this.playerSpawnPointGroup1_ != null) {
            // ComputeMessageSize includes the nested length prefix. A nested message whose own
            // size is 5 adds 1 + (1 + 5) = 7 bytes: the tag, a one-byte length and the body.
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.PlayerSpawnPointGroup1);
        }
        if (this.Version1 != 0) {
            // For example, Version1 = 300 adds 1 + 2 = 3 bytes, since 300 needs nine bits and so
            // two varint bytes; a negative value adds 1 + 10.
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.Version1);
        }
        if (this.LastVersionApplied1 != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.LastVersionApplied1);
        }
        if (this.EncounterObjectGuid1.Length != 0) {
            // ComputeStringSize counts the UTF-8 length plus its varint prefix, so a 36-character
            // ASCII string adds 1 + (1 + 36) = 38 bytes.
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(this.EncounterObjectGuid1);
        }
        if (this.encounterTags1_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.EncounterTags1);
        }
        if (this.childEncounterObjectGameLogicList1_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.ChildEncounterObjectGameLogicList1);
        }
        if (this.position1_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.Position1);
        }
        if (this.localPosition1_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.LocalPosition1);
        }
        if (this.rotation1_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.Rotation1);
        }
        if (this.EncounterObjectName1.Length != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(this.EncounterObjectName1);
        }
        if (this.MachineBytes1.Length != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeBytesSize(this.MachineBytes1);
        }
        if (this.messageMemory1_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.MessageMemory1);
        }
        if (this.SubscribedToSignals1) {
            // A true bool is one varint byte, so each of fields 13 to 15 costs its one-byte tag
            // plus 1.
            size += 1 + 1;
        }
        if (this.SubscribedToMessages1) {
            size += 1 + 1;
        }
        if (this.SavedMessageMemory1) {
            size += 1 + 1;
        }
        if (this.BuiltItemRegistry1) {
            // 2 + 1 is the two-byte tag WriteTo emits for field 16 plus the one-byte true value.
            size += 2 + 1;
        }
        if (this.DidSerializeStartingStatus1) {
            size += 2 + 1;
        }
        if (this.serializedStartingStatus1_ != null) {
            // Field 18's two-byte tag plus the nested message's length prefix and body.
            size += 2 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.SerializedStartingStatus1);
        }
        if (this.controlledByContractChunkGroupList1_ != null) {
            size += 2 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.ControlledByContractChunkGroupList1);
        }
        return size;
    }

    /// <summary>
    /// Overlays other onto this instance. Ints, strings, bytes and flags are copied only when other
    /// holds a non-default value, so a merge can never reset a field to 0, false or empty. Nested
    /// messages are merged recursively rather than replaced. A null other leaves this instance
    /// unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BattleTech.DataObjects.PlayerLanceChunkGameLogicDataContract other) {
        if (other == null) {
            return;
        }
        if (other.playerSpawnPointGroup1_ != null) {
            if (this.playerSpawnPointGroup1_ == null) {
                // An empty instance owned by this object is created before merging, so this object
                // never ends up sharing other's nested instance and later edits stay separate.
                this.PlayerSpawnPointGroup1 = new BattleTech.DataObjects.NestedClass();
            }
            // Fields already present in this nested message survive unless the incoming nested
            // message overrides them, following that type's own merge rules.
            this.PlayerSpawnPointGroup1.MergeFrom(other.PlayerSpawnPointGroup1);
        }
        if (other.Version1 != 0) {
            // When both sides hold values, the value from other replaces this one; there is no
            // addition or maximum taken.
            this.Version1 = other.Version1;
        }
        if (other.LastVersionApplied1 != 0) {
            this.LastVersionApplied1 = other.LastVersionApplied1;
        }
        if (other.EncounterObjectGuid1.Length != 0) {
            this.EncounterObjectGuid1 = other.EncounterObjectGuid1;
        }
        if (other.encounterTags1_ != null) {
            if (this.encounterTags1_ == null) {
                this.EncounterTags1 = new BattleTech.DataObjects.NestedClass();
            }
            this.EncounterTags1.MergeFrom(other.EncounterTags1);
        }
        if (other.childEncounterObjectGameLogicList1_ != null) {
            if (this.childEncounterObjectGameLogicList1_ == null) {
                this.ChildEncounterObjectGameLogicList1 = new BattleTech.DataObjects.FlattenedArray();
            }
            this.ChildEncounterObjectGameLogicList1.MergeFrom(other.ChildEncounterObjectGameLogicList1);
        }
        if (other.position1_ != null) {
            if (this.position1_ == null) {
                this.Position1 = new BattleTech.DataObjects.NestedClass();
            }
            this.Position1.MergeFrom(other.Position1);
        }
        if (other.localPosition1_ != null) {
            if (this.localPosition1_ == null) {
                this.LocalPosition1 = new BattleTech.DataObjects.NestedClass();
            }
            this.LocalPosition1.MergeFrom(other.LocalPosition1);
        }
        if (other.rotation1_ != null) {
            if (this.rotation1_ == null) {
                this.Rotation1 = new BattleTech.DataObjects.NestedClass();
            }
            this.Rotation1.MergeFrom(other.Rotation1);
        }
        if (other.EncounterObjectName1.Length != 0) {
            this.EncounterObjectName1 = other.EncounterObjectName1;
        }
        if (other.MachineBytes1.Length != 0) {
            this.MachineBytes1 = other.MachineBytes1;
        }
        if (other.messageMemory1_ != null) {
            if (this.messageMemory1_ == null) {
                this.MessageMemory1 = new BattleTech.DataObjects.NestedClass();
            }
            this.MessageMemory1.MergeFrom(other.MessageMemory1);
        }
        if (other.SubscribedToSignals1) {
            // Because only true is copied, merging an instance whose flag is false leaves this
            // flag as it was.
            this.SubscribedToSignals1 = other.SubscribedToSignals1;
        }
        if (other.SubscribedToMessages1) {
            this.SubscribedToMessages1 = other.SubscribedToMessages1;
        }
        if (other.SavedMessageMemory1) {
            this.SavedMessageMemory1 = other.SavedMessageMemory1;
        }
        if (other.BuiltItemRegistry1) {
            this.BuiltItemRegistry1 = other.BuiltItemRegistry1;
        }
        if (other.DidSerializeStartingStatus1) {
            this.DidSerializeStartingStatus1 = other.DidSerializeStartingStatus1;
        }
        if (other.serializedStartingStatus1_ != null) {
            if (this.serializedStartingStatus1_ == null) {
                // Created empty first for the same ownership reason as the other nested fields,
                // then merged.
                this.SerializedStartingStatus1 = new BattleTech.DataObjects.EnumMember();
            }
            this.SerializedStartingStatus1.MergeFrom(other.SerializedStartingStatus1);
        }
        if (other.controlledByContractChunkGroupList1_ != null) {
            if (this.controlledByContractChunkGroupList1_ == null) {
                this.ControlledByContractChunkGroupList1 = new BattleTech.DataObjects.FlattenedArray();
            }
            this.ControlledByContractChunkGroupList1.MergeFrom(other.ControlledByContractChunkGroupList1);
        }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of the input or of the current
    /// length-limited nested message. It switches on the full tag value, so a known field number
    /// arriving with an unexpected wire type falls to default and is skipped. Fields may come in
    /// any order and may repeat: a repeated scalar keeps the last value read, and a repeated
    /// message is merged into the existing instance.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0u) {
            switch (tag) {
                default:
                    // SkipLastField consumes the unrecognised field's data according to its wire
                    // type. Nothing is kept, since this class has no store for unknown fields, so
                    // writing the instance again drops them.
                    input.SkipLastField();
                    break;
                case 10u:
                    // An existing instance is reused, so a second occurrence of field 1 is merged
                    // into the first rather than replacing it, matching MergeFrom(other).
                    if (this.playerSpawnPointGroup1_ == null) {
                        this.PlayerSpawnPointGroup1 = new BattleTech.DataObjects.NestedClass();
                    }
                    // ReadMessage reads the length prefix, limits the stream to that many bytes,
                    // and fills the nested message from them.
                    input.ReadMessage(this.PlayerSpawnPointGroup1);
                    break;
                case 16u:
                    // Scalars simply overwrite, so when a field occurs twice the later value wins.
                    // An explicitly encoded 0 is accepted here even though WriteTo never emits
                    // one.
                    this.Version1 = input.ReadInt32();
                    break;
                case 24u:
                    this.LastVersionApplied1 = input.ReadInt32();
                    break;
                case 34u:
                    // ReadString decodes UTF-8 and never returns null, so the setter's null check
                    // passes.
                    this.EncounterObjectGuid1 = input.ReadString();
                    break;
                case 42u:
                    if (this.encounterTags1_ == null) {
                        this.EncounterTags1 = new BattleTech.DataObjects.NestedClass();
                    }
                    input.ReadMessage(this.EncounterTags1);
                    break;
                case 50u:
                    if (this.childEncounterObjectGameLogicList1_ == null) {
                        this.ChildEncounterObjectGameLogicList1 = new BattleTech.DataObjects.FlattenedArray();
                    }
                    input.ReadMessage(this.ChildEncounterObjectGameLogicList1);
                    break;
                case 58u:
                    if (this.position1_ == null) {
                        this.Position1 = new BattleTech.DataObjects.NestedClass();
                    }
                    input.ReadMessage(this.Position1);
                    break;
                case 66u:
                    if (this.localPosition1_ == null) {
                        this.LocalPosition1 = new BattleTech.DataObjects.NestedClass();
                    }
                    input.ReadMessage(this.LocalPosition1);
                    break;
                case 74u:
                    if (this.rotation1_ == null) {
                        this.Rotation1 = new BattleTech.DataObjects.NestedClass();
                    }
                    input.ReadMessage(this.Rotation1);
                    break;
                case 82u:
                    this.EncounterObjectName1 = input.ReadString();
                    break;
                case 90u:
                    // ReadBytes returns a new ByteString holding the field's bytes; a zero-length
                    // value is stored as an empty ByteString.
                    this.MachineBytes1 = input.ReadBytes();
                    break;
                case 98u:
                    if (this.messageMemory1_ == null) {
                        this.MessageMemory1 = new BattleTech.DataObjects.NestedClass();
                    }
                    input.ReadMessage(this.MessageMemory1);
                    break;
                case 104u:
                    // Any nonzero varint reads as true; a zero read here sets the flag to false
                    // even when it was true before.
                    this.SubscribedToSignals1 = input.ReadBool();
                    break;
                case 112u:
                    this.SubscribedToMessages1 = input.ReadBool();
                    break;
                case 120u:
                    this.SavedMessageMemory1 = input.ReadBool();
                    break;
                // ReadTag returns the decoded varint, so the two-byte tag written as 128, 1 is
                // matched as the single value 128, and likewise 136, 146 and 154 for fields 17 to
                // 19.
                case 128u:
                    this.BuiltItemRegistry1 = input.ReadBool();
                    break;
                case 136u:
                    this.DidSerializeStartingStatus1 = input.ReadBool();
                    break;
                case 146u:
                    // Field 18 is created empty when absent and then filled from the
                    // length-delimited data, as with the other nested fields.
                    if (this.serializedStartingStatus1_ == null) {
                        this.SerializedStartingStatus1 = new BattleTech.DataObjects.EnumMember();
                    }
                    input.ReadMessage(this.SerializedStartingStatus1);
                    break;
                case 154u:
                    // Repeated occurrences of field 19 are merged into one instance through the
                    // nested type's own merge logic rather than appended as separate entries by
                    // this class.
                    if (this.controlledByContractChunkGroupList1_ == null) {
                        this.ControlledByContractChunkGroupList1 = new BattleTech.DataObjects.FlattenedArray();
                    }
                    input.ReadMessage(this.ControlledByContractChunkGroupList1);
                    break;
            }
        }
    }
}

}
