/*
 * Defines three protobuf message classes that convert data to and from the protobuf wire format
 * using Google.Protobuf. Each class keeps its values in private backing fields and exposes a
 * static Parser that builds a blank instance and fills it through MergeFrom(CodedInputStream).
 * WriteTo writes the message back out, and its byte count must equal what CalculateSize returns.
 * Equality, hashing, writing and merging all treat a field at its default value (false, 0, empty
 * string or null message) as absent. ContractOverrideDataContract nests FlattenedArray and
 * EnumMember messages, and each class finds its schema by a fixed index into
 * DataObjectsReflection.Descriptor.MessageTypes.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Message with a bool in field 1 and a string in field 2. Both public properties carry
  /// ObsoleteAttribute, so using them from C# code produces a build warning, while the class's own
  /// members still read and write them.
  /// </summary>
  public sealed class ClassTwoIPartIGuidDataContract : pb::IMessage<ClassTwoIPartIGuidDataContract> {
    /// <summary>
    /// One parser is shared by all callers. Its factory lambda supplies a fresh blank message, and
    /// each parse fills that new instance instead of reusing an earlier one.
    /// </summary>
    private static readonly pb::MessageParser<ClassTwoIPartIGuidDataContract> _parser = new pb::MessageParser<ClassTwoIPartIGuidDataContract>(() => new ClassTwoIPartIGuidDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ClassTwoIPartIGuidDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 553 must match this message's position in the reflection descriptor's MessageTypes
      // list, just as 554 and 555 do for the next two classes. If that list is reordered and the
      // index is not updated, the class binds to another message's schema.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[553]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ClassTwoIPartIGuidDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ClassTwoIPartIGuidDataContract(ClassTwoIPartIGuidDataContract other) : this() {
      // A bool is a value type and a string is immutable, so copying both straight across gives a
      // copy that changes independently of the source.
      yo1_ = other.yo1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ClassTwoIPartIGuidDataContract Clone() {
      return new ClassTwoIPartIGuidDataContract(this);
    }

    /// <summary>Field number for the "Yo1" field.</summary>
    public const int Yo1FieldNumber = 1;
    /// <summary>
    /// Defaults to false, which is also the value written as "not present": WriteTo omits it and
    /// parsing an empty buffer leaves it false.
    /// </summary>
    private bool yo1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public bool Yo1 {
      get { return yo1_; }
      set {
        yo1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 2;
    /// <summary>
    /// Starts as "" and not null. The setter keeps it non-null, and that is what lets GetHashCode,
    /// WriteTo, CalculateSize and MergeFrom read .Length without a null check.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public string GUID1 {
      get { return gUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. To clear the field, assign "".
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The as-cast turns an object of any other type into null, and the typed overload returns
      // false for null.
      return Equals(other as ClassTwoIPartIGuidDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ClassTwoIPartIGuidDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares ordinally and is case-sensitive, so "A" and "a" make two messages
      // unequal.
      if (Yo1 != other.Yo1) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only fields that differ from their defaults, so two
      // messages that compare Equal always hash alike. Example: Yo1 = true and GUID1 = "" gives 1
      // ^ true.GetHashCode(), which is 1 ^ 1 = 0.
      int hash = 1;
      if (Yo1 != false) hash ^= Yo1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Gives JSON text for logging and debugging, not the binary wire form that WriteTo produces.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is (field 1 << 3) | wire type 0, a varint. When the bool is false, nothing is
      // written, so a message with all defaults serializes to zero bytes.
      if (Yo1 != false) {
        output.WriteRawTag(8);
        output.WriteBool(Yo1);
      }
      if (GUID1.Length != 0) {
        // Tag 18 is (field 2 << 3) | wire type 2, length-delimited. WriteString writes a varint
        // byte length followed by the UTF-8 bytes.
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // This must follow WriteTo branch for branch. Callers such as WriteMessage in an enclosing
      // message use this value as the length prefix, and a mismatch would corrupt everything after
      // it.
      int size = 0;
      if (Yo1 != false) {
        // One byte for tag 8 and one byte for the encoded bool, which is always 0 or 1.
        size += 1 + 1;
      }
      if (GUID1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. Example: "abc" gives 1
        // + 3 = 4, and adding the tag byte makes 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ClassTwoIPartIGuidDataContract other) {
      // Merging from null is a no-op and leaves every field unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values are copied over. A false in the other message can never reset a
      // true here, and an empty string never clears GUID1.
      if (other.Yo1 != false) {
        Yo1 = other.Yo1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, and that ends
      // the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any unmatched tag is skipped and not kept. This includes field 1 or 2 sent with an
            // unexpected wire type, which gives a different tag number. Writing the message out
            // again therefore drops such data.
            input.SkipLastField();
            break;
          case 8: {
            Yo1 = input.ReadBool();
            break;
          }
          case 18: {
            // If field 2 appears more than once in the input, each later value replaces the
            // earlier one, so the last value wins.
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with fourteen fields: four strings, three int32s, four bools and three nested messages
  /// (two FlattenedArray and one EnumMember). Field numbers run from 1 to 14, and WriteTo emits
  /// them in that order.
  /// </summary>
  public sealed class ContractOverrideDataContract : pb::IMessage<ContractOverrideDataContract> {
    /// <summary>
    /// Shared parser. Each parse starts from a new blank ContractOverrideDataContract built by the
    /// lambda.
    /// </summary>
    private static readonly pb::MessageParser<ContractOverrideDataContract> _parser = new pb::MessageParser<ContractOverrideDataContract>(() => new ContractOverrideDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ContractOverrideDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 554 ties this class to its entry in the reflection descriptor's MessageTypes list
      // and must stay in step with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[554]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ContractOverrideDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ContractOverrideDataContract(ContractOverrideDataContract other) : this() {
      // Strings and value-type fields are copied directly, because sharing an immutable string or
      // copying an int or bool cannot link the two instances.
      contractName1_ = other.contractName1_;
      difficulty1_ = other.difficulty1_;
      shortDescription1_ = other.shortDescription1_;
      longDescription1_ = other.longDescription1_;
      // Nested messages take the result of their own Clone() instead of the source's reference, so
      // changing the copy's nested object leaves the source alone. A null nested field stays null.
      OnContractSuccessResults1 = other.onContractSuccessResults1_ != null ? other.OnContractSuccessResults1.Clone() : null;
      OnContractFailureResults1 = other.onContractFailureResults1_ != null ? other.OnContractFailureResults1.Clone() : null;
      ContractType1 = other.contractType1_ != null ? other.ContractType1.Clone() : null;
      disableNegotations1_ = other.disableNegotations1_;
      disableAfterAction1_ = other.disableAfterAction1_;
      travelOnly1_ = other.travelOnly1_;
      useTravelCostPenalty1_ = other.useTravelCostPenalty1_;
      travelSeed1_ = other.travelSeed1_;
      difficultyUIModifier1_ = other.difficultyUIModifier1_;
      contractTypeID1_ = other.contractTypeID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ContractOverrideDataContract Clone() {
      return new ContractOverrideDataContract(this);
    }

    /// <summary>Field number for the "ContractName1" field.</summary>
    public const int ContractName1FieldNumber = 1;
    /// <summary>
    /// Like every string field here, this starts as "" and rejects null in its setter. The .Length
    /// checks below depend on that.
    /// </summary>
    private string contractName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ContractName1 {
      get { return contractName1_; }
      set {
        contractName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Difficulty1" field.</summary>
    public const int Difficulty1FieldNumber = 2;
    /// <summary>
    /// This is an int32. A negative value costs ten varint bytes on the wire because it is
    /// sign-extended to 64 bits, while zero costs nothing because it is omitted.
    /// </summary>
    private int difficulty1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Difficulty1 {
      get { return difficulty1_; }
      set {
        difficulty1_ = value;
      }
    }

    /// <summary>Field number for the "ShortDescription1" field.</summary>
    public const int ShortDescription1FieldNumber = 3;
    private string shortDescription1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ShortDescription1 {
      get { return shortDescription1_; }
      set {
        shortDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LongDescription1" field.</summary>
    public const int LongDescription1FieldNumber = 4;
    private string longDescription1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string LongDescription1 {
      get { return longDescription1_; }
      set {
        longDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "OnContractSuccessResults1" field.</summary>
    public const int OnContractSuccessResults1FieldNumber = 5;
    /// <summary>
    /// Nested message fields default to null, which means absent. Unlike the string properties,
    /// these setters accept null, and assigning null removes the field from the output.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray onContractSuccessResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray OnContractSuccessResults1 {
      get { return onContractSuccessResults1_; }
      set {
        onContractSuccessResults1_ = value;
      }
    }

    /// <summary>Field number for the "OnContractFailureResults1" field.</summary>
    public const int OnContractFailureResults1FieldNumber = 6;
    private global::BattleTech.DataObjects.FlattenedArray onContractFailureResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray OnContractFailureResults1 {
      get { return onContractFailureResults1_; }
      set {
        onContractFailureResults1_ = value;
      }
    }

    /// <summary>Field number for the "ContractType1" field.</summary>
    public const int ContractType1FieldNumber = 7;
    private global::BattleTech.DataObjects.EnumMember contractType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.EnumMember ContractType1 {
      get { return contractType1_; }
      set {
        contractType1_ = value;
      }
    }

    /// <summary>Field number for the "DisableNegotations1" field.</summary>
    public const int DisableNegotations1FieldNumber = 8;
    private bool disableNegotations1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool DisableNegotations1 {
      get { return disableNegotations1_; }
      set {
        disableNegotations1_ = value;
      }
    }

    /// <summary>Field number for the "DisableAfterAction1" field.</summary>
    public const int DisableAfterAction1FieldNumber = 9;
    private bool disableAfterAction1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool DisableAfterAction1 {
      get { return disableAfterAction1_; }
      set {
        disableAfterAction1_ = value;
      }
    }

    /// <summary>Field number for the "TravelOnly1" field.</summary>
    public const int TravelOnly1FieldNumber = 10;
    private bool travelOnly1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool TravelOnly1 {
      get { return travelOnly1_; }
      set {
        travelOnly1_ = value;
      }
    }

    /// <summary>Field number for the "UseTravelCostPenalty1" field.</summary>
    public const int UseTravelCostPenalty1FieldNumber = 11;
    private bool useTravelCostPenalty1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool UseTravelCostPenalty1 {
      get { return useTravelCostPenalty1_; }
      set {
        useTravelCostPenalty1_ = value;
      }
    }

    /// <summary>Field number for the "TravelSeed1" field.</summary>
    public const int TravelSeed1FieldNumber = 12;
    /// <summary>
    /// A seed of 0 is treated as unset: it is not written, and on reading it simply stays at its
    /// default of 0, so the round trip still gives 0.
    /// </summary>
    private int travelSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TravelSeed1 {
      get { return travelSeed1_; }
      set {
        travelSeed1_ = value;
      }
    }

    /// <summary>Field number for the "DifficultyUIModifier1" field.</summary>
    public const int DifficultyUIModifier1FieldNumber = 13;
    private int difficultyUIModifier1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int DifficultyUIModifier1 {
      get { return difficultyUIModifier1_; }
      set {
        difficultyUIModifier1_ = value;
      }
    }

    /// <summary>Field number for the "ContractTypeID1" field.</summary>
    public const int ContractTypeID1FieldNumber = 14;
    private string contractTypeID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ContractTypeID1 {
      get { return contractTypeID1_; }
      set {
        contractTypeID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ContractOverrideDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ContractOverrideDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in field-number order, and the first difference returns false.
      if (ContractName1 != other.ContractName1) return false;
      if (Difficulty1 != other.Difficulty1) return false;
      if (ShortDescription1 != other.ShortDescription1) return false;
      if (LongDescription1 != other.LongDescription1) return false;
      // object.Equals treats two nulls as equal and null against non-null as unequal. When both
      // values are present, it defers to the nested type's own Equals.
      if (!object.Equals(OnContractSuccessResults1, other.OnContractSuccessResults1)) return false;
      if (!object.Equals(OnContractFailureResults1, other.OnContractFailureResults1)) return false;
      if (!object.Equals(ContractType1, other.ContractType1)) return false;
      if (DisableNegotations1 != other.DisableNegotations1) return false;
      if (DisableAfterAction1 != other.DisableAfterAction1) return false;
      if (TravelOnly1 != other.TravelOnly1) return false;
      if (UseTravelCostPenalty1 != other.UseTravelCostPenalty1) return false;
      if (TravelSeed1 != other.TravelSeed1) return false;
      if (DifficultyUIModifier1 != other.DifficultyUIModifier1) return false;
      if (ContractTypeID1 != other.ContractTypeID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Like the other hash, this XORs in only fields that are present. An all-default message
      // therefore hashes to 1, the same as any other all-default instance.
      int hash = 1;
      if (ContractName1.Length != 0) hash ^= ContractName1.GetHashCode();
      if (Difficulty1 != 0) hash ^= Difficulty1.GetHashCode();
      if (ShortDescription1.Length != 0) hash ^= ShortDescription1.GetHashCode();
      if (LongDescription1.Length != 0) hash ^= LongDescription1.GetHashCode();
      // Presence of a nested message is tested on the backing field, not on the property. The
      // getter returns the same reference, so the result is the same.
      if (onContractSuccessResults1_ != null) hash ^= OnContractSuccessResults1.GetHashCode();
      if (onContractFailureResults1_ != null) hash ^= OnContractFailureResults1.GetHashCode();
      if (contractType1_ != null) hash ^= ContractType1.GetHashCode();
      if (DisableNegotations1 != false) hash ^= DisableNegotations1.GetHashCode();
      if (DisableAfterAction1 != false) hash ^= DisableAfterAction1.GetHashCode();
      if (TravelOnly1 != false) hash ^= TravelOnly1.GetHashCode();
      if (UseTravelCostPenalty1 != false) hash ^= UseTravelCostPenalty1.GetHashCode();
      if (TravelSeed1 != 0) hash ^= TravelSeed1.GetHashCode();
      if (DifficultyUIModifier1 != 0) hash ^= DifficultyUIModifier1.GetHashCode();
      if (ContractTypeID1.Length != 0) hash ^= ContractTypeID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order. Each string, int or bool at its
      // default is skipped, so only values that were set take up space.
      if (ContractName1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ContractName1);
      }
      if (Difficulty1 != 0) {
        // Tag 16 is (field 2 << 3) | 0, which marks a varint-encoded int32.
        output.WriteRawTag(16);
        output.WriteInt32(Difficulty1);
      }
      if (ShortDescription1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ShortDescription1);
      }
      if (LongDescription1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(LongDescription1);
      }
      if (onContractSuccessResults1_ != null) {
        // Tag 42 is (field 5 << 3) | 2. WriteMessage writes the nested message's size as a length
        // prefix and then its bytes, so the nested CalculateSize must be exact.
        output.WriteRawTag(42);
        output.WriteMessage(OnContractSuccessResults1);
      }
      if (onContractFailureResults1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(OnContractFailureResults1);
      }
      if (contractType1_ != null) {
        // Tag 58 is (field 7 << 3) | 2. The EnumMember value is written as a nested
        // length-delimited message, not as a bare varint.
        output.WriteRawTag(58);
        output.WriteMessage(ContractType1);
      }
      if (DisableNegotations1 != false) {
        output.WriteRawTag(64);
        output.WriteBool(DisableNegotations1);
      }
      if (DisableAfterAction1 != false) {
        output.WriteRawTag(72);
        output.WriteBool(DisableAfterAction1);
      }
      if (TravelOnly1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(TravelOnly1);
      }
      if (UseTravelCostPenalty1 != false) {
        output.WriteRawTag(88);
        output.WriteBool(UseTravelCostPenalty1);
      }
      if (TravelSeed1 != 0) {
        // Tag 96 is (field 12 << 3) | 0.
        output.WriteRawTag(96);
        output.WriteInt32(TravelSeed1);
      }
      if (DifficultyUIModifier1 != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(DifficultyUIModifier1);
      }
      if (ContractTypeID1.Length != 0) {
        // Tag 114 is (field 14 << 3) | 2. Every field number here is at most 15, so each tag fits
        // in the single byte that CalculateSize assumes.
        output.WriteRawTag(114);
        output.WriteString(ContractTypeID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // This follows WriteTo branch for branch, and each "1 +" counts the one-byte tag. Example:
      // Difficulty1 = 300 needs a 2-byte varint, adding 3. Difficulty1 = -1 needs 10 bytes, adding
      // 11.
      int size = 0;
      if (ContractName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ContractName1);
      }
      if (Difficulty1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Difficulty1);
      }
      if (ShortDescription1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ShortDescription1);
      }
      if (LongDescription1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LongDescription1);
      }
      if (onContractSuccessResults1_ != null) {
        // ComputeMessageSize counts the nested message's own size plus the varint length prefix
        // that WriteMessage puts before it.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OnContractSuccessResults1);
      }
      if (onContractFailureResults1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OnContractFailureResults1);
      }
      if (contractType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ContractType1);
      }
      if (DisableNegotations1 != false) {
        // A bool field always costs exactly two bytes when it is true: one for the tag and one for
        // the value.
        size += 1 + 1;
      }
      if (DisableAfterAction1 != false) {
        size += 1 + 1;
      }
      if (TravelOnly1 != false) {
        size += 1 + 1;
      }
      if (UseTravelCostPenalty1 != false) {
        size += 1 + 1;
      }
      if (TravelSeed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TravelSeed1);
      }
      if (DifficultyUIModifier1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DifficultyUIModifier1);
      }
      if (ContractTypeID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ContractTypeID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ContractOverrideDataContract other) {
      // A null source leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Scalars and strings from the other message overwrite this one only when they are
      // non-default. An empty or zero value in the other message never clears a value here.
      if (other.ContractName1.Length != 0) {
        ContractName1 = other.ContractName1;
      }
      if (other.Difficulty1 != 0) {
        Difficulty1 = other.Difficulty1;
      }
      if (other.ShortDescription1.Length != 0) {
        ShortDescription1 = other.ShortDescription1;
      }
      if (other.LongDescription1.Length != 0) {
        LongDescription1 = other.LongDescription1;
      }
      // If this field is absent, an empty FlattenedArray is created first, and then the other's
      // value is merged into it instead of its reference being assigned. This instance never ends
      // up sharing the other's nested object.
      if (other.onContractSuccessResults1_ != null) {
        if (onContractSuccessResults1_ == null) {
          onContractSuccessResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        OnContractSuccessResults1.MergeFrom(other.OnContractSuccessResults1);
      }
      if (other.onContractFailureResults1_ != null) {
        if (onContractFailureResults1_ == null) {
          onContractFailureResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        OnContractFailureResults1.MergeFrom(other.OnContractFailureResults1);
      }
      if (other.contractType1_ != null) {
        // The same create-then-merge step is used for the EnumMember, so an existing ContractType1
        // is updated in place rather than replaced.
        if (contractType1_ == null) {
          contractType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ContractType1.MergeFrom(other.ContractType1);
      }
      // A false in the other message cannot reset a true in this one. Only a true is carried over.
      if (other.DisableNegotations1 != false) {
        DisableNegotations1 = other.DisableNegotations1;
      }
      if (other.DisableAfterAction1 != false) {
        DisableAfterAction1 = other.DisableAfterAction1;
      }
      if (other.TravelOnly1 != false) {
        TravelOnly1 = other.TravelOnly1;
      }
      if (other.UseTravelCostPenalty1 != false) {
        UseTravelCostPenalty1 = other.UseTravelCostPenalty1;
      }
      if (other.TravelSeed1 != 0) {
        TravelSeed1 = other.TravelSeed1;
      }
      if (other.DifficultyUIModifier1 != 0) {
        DifficultyUIModifier1 = other.DifficultyUIModifier1;
      }
      if (other.ContractTypeID1.Length != 0) {
        ContractTypeID1 = other.ContractTypeID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop reads tags until ReadTag returns 0 at the end of input. The fields may arrive in
      // any order, and duplicates are handled by the cases below.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown field numbers, and known fields with an unexpected wire type, are skipped
            // and not stored. Re-serializing the message therefore drops them.
            input.SkipLastField();
            break;
          case 10: {
            // For a string or scalar field that appears more than once, each later occurrence
            // overwrites the earlier one.
            ContractName1 = input.ReadString();
            break;
          }
          case 16: {
            Difficulty1 = input.ReadInt32();
            break;
          }
          case 26: {
            ShortDescription1 = input.ReadString();
            break;
          }
          case 34: {
            LongDescription1 = input.ReadString();
            break;
          }
          case 42: {
            // The nested message is created only when its tag first appears. ReadMessage then
            // merges into that instance, so a second field-5 entry in the same input is combined
            // with the first instead of replacing it.
            if (onContractSuccessResults1_ == null) {
              onContractSuccessResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(onContractSuccessResults1_);
            break;
          }
          case 50: {
            if (onContractFailureResults1_ == null) {
              onContractFailureResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(onContractFailureResults1_);
            break;
          }
          case 58: {
            // The same create-once-then-merge pattern applies to the EnumMember in field 7.
            if (contractType1_ == null) {
              contractType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(contractType1_);
            break;
          }
          case 64: {
            DisableNegotations1 = input.ReadBool();
            break;
          }
          case 72: {
            DisableAfterAction1 = input.ReadBool();
            break;
          }
          case 80: {
            TravelOnly1 = input.ReadBool();
            break;
          }
          case 88: {
            UseTravelCostPenalty1 = input.ReadBool();
            break;
          }
          case 96: {
            TravelSeed1 = input.ReadInt32();
            break;
          }
          case 104: {
            DifficultyUIModifier1 = input.ReadInt32();
            break;
          }
          case 114: {
            // Tag 114 is the last case handled. Anything with a higher field number falls through
            // to the default branch and is skipped.
            ContractTypeID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with no fields. Any two non-null instances compare equal, the hash is always 1, it
  /// serializes to zero bytes, and parsing discards whatever fields the input holds.
  /// </summary>
  public sealed class IGuidDataContract : pb::IMessage<IGuidDataContract> {
    private static readonly pb::MessageParser<IGuidDataContract> _parser = new pb::MessageParser<IGuidDataContract>(() => new IGuidDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<IGuidDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 555 ties this class to its entry in the reflection descriptor's MessageTypes list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[555]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public IGuidDataContract() {
    }

    /// <summary>
    /// With no fields there is nothing to copy, so the copy constructor and Clone only create a new
    /// empty instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public IGuidDataContract(IGuidDataContract other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public IGuidDataContract Clone() {
      return new IGuidDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as IGuidDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(IGuidDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Once null and identity are ruled out, every other instance is equal, since no field exists
      // that could differ.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // A constant hash matches Equals, which treats every instance as the same value.
      int hash = 1;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes nothing, which agrees with CalculateSize returning 0. When nested in another message,
    /// this one is written as just its tag and a zero length.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    /// <summary>
    /// This does nothing, and a null argument is accepted without error.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(IGuidDataContract other) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Every tag goes to the default branch and is skipped. The stream is still read to its end
      // or limit, so the reader moves past this message's bytes and the next field can be read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  #endregion

}
