/*
 * Holds a protobuf message made of one int32 and three string fields and converts it between
 * object form and the protobuf wire format. Fields equal to their defaults (0 or "") are left out
 * of both WriteTo and CalculateSize, which therefore must apply identical checks.
 * MergeFrom(CodedInputStream) decodes the same tags, and the static Parser creates an empty
 * instance for each parse and fills it through that method. Equality, hashing, cloning and object
 * merging all walk the four fields, so any new field needs handling in each of them.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages
  public sealed class PlayerVisibilityChangedMessageDataContract : IMessage<PlayerVisibilityChangedMessageDataContract>, IEquatable<PlayerVisibilityChangedMessageDataContract>, IDeepCloneable<PlayerVisibilityChangedMessageDataContract> {
    /// <summary>
    /// A single static parser is reused for every parse; its factory supplies a new empty message
    /// each time.
    /// </summary>
    private static readonly MessageParser<PlayerVisibilityChangedMessageDataContract> _parser = new MessageParser<PlayerVisibilityChangedMessageDataContract>(() => new PlayerVisibilityChangedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageParser<PlayerVisibilityChangedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageDescriptor Descriptor {
      // This message's descriptor is taken by index from the MessageTypes list, so the index must
      // match its position there.
      get { return DataObjectsReflection.Descriptor.MessageTypes[248]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public PlayerVisibilityChangedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public PlayerVisibilityChangedMessageDataContract(PlayerVisibilityChangedMessageDataContract other) : this() {
      // Because .NET strings are immutable, sharing the references still gives a clone whose later
      // changes cannot reach the original.
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public PlayerVisibilityChangedMessageDataContract Clone() {
      return new PlayerVisibilityChangedMessageDataContract(this);
    }

    /// <summary>
    /// Each wire tag below is (field number &lt;&lt; 3) | wire type: field 1 as varint gives 8, and
    /// fields 2 to 4 as length-delimited strings give 18, 26 and 34.
    /// </summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    public const int ObjectGUID1FieldNumber = 2;
    /// <summary>
    /// Starting strings at "" instead of null means the Length checks below never need a null
    /// guard.
    /// </summary>
    private string objectGUID1_ = "";
    /// <summary>
    /// The obsolete attribute makes any use of ObjectGUID1 raise a compiler warning, yet the field
    /// is still compared, hashed and serialized like the rest.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        // A null value makes CheckNotNull throw ArgumentNullException, so these fields are never
        // null; use "" to clear one.
        objectGUID1_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // If the argument is of another type, 'as' yields null and the result is false.
      return Equals(other as PlayerVisibilityChangedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(PlayerVisibilityChangedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // The == operator compares the strings ordinally and case-sensitively.
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Fields at their defaults are left out, so an empty message hashes to 1, and two equal
      // messages always hash alike.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(CodedOutputStream output) {
      // Zero and empty values produce no bytes, so on decode they look exactly like fields that
      // were never set.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ObjectGUID1);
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Has to total exactly what WriteTo writes, with the same default checks, since an output
      // buffer sized from it must hold every byte.
      int size = 0;
      if (MessageIndex1 != 0) {
        // Tag byte plus varint length: 10 gives 1 + 1 = 2, 1000 gives 1 + 2 = 3, and any negative
        // number gives 1 + 10 = 11.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        // The string size includes its length prefix and UTF-8 bytes, so "ab" counts as 1 + (1 +
        // 2) = 4.
        size += 1 + CodedOutputStream.ComputeStringSize(ObjectGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(PlayerVisibilityChangedMessageDataContract other) {
      // Merging from null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-default values are copied over, so a merge cannot set a field here back to 0 or
      // ""; assign the property for that.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.ObjectGUID1.Length != 0) {
        ObjectGUID1 = other.ObjectGUID1;
      }
      if (other.ActingObjectGuid1.Length != 0) {
        ActingObjectGuid1 = other.ActingObjectGuid1;
      }
      if (other.AffectedObjectGuid1.Length != 0) {
        AffectedObjectGuid1 = other.AffectedObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // The loop stops when ReadTag returns 0 at the end of input; if a tag repeats, the later
      // value replaces the earlier one.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped and lost, since no unknown-field store exists on this
            // class.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ObjectGUID1 = input.ReadString();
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

  #endregion

}
