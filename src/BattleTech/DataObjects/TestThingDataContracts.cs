#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace BattleTech.DataObjects {

  /// <summary>
  /// Message with an int32 at field 1 and a string at field 2; ThingTwo, ThingThree and ThingFour
  /// below share this exact wire layout, so bytes written by one parse field for field into
  /// another.
  /// </summary>
  public sealed class ThingOneDataContract : pb::IMessage<ThingOneDataContract> {
    /// <summary>
    /// Shared parser whose factory hands it a fresh empty instance for each parse, which it then
    /// fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<ThingOneDataContract> _parser = new pb::MessageParser<ThingOneDataContract>(() => new ThingOneDataContract());

    /// <summary>Field number for the "one1" field.</summary>
    public const int One1FieldNumber = 1;
    /// <summary>
    /// Backing value for field 1; 0 is the proto3 default and is never put on the wire.
    /// </summary>
    private int one1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int One1 {
      get { return one1_; }
      set {
        one1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 2;
    /// <summary>
    /// Starts as the empty string rather than null, so the Length checks below never see null; the
    /// setter keeps that invariant.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so the field only ever holds a
        // non-null string, possibly empty.
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Looks up this message's descriptor by its position in the shared reflection descriptor's
    /// MessageTypes list; if that list's order changes, this index selects a different message.
    /// </summary>
    public static pbr::MessageDescriptor Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[513]; }
    }

    /// <summary>
    /// Explicit interface implementation, so callers going through IMessage get the same static
    /// descriptor.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ThingOneDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingOneDataContract() {
    }

    /// <summary>
    /// Copy constructor behind Clone; an int and an immutable string are the only state, so copying
    /// them yields a fully independent instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingOneDataContract(ThingOneDataContract other) : this() {
      one1_ = other.one1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingOneDataContract Clone() {
      return new ThingOneDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A null argument or a different message type makes the as-cast yield null, which the typed
      // overload turns into false.
      return Equals(other as ThingOneDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ThingOneDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same-instance shortcut, taken before any field is compared.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (One1 != other.One1) return false;
      // The string != operator compares values ordinally, not references.
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field; for example, One1 = 5 with an
      // empty GUID1 gives 1 ^ 5 = 4, because Int32.GetHashCode returns the value itself.
      int hash = 1;
      if (One1 != 0) hash ^= One1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text for debugging through the library's diagnostic formatter; it is not the
      // wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order and only when non-default, so a fresh
      // instance writes zero bytes.
      if (One1 != 0) {
        // Tag 8 is the field number shifted left three bits, combined with wire type 0 (varint):
        // (1 << 3) | 0.
        output.WriteRawTag(8);
        output.WriteInt32(One1);
      }
      if (GUID1.Length != 0) {
        // Tag 18 is (2 << 3) | 2, which is field 2 with wire type 2 (length-delimited);
        // WriteString follows it with the UTF-8 byte length and then the bytes.
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must count exactly the bytes that WriteTo emits, under the same per-field conditions,
      // because callers use the result to size buffers and length prefixes.
      int size = 0;
      if (One1 != 0) {
        // One tag byte plus the varint size: for One1 = 300 that is 1 + 2 = 3 bytes, while any
        // negative value costs 1 + 10 = 11 bytes, because int32 varints are sign-extended to 64
        // bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(One1);
      }
      if (GUID1.Length != 0) {
        // ComputeStringSize includes the length prefix, so "abc" costs 1 tag byte + 1 length byte
        // + 3 data bytes = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ThingOneDataContract other) {
      // Merging from null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can set a field but can never reset it to 0
      // or to the empty string; to clear a field, assign it directly.
      if (other.One1 != 0) {
        One1 = other.One1;
      }
      if (other.GUID1.Length != 0) {
        // Assigns through the property setter, so the not-null rule still holds here.
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 when the input or the current length limit is exhausted, which ends the
      // loop; each pass consumes one field.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags, including a known field number arriving with an unexpected wire
            // type, are skipped and not stored, so re-serialising the message drops them.
            input.SkipLastField();
            break;
          // If a field appears more than once in the input, each read overwrites the previous one,
          // so the last occurrence wins.
          case 8: {
            One1 = input.ReadInt32();
            break;
          }
          case 18: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same layout as ThingOneDataContract, with its int32 named Two1; only the descriptor position
  /// differs.
  /// </summary>
  public sealed class ThingTwoDataContract : pb::IMessage<ThingTwoDataContract> {
    private static readonly pb::MessageParser<ThingTwoDataContract> _parser = new pb::MessageParser<ThingTwoDataContract>(() => new ThingTwoDataContract());

    /// <summary>Field number for the "two1" field.</summary>
    public const int Two1FieldNumber = 1;
    private int two1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int Two1 {
      get { return two1_; }
      set {
        two1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 2;
    /// <summary>
    /// Empty by default, like the other string fields, so GUID1.Length can be read without a null
    /// check.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Uses the position right after ThingOneDataContract's in the same MessageTypes list.
    /// </summary>
    public static pbr::MessageDescriptor Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[514]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ThingTwoDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingTwoDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingTwoDataContract(ThingTwoDataContract other) : this() {
      // Copies both values directly into the backing fields, which bypasses the setter's null
      // check; the source already satisfies it.
      two1_ = other.two1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingTwoDataContract Clone() {
      return new ThingTwoDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Equality requires the same concrete type, so a ThingOneDataContract holding identical
      // values is never equal to this message.
      return Equals(other as ThingTwoDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ThingTwoDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Two1 != other.Two1) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // XOR lets different contents collide: Two1 = 1 with an empty GUID1 gives 1 ^ 1 = 0, the
      // same hash that any other message hashing to 0 gets, and Equals resolves such ties.
      if (Two1 != 0) hash ^= Two1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Skips the default 0, which matches the case where Two1 was never set.
      if (Two1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Two1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Two1 != 0) {
        // Uses the same condition as WriteTo, so the total size and the written bytes stay in
        // step.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Two1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ThingTwoDataContract other) {
      if (other == null) {
        return;
      }
      // A source whose Two1 is 0 leaves this instance's value untouched.
      if (other.Two1 != 0) {
        Two1 = other.Two1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Decoding bytes written by ThingOneDataContract here sets Two1 from tag 8 and GUID1 from
      // tag 18, because the wire carries only field numbers and wire types, not names.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // SkipLastField reads past the value of the tag just returned, so the loop can
            // continue with the next tag.
            input.SkipLastField();
            break;
          case 8: {
            Two1 = input.ReadInt32();
            break;
          }
          case 18: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Third message with the same int32-at-1, string-at-2 layout.
  /// </summary>
  public sealed class ThingThreeDataContract : pb::IMessage<ThingThreeDataContract> {
    private static readonly pb::MessageParser<ThingThreeDataContract> _parser = new pb::MessageParser<ThingThreeDataContract>(() => new ThingThreeDataContract());

    /// <summary>Field number for the "three1" field.</summary>
    public const int Three1FieldNumber = 1;
    private int three1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int Three1 {
      get { return three1_; }
      set {
        three1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 2;
    /// <summary>
    /// Holds field 2; an empty value is neither written nor merged.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Takes the next position in the shared MessageTypes list.
    /// </summary>
    public static pbr::MessageDescriptor Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[515]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ThingThreeDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingThreeDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingThreeDataContract(ThingThreeDataContract other) : this() {
      // The new instance shares the source's string reference, which is harmless because strings
      // are immutable.
      three1_ = other.three1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingThreeDataContract Clone() {
      return new ThingThreeDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ThingThreeDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ThingThreeDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Comparison stops at the first differing field.
      if (Three1 != other.Three1) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Adds Three1's hash only when it is non-zero; a zero value would leave the XOR unchanged
      // anyway.
      if (Three1 != 0) hash ^= Three1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writing Three1 = 1 and GUID1 = "x" emits the bytes 08 01 12 01 78: tag, value, tag,
      // length, and the character's UTF-8 byte.
      if (Three1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Three1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Three1 = 1 costs 1 tag byte + 1 value byte = 2 bytes, which matches the first two of those
      // bytes.
      if (Three1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Three1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ThingThreeDataContract other) {
      if (other == null) {
        return;
      }
      // Copies Three1 only when the source holds a non-zero value.
      if (other.Three1 != 0) {
        Three1 = other.Three1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are read past here, so bytes from a newer layout still parse into the
            // two known fields.
            input.SkipLastField();
            break;
          case 8: {
            Three1 = input.ReadInt32();
            break;
          }
          case 18: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Fourth message with the same int32-plus-string layout.
  /// </summary>
  public sealed class ThingFourDataContract : pb::IMessage<ThingFourDataContract> {
    private static readonly pb::MessageParser<ThingFourDataContract> _parser = new pb::MessageParser<ThingFourDataContract>(() => new ThingFourDataContract());

    /// <summary>Field number for the "four1" field.</summary>
    public const int Four1FieldNumber = 1;
    private int four1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int Four1 {
      get { return four1_; }
      set {
        four1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 2;
    /// <summary>
    /// Defaults to empty so that hashing, sizing and writing can test Length directly.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Descriptor taken from its own fixed position in the shared list.
    /// </summary>
    public static pbr::MessageDescriptor Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[516]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ThingFourDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingFourDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingFourDataContract(ThingFourDataContract other) : this() {
      // Field-by-field copy; Clone relies on it.
      four1_ = other.four1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ThingFourDataContract Clone() {
      return new ThingFourDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ThingFourDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ThingFourDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Four1 is compared first, then GUID1.
      if (Four1 != other.Four1) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Four1 != 0) hash ^= Four1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Four1 is a varint at tag 8, the same tag the other Thing messages use for their first
      // field.
      if (Four1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Four1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Four1 != 0) {
        // The size is always at least 2 bytes when Four1 is non-zero: one byte for the tag and one
        // or more for the value.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Four1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ThingFourDataContract other) {
      if (other == null) {
        return;
      }
      if (other.Four1 != 0) {
        // Non-default values overwrite; defaults in the source are treated as absent.
        Four1 = other.Four1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Each tag read decides which field the next value fills.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Four1 = input.ReadInt32();
            break;
          }
          case 18: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with two int32 fields and a string; unlike the Thing messages, One1 sits at field 2
  /// and GUID1 at field 3, so its bytes do not line up with ThingOneDataContract's despite the
  /// shared property names.
  /// </summary>
  public sealed class SuperThingOneDataContract : pb::IMessage<SuperThingOneDataContract> {
    private static readonly pb::MessageParser<SuperThingOneDataContract> _parser = new pb::MessageParser<SuperThingOneDataContract>(() => new SuperThingOneDataContract());

    /// <summary>Field number for the "superSuper1" field.</summary>
    public const int SuperSuper1FieldNumber = 1;
    /// <summary>
    /// Field 1, written with tag 8.
    /// </summary>
    private int superSuper1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int SuperSuper1 {
      get { return superSuper1_; }
      set {
        superSuper1_ = value;
      }
    }

    /// <summary>Field number for the "one1" field.</summary>
    public const int One1FieldNumber = 2;
    /// <summary>
    /// Field 2 here, whereas ThingOneDataContract keeps One1 at field 1.
    /// </summary>
    private int one1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int One1 {
      get { return one1_; }
      set {
        one1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 3;
    /// <summary>
    /// Field 3; empty by default and never null.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public static pbr::MessageDescriptor Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[517]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SuperThingOneDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SuperThingOneDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SuperThingOneDataContract(SuperThingOneDataContract other) : this() {
      // All three fields are copied, so the clone matches the source under Equals.
      superSuper1_ = other.superSuper1_;
      one1_ = other.one1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SuperThingOneDataContract Clone() {
      return new SuperThingOneDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SuperThingOneDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SuperThingOneDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // All three fields must match for equality.
      if (SuperSuper1 != other.SuperSuper1) return false;
      if (One1 != other.One1) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Because the hashes are XORed, swapping the values of SuperSuper1 and One1 gives the same
      // hash: (2, 7) and (7, 2) both give 1 ^ 2 ^ 7 = 4, and Equals still tells them apart.
      if (SuperSuper1 != 0) hash ^= SuperSuper1.GetHashCode();
      if (One1 != 0) hash ^= One1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (SuperSuper1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(SuperSuper1);
      }
      if (One1 != 0) {
        // Tag 16 is (2 << 3) | 0: field 2 as a varint.
        output.WriteRawTag(16);
        output.WriteInt32(One1);
      }
      if (GUID1.Length != 0) {
        // Tag 26 is (3 << 3) | 2: field 3, length-delimited.
        output.WriteRawTag(26);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Sums the same three conditional terms that WriteTo writes, in the same order.
      int size = 0;
      if (SuperSuper1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SuperSuper1);
      }
      if (One1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(One1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SuperThingOneDataContract other) {
      if (other == null) {
        return;
      }
      // Each field is merged independently, so a source with only One1 set changes One1 alone.
      if (other.SuperSuper1 != 0) {
        SuperSuper1 = other.SuperSuper1;
      }
      if (other.One1 != 0) {
        One1 = other.One1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Tags come from the input in whatever order the writer chose; the switch handles them in
      // any order.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Reading ThingOneDataContract bytes here puts its One1 into SuperSuper1 (both use tag
          // 8) and skips its GUID1, because tag 18 is field 2 as length-delimited, which matches
          // no case.
          default:
            input.SkipLastField();
            break;
          case 8: {
            SuperSuper1 = input.ReadInt32();
            break;
          }
          // Tag 16 is accepted only as a varint; field 2 arriving with another wire type falls
          // through to the skip.
          case 16: {
            One1 = input.ReadInt32();
            break;
          }
          case 26: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with a single int32 at field 1 and no string field.
  /// </summary>
  public sealed class NothingAtAllDataContract : pb::IMessage<NothingAtAllDataContract> {
    private static readonly pb::MessageParser<NothingAtAllDataContract> _parser = new pb::MessageParser<NothingAtAllDataContract>(() => new NothingAtAllDataContract());

    /// <summary>Field number for the "nothing1" field.</summary>
    public const int Nothing1FieldNumber = 1;
    /// <summary>
    /// The only state in this message; at 0 the message has no content on the wire.
    /// </summary>
    private int nothing1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int Nothing1 {
      get { return nothing1_; }
      set {
        nothing1_ = value;
      }
    }

    public static pbr::MessageDescriptor Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[518]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<NothingAtAllDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NothingAtAllDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NothingAtAllDataContract(NothingAtAllDataContract other) : this() {
      // The copy constructor copies the single field.
      nothing1_ = other.nothing1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NothingAtAllDataContract Clone() {
      return new NothingAtAllDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as NothingAtAllDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(NothingAtAllDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equal exactly when both hold the same Nothing1.
      if (Nothing1 != other.Nothing1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A default instance hashes to 1, because nothing is XORed in.
      if (Nothing1 != 0) hash ^= Nothing1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // With Nothing1 at 0 nothing is written and CalculateSize returns 0, so an empty byte
      // sequence is a valid encoding of a default instance.
      if (Nothing1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Nothing1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Nothing1 = 1 gives 1 + 1 = 2 bytes, the same cost as the int fields in the other messages.
      if (Nothing1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Nothing1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(NothingAtAllDataContract other) {
      if (other == null) {
        return;
      }
      // Merging a default source into this instance changes nothing.
      if (other.Nothing1 != 0) {
        Nothing1 = other.Nothing1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // An empty input ends the loop at once and leaves Nothing1 at 0.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 8, including data from the multi-field messages above, is
            // skipped.
            input.SkipLastField();
            break;
          case 8: {
            Nothing1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion


#endregion Designer generated code
