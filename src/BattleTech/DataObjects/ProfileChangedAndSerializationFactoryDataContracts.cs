/*
 * Defines three Protocol Buffers message classes on the Google.Protobuf runtime: one carrying a
 * single int32 field and two carrying four float fields each. Each class serializes through
 * WriteTo, with CalculateSize giving the byte count it will write. Its static Parser builds an
 * empty instance and fills it with MergeFrom(CodedInputStream). Fields holding zero are left out
 * of the output and are ignored when one message is merged into another, so zero doubles as
 * "unset". Each class finds its descriptor at a fixed position in the shared DataObjectsReflection
 * descriptor, which ties these classes to the order of that list.
 */
using pb = global::Google.Protobuf;

namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Message with one int32 field, numbered 1. A new instance holds 0, and 0 is also what reads
  /// back when the field is absent from the input.
  /// </summary>
  public sealed class ProfileChangedMessageDataContract : pb::IMessage<ProfileChangedMessageDataContract> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ProfileChangedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Position 270 selects this message's entry from the shared descriptor's list of message
      // types. The neighbouring classes use 271 and 272, so all three must stay in step with the
      // order of that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[270]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      // Forwards the interface member to the static descriptor, so both routes return the same
      // object.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileChangedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileChangedMessageDataContract(ProfileChangedMessageDataContract other) : this() {
      // Copies the backing field directly. The only field is an int, so the copy shares nothing
      // with its source.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileChangedMessageDataContract Clone() {
      return new ProfileChangedMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>
    /// The parser creates each result from this factory and then merges the input into it, so
    /// parsing empty input yields a message whose field is 0.
    /// </summary>
    private static readonly pb::MessageParser<ProfileChangedMessageDataContract> _parser = new pb::MessageParser<ProfileChangedMessageDataContract>(() => new ProfileChangedMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ProfileChangedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ProfileChangedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The field is compared through its property, and its value is the only thing that decides
      // equality.
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Zero contributes nothing, which keeps the hash of a default message at 1. For example,
      // MessageIndex1 = 5 gives 1 ^ 5 = 4.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero value is not written at all, so a reader cannot tell an explicit 0 from an absent
      // field.
      if (MessageIndex1 != 0) {
        // Tag 8 is field number 1 shifted left three bits, combined with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One byte for the tag plus the varint length of the value. For example, 300 needs 2
        // bytes, giving 3, while any negative int32 takes 10 varint bytes, giving 11. This must
        // match what WriteTo emits byte for byte.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ProfileChangedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-zero values overwrite, so merging can never reset this field back to 0.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input is exhausted, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any other tag is skipped and not kept, including field 1 sent with a different wire
            // type. Unknown fields are therefore dropped if the message is written out again.
            input.SkipLastField();
            break;
          case 8: {
            // If the field appears more than once, the last value read wins.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with four float fields, numbered 1 to 4, each defaulting to 0F.
  /// </summary>
  public sealed class ColorSerializationFactoryDataContract : pb::IMessage<ColorSerializationFactoryDataContract> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ColorSerializationFactoryDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[271]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ColorSerializationFactoryDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ColorSerializationFactoryDataContract(ColorSerializationFactoryDataContract other) : this() {
      // All four values are floats, so the copy is fully independent of the source.
      r1_ = other.r1_;
      g1_ = other.g1_;
      b1_ = other.b1_;
      a1_ = other.a1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ColorSerializationFactoryDataContract Clone() {
      return new ColorSerializationFactoryDataContract(this);
    }

    /// <summary>Field number for the "R1" field.</summary>
    public const int R1FieldNumber = 1;
    private float r1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float R1 {
      get { return r1_; }
      set {
        r1_ = value;
      }
    }

    /// <summary>Field number for the "G1" field.</summary>
    public const int G1FieldNumber = 2;
    private float g1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float G1 {
      get { return g1_; }
      set {
        g1_ = value;
      }
    }

    /// <summary>Field number for the "B1" field.</summary>
    public const int B1FieldNumber = 3;
    private float b1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float B1 {
      get { return b1_; }
      set {
        b1_ = value;
      }
    }

    /// <summary>Field number for the "A1" field.</summary>
    public const int A1FieldNumber = 4;
    private float a1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float A1 {
      get { return a1_; }
      set {
        a1_ = value;
      }
    }

    /// <summary>
    /// Same factory pattern as above: parsing empty input yields all four fields at 0F.
    /// </summary>
    private static readonly pb::MessageParser<ColorSerializationFactoryDataContract> _parser = new pb::MessageParser<ColorSerializationFactoryDataContract>(() => new ColorSerializationFactoryDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ColorSerializationFactoryDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ColorSerializationFactoryDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Uses float !=, so a NaN in any field makes Equals return false even against an exact
      // Clone. In that case only the reference check above returns true.
      if (R1 != other.R1) return false;
      if (G1 != other.G1) return false;
      if (B1 != other.B1) return false;
      if (A1 != other.A1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // XOR of the hashes of the non-zero fields, starting from 1. Because XOR ignores order,
      // swapping the values of R1 and G1 gives the same hash, which is permitted but collides.
      if (R1 != 0F) hash ^= R1.GetHashCode();
      if (G1 != 0F) hash ^= G1.GetHashCode();
      if (B1 != 0F) hash ^= B1.GetHashCode();
      if (A1 != 0F) hash ^= A1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A field equal to 0F is omitted. -0F also compares equal to 0F, so it is skipped as well
      // and reads back as +0.
      if (R1 != 0F) {
        // Tags 13, 21, 29 and 37 are field numbers 1 to 4 shifted left three bits, combined with
        // wire type 5 (fixed 32-bit). For example, 1*8+5 = 13 and 4*8+5 = 37.
        output.WriteRawTag(13);
        output.WriteFloat(R1);
      }
      if (G1 != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(G1);
      }
      if (B1 != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(B1);
      }
      if (A1 != 0F) {
        output.WriteRawTag(37);
        output.WriteFloat(A1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (R1 != 0F) {
        // Each present float costs a one-byte tag plus four fixed bytes. A message with all four
        // fields non-zero is 20 bytes; one with all fields zero is 0 bytes.
        size += 1 + 4;
      }
      if (G1 != 0F) {
        size += 1 + 4;
      }
      if (B1 != 0F) {
        size += 1 + 4;
      }
      if (A1 != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ColorSerializationFactoryDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-zero source values overwrite, so a zero in other leaves this field unchanged. NaN
      // counts as non-zero and is copied.
      if (other.R1 != 0F) {
        R1 = other.R1;
      }
      if (other.G1 != 0F) {
        G1 = other.G1;
      }
      if (other.B1 != 0F) {
        B1 = other.B1;
      }
      if (other.A1 != 0F) {
        A1 = other.A1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and discarded.
            input.SkipLastField();
            break;
          // Each case reads a 4-byte little-endian float. A float field arriving with another wire
          // type has a different tag and falls to the default branch.
          case 13: {
            R1 = input.ReadFloat();
            break;
          }
          case 21: {
            G1 = input.ReadFloat();
            break;
          }
          case 29: {
            B1 = input.ReadFloat();
            break;
          }
          case 37: {
            A1 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same layout and wire encoding as the colour message, with float fields X1 to W1 numbered 1 to
  /// 4 and defaulting to 0F.
  /// </summary>
  public sealed class VectorSerializationFactoryDataContract : pb::IMessage<VectorSerializationFactoryDataContract> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VectorSerializationFactoryDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Position 272 in the shared descriptor's list of message types, immediately after the
      // colour message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[272]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VectorSerializationFactoryDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VectorSerializationFactoryDataContract(VectorSerializationFactoryDataContract other) : this() {
      // All four components are floats, so the clone is independent of the source.
      x1_ = other.x1_;
      y1_ = other.y1_;
      z1_ = other.z1_;
      w1_ = other.w1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VectorSerializationFactoryDataContract Clone() {
      return new VectorSerializationFactoryDataContract(this);
    }

    /// <summary>Field number for the "X1" field.</summary>
    public const int X1FieldNumber = 1;
    private float x1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float X1 {
      get { return x1_; }
      set {
        x1_ = value;
      }
    }

    /// <summary>Field number for the "Y1" field.</summary>
    public const int Y1FieldNumber = 2;
    private float y1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Y1 {
      get { return y1_; }
      set {
        y1_ = value;
      }
    }

    /// <summary>Field number for the "Z1" field.</summary>
    public const int Z1FieldNumber = 3;
    private float z1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Z1 {
      get { return z1_; }
      set {
        z1_ = value;
      }
    }

    /// <summary>Field number for the "W1" field.</summary>
    public const int W1FieldNumber = 4;
    private float w1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float W1 {
      get { return w1_; }
      set {
        w1_ = value;
      }
    }

    /// <summary>
    /// Parsing starts from a fresh instance with every component at 0F.
    /// </summary>
    private static readonly pb::MessageParser<VectorSerializationFactoryDataContract> _parser = new pb::MessageParser<VectorSerializationFactoryDataContract>(() => new VectorSerializationFactoryDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as VectorSerializationFactoryDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(VectorSerializationFactoryDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Plain float comparison, so a NaN component makes Equals false against any other instance,
      // including a copy.
      if (X1 != other.X1) return false;
      if (Y1 != other.Y1) return false;
      if (Z1 != other.Z1) return false;
      if (W1 != other.W1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Zero components are left out of the XOR, so a message with all components zero hashes to
      // 1, matching its equality with any other all-zero instance.
      if (X1 != 0F) hash ^= X1.GetHashCode();
      if (Y1 != 0F) hash ^= Y1.GetHashCode();
      if (Z1 != 0F) hash ^= Z1.GetHashCode();
      if (W1 != 0F) hash ^= W1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Same rules as the colour message: zero and -0F are omitted, and tags 13 to 37 mark fields
      // 1 to 4 as fixed 32-bit values.
      if (X1 != 0F) {
        output.WriteRawTag(13);
        output.WriteFloat(X1);
      }
      if (Y1 != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(Y1);
      }
      if (Z1 != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(Z1);
      }
      if (W1 != 0F) {
        output.WriteRawTag(37);
        output.WriteFloat(W1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Five bytes per non-zero component. For example, X1 = 1 and Y1 = 2 with Z1 and W1 at zero
      // gives 10.
      if (X1 != 0F) {
        size += 1 + 4;
      }
      if (Y1 != 0F) {
        size += 1 + 4;
      }
      if (Z1 != 0F) {
        size += 1 + 4;
      }
      if (W1 != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(VectorSerializationFactoryDataContract other) {
      if (other == null) {
        return;
      }
      // Zero components in other never overwrite, so this merge can only set components, never
      // clear them.
      if (other.X1 != 0F) {
        X1 = other.X1;
      }
      if (other.Y1 != 0F) {
        Y1 = other.Y1;
      }
      if (other.Z1 != 0F) {
        Z1 = other.Z1;
      }
      if (other.W1 != 0F) {
        W1 = other.W1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop runs until ReadTag reports end of input with 0.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 13: {
            X1 = input.ReadFloat();
            break;
          }
          case 21: {
            Y1 = input.ReadFloat();
            break;
          }
          case 29: {
            Z1 = input.ReadFloat();
            break;
          }
          case 37: {
            // A repeated field overwrites the earlier value, so the last occurrence wins.
            W1 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

  #endregion

}
