/*
 * Holds the data for a mech startup invocation as a protobuf message with four integer and string
 * fields, and converts it to and from the wire format. WriteTo and CalculateSize cover only
 * non-default fields, and the two must agree byte for byte. MergeFrom(CodedInputStream) fills
 * fields by tag, while MergeFrom(message) overlays non-default values from another instance. Every
 * field appears in Equals, GetHashCode, the copy constructor and both MergeFrom overloads, so
 * these change together.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class MechStartupInvocationDataContract : pb::IMessage<MechStartupInvocationDataContract> {
    /// <summary>
    /// Shared parser; each parse starts from a fresh empty instance made by the factory.
    /// </summary>
    private static readonly pb::MessageParser<MechStartupInvocationDataContract> _parser = new pb::MessageParser<MechStartupInvocationDataContract>(() => new MechStartupInvocationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MechStartupInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor lookup by position in the reflection file's message list, so the index must
      // match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[199]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechStartupInvocationDataContract() {
    }
    /// <summary>
    /// Copy constructor used by Clone; other must not be null. The fields are ints and immutable
    /// strings, so a plain field copy is fully independent.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechStartupInvocationDataContract(MechStartupInvocationDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      mechGUID1_ = other.mechGUID1_;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechStartupInvocationDataContract Clone() {
      return new MechStartupInvocationDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "mechGUID1" field.</summary>
    public const int MechGUID1FieldNumber = 2;
    /// <summary>
    /// String setters throw ArgumentNullException on null, so strings stay non-null and empty means
    /// unset.
    /// </summary>
    private string mechGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MechGUID1 {
      get { return mechGUID1_; }
      set {
        mechGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "randomSeed1" field.</summary>
    public const int RandomSeed1FieldNumber = 3;
    /// <summary>
    /// Field number 3 gives this the tag 24 (3&lt;&lt;3 | 0, varint).
    /// </summary>
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    /// <summary>Field number for the "invocationID1" field.</summary>
    public const int InvocationID1FieldNumber = 4;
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
      return Equals(other as MechStartupInvocationDataContract);
    }

    /// <summary>
    /// A null argument is never equal, the same reference always is, and otherwise the first
    /// differing field decides.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MechStartupInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (MechGUID1 != other.MechGUID1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in only non-default fields, so an all-default message hashes to 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (MechGUID1.Length != 0) hash ^= MechGUID1.GetHashCode();
      if (RandomSeed1 != 0) hash ^= RandomSeed1.GetHashCode();
      if (InvocationID1.Length != 0) hash ^= InvocationID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes non-default fields in field-number order, each as one tag byte and its value; 34 =
    /// 4&lt;&lt;3 | 2 marks InvocationID1 as length-delimited.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (MechGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MechGUID1);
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

    /// <summary>
    /// Counts what WriteTo would emit: MessageIndex1 = 1 adds 2 bytes, an InvocationID1 of "ab"
    /// adds 1 + 1 + 2 = 4, and a negative RandomSeed1 adds 11 because it is a 10-byte varint.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (MechGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechGUID1);
      }
      if (RandomSeed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
      }
      return size;
    }

    /// <summary>
    /// A null other is ignored, and only non-default values of other are copied, so merging never
    /// resets a field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MechStartupInvocationDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.MechGUID1.Length != 0) {
        MechGUID1 = other.MechGUID1;
      }
      if (other.RandomSeed1 != 0) {
        RandomSeed1 = other.RandomSeed1;
      }
      if (other.InvocationID1.Length != 0) {
        InvocationID1 = other.InvocationID1;
      }
    }

    /// <summary>
    /// Reads until ReadTag returns 0 at the end of input; a field seen twice keeps its last value.
    /// Unmatched tags are skipped and not kept.
    /// </summary>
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
          case 18: {
            MechGUID1 = input.ReadString();
            break;
          }
          case 24: {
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
