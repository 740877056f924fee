/*
 * Holds one chat message as eight protobuf fields: text, a 64-bit timestamp, a sender name, two
 * token strings, a numeric message ID and two ID strings. It converts the message to and from the
 * protobuf wire format. Setters reject null, so every string is at least empty, and an empty
 * string or zero counts as unset. WriteTo and CalculateSize skip unset fields in the same
 * field-number order, so the size reported matches the bytes written. The static Parser creates an
 * empty instance and fills it through MergeFrom(CodedInputStream), while Equals, GetHashCode and
 * the copy constructor cover all eight fields.
 */
using System;
using Google.Protobuf;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

public sealed class ChatNetworkMessageDataContract : IMessage<ChatNetworkMessageDataContract>, IEquatable<ChatNetworkMessageDataContract>, IDeepCloneable<ChatNetworkMessageDataContract> {
  /// <summary>Field number for the "Message1" field.</summary>
  public const int Message1FieldNumber = 1;
  /// <summary>
  /// Strings start empty rather than null, because the setters, Equals, hashing and every Length
  /// check in serialization expect a readable string.
  /// </summary>
  private string message1_ = "";

  /// <summary>Field number for the "TimeStamp1" field.</summary>
  public const int TimeStamp1FieldNumber = 2;
  private long timeStamp1_;

  /// <summary>Field number for the "SenderName1" field.</summary>
  public const int SenderName1FieldNumber = 3;
  private string senderName1_ = "";

  /// <summary>Field number for the "DestinationServerToken1" field.</summary>
  public const int DestinationServerToken1FieldNumber = 4;
  private string destinationServerToken1_ = "";

  /// <summary>Field number for the "ClientToken1" field.</summary>
  public const int ClientToken1FieldNumber = 5;
  private string clientToken1_ = "";

  /// <summary>Field number for the "MessageID1" field.</summary>
  public const int MessageID1FieldNumber = 6;
  private uint messageID1_;

  /// <summary>Field number for the "SenderID1" field.</summary>
  public const int SenderID1FieldNumber = 7;
  private string senderID1_ = "";

  /// <summary>Field number for the "PlayerID1" field.</summary>
  public const int PlayerID1FieldNumber = 8;
  private string playerID1_ = "";

