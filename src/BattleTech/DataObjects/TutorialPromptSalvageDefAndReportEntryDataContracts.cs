/*
 * Defines three protobuf message classes that convert between in-memory fields and the protocol
 * buffer wire format: one holds a single integer, one holds eleven fields mixing nested messages,
 * integers, flags and strings, and one holds a nested message, two strings and an integer. Every
 * class has the same structure: CalculateSize predicts the bytes WriteTo emits, and
 * MergeFrom(CodedInputStream) reads those same tags back. The static Parser creates an empty
 * instance and fills it through that MergeFrom. A field at its default (zero, false, empty string,
 * null message) is not written, hashed or merged, so a default value looks the same as an unset
 * one. Nested messages are created lazily on merge and deep-cloned by each copy constructor.
 */
namespace BattleTech.DataObjects
{
    /// <summary>
    /// Message with one int32 field numbered 1; zero is its default and is treated as absent by
    /// every method below.
    /// </summary>
    public sealed class TutorialPromptResultMessageDataContract : Google.Protobuf.IMessage<TutorialPromptResultMessageDataContract>, Google.Protobuf.IMessage, System.IEquatable<TutorialPromptResultMessageDataContract>, Google.Protobuf.IDeepCloneable<TutorialPromptResultMessageDataContract>
    {
        /// <summary>
        /// Wire field number; WriteTo and MergeFrom hard-code the tag 8 derived from it as (1
        /// &lt;&lt; 3) | 0 for a varint, so changing this constant alone does not change the
        /// encoding.
        /// </summary>
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        public int MessageIndex1 {
            get {
                return this.messageIndex1_;
            }
            set {
                this.messageIndex1_ = value;
            }
        }
        /// <summary>
        /// Shared parser whose factory yields a fresh empty instance for each parse, so parsed
        /// messages do not share state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.MessageParser<TutorialPromptResultMessageDataContract> Parser {
            get {
                return TutorialPromptResultMessageDataContract._parser;
            }
        }
        /// <summary>
        /// Schema descriptor fetched by position 488 in the DataObjectsReflection descriptor's
        /// message list; the position must match where this message sits in that list, or
        /// reflection-based code such as the JSON formatting in ToString would read another
        /// message's schema.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get {
                return DataObjectsReflection.Descriptor.MessageTypes[488];
            }
        }
        /// <summary>
        /// Explicit interface implementation so callers holding an IMessage get the same static
        /// descriptor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
            get {
                return TutorialPromptResultMessageDataContract.Descriptor;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public TutorialPromptResultMessageDataContract()
        {
        }
        /// <summary>
        /// Copy constructor behind Clone; the single int needs only a value copy.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public TutorialPromptResultMessageDataContract(TutorialPromptResultMessageDataContract other)
        {
            this.messageIndex1_ = other.messageIndex1_;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public TutorialPromptResultMessageDataContract Clone()
        {
            return new TutorialPromptResultMessageDataContract(this);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return this.Equals(other as TutorialPromptResultMessageDataContract);
        }
        /// <summary>
        /// A null argument is unequal and the same instance is equal without comparing fields;
        /// otherwise the one field decides.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(TutorialPromptResultMessageDataContract other)
        {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(other, this)) {
                return true;
            }
            if (this.MessageIndex1 != other.MessageIndex1) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Starts from 1 and XORs in the field's hash only when it is non-zero, so an empty message
        /// hashes to 1; e.g. MessageIndex1 = 3 gives 1 ^ 3 = 2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (this.MessageIndex1 != 0) {
                hash ^= this.MessageIndex1.GetHashCode();
            }
            return hash;
        }
        /// <summary>
        /// Renders a JSON diagnostic form through the library formatter, which finds the fields
        /// through Descriptor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override string ToString()
        {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }
        /// <summary>
        /// Writes nothing for zero, so an empty message serializes to zero bytes; otherwise tag
        /// byte 8 then the varint, e.g. 300 becomes the bytes 8, 0xAC, 0x02.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            if (this.MessageIndex1 != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(this.MessageIndex1);
            }
        }
        /// <summary>
        /// Must agree byte for byte with WriteTo: one tag byte plus the varint length, so 300 gives
        /// 1 + 2 = 3. A negative value gives 1 + 10 = 11, because negative int32 values are
        /// sign-extended to ten varint bytes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (this.MessageIndex1 != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.MessageIndex1);
            }
            return size;
        }
        /// <summary>
        /// Copies the field only when other's value is non-zero, so a merge cannot reset a set
        /// value back to zero; a null other is ignored.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(TutorialPromptResultMessageDataContract other)
        {
            if (other == null) {
                return;
            }
            if (other.MessageIndex1 != 0) {
                this.MessageIndex1 = other.MessageIndex1;
            }
        }
        /// <summary>
        /// Reads tags until ReadTag returns 0 at the end of input. A repeated field 1 overwrites
        /// the earlier value. Any other tag, including field 1 with a different wire type, is
        /// skipped and not kept.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0u) {
                if (tag != 8u) {
                    input.SkipLastField();
                }
                else {
                    this.MessageIndex1 = input.ReadInt32();
                }
            }
        }
        static readonly Google.Protobuf.MessageParser<TutorialPromptResultMessageDataContract> _parser = new Google.Protobuf.MessageParser<TutorialPromptResultMessageDataContract>(() => new TutorialPromptResultMessageDataContract());
    }
    /// <summary>
    /// Eleven-field message: five message-typed fields that may be null, two string fields that are
    /// never null, and integers and flags that default to zero and false.
    /// </summary>
    public sealed class SalvageDefDataContract : Google.Protobuf.IMessage<SalvageDefDataContract>, Google.Protobuf.IMessage, System.IEquatable<SalvageDefDataContract>, Google.Protobuf.IDeepCloneable<SalvageDefDataContract>
    {
        /// <summary>
        /// Field numbers 1 through 11 each fit in a single tag byte, which is why CalculateSize
        /// adds exactly 1 per present field; a number above 15 would need two bytes.
        /// </summary>
        public const int Type1FieldNumber = 1;
        /// <summary>
        /// Null means absent; the merge paths create an empty EnumMember before merging into it.
        /// </summary>
        private EnumMember type1_;
        public EnumMember Type1 {
            get {
                return this.type1_;
            }
            set {
                this.type1_ = value;
            }
        }
        public const int ComponentType1FieldNumber = 2;
        private EnumMember componentType1_;
        public EnumMember ComponentType1 {
            get {
                return this.componentType1_;
            }
            set {
                this.componentType1_ = value;
            }
        }
        public const int Description1FieldNumber = 3;
        /// <summary>
        /// Unlike the string properties, the message setters accept null; assigning null clears the
        /// field, which is then left out of WriteTo, CalculateSize and GetHashCode.
        /// </summary>
        private NestedClass description1_;
        public NestedClass Description1 {
            get {
                return this.description1_;
            }
            set {
                this.description1_ = value;
            }
        }
        public const int Count1FieldNumber = 4;
        private int count1_;
        public int Count1 {
            get {
                return this.count1_;
            }
            set {
                this.count1_ = value;
            }
        }
        public const int Guaranteed1FieldNumber = 5;
        private bool guaranteed1_;
        public bool Guaranteed1 {
            get {
                return this.guaranteed1_;
            }
            set {
                this.guaranteed1_ = value;
            }
        }
        public const int Damaged1FieldNumber = 6;
        private bool damaged1_;
        public bool Damaged1 {
            get {
                return this.damaged1_;
            }
            set {
                this.damaged1_ = value;
            }
        }
        public const int RewardID1FieldNumber = 7;
        /// <summary>
        /// Starts as empty rather than null, and the setter rejects null through CheckNotNull, so
        /// the Length checks below never meet a null.
        /// </summary>
        private string rewardID1_ = "";
        public string RewardID1 {
            get {
                return this.rewardID1_;
            }
            set {
                this.rewardID1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull<string>(value, "value");
            }
        }
        public const int ChassisLocations1FieldNumber = 8;
        private FlattenedArray chassisLocations1_;
        public FlattenedArray ChassisLocations1 {
            get {
                return this.chassisLocations1_;
            }
            set {
                this.chassisLocations1_ = value;
            }
        }
        public const int ChassisStructure1FieldNumber = 9;
        private FlattenedArray chassisStructure1_;
        public FlattenedArray ChassisStructure1 {
            get {
                return this.chassisStructure1_;
            }
            set {
                this.chassisStructure1_ = value;
            }
        }
        public const int Weight1FieldNumber = 10;
        private int weight1_;
        public int Weight1 {
            get {
                return this.weight1_;
            }
            set {
                this.weight1_ = value;
            }
        }
        public const int GUID1FieldNumber = 11;
        /// <summary>
        /// Same non-null rule as RewardID1; an empty GUID1 counts as absent on the wire and in the
        /// hash.
        /// </summary>
        private string gUID1_ = "";
        public string GUID1 {
            get {
                return this.gUID1_;
            }
            set {
                this.gUID1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull<string>(value, "value");
            }
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.MessageParser<SalvageDefDataContract> Parser {
            get {
                return SalvageDefDataContract._parser;
            }
        }
        /// <summary>
        /// Position 489 in the same descriptor list, under the same matching rule as the first
        /// message's Descriptor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get {
                return DataObjectsReflection.Descriptor.MessageTypes[489];
            }
        }
        [System.Diagnostics.DebuggerNonUserCode]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
            get {
                return SalvageDefDataContract.Descriptor;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public SalvageDefDataContract()
        {
        }
        /// <summary>
        /// Deep copy: each non-null nested message is cloned, so editing the copy's submessages
        /// leaves the source untouched. Strings are shared as references; being immutable, they
        /// cannot change through either copy.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public SalvageDefDataContract(SalvageDefDataContract other)
        {
            // Tests the backing field and then reads through the property; a null stays null
            // rather than becoming an empty message, so the copy keeps the absent state.
            this.Type1 = ((other.type1_ != null) ? other.Type1.Clone() : null);
            this.ComponentType1 = ((other.componentType1_ != null) ? other.ComponentType1.Clone() : null);
            this.Description1 = ((other.description1_ != null) ? other.Description1.Clone() : null);
            this.count1_ = other.count1_;
            this.guaranteed1_ = other.guaranteed1_;
            this.damaged1_ = other.damaged1_;
            this.rewardID1_ = other.rewardID1_;
            this.ChassisLocations1 = ((other.chassisLocations1_ != null) ? other.ChassisLocations1.Clone() : null);
            this.ChassisStructure1 = ((other.chassisStructure1_ != null) ? other.ChassisStructure1.Clone() : null);
            this.weight1_ = other.weight1_;
            this.gUID1_ = other.gUID1_;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public SalvageDefDataContract Clone()
        {
            return new SalvageDefDataContract(this);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return this.Equals(other as SalvageDefDataContract);
        }
        /// <summary>
        /// Nested messages compare through object.Equals, where two nulls are equal and one null is
        /// not, so a null submessage differs from an empty one. Strings compare by value through
        /// !=.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(SalvageDefDataContract other)
        {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(other, this)) {
                return true;
            }
            if (!object.Equals(this.Type1, other.Type1)) {
                return false;
            }
            if (!object.Equals(this.ComponentType1, other.ComponentType1)) {
                return false;
            }
            if (!object.Equals(this.Description1, other.Description1)) {
                return false;
            }
            if (this.Count1 != other.Count1) {
                return false;
            }
            if (this.Guaranteed1 != other.Guaranteed1) {
                return false;
            }
            if (this.Damaged1 != other.Damaged1) {
                return false;
            }
            if (this.RewardID1 != other.RewardID1) {
                return false;
            }
            if (!object.Equals(this.ChassisLocations1, other.ChassisLocations1)) {
                return false;
            }
            if (!object.Equals(this.ChassisStructure1, other.ChassisStructure1)) {
                return false;
            }
            if (this.Weight1 != other.Weight1) {
                return false;
            }
            if (this.GUID1 != other.GUID1) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Skips default fields as Equals would treat them; e.g. with only Count1 = 4 and
        /// Guaranteed1 = true, hash = 1 ^ 4 ^ 1 = 4, since true hashes to 1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (this.type1_ != null) {
                hash ^= this.Type1.GetHashCode();
            }
            if (this.componentType1_ != null) {
                hash ^= this.ComponentType1.GetHashCode();
            }
            if (this.description1_ != null) {
                hash ^= this.Description1.GetHashCode();
            }
            if (this.Count1 != 0) {
                hash ^= this.Count1.GetHashCode();
            }
            if (this.Guaranteed1) {
                hash ^= this.Guaranteed1.GetHashCode();
            }
            if (this.Damaged1) {
                hash ^= this.Damaged1.GetHashCode();
            }
            if (this.RewardID1.Length != 0) {
                hash ^= this.RewardID1.GetHashCode();
            }
            if (this.chassisLocations1_ != null) {
                hash ^= this.ChassisLocations1.GetHashCode();
            }
            if (this.chassisStructure1_ != null) {
                hash ^= this.ChassisStructure1.GetHashCode();
            }
            if (this.Weight1 != 0) {
                hash ^= this.Weight1.GetHashCode();
            }
            if (this.GUID1.Length != 0) {
                hash ^= this.GUID1.GetHashCode();
            }
            return hash;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public override string ToString()
        {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }
        /// <summary>
        /// Emits fields in ascending number order, each as a tag byte then its payload. Message
        /// fields are length-prefixed (wire type 2), so Type1 gets tag 10 = (1 &lt;&lt; 3) | 2,
        /// while Count1 gets 32 = (4 &lt;&lt; 3) | 0 as a varint. A non-null but empty submessage
        /// is still written as its tag plus a zero length.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            if (this.type1_ != null) {
                output.WriteRawTag(10);
                output.WriteMessage(this.Type1);
            }
            if (this.componentType1_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(this.ComponentType1);
            }
            if (this.description1_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(this.Description1);
            }
            if (this.Count1 != 0) {
                output.WriteRawTag(32);
                output.WriteInt32(this.Count1);
            }
            // Bools are written only when true, as tag 40 and a single value byte.
            if (this.Guaranteed1) {
                output.WriteRawTag(40);
                output.WriteBool(this.Guaranteed1);
            }
            if (this.Damaged1) {
                output.WriteRawTag(48);
                output.WriteBool(this.Damaged1);
            }
            // Tag 58 = (7 << 3) | 2 marks a length-prefixed string, encoded as UTF-8 after its
            // byte count.
            if (this.RewardID1.Length != 0) {
                output.WriteRawTag(58);
                output.WriteString(this.RewardID1);
            }
            // Tags 66 and 74 are fields 8 and 9 with wire type 2, length-prefixed like the other
            // nested messages.
            if (this.chassisLocations1_ != null) {
                output.WriteRawTag(66);
                output.WriteMessage(this.ChassisLocations1);
            }
            if (this.chassisStructure1_ != null) {
                output.WriteRawTag(74);
                output.WriteMessage(this.ChassisStructure1);
            }
            if (this.Weight1 != 0) {
                output.WriteRawTag(80);
                output.WriteInt32(this.Weight1);
            }
            if (this.GUID1.Length != 0) {
                output.WriteRawTag(90);
                output.WriteString(this.GUID1);
            }
        }
        /// <summary>
        /// Must match WriteTo field for field. Nested messages count as tag, length prefix and body
        /// through ComputeMessageSize, and a string such as RewardID1 = "abc" adds 1 + (1 + 3) = 5.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (this.type1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.Type1);
            }
            if (this.componentType1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.ComponentType1);
            }
            if (this.description1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.Description1);
            }
            if (this.Count1 != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.Count1);
            }
            // A true bool is one tag byte plus one value byte, hence the constant 2 with no
            // compute call.
            if (this.Guaranteed1) {
                size += 2;
            }
            if (this.Damaged1) {
                size += 2;
            }
            if (this.RewardID1.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(this.RewardID1);
            }
            if (this.chassisLocations1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.ChassisLocations1);
            }
            if (this.chassisStructure1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.ChassisStructure1);
            }
            if (this.Weight1 != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.Weight1);
            }
            if (this.GUID1.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(this.GUID1);
            }
            return size;
        }
        /// <summary>
        /// Nested messages are merged recursively into existing ones, with empty targets created
        /// first, rather than replaced. Scalars and strings are overwritten only when other holds a
        /// non-default value, so false, zero or an empty string in other never clears a value here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(SalvageDefDataContract other)
        {
            if (other == null) {
                return;
            }
            if (other.type1_ != null) {
                if (this.type1_ == null) {
                    // Assigns the backing field so that the following property read returns the
                    // new instance to merge into.
                    this.type1_ = new EnumMember();
                }
                this.Type1.MergeFrom(other.Type1);
            }
            if (other.componentType1_ != null) {
                if (this.componentType1_ == null) {
                    this.componentType1_ = new EnumMember();
                }
                this.ComponentType1.MergeFrom(other.ComponentType1);
            }
            if (other.description1_ != null) {
                if (this.description1_ == null) {
                    this.description1_ = new NestedClass();
                }
                this.Description1.MergeFrom(other.Description1);
            }
            if (other.Count1 != 0) {
                this.Count1 = other.Count1;
            }
            if (other.Guaranteed1) {
                this.Guaranteed1 = other.Guaranteed1;
            }
            if (other.Damaged1) {
                this.Damaged1 = other.Damaged1;
            }
            if (other.RewardID1.Length != 0) {
                this.RewardID1 = other.RewardID1;
            }
            if (other.chassisLocations1_ != null) {
                if (this.chassisLocations1_ == null) {
                    this.chassisLocations1_ = new FlattenedArray();
                }
                this.ChassisLocations1.MergeFrom(other.ChassisLocations1);
            }
            if (other.chassisStructure1_ != null) {
                if (this.chassisStructure1_ == null) {
                    this.chassisStructure1_ = new FlattenedArray();
                }
                this.ChassisStructure1.MergeFrom(other.ChassisStructure1);
            }
            if (other.Weight1 != 0) {
                this.Weight1 = other.Weight1;
            }
            if (other.GUID1.Length != 0) {
                this.GUID1 = other.GUID1;
            }
        }
        /// <summary>
        /// Dispatches on the full tag, so a known field number arriving with an unexpected wire
        /// type falls to default and is skipped. A message field seen twice is merged into the same
        /// instance; a repeated scalar or string takes the last value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0u) {
                switch (tag) {
                    case 10u:
                        // Lazy creation gives ReadMessage an instance to fill in place, merging
                        // with anything an earlier occurrence of the field left.
                        if (this.type1_ == null) {
                            this.type1_ = new EnumMember();
                        }
                        input.ReadMessage(this.type1_);
                        break;
                    case 18u:
                        if (this.componentType1_ == null) {
                            this.componentType1_ = new EnumMember();
                        }
                        input.ReadMessage(this.componentType1_);
                        break;
                    case 26u:
                        if (this.description1_ == null) {
                            this.description1_ = new NestedClass();
                        }
                        input.ReadMessage(this.description1_);
                        break;
                    case 32u:
                        this.Count1 = input.ReadInt32();
                        break;
                    case 40u:
                        this.Guaranteed1 = input.ReadBool();
                        break;
                    case 48u:
                        this.Damaged1 = input.ReadBool();
                        break;
                    case 58u:
                        // Goes through the property setter, so the CheckNotNull rule also holds
                        // for parsed values.
                        this.RewardID1 = input.ReadString();
                        break;
                    case 66u:
                        if (this.chassisLocations1_ == null) {
                            this.chassisLocations1_ = new FlattenedArray();
                        }
                        input.ReadMessage(this.chassisLocations1_);
                        break;
                    case 74u:
                        if (this.chassisStructure1_ == null) {
                            this.chassisStructure1_ = new FlattenedArray();
                        }
                        input.ReadMessage(this.chassisStructure1_);
                        break;
                    case 80u:
                        this.Weight1 = input.ReadInt32();
                        break;
                    case 90u:
                        this.GUID1 = input.ReadString();
                        break;
                    // Unknown tags are consumed and discarded; the class has no store for them, so
                    // writing out a parsed message omits them.
                    default:
                        input.SkipLastField();
                        break;
                }
            }
        }
        static readonly Google.Protobuf.MessageParser<SalvageDefDataContract> _parser = new Google.Protobuf.MessageParser<SalvageDefDataContract>(() => new SalvageDefDataContract());
    }
    /// <summary>
    /// Four-field message with a nested message, two non-null strings and an int32, under the same
    /// encode, merge and compare rules as the message above.
    /// </summary>
    public sealed class ReportEntryDataContract : Google.Protobuf.IMessage<ReportEntryDataContract>, Google.Protobuf.IMessage, System.IEquatable<ReportEntryDataContract>, Google.Protobuf.IDeepCloneable<ReportEntryDataContract>
    {
        /// <summary>
        /// Tags derive as (number &lt;&lt; 3) | wire type: Headers1 and the two strings are
        /// length-prefixed (10, 18, 34) and Tabs1 is a varint (24).
        /// </summary>
        public const int Headers1FieldNumber = 1;
        private FlattenedArray headers1_;
        public FlattenedArray Headers1 {
            get {
                return this.headers1_;
            }
            set {
                this.headers1_ = value;
            }
        }
        public const int Id1FieldNumber = 2;
        /// <summary>
        /// Empty by default and null-checked in the setter, so Id1 is never null and an empty Id1
        /// is treated as absent.
        /// </summary>
        private string id1_ = "";
        public string Id1 {
            get {
                return this.id1_;
            }
            set {
                this.id1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull<string>(value, "value");
            }
        }
        public const int Tabs1FieldNumber = 3;
        private int tabs1_;
        public int Tabs1 {
            get {
                return this.tabs1_;
            }
            set {
                this.tabs1_ = value;
            }
        }
        public const int InProgressBuilder1FieldNumber = 4;
        /// <summary>
        /// Same non-null, empty-means-absent rule as Id1.
        /// </summary>
        private string inProgressBuilder1_ = "";
        public string InProgressBuilder1 {
            get {
                return this.inProgressBuilder1_;
            }
            set {
                this.inProgressBuilder1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull<string>(value, "value");
            }
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.MessageParser<ReportEntryDataContract> Parser {
            get {
                return ReportEntryDataContract._parser;
            }
        }
        /// <summary>
        /// Position 490 in the shared descriptor list; it must match this message's place there.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get {
                return DataObjectsReflection.Descriptor.MessageTypes[490];
            }
        }
        [System.Diagnostics.DebuggerNonUserCode]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
            get {
                return ReportEntryDataContract.Descriptor;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public ReportEntryDataContract()
        {
        }
        /// <summary>
        /// Only Headers1 needs cloning. The int and the strings go straight to the backing fields,
        /// bypassing the setters' null checks, which the source's own fields already passed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public ReportEntryDataContract(ReportEntryDataContract other)
        {
            this.Headers1 = ((other.headers1_ != null) ? other.Headers1.Clone() : null);
            this.id1_ = other.id1_;
            this.tabs1_ = other.tabs1_;
            this.inProgressBuilder1_ = other.inProgressBuilder1_;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public ReportEntryDataContract Clone()
        {
            return new ReportEntryDataContract(this);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return this.Equals(other as ReportEntryDataContract);
        }
        /// <summary>
        /// As in the message above, a null Headers1 and an empty one compare unequal, while strings
        /// compare by value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(ReportEntryDataContract other)
        {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(other, this)) {
                return true;
            }
            if (!object.Equals(this.Headers1, other.Headers1)) {
                return false;
            }
            if (this.Id1 != other.Id1) {
                return false;
            }
            if (this.Tabs1 != other.Tabs1) {
                return false;
            }
            if (this.InProgressBuilder1 != other.InProgressBuilder1) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Example: Tabs1 = 2 with every other field at its default gives 1 ^ 2 = 3; adding a
        /// non-empty Id1 XORs in that string's hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (this.headers1_ != null) {
                hash ^= this.Headers1.GetHashCode();
            }
            if (this.Id1.Length != 0) {
                hash ^= this.Id1.GetHashCode();
            }
            if (this.Tabs1 != 0) {
                hash ^= this.Tabs1.GetHashCode();
            }
            if (this.InProgressBuilder1.Length != 0) {
                hash ^= this.InProgressBuilder1.GetHashCode();
            }
            return hash;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public override string ToString()
        {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }
        /// <summary>
        /// Example: Tabs1 = 2 alone writes the two bytes 24, 2, matching CalculateSize's 1 + 1 = 2
        /// for it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            if (this.headers1_ != null) {
                output.WriteRawTag(10);
                output.WriteMessage(this.Headers1);
            }
            if (this.Id1.Length != 0) {
                output.WriteRawTag(18);
                output.WriteString(this.Id1);
            }
            if (this.Tabs1 != 0) {
                output.WriteRawTag(24);
                output.WriteInt32(this.Tabs1);
            }
            if (this.InProgressBuilder1.Length != 0) {
                output.WriteRawTag(34);
                output.WriteString(this.InProgressBuilder1);
            }
        }
        /// <summary>
        /// Tag bytes stay at 1 because field numbers 1 to 4 are below 16; string sizes include
        /// their length prefix.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (this.headers1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.Headers1);
            }
            if (this.Id1.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(this.Id1);
            }
            if (this.Tabs1 != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.Tabs1);
            }
            if (this.InProgressBuilder1.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(this.InProgressBuilder1);
            }
            return size;
        }
        /// <summary>
        /// Headers1 merges into an existing message, created empty when needed; the other fields
        /// overwrite only when other's value is non-default.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(ReportEntryDataContract other)
        {
            if (other == null) {
                return;
            }
            if (other.headers1_ != null) {
                if (this.headers1_ == null) {
                    this.headers1_ = new FlattenedArray();
                }
                this.Headers1.MergeFrom(other.Headers1);
            }
            if (other.Id1.Length != 0) {
                this.Id1 = other.Id1;
            }
            if (other.Tabs1 != 0) {
                this.Tabs1 = other.Tabs1;
            }
            if (other.InProgressBuilder1.Length != 0) {
                this.InProgressBuilder1 = other.InProgressBuilder1;
            }
        }
        /// <summary>
        /// The same loop as the message above: field 1 merges into the existing Headers1, and
        /// strings and the int take the last value read.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0u) {
                switch (tag) {
                    case 10u:
                        if (this.headers1_ == null) {
                            this.headers1_ = new FlattenedArray();
                        }
                        input.ReadMessage(this.headers1_);
                        break;
                    case 18u:
                        this.Id1 = input.ReadString();
                        break;
                    case 24u:
                        this.Tabs1 = input.ReadInt32();
                        break;
                    case 34u:
                        this.InProgressBuilder1 = input.ReadString();
                        break;
                    default:
                        // Unrecognized tags, or known numbers with the wrong wire type, are
                        // skipped and lost on re-serialization.
                        input.SkipLastField();
                        break;
                }
            }
        }
        static readonly Google.Protobuf.MessageParser<ReportEntryDataContract> _parser = new Google.Protobuf.MessageParser<ReportEntryDataContract>(() => new ReportEntryDataContract());
    }
}
