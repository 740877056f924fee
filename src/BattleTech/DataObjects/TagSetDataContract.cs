/*
 * Holds a TagSet's serialized items and source name and converts them to and from protobuf bytes.
 * Items1 is a FlattenedArray sub-message that stays null until set, merged or read.
 * TagSetSourceFile1 is a string that is never null. WriteTo and CalculateSize emit and count only
 * the set fields. The two MergeFrom overloads fill the message from another instance or from a
 * stream, and Parser uses the stream path.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// TagSet.cs
  ///  Data used to Serialize/Deserialize data in the TagSet.cs
  /// </summary>
  public sealed partial class TagSetDataContract : pb::IMessage<TagSetDataContract> {
    private static readonly pb::MessageParser<TagSetDataContract> _parser = new pb::MessageParser<TagSetDataContract>(() => new TagSetDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TagSetDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Fetched by position in the shared reflection descriptor, so the index must stay in step
      // with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TagSetDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TagSetDataContract(TagSetDataContract other) : this() {
      // Items1 is copied through FlattenedArray.Clone, and a null stays null. The immutable string
      // is assigned directly.
      Items1 = other.items1_ != null ? other.Items1.Clone() : null;
      tagSetSourceFile1_ = other.tagSetSourceFile1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TagSetDataContract Clone() {
      return new TagSetDataContract(this);
    }

    /// <summary>Field number for the "Items1" field.</summary>
    public const int Items1FieldNumber = 1;
    /// <summary>
    /// Null means no items field: nothing is written for it, and the hash and size skip it.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray items1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray Items1 {
      get { return items1_; }
      set {
        items1_ = value;
      }
    }

    /// <summary>Field number for the "TagSetSourceFile1" field.</summary>
    public const int TagSetSourceFile1FieldNumber = 2;
    private string tagSetSourceFile1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TagSetSourceFile1 {
      get { return tagSetSourceFile1_; }
      set {
        // Null is rejected with ArgumentNullException. The default is an empty string, which
        // counts as unset.
        tagSetSourceFile1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TagSetDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TagSetDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Items1, other.Items1)) return false;
      if (TagSetSourceFile1 != other.TagSetSourceFile1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Seed 1 XOR each set field's hash. With neither field set the hash is 1.
      int hash = 1;
      if (items1_ != null) hash ^= Items1.GetHashCode();
      if (TagSetSourceFile1.Length != 0) hash ^= TagSetSourceFile1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (items1_ != null) {
        // Tag 10 is field 1 length-delimited (1 << 3 | 2), and tag 18 below is field 2 the same
        // way. Both fit in one byte.
        output.WriteRawTag(10);
        output.WriteMessage(Items1);
      }
      if (TagSetSourceFile1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(TagSetSourceFile1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Must match WriteTo exactly. Each 1 is the tag byte, and the string costs its UTF-8 length
      // plus a varint length prefix.
      if (items1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Items1);
      }
      if (TagSetSourceFile1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TagSetSourceFile1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TagSetDataContract other) {
      if (other == null) {
        return;
      }
      // The source's items are merged into an existing instance, created if missing, rather than
      // replacing it.
      if (other.items1_ != null) {
        if (items1_ == null) {
          items1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Items1.MergeFrom(other.Items1);
      }
      // An empty source name never overwrites a set one.
      if (other.TagSetSourceFile1.Length != 0) {
        TagSetSourceFile1 = other.TagSetSourceFile1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0. A repeated items field merges into the same instance, and a
      // repeated name keeps the last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not kept, so they do not survive a round trip.
            input.SkipLastField();
            break;
          case 10: {
            if (items1_ == null) {
              items1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(items1_);
            break;
          }
          case 18: {
            TagSetSourceFile1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
