/*
 * Carries MessageIndex1, TargetGUID1, RandomSeed1 and InvocationID1 as a protobuf message and
 * converts them to and from the binary wire format. All four fields are scalars, so copying,
 * merging and comparing work field by field, with no nested messages to clone or create. Parser
 * passes a fresh instance to MergeFrom(CodedInputStream). WriteTo and CalculateSize must agree on
 * every byte, and both skip fields left at 0 or "", so those values read back the same as missing
 * ones.
 */
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {
  public sealed class VentCoolantInvocationDataContract : pb::IMessage<VentCoolantInvocationDataContract> {
    private static readonly pb::MessageParser<VentCoolantInvocationDataContract> _parser = new pb::MessageParser<VentCoolantInvocationDataContract>(() => new VentCoolantInvocationDataContract());

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;

    /// <summary>Field number for the "targetGUID1" field.</summary>
    public const int TargetGUID1FieldNumber = 2;
    private string targetGUID1_ = "";

    /// <summary>Field number for the "randomSeed1" field.</summary>
    public const int RandomSeed1FieldNumber = 3;
    private int randomSeed1_;

    /// <summary>Field number for the "invocationID1" field.</summary>
    public const int InvocationID1FieldNumber = 4;
    private string invocationID1_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VentCoolantInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by its position, 656, in the shared DataObjectsReflection descriptor's
      // message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[656]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VentCoolantInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VentCoolantInvocationDataContract(VentCoolantInvocationDataContract other) : this() {
      // Every field is an int or an immutable string, so plain assignment gives a copy that is
      // fully independent of other.
      messageIndex1_ = other.messageIndex1_;
      targetGUID1_ = other.targetGUID1_;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VentCoolantInvocationDataContract Clone() {
      return new VentCoolantInvocationDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetGUID1 {
      get { return targetGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null; assign "" to clear the field, which
        // also leaves it out of the output.
        targetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        // Any int is accepted, including negatives; 0 is never written, and a negative seed takes
        // a 10-byte varint on the wire.
        randomSeed1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvocationID1 {
      get { return invocationID1_; }
      set {
        invocationID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as VentCoolantInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(VentCoolantInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (TargetGUID1 != other.TargetGUID1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hashes of non-default fields into a seed of 1, so equal messages hash alike; the
      // order of the fields does not affect the result.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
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
      // Tag 8 is (1 << 3) | 0, field 1 as a varint; TargetGUID1 gets (2 << 3) | 2 = 18 as a
      // length-delimited string, and fields 3 and 4 follow the same pattern with 24 and 34.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (TargetGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(TargetGUID1);
      }
      if (RandomSeed1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(InvocationID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field adds one tag byte, since all four tags are below 128, plus its value
      // size. MessageIndex1 = 300 costs 1 + 2 = 3 bytes, because 300 needs two 7-bit varint
      // groups.
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (TargetGUID1.Length != 0) {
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
    public void MergeFrom(VentCoolantInvocationDataContract other) {
      // Null is ignored. A field is copied only when it is non-default in other, so a zero seed or
      // an empty GUID in other never clears a value already set here.
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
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
      // Reads tags until ReadTag returns 0 at the end of input; each case must match the tag value
      // that WriteTo writes for its field.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and discarded, so extra fields in the input are lost
            // on re-serialisation.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            TargetGUID1 = input.ReadString();
            break;
          }
          case 24: {
            // A field that appears more than once in the stream keeps only its last value.
            RandomSeed1 = input.ReadInt32();
            break;
          }
          case 34: {
            InvocationID1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}
