#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class AIOrderListDataContract : pb::IMessage<AIOrderListDataContract> {
    private static readonly pb::MessageParser<AIOrderListDataContract> _parser = new pb::MessageParser<AIOrderListDataContract>(() => new AIOrderListDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AIOrderListDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is resolved by position in DataObjectsReflection's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[88]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AIOrderListDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AIOrderListDataContract(AIOrderListDataContract other) : this() {
      // The nested message is copied through its own Clone instead of sharing the reference, and a
      // null stays null.
      ContentsBox1 = other.contentsBox1_ != null ? other.ContentsBox1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AIOrderListDataContract Clone() {
      return new AIOrderListDataContract(this);
    }

    /// <summary>Field number for the "ContentsBox1" field.</summary>
    public const int ContentsBox1FieldNumber = 1;
    private global::BattleTech.DataObjects.FlattenedArray contentsBox1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ContentsBox1 {
      get { return contentsBox1_; }
      set {
        // There is no null check here, because null is the valid way to mark the field unset.
        contentsBox1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AIOrderListDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AIOrderListDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Null on both sides counts as equal; otherwise FlattenedArray.Equals decides.
      if (!object.Equals(ContentsBox1, other.ContentsBox1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An unset field leaves the seed of 1 untouched, so every empty instance hashes to 1.
      if (contentsBox1_ != null) hash ^= ContentsBox1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (contentsBox1_ != null) {
        // Tag 10 is (field 1 << 3) | wire type 2, the length-delimited type used for nested
        // messages.
        output.WriteRawTag(10);
        output.WriteMessage(ContentsBox1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (contentsBox1_ != null) {
        // The size is one tag byte plus what ComputeMessageSize returns, which covers the nested
        // length prefix and the nested bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ContentsBox1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AIOrderListDataContract other) {
      if (other == null) {
        return;
      }
      if (other.contentsBox1_ != null) {
        // Ours is created empty if needed and then merged field by field from the other's, so
        // content the other doesn't set survives.
        if (contentsBox1_ == null) {
          contentsBox1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ContentsBox1.MergeFrom(other.ContentsBox1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 10 is skipped and its data is not kept.
            input.SkipLastField();
            break;
          case 10: {
            // Several occurrences of tag 10 in one stream merge into the same instance instead of
            // replacing it.
            if (contentsBox1_ == null) {
              contentsBox1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(contentsBox1_);
            break;
          }
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
