/*
 * Holds an int and three strings as a protobuf message: the int first, then a turn-actor string
 * and two further identifiers. Private fields start at 0 and "", and the setters refuse null
 * strings, so every method can read Length without checks. WriteTo emits only non-default fields
 * with tags 8, 18, 26 and 34, and CalculateSize adds up exactly those fields. MergeFrom reads the
 * same tags back, while Equals and GetHashCode compare values field by field.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  public sealed class RoundEndCompleteMessageDataContract : pb::IMessage<RoundEndCompleteMessageDataContract> {
    /// <summary>
    /// Parsing always begins with a new empty instance from this factory.
    /// </summary>
    private static readonly pb::MessageParser<RoundEndCompleteMessageDataContract> _parser = new pb::MessageParser<RoundEndCompleteMessageDataContract>(() => new RoundEndCompleteMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RoundEndCompleteMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 236 must be this message's position in the shared reflection descriptor, which
      // ToString and reflection rely on.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[236]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoundEndCompleteMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoundEndCompleteMessageDataContract(RoundEndCompleteMessageDataContract other) : this() {
      // The copy takes each field directly; sharing the string references is fine because strings
      // are immutable.
      messageIndex1_ = other.messageIndex1_;
      turnActorGUID1_ = other.turnActorGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoundEndCompleteMessageDataContract Clone() {
      return new RoundEndCompleteMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// The default 0 is also the value WriteTo skips, so receivers see no difference between 0 and
    /// unset.
    /// </summary>
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "turnActorGUID1" field.</summary>
    public const int TurnActorGUID1FieldNumber = 2;
    /// <summary>
    /// Unlike field 2 in the two actor-selection messages, TurnActorGUID1 is not marked obsolete.
    /// It starts at "", which keeps later Length checks from meeting null.
    /// </summary>
    private string turnActorGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TurnActorGUID1 {
      get { return turnActorGUID1_; }
      set {
        // CheckNotNull throws on null so the non-null invariant holds for all three strings.
        turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "actingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "affectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as RoundEndCompleteMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RoundEndCompleteMessageDataContract other) {
      // Null, including an object of another type cast to null by the object overload, is never
      // equal.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // The text of each string is compared, not its reference.
      if (TurnActorGUID1 != other.TurnActorGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR over non-default fields only, starting at 1, so equal messages hash the same and an
      // empty message hashes to 1.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (TurnActorGUID1.Length != 0) hash ^= TurnActorGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Diagnostic JSON text, separate from the binary form produced by WriteTo.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 is (1 << 3) | 0: field 1 as a varint.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (TurnActorGUID1.Length != 0) {
        // Tag 18 is (2 << 3) | 2: field 2 as a length-prefixed UTF-8 string. 26 and 34 do the same
        // for fields 3 and 4.
        output.WriteRawTag(18);
        output.WriteString(TurnActorGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Each present field adds one tag byte plus its encoded size. For example, MessageIndex1 =
        // 300 and TurnActorGUID1 = "ab" give (1 + 2) + (1 + 1 + 2) = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (TurnActorGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TurnActorGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RoundEndCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only values that differ from their defaults are taken from the source, so merging never
      // clears a field.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.TurnActorGUID1.Length != 0) {
        TurnActorGUID1 = other.TurnActorGUID1;
      }
      if (other.ActingObjectGuid1.Length != 0) {
        ActingObjectGuid1 = other.ActingObjectGuid1;
      }
      if (other.AffectedObjectGuid1.Length != 0) {
        AffectedObjectGuid1 = other.AffectedObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop reads until ReadTag returns 0 at end of input. If a tag repeats, the last value
      // wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags outside 8, 18, 26 and 34 are skipped and not stored, so they are lost if the
            // message is written again.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            TurnActorGUID1 = input.ReadString();
            break;
          }
          case 26: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
