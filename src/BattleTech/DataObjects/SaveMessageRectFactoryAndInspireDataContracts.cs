/*
 * Defines five Google.Protobuf message classes: three carry a single int32 index, one carries four
 * float rectangle values, and one carries an int32 index, two strings and an int32 seed. Each
 * class follows the same cycle. WriteTo emits only the fields that differ from their default,
 * CalculateSize predicts the byte count of that same output, and MergeFrom(CodedInputStream) reads
 * it back tag by tag, so all three must agree on tags and on which values are skipped. The static
 * Parser creates a fresh instance and fills it through MergeFrom. Descriptor ties each class to an
 * entry in DataObjectsReflection's descriptor table, and no state is shared between instances.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using sys = global::System;

namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Wraps one int32, MessageIndex1, as field 1. An instance with MessageIndex1 == 0 serializes to
  /// zero bytes and parses back unchanged.
  /// </summary>
  public sealed class BlockSavedMessageDataContract : pb::IMessage<BlockSavedMessageDataContract> {
    /// <summary>
    /// Shared by every parse call; the factory lambda gives each parse its own new instance, so
    /// parsed messages never alias one another.
    /// </summary>
    private static readonly pb::MessageParser<BlockSavedMessageDataContract> _parser = new pb::MessageParser<BlockSavedMessageDataContract>(() => new BlockSavedMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BlockSavedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position, so 327 has to match this message's place in the MessageTypes list;
      // if the list order changes, this returns the descriptor of a different message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[327]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BlockSavedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BlockSavedMessageDataContract(BlockSavedMessageDataContract other) : this() {
      // Copies the backing field directly, bypassing the setter; an int needs no deep copy, so the
      // clone is fully independent.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BlockSavedMessageDataContract Clone() {
      return new BlockSavedMessageDataContract(this);
    }

    /// <summary>
    /// Field number as declared in the schema; the wire tag 8 used below is this number shifted
    /// left by 3, with wire type 0 (varint).
    /// </summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BlockSavedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BlockSavedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares values only, so two separately parsed messages with the same index are equal even
      // though they are distinct objects.
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each non-default field, so an all-default message always hashes to
      // 1, consistent with Equals treating it as equal to any other empty instance.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Proto3 omits fields that hold the default, so zero is never written and a reader sees it
      // only as an absent field.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One byte for tag 8 plus the varint length; for example, 300 takes 2 varint bytes for a
        // total of 3, and any negative value takes 10 varint bytes for a total of 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BlockSavedMessageDataContract other) {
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
      // ReadTag returns 0 at the end of the input, which ends the loop; an empty buffer therefore
      // leaves every field at its default.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are consumed and discarded rather than kept, so re-serializing
            // this instance drops any fields it did not know.
            input.SkipLastField();
            break;
          case 8: {
            // If tag 8 appears more than once, each read overwrites the previous one and the last
            // value wins.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds four floats as fields 1 to 4, all encoded as fixed-width 32-bit values rather than
  /// varints.
  /// </summary>
  public sealed class RectSerializationFactoryDataContract : pb::IMessage<RectSerializationFactoryDataContract> {
    private static readonly pb::MessageParser<RectSerializationFactoryDataContract> _parser = new pb::MessageParser<RectSerializationFactoryDataContract>(() => new RectSerializationFactoryDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RectSerializationFactoryDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 328 in the same MessageTypes list, directly after the previous message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[328]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RectSerializationFactoryDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RectSerializationFactoryDataContract(RectSerializationFactoryDataContract other) : this() {
      // Copies all four floats; being value types, they leave the clone independent of the source.
      x1_ = other.x1_;
      y1_ = other.y1_;
      width1_ = other.width1_;
      height1_ = other.height1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RectSerializationFactoryDataContract Clone() {
      return new RectSerializationFactoryDataContract(this);
    }

    public const int X1FieldNumber = 1;
    private float x1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float X1 {
      get { return x1_; }
      set {
        x1_ = value;
      }
    }

    public const int Y1FieldNumber = 2;
    private float y1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Y1 {
      get { return y1_; }
      set {
        y1_ = value;
      }
    }

    public const int Width1FieldNumber = 3;
    private float width1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Width1 {
      get { return width1_; }
      set {
        width1_ = value;
      }
    }

    public const int Height1FieldNumber = 4;
    private float height1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Height1 {
      get { return height1_; }
      set {
        height1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as RectSerializationFactoryDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RectSerializationFactoryDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Uses the float != operator, so 0F and -0F count as equal here.
      if (X1 != other.X1) return false;
      if (Y1 != other.Y1) return false;
      if (Width1 != other.Width1) return false;
      if (Height1 != other.Height1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Each non-zero float contributes its own hash by XOR; a rectangle with all four values at 0
      // hashes to 1.
      if (X1 != 0F) hash ^= X1.GetHashCode();
      if (Y1 != 0F) hash ^= Y1.GetHashCode();
      if (Width1 != 0F) hash ^= Width1.GetHashCode();
      if (Height1 != 0F) hash ^= Height1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The comparison treats -0F as 0F, so a negative zero is not written and reads back as a
      // missing field, which is +0.
      if (X1 != 0F) {
        // Tag 13 is field 1 with wire type 5 (fixed32); 21, 29 and 37 follow the same rule for
        // fields 2, 3 and 4.
        output.WriteRawTag(13);
        output.WriteFloat(X1);
      }
      if (Y1 != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(Y1);
      }
      if (Width1 != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(Width1);
      }
      if (Height1 != 0F) {
        output.WriteRawTag(37);
        output.WriteFloat(Height1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (X1 != 0F) {
        // A float always costs 1 tag byte plus 4 data bytes whatever its value, so a rectangle
        // with all four fields set is exactly 20 bytes.
        size += 1 + 4;
      }
      if (Y1 != 0F) {
        size += 1 + 4;
      }
      if (Width1 != 0F) {
        size += 1 + 4;
      }
      if (Height1 != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RectSerializationFactoryDataContract other) {
      if (other == null) {
        return;
      }
      // As with the int fields, a zero in the source never overwrites an existing value.
      if (other.X1 != 0F) {
        X1 = other.X1;
      }
      if (other.Y1 != 0F) {
        Y1 = other.Y1;
      }
      if (other.Width1 != 0F) {
        Width1 = other.Width1;
      }
      if (other.Height1 != 0F) {
        Height1 = other.Height1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Only the fixed32 tag is accepted for each field; a field sent with another wire type
          // falls to the default branch and is skipped.
          case 13: {
            X1 = input.ReadFloat();
            break;
          }
          case 21: {
            Y1 = input.ReadFloat();
            break;
          }
          case 29: {
            Width1 = input.ReadFloat();
            break;
          }
          // Tag 37 is field 4 (4 << 3 | 5); the cases must stay in step with the tags in WriteTo,
          // or values will be skipped on read.
          case 37: {
            Height1 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries a single int32 in field 1, with the same wire layout and merge rules as
  /// BlockSavedMessageDataContract.
  /// </summary>
  public sealed class BytesLoadedMessageDataContract : pb::IMessage<BytesLoadedMessageDataContract> {
    private static readonly pb::MessageParser<BytesLoadedMessageDataContract> _parser = new pb::MessageParser<BytesLoadedMessageDataContract>(() => new BytesLoadedMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BytesLoadedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 329 in the descriptor's MessageTypes list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[329]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BytesLoadedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BytesLoadedMessageDataContract(BytesLoadedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BytesLoadedMessageDataContract Clone() {
      return new BytesLoadedMessageDataContract(this);
    }

    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BytesLoadedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BytesLoadedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An index of 0 leaves the hash at 1, the same as a freshly constructed instance.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // For example, an index of 5 gives 1 tag byte plus 1 varint byte, 2 in total.
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BytesLoadedMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped without being kept, so extra fields in the input are lost
            // on a round trip.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Another single-int32 message in field 1; its bytes are indistinguishable from the other two
  /// single-index messages, so only the parser chosen decides which type is produced.
  /// </summary>
  public sealed class BytesSavedMessageDataContract : pb::IMessage<BytesSavedMessageDataContract> {
    private static readonly pb::MessageParser<BytesSavedMessageDataContract> _parser = new pb::MessageParser<BytesSavedMessageDataContract>(() => new BytesSavedMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BytesSavedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 330 in the descriptor's MessageTypes list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[330]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BytesSavedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BytesSavedMessageDataContract(BytesSavedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BytesSavedMessageDataContract Clone() {
      return new BytesSavedMessageDataContract(this);
    }

    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BytesSavedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BytesSavedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes nothing when the index is 0, so the serialized message can be empty.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BytesSavedMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Combines an int32 index (field 1), a string (field 2), an int32 seed (field 3) and a second
  /// string (field 4); the strings default to empty, never null.
  /// </summary>
  public sealed class InspireActorInvocationDataContract : pb::IMessage<InspireActorInvocationDataContract> {
    private static readonly pb::MessageParser<InspireActorInvocationDataContract> _parser = new pb::MessageParser<InspireActorInvocationDataContract>(() => new InspireActorInvocationDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<InspireActorInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 331 in the descriptor's MessageTypes list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[331]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InspireActorInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InspireActorInvocationDataContract(InspireActorInvocationDataContract other) : this() {
      // Strings are immutable in .NET, so sharing the references still gives an independent clone.
      messageIndex1_ = other.messageIndex1_;
      targetGUID1_ = other.targetGUID1_;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InspireActorInvocationDataContract Clone() {
      return new InspireActorInvocationDataContract(this);
    }

    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    public const int TargetGUID1FieldNumber = 2;
    /// <summary>
    /// Starts as an empty string so that Length checks in WriteTo, CalculateSize and GetHashCode
    /// never meet null.
    /// </summary>
    private string targetGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetGUID1 {
      get { return targetGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which preserves the non-null rule
        // that the Length checks rely on; assign "" to clear the field.
        targetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int RandomSeed1FieldNumber = 3;
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    public const int InvocationID1FieldNumber = 4;
    /// <summary>
    /// Same empty-string default and non-null rule as TargetGUID1.
    /// </summary>
    private string invocationID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvocationID1 {
      get { return invocationID1_; }
      set {
        invocationID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as InspireActorInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(InspireActorInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // String != compares ordinal content, so equal text from different instances counts as
      // equal.
      if (TargetGUID1 != other.TargetGUID1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      // An empty string is skipped just as it is in WriteTo, keeping the hash consistent with
      // instances that never had the field set.
      if (TargetGUID1.Length != 0) hash ^= TargetGUID1.GetHashCode();
      if (RandomSeed1 != 0) hash ^= RandomSeed1.GetHashCode();
      if (InvocationID1.Length != 0) hash ^= InvocationID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (TargetGUID1.Length != 0) {
        // Tag 18 is field 2 with wire type 2 (length-delimited): a varint byte length followed by
        // the UTF-8 bytes.
        output.WriteRawTag(18);
        output.WriteString(TargetGUID1);
      }
      if (RandomSeed1 != 0) {
        // Tag 24 is field 3 as a varint; a negative seed is sign-extended and takes 10 bytes.
        output.WriteRawTag(24);
        output.WriteInt32(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        // Tag 34 is field 4 as length-delimited; an empty string is not written at all.
        output.WriteRawTag(34);
        output.WriteString(InvocationID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (TargetGUID1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes; for example, "abc"
        // gives 1 + 3, plus the tag byte, 5 in total.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetGUID1);
      }
      if (RandomSeed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(InspireActorInvocationDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      // Only a non-empty source string replaces the current value, so a merge cannot blank out an
      // existing string.
      if (other.TargetGUID1.Length != 0) {
        TargetGUID1 = other.TargetGUID1;
      }
      if (other.RandomSeed1 != 0) {
        RandomSeed1 = other.RandomSeed1;
      }
      if (other.InvocationID1.Length != 0) {
        InvocationID1 = other.InvocationID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        // Fields can arrive in any order and each tag is handled on its own; a message holding
        // only tag 24 sets the seed and leaves the rest at their defaults.
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          // ReadString decodes the length-prefixed UTF-8 and never returns null, so the setter's
          // null check passes.
          case 18: {
            TargetGUID1 = input.ReadString();
            break;
          }
          case 24: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          // A repeated tag 34 replaces the earlier string; only the last occurrence survives.
          case 34: {
            InvocationID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