  /// <summary>
  /// One parser is shared by all callers, and its factory supplies the empty instance that
  /// MergeFrom then fills from input.
  /// </summary>
  private static readonly pb::MessageParser<ChatNetworkMessageDataContract> _parser = new pb::MessageParser<ChatNetworkMessageDataContract>(() => new ChatNetworkMessageDataContract());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ChatNetworkMessageDataContract> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The schema is looked up by a fixed position in the descriptor list of DataObjectsReflection,
    // so if that list changes order this returns another type's descriptor.
    get { return DataObjectsReflection.Descriptor.MessageTypes[259]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ChatNetworkMessageDataContract() {
  }

  /// <summary>
  /// Copying field by field is enough here, since strings are immutable and no field holds a nested
  /// message that would need cloning.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ChatNetworkMessageDataContract(ChatNetworkMessageDataContract other) : this() {
    message1_ = other.message1_;
    timeStamp1_ = other.timeStamp1_;
    senderName1_ = other.senderName1_;
    destinationServerToken1_ = other.destinationServerToken1_;
    clientToken1_ = other.clientToken1_;
    messageID1_ = other.messageID1_;
    senderID1_ = other.senderID1_;
    playerID1_ = other.playerID1_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ChatNetworkMessageDataContract Clone() {
    return new ChatNetworkMessageDataContract(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Message1 {
    get { return message1_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, which keeps the no-null rule that
      // Equals, GetHashCode and WriteTo depend on.
      message1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long TimeStamp1 {
    get { return timeStamp1_; }
    set {
      timeStamp1_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string SenderName1 {
    get { return senderName1_; }
    set {
      senderName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DestinationServerToken1 {
    get { return destinationServerToken1_; }
    set {
      destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ClientToken1 {
    get { return clientToken1_; }
    set {
      clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint MessageID1 {
    get { return messageID1_; }
    set {
      messageID1_ = value;
    }
  }

  /// <summary>
  /// Despite the Obsolete mark, this field is still written, read, compared, hashed and merged like
  /// every other field.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.ObsoleteAttribute]
  public string SenderID1 {
    get { return senderID1_; }
    set {
      senderID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PlayerID1 {
    get { return playerID1_; }
    set {
      playerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as ChatNetworkMessageDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ChatNetworkMessageDataContract other) {
    // Null never counts as equal, and a same-reference check returns early before any field is
    // compared.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // String == compares contents, not references, and the first differing field ends the check.
    if (Message1 != other.Message1) return false;
    if (TimeStamp1 != other.TimeStamp1) return false;
    if (SenderName1 != other.SenderName1) return false;
    if (DestinationServerToken1 != other.DestinationServerToken1) return false;
    if (ClientToken1 != other.ClientToken1) return false;
    if (MessageID1 != other.MessageID1) return false;
    if (SenderID1 != other.SenderID1) return false;
    if (PlayerID1 != other.PlayerID1) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // The hash starts at 1 and XORs in only non-default fields, so an instance with every field
    // unset hashes to 1 and equal instances always hash alike.
    int hash = 1;
    if (Message1.Length != 0) hash ^= Message1.GetHashCode();
    if (TimeStamp1 != 0L) hash ^= TimeStamp1.GetHashCode();
    if (SenderName1.Length != 0) hash ^= SenderName1.GetHashCode();
    if (DestinationServerToken1.Length != 0) hash ^= DestinationServerToken1.GetHashCode();
    if (ClientToken1.Length != 0) hash ^= ClientToken1.GetHashCode();
    if (MessageID1 != 0) hash ^= MessageID1.GetHashCode();
    if (SenderID1.Length != 0) hash ^= SenderID1.GetHashCode();
    if (PlayerID1.Length != 0) hash ^= PlayerID1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // This gives the library's diagnostic JSON form of the message, which is meant for logs and
    // debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields at their default are omitted, so the receiver reads them back as empty or zero. Each
    // raw tag is the field number shifted left three bits plus the wire type, so 10 = (1<<3)|2
    // marks a length-delimited string and 16 = (2<<3)|0 marks a varint.
    if (Message1.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Message1);
    }
    if (TimeStamp1 != 0L) {
      output.WriteRawTag(16);
      output.WriteInt64(TimeStamp1);
    }
    if (SenderName1.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(SenderName1);
    }
    if (DestinationServerToken1.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(DestinationServerToken1);
    }
    if (ClientToken1.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(ClientToken1);
    }
    if (MessageID1 != 0) {
      output.WriteRawTag(48);
      output.WriteUInt32(MessageID1);
    }
    if (SenderID1.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(SenderID1);
    }
    if (PlayerID1.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(PlayerID1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Message1.Length != 0) {
      // Each tag takes one byte because every field number is below 16. ComputeStringSize includes
      // the length prefix, so a Message1 of "hi" counts 1 + 1 + 2 = 4 bytes.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Message1);
    }
    if (TimeStamp1 != 0L) {
      // Int64 is encoded as a plain varint, so any negative timestamp takes 10 bytes, giving 11
      // with its tag.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(TimeStamp1);
    }
    if (SenderName1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SenderName1);
    }
    if (DestinationServerToken1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DestinationServerToken1);
    }
    if (ClientToken1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientToken1);
    }
    if (MessageID1 != 0) {
      // A MessageID1 of 300 needs a two-byte varint, so it adds 1 + 2 = 3 bytes.
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MessageID1);
    }
    if (SenderID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SenderID1);
    }
    if (PlayerID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayerID1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ChatNetworkMessageDataContract other) {
    // A null source is ignored. Only non-default values overwrite, so a merge can never clear a
    // field back to empty or zero.
    if (other == null) {
      return;
    }
    if (other.Message1.Length != 0) {
      Message1 = other.Message1;
    }
    if (other.TimeStamp1 != 0L) {
      TimeStamp1 = other.TimeStamp1;
    }
    if (other.SenderName1.Length != 0) {
      SenderName1 = other.SenderName1;
    }
    if (other.DestinationServerToken1.Length != 0) {
      DestinationServerToken1 = other.DestinationServerToken1;
    }
    if (other.ClientToken1.Length != 0) {
      ClientToken1 = other.ClientToken1;
    }
    if (other.MessageID1 != 0) {
      MessageID1 = other.MessageID1;
    }
    if (other.SenderID1.Length != 0) {
      SenderID1 = other.SenderID1;
    }
    if (other.PlayerID1.Length != 0) {
      PlayerID1 = other.PlayerID1;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop. If a field appears twice, the
    // last value read wins.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unknown tags are skipped and not kept, so serializing this object again will not
          // reproduce them.
          input.SkipLastField();
          break;
        case 10: {
          Message1 = input.ReadString();
          break;
        }
        case 16: {
          TimeStamp1 = input.ReadInt64();
          break;
        }
        case 26: {
          SenderName1 = input.ReadString();
          break;
        }
        case 34: {
          DestinationServerToken1 = input.ReadString();
          break;
        }
        case 42: {
          ClientToken1 = input.ReadString();
          break;
        }
        case 48: {
          MessageID1 = input.ReadUInt32();
          break;
        }
        case 58: {
          SenderID1 = input.ReadString();
          break;
        }
        case 66: {
          PlayerID1 = input.ReadString();
          break;
        }
      }
    }
  }
}

}
