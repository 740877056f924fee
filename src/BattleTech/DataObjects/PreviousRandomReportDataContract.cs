/*
 * Encodes and decodes eight fields in protobuf form: three nested messages (one FlattenedArray,
 * two NestedClass), two signed integers, two strings and an unsigned integer. Parser creates an
 * empty instance and fills it with MergeFrom(CodedInputStream); CalculateSize and WriteTo produce
 * the encoding. Both skip scalars and strings at 0 or "", and skip message fields whose reference
 * is null. Cloning, equality, hashing, sizing and merging of nested values are passed on to those
 * types' own methods. A field added here must appear in the copy constructor, Equals, GetHashCode,
 * WriteTo, CalculateSize and both MergeFrom methods.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  public sealed class PreviousRandomReportDataContract : pb::IMessage<PreviousRandomReportDataContract> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PreviousRandomReportDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index into the DataObjectsReflection message list must stay in step with that list's
      // order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[204]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PreviousRandomReportDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PreviousRandomReportDataContract(PreviousRandomReportDataContract other) : this() {
      // For each nested message that is not null, the copy gets its Clone() result rather than the
      // source's reference. A null nested message stays null. Scalars and strings are copied
      // directly.
      Callstacks1 = other.callstacks1_ != null ? other.Callstacks1.Clone() : null;
      numRandomCalls1_ = other.numRandomCalls1_;
      seed1_ = other.seed1_;
      OtherRandomReport1 = other.otherRandomReport1_ != null ? other.OtherRandomReport1.Clone() : null;
      TriggeringAttackInvocation1 = other.triggeringAttackInvocation1_ != null ? other.TriggeringAttackInvocation1.Clone() : null;
      destinationServerToken1_ = other.destinationServerToken1_;
      clientToken1_ = other.clientToken1_;
      messageID1_ = other.messageID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PreviousRandomReportDataContract Clone() {
      return new PreviousRandomReportDataContract(this);
    }

    public const int Callstacks1FieldNumber = 1;
    /// <summary>
    /// Null means the field is absent, because a message field has no empty default as strings do.
    /// Code in this class therefore tests the backing field for null, and setting null clears the
    /// field.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray callstacks1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray Callstacks1 {
      get { return callstacks1_; }
      set {
        callstacks1_ = value;
      }
    }

    public const int NumRandomCalls1FieldNumber = 2;
    private int numRandomCalls1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NumRandomCalls1 {
      get { return numRandomCalls1_; }
      set {
        numRandomCalls1_ = value;
      }
    }

    public const int Seed1FieldNumber = 3;
    private int seed1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Seed1 {
      get { return seed1_; }
      set {
        seed1_ = value;
      }
    }

    public const int OtherRandomReport1FieldNumber = 4;
    /// <summary>
    /// OtherRandomReport1 and TriggeringAttackInvocation1 share the NestedClass type but are
    /// separate fields (numbers 4 and 5), each with its own tag.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass otherRandomReport1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass OtherRandomReport1 {
      get { return otherRandomReport1_; }
      set {
        otherRandomReport1_ = value;
      }
    }

    public const int TriggeringAttackInvocation1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass triggeringAttackInvocation1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TriggeringAttackInvocation1 {
      get { return triggeringAttackInvocation1_; }
      set {
        triggeringAttackInvocation1_ = value;
      }
    }

    public const int DestinationServerToken1FieldNumber = 6;
    /// <summary>
    /// The strings start as "" and their setters throw ArgumentNullException on null, so the Length
    /// checks further down need no null test.
    /// </summary>
    private string destinationServerToken1_ = "";
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DestinationServerToken1 {
      get { return destinationServerToken1_; }
      set {
        destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ClientToken1FieldNumber = 7;
    private string clientToken1_ = "";
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ClientToken1 {
      get { return clientToken1_; }
      set {
        clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MessageID1FieldNumber = 8;
    /// <summary>
    /// The field is unsigned and written with WriteUInt32. A value such as 4000000000 takes 5
    /// varint bytes, never the 10 that a negative int32 needs.
    /// </summary>
    private uint messageID1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MessageID1 {
      get { return messageID1_; }
      set {
        messageID1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PreviousRandomReportDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PreviousRandomReportDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals returns true when both sides are null and false when only one is. Otherwise
      // it calls the nested message's own Equals.
      if (!object.Equals(Callstacks1, other.Callstacks1)) return false;
      if (NumRandomCalls1 != other.NumRandomCalls1) return false;
      if (Seed1 != other.Seed1) return false;
      if (!object.Equals(OtherRandomReport1, other.OtherRandomReport1)) return false;
      if (!object.Equals(TriggeringAttackInvocation1, other.TriggeringAttackInvocation1)) return false;
      if (DestinationServerToken1 != other.DestinationServerToken1) return false;
      if (ClientToken1 != other.ClientToken1) return false;
      if (MessageID1 != other.MessageID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The null test on the backing field means an absent nested message adds nothing to the
      // hash, which matches Equals treating two nulls as equal.
      if (callstacks1_ != null) hash ^= Callstacks1.GetHashCode();
      if (NumRandomCalls1 != 0) hash ^= NumRandomCalls1.GetHashCode();
      if (Seed1 != 0) hash ^= Seed1.GetHashCode();
      if (otherRandomReport1_ != null) hash ^= OtherRandomReport1.GetHashCode();
      if (triggeringAttackInvocation1_ != null) hash ^= TriggeringAttackInvocation1.GetHashCode();
      if (DestinationServerToken1.Length != 0) hash ^= DestinationServerToken1.GetHashCode();
      if (ClientToken1.Length != 0) hash ^= ClientToken1.GetHashCode();
      if (MessageID1 != 0) hash ^= MessageID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is (1 << 3) | 2. WriteMessage writes the nested message's length and then its
      // bytes. A non-null but empty nested message is still written, as a tag plus a zero length.
      if (callstacks1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Callstacks1);
      }
      if (NumRandomCalls1 != 0) {
        // Tags 16, 24 and 64 are fields 2, 3 and 8 with wire type 0 (varint). Tags 34, 42, 50 and
        // 58 are fields 4 to 7 with wire type 2 (length-delimited).
        output.WriteRawTag(16);
        output.WriteInt32(NumRandomCalls1);
      }
      if (Seed1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Seed1);
      }
      if (otherRandomReport1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(OtherRandomReport1);
      }
      if (triggeringAttackInvocation1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(TriggeringAttackInvocation1);
      }
      if (DestinationServerToken1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(DestinationServerToken1);
      }
      if (ClientToken1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(ClientToken1);
      }
      if (MessageID1 != 0) {
        output.WriteRawTag(64);
        output.WriteUInt32(MessageID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The result must match WriteTo byte for byte. ComputeMessageSize counts the length prefix
      // plus the nested size, so a non-null empty nested message adds 1 + 1 = 2. Seed1 = -1 adds 1
      // + 10 = 11.
      int size = 0;
      if (callstacks1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Callstacks1);
      }
      if (NumRandomCalls1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NumRandomCalls1);
      }
      if (Seed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Seed1);
      }
      if (otherRandomReport1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OtherRandomReport1);
      }
      if (triggeringAttackInvocation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TriggeringAttackInvocation1);
      }
      if (DestinationServerToken1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DestinationServerToken1);
      }
      if (ClientToken1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientToken1);
      }
      if (MessageID1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MessageID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PreviousRandomReportDataContract other) {
      if (other == null) {
        return;
      }
      // A nested field is merged rather than replaced. If this side has none, an empty instance is
      // created first and the source's nested message is merged into it through that type's
      // MergeFrom.
      if (other.callstacks1_ != null) {
        if (callstacks1_ == null) {
          callstacks1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Callstacks1.MergeFrom(other.Callstacks1);
      }
      // Scalars and strings are copied only when non-default, so a source whose NumRandomCalls1 is
      // 0 leaves this side's value as it is.
      if (other.NumRandomCalls1 != 0) {
        NumRandomCalls1 = other.NumRandomCalls1;
      }
      if (other.Seed1 != 0) {
        Seed1 = other.Seed1;
      }
      if (other.otherRandomReport1_ != null) {
        if (otherRandomReport1_ == null) {
          otherRandomReport1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        OtherRandomReport1.MergeFrom(other.OtherRandomReport1);
      }
      if (other.triggeringAttackInvocation1_ != null) {
        if (triggeringAttackInvocation1_ == null) {
          triggeringAttackInvocation1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TriggeringAttackInvocation1.MergeFrom(other.TriggeringAttackInvocation1);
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
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop stops when ReadTag returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags, and known field numbers with an unexpected wire type, are skipped
            // instead of failing the parse.
            input.SkipLastField();
            break;
          case 10: {
            // If a message field appears more than once in the input, each occurrence is read into
            // the same instance. This is how protobuf combines repeats of a singular message
            // field.
            if (callstacks1_ == null) {
              callstacks1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(callstacks1_);
            break;
          }
          case 16: {
            // A repeated scalar or string field is overwritten on each read, so the last
            // occurrence in the input is the one kept.
            NumRandomCalls1 = input.ReadInt32();
            break;
          }
          case 24: {
            Seed1 = input.ReadInt32();
            break;
          }
          case 34: {
            if (otherRandomReport1_ == null) {
              otherRandomReport1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(otherRandomReport1_);
            break;
          }
          case 42: {
            if (triggeringAttackInvocation1_ == null) {
              triggeringAttackInvocation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(triggeringAttackInvocation1_);
            break;
          }
          case 50: {
            DestinationServerToken1 = input.ReadString();
            break;
          }
          case 58: {
            ClientToken1 = input.ReadString();
            break;
          }
          case 64: {
            MessageID1 = input.ReadUInt32();
            break;
          }
        }
      }
    }

    /// <summary>
    /// The factory supplies the empty instance that Parser reads into.
    /// </summary>
    private static readonly pb::MessageParser<PreviousRandomReportDataContract> _parser = new pb::MessageParser<PreviousRandomReportDataContract>(() => new PreviousRandomReportDataContract());
  }

}

#endregion Designer generated code
