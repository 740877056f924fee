/*
 * Holds the data for one reserve actor invocation, six fields that include a nested EnumMember,
 * and converts it to and from the protobuf binary format. Number and string fields count as unset
 * when zero or empty, and the nested message counts as unset when null. WriteTo, CalculateSize,
 * Equals, GetHashCode and both MergeFrom overloads apply that same rule field by field, in
 * field-number order. The shared Parser creates an empty instance that MergeFrom(CodedInputStream)
 * fills tag by tag.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// ReserveActorInvocation.cs
  ///  Data used to Serialize/Deserialize data in the ReserveActorInvocation.cs
  /// </summary>
  public sealed partial class ReserveActorInvocationDataContract : pb::IMessage<ReserveActorInvocationDataContract> {
    private static readonly pb::MessageParser<ReserveActorInvocationDataContract> _parser = new pb::MessageParser<ReserveActorInvocationDataContract>(() => new ReserveActorInvocationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ReserveActorInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position of this message in the reflection descriptor's message list; it has to agree with
      // the descriptor's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[711]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ReserveActorInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ReserveActorInvocationDataContract(ReserveActorInvocationDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      // The nested message goes through its Clone rather than being shared, and strings are
      // immutable, so sharing their references is enough.
      ReserveAction1 = other.reserveAction1_ != null ? other.ReserveAction1.Clone() : null;
      targetGUID1_ = other.targetGUID1_;
      targetRound1_ = other.targetRound1_;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ReserveActorInvocationDataContract Clone() {
      return new ReserveActorInvocationDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "ReserveAction1" field.</summary>
    public const int ReserveAction1FieldNumber = 2;
    /// <summary>
    /// Null here means the field is absent: nothing is written, it adds nothing to the hash, and
    /// reading its tag creates it on demand.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember reserveAction1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ReserveAction1 {
      get { return reserveAction1_; }
      set {
        reserveAction1_ = value;
      }
    }

    /// <summary>Field number for the "TargetGUID1" field.</summary>
    public const int TargetGUID1FieldNumber = 3;
    /// <summary>
    /// Strings start as empty and the setter rejects null, so the Length checks below never meet a
    /// null reference.
    /// </summary>
    private string targetGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetGUID1 {
      get { return targetGUID1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null; clear the field
        // by assigning an empty string instead.
        targetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TargetRound1" field.</summary>
    public const int TargetRound1FieldNumber = 4;
    private int targetRound1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetRound1 {
      get { return targetRound1_; }
      set {
        targetRound1_ = value;
      }
    }

    /// <summary>Field number for the "RandomSeed1" field.</summary>
    public const int RandomSeed1FieldNumber = 5;
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    /// <summary>Field number for the "InvocationID1" field.</summary>
    public const int InvocationID1FieldNumber = 6;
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
      return Equals(other as ReserveActorInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ReserveActorInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // object.Equals treats two null nested messages as equal and a null against a non-null one
      // as unequal before it defers to EnumMember's Equals.
      if (!object.Equals(ReserveAction1, other.ReserveAction1)) return false;
      if (TargetGUID1 != other.TargetGUID1) return false;
      if (TargetRound1 != other.TargetRound1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR of the hashes of the set fields, started at 1; an unset field leaves the hash
      // unchanged, so instances equal under Equals hash alike.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (reserveAction1_ != null) hash ^= ReserveAction1.GetHashCode();
      if (TargetGUID1.Length != 0) hash ^= TargetGUID1.GetHashCode();
      if (TargetRound1 != 0) hash ^= TargetRound1.GetHashCode();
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
      // Tags pack field number and wire type: 8 is field 1 as a varint (1 << 3 | 0), 18 is field 2
      // length-delimited (2 << 3 | 2), and 50 is field 6 length-delimited (6 << 3 | 2).
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (reserveAction1_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the nested message's size as a varint prefix, then its bytes.
        output.WriteMessage(ReserveAction1);
      }
      if (TargetGUID1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TargetGUID1);
      }
      if (TargetRound1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(TargetRound1);
      }
      if (RandomSeed1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(InvocationID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint size: MessageIndex1 = 300 costs 1 + 2 = 3 bytes, while any
        // negative value costs 1 + 10 = 11 bytes because int32 varints sign-extend to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (reserveAction1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ReserveAction1);
      }
      if (TargetGUID1.Length != 0) {
        // String size is the UTF-8 byte count plus its varint length prefix, e.g. a 36-character
        // ASCII GUID costs 1 + 1 + 36 = 38 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetGUID1);
      }
      if (TargetRound1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetRound1);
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
    public void MergeFrom(ReserveActorInvocationDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge cannot set a number back to 0 or a string
      // back to empty.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      // The nested message is merged field by field into the existing one, which is created empty
      // first if needed, rather than replaced.
      if (other.reserveAction1_ != null) {
        if (reserveAction1_ == null) {
          reserveAction1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ReserveAction1.MergeFrom(other.ReserveAction1);
      }
      if (other.TargetGUID1.Length != 0) {
        TargetGUID1 = other.TargetGUID1;
      }
      if (other.TargetRound1 != 0) {
        TargetRound1 = other.TargetRound1;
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
      // Reads until ReadTag reports the end of input with 0; unknown tags are skipped through
      // SkipLastField and discarded.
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
            // If tag 18 occurs more than once, each occurrence merges into the same EnumMember
            // instead of starting over.
            if (reserveAction1_ == null) {
              reserveAction1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(reserveAction1_);
            break;
          }
          case 26: {
            // Going through the property keeps the setter's not-null rule.
            TargetGUID1 = input.ReadString();
            break;
          }
          case 32: {
            TargetRound1 = input.ReadInt32();
            break;
          }
          case 40: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          case 50: {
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
