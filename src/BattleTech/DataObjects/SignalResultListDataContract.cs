/*
 * Wraps a single FlattenedArray sub-message, field 1, as a protobuf message that can be parsed,
 * serialized, cloned, merged and compared. When the field is null nothing is written and
 * CalculateSize returns 0, so an empty instance serializes to zero bytes. Reading or merging a
 * present field creates the FlattenedArray on demand and merges into it instead of replacing it.
 */
using System;

using pb = global::Google.Protobuf;

namespace BattleTech.DataObjects {
  public sealed class SignalResultListDataContract : pb::IMessage<SignalResultListDataContract> {
    /// <summary>
    /// The factory gives each parse a new empty instance for the stream MergeFrom to fill.
    /// </summary>
    private static readonly pb::MessageParser<SignalResultListDataContract> _parser = new pb::MessageParser<SignalResultListDataContract>(() => new SignalResultListDataContract());
    public const int Contents1FieldNumber = 1;
    private FlattenedArray contents1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SignalResultListDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Position in the shared descriptor's MessageTypes list; it must match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[49]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SignalResultListDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SignalResultListDataContract(SignalResultListDataContract other) : this() {
      // Deep copy: the clone gets its own FlattenedArray, so later changes to either side do not
      // show in the other.
      Contents1 = other.contents1_ != null ? other.Contents1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SignalResultListDataContract Clone() {
      return new SignalResultListDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray Contents1 {
      get { return contents1_; }
      set {
        contents1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SignalResultListDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SignalResultListDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Value comparison through FlattenedArray's Equals; null equals only null.
      if (!object.Equals(Contents1, other.Contents1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Seeded with 1, so an instance with no contents hashes to 1.
      if (contents1_ != null) hash ^= Contents1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (contents1_ != null) {
        // Tag 10 is (1 << 3) | 2, field 1 as a length-delimited sub-message.
        output.WriteRawTag(10);
        output.WriteMessage(Contents1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (contents1_ != null) {
        // One tag byte plus the length prefix and body of the sub-message.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Contents1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SignalResultListDataContract other) {
      if (other == null) {
        return;
      }
      // Merges into the existing array rather than replacing it; when other has no contents, this
      // instance is left as it was.
      if (other.contents1_ != null) {
        if (contents1_ == null) {
          contents1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Contents1.MergeFrom(other.Contents1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of input; if field 1 appears twice, the second is
      // merged into the first.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not kept, so a re-write drops them.
            input.SkipLastField();
            break;
          case 10: {
            if (contents1_ == null) {
              contents1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(contents1_);
            break;
          }
        }
      }
    }

  }
}
