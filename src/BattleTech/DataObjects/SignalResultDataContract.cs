/*
 * Holds one signal result as a protobuf message with four fields: a signal-type sub-message, a
 * destination sub-message, a source GUID string and an activation count. It can be parsed,
 * serialized, copied, merged and compared. A field left at its default (null sub-message, empty
 * string or zero) is never written. WriteTo, CalculateSize and the stream MergeFrom must agree on
 * the same tag byte for each field. Sub-messages are deep-copied by the copy constructor and
 * merged into, rather than replaced.
 */
using System;

using pb = global::Google.Protobuf;

namespace BattleTech.DataObjects {
  public sealed class SignalResultDataContract : pb::IMessage<SignalResultDataContract> {
    /// <summary>
    /// One shared parser; its factory gives each parse a fresh empty instance, which the stream
    /// MergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<SignalResultDataContract> _parser = new pb::MessageParser<SignalResultDataContract>(() => new SignalResultDataContract());
    /// <summary>
    /// The tag literals used below come from these numbers as (number &lt;&lt; 3) | wire type, but
    /// are written out rather than read from them, so changing a number means changing every
    /// matching tag too.
    /// </summary>
    public const int SignalType1FieldNumber = 1;
    private EnumMember signalType1_;
    public const int Destination1FieldNumber = 2;
    private NestedClass destination1_;
    public const int SourceGuid1FieldNumber = 3;
    /// <summary>
    /// Starts as empty rather than null, so Length checks in hashing, writing and merging need no
    /// null test; the setter keeps it non-null.
    /// </summary>
    private string sourceGuid1_ = "";
    public const int ActivationCount1FieldNumber = 4;
    private int activationCount1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SignalResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Picks this message's descriptor by its position in the shared file descriptor's
      // MessageTypes list, so the index has to match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[48]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SignalResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SignalResultDataContract(SignalResultDataContract other) : this() {
      // Sub-messages are cloned so the copy shares no mutable object with other; the string is
      // immutable and the int is a value, so plain assignment is enough for them.
      SignalType1 = other.signalType1_ != null ? other.SignalType1.Clone() : null;
      Destination1 = other.destination1_ != null ? other.Destination1.Clone() : null;
      sourceGuid1_ = other.sourceGuid1_;
      activationCount1_ = other.activationCount1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SignalResultDataContract Clone() {
      return new SignalResultDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember SignalType1 {
      get { return signalType1_; }
      set {
        signalType1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass Destination1 {
      get { return destination1_; }
      set {
        destination1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SourceGuid1 {
      get { return sourceGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which leaves the empty string as the
        // only unset value.
        sourceGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ActivationCount1 {
      get { return activationCount1_; }
      set {
        activationCount1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SignalResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SignalResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Sub-messages compare by value through their own Equals; object.Equals counts two nulls as
      // equal and null against a present message as unequal.
      if (!object.Equals(SignalType1, other.SignalType1)) return false;
      if (!object.Equals(Destination1, other.Destination1)) return false;
      if (SourceGuid1 != other.SourceGuid1) return false;
      if (ActivationCount1 != other.ActivationCount1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR of the hashes of the non-default fields, seeded with 1; for example, a message holding
      // only ActivationCount1 = 5 hashes to 1 ^ 5 = 4, since an int hashes to itself.
      int hash = 1;
      if (signalType1_ != null) hash ^= SignalType1.GetHashCode();
      if (destination1_ != null) hash ^= Destination1.GetHashCode();
      if (SourceGuid1.Length != 0) hash ^= SourceGuid1.GetHashCode();
      if (ActivationCount1 != 0) hash ^= ActivationCount1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (signalType1_ != null) {
        // Tag 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2; WriteMessage puts
        // the sub-message's length before its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(SignalType1);
      }
      if (destination1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Destination1);
      }
      if (SourceGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(SourceGuid1);
      }
      if (ActivationCount1 != 0) {
        // Tag 32 is field 4 as a varint, (4 << 3) | 0; a negative count is sign-extended and takes
        // ten bytes.
        output.WriteRawTag(32);
        output.WriteInt32(ActivationCount1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (signalType1_ != null) {
        // The leading 1 is the single tag byte, as every tag here is below 128; ComputeMessageSize
        // counts the length prefix plus the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SignalType1);
      }
      if (destination1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Destination1);
      }
      if (SourceGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SourceGuid1);
      }
      if (ActivationCount1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActivationCount1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SignalResultDataContract other) {
      if (other == null) {
        return;
      }
      // A present sub-message is merged field by field into this one's, which is created first if
      // absent.
      if (other.signalType1_ != null) {
        if (signalType1_ == null) {
          signalType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        SignalType1.MergeFrom(other.SignalType1);
      }
      if (other.destination1_ != null) {
        if (destination1_ == null) {
          destination1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Destination1.MergeFrom(other.Destination1);
      }
      // Scalars are copied only when other holds a non-default value, so a merge can never reset a
      // field to empty or zero.
      if (other.SourceGuid1.Length != 0) {
        SourceGuid1 = other.SourceGuid1;
      }
      if (other.ActivationCount1 != 0) {
        ActivationCount1 = other.ActivationCount1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; a repeated occurrence of a
      // field overwrites a scalar or merges into the existing sub-message.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Fields with unknown tags are skipped and not stored, so writing this message again
            // drops them.
            input.SkipLastField();
            break;
          case 10: {
            if (signalType1_ == null) {
              signalType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(signalType1_);
            break;
          }
          case 18: {
            if (destination1_ == null) {
              destination1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(destination1_);
            break;
          }
          case 26: {
            SourceGuid1 = input.ReadString();
            break;
          }
          case 32: {
            ActivationCount1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
}
