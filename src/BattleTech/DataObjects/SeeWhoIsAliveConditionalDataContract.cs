/*
 * Holds a condition made of a NestedClass value, an integer count and an EnumMember value, and
 * moves it to and from protobuf binary form. The two object fields are nested messages, where null
 * means absent. They are written length-delimited, merged recursively, and created on demand while
 * parsing. The integer follows the usual rule that 0 is unset and is not written. The copy
 * constructor used by Clone takes the nested values from their own Clone, so the copy does not
 * share them with the source.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class SeeWhoIsAliveConditionalDataContract : pb::IMessage<SeeWhoIsAliveConditionalDataContract> {
    private static readonly pb::MessageParser<SeeWhoIsAliveConditionalDataContract> _parser = new pb::MessageParser<SeeWhoIsAliveConditionalDataContract>(() => new SeeWhoIsAliveConditionalDataContract());
    /// <summary>
    /// Tags are field number * 8 + wire type. Field 1 as a length-delimited message gives 10, field
    /// 2 as a varint gives 16, and field 3 as a message gives 26.
    /// </summary>
    public const int RequiredTagsOnUnit1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass requiredTagsOnUnit1_;
    public const int NumberOfAlive1FieldNumber = 2;
    private int numberOfAlive1_;
    public const int Comparisson1FieldNumber = 3;
    private global::BattleTech.DataObjects.EnumMember comparisson1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SeeWhoIsAliveConditionalDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 286 must remain this type's position in the shared reflection descriptor's message
      // list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[286]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SeeWhoIsAliveConditionalDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SeeWhoIsAliveConditionalDataContract(SeeWhoIsAliveConditionalDataContract other) : this() {
      // Sets each nested value from the source's Clone result, or to null when the source has
      // none, instead of sharing the source's instances.
      RequiredTagsOnUnit1 = other.requiredTagsOnUnit1_ != null ? other.RequiredTagsOnUnit1.Clone() : null;
      numberOfAlive1_ = other.numberOfAlive1_;
      Comparisson1 = other.comparisson1_ != null ? other.Comparisson1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SeeWhoIsAliveConditionalDataContract Clone() {
      return new SeeWhoIsAliveConditionalDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass RequiredTagsOnUnit1 {
      get { return requiredTagsOnUnit1_; }
      set {
        // Accepts null, which clears the nested message. The caller's instance is stored by
        // reference, so later merges into this message change that same object.
        requiredTagsOnUnit1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NumberOfAlive1 {
      get { return numberOfAlive1_; }
      set {
        numberOfAlive1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Comparisson1 {
      get { return comparisson1_; }
      set {
        comparisson1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SeeWhoIsAliveConditionalDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SeeWhoIsAliveConditionalDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal; otherwise it defers to
      // the nested type's Equals.
      if (!object.Equals(RequiredTagsOnUnit1, other.RequiredTagsOnUnit1)) return false;
      if (NumberOfAlive1 != other.NumberOfAlive1) return false;
      if (!object.Equals(Comparisson1, other.Comparisson1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A null nested message adds nothing to the hash, just as a count of 0 adds nothing.
      if (requiredTagsOnUnit1_ != null) hash ^= RequiredTagsOnUnit1.GetHashCode();
      if (NumberOfAlive1 != 0) hash ^= NumberOfAlive1.GetHashCode();
      if (comparisson1_ != null) hash ^= Comparisson1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Nested messages are written with a length prefix after the tag. A non-null but empty
      // nested message is still written, as tag 10 followed by length 0, unlike a count of 0,
      // which is left out.
      if (requiredTagsOnUnit1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(RequiredTagsOnUnit1);
      }
      if (NumberOfAlive1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(NumberOfAlive1);
      }
      if (comparisson1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Comparisson1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (requiredTagsOnUnit1_ != null) {
        // ComputeMessageSize includes the length prefix, so an empty nested message costs 1 + 1 =
        // 2 bytes here.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredTagsOnUnit1);
      }
      if (NumberOfAlive1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NumberOfAlive1);
      }
      if (comparisson1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Comparisson1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SeeWhoIsAliveConditionalDataContract other) {
      if (other == null) {
        return;
      }
      // A source nested message is merged into this one through the nested type's MergeFrom,
      // creating an empty target first when this side has none. A null source leaves the target
      // untouched.
      if (other.requiredTagsOnUnit1_ != null) {
        if (requiredTagsOnUnit1_ == null) {
          requiredTagsOnUnit1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        RequiredTagsOnUnit1.MergeFrom(other.RequiredTagsOnUnit1);
      }
      if (other.NumberOfAlive1 != 0) {
        NumberOfAlive1 = other.NumberOfAlive1;
      }
      if (other.comparisson1_ != null) {
        if (comparisson1_ == null) {
          comparisson1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Comparisson1.MergeFrom(other.Comparisson1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If tag 10 appears more than once, later occurrences are merged into the same
            // instance rather than replacing it.
            if (requiredTagsOnUnit1_ == null) {
              requiredTagsOnUnit1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requiredTagsOnUnit1_);
            break;
          }
          case 16: {
            NumberOfAlive1 = input.ReadInt32();
            break;
          }
          case 26: {
            if (comparisson1_ == null) {
              comparisson1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(comparisson1_);
            break;
          }
        }
      }
    }

  }

  #endregion

}
