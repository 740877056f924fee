#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class SetBehaviorTreeResultDataContract : pb::IMessage<SetBehaviorTreeResultDataContract> {
    private static readonly pb::MessageParser<SetBehaviorTreeResultDataContract> _parser = new pb::MessageParser<SetBehaviorTreeResultDataContract>(() => new SetBehaviorTreeResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetBehaviorTreeResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by position in the shared DataObjectsReflection descriptor, and
      // ToString's JSON output relies on it.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[84]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBehaviorTreeResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBehaviorTreeResultDataContract(SetBehaviorTreeResultDataContract other) : this() {
      // Strings are immutable, so the copy shares the tag. The nested message goes through its own
      // Clone, and a null stays null.
      targetTag1_ = other.targetTag1_;
      TreeID1 = other.treeID1_ != null ? other.TreeID1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBehaviorTreeResultDataContract Clone() {
      return new SetBehaviorTreeResultDataContract(this);
    }

    /// <summary>Field number for the "TargetTag1" field.</summary>
    public const int TargetTag1FieldNumber = 1;
    private string targetTag1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetTag1 {
      get { return targetTag1_; }
      set {
        // A null value throws ArgumentNullException; assign an empty string to clear the field.
        targetTag1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TreeID1" field.</summary>
    public const int TreeID1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember treeID1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember TreeID1 {
      get { return treeID1_; }
      set {
        // Null is accepted and means the field is absent.
        treeID1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetBehaviorTreeResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetBehaviorTreeResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares by value using ordinal comparison.
      if (TargetTag1 != other.TargetTag1) return false;
      if (!object.Equals(TreeID1, other.TreeID1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Empty strings are skipped to match WriteTo, so an instance with both fields unset hashes
      // to 1.
      if (TargetTag1.Length != 0) hash ^= TargetTag1.GetHashCode();
      if (treeID1_ != null) hash ^= TreeID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TargetTag1.Length != 0) {
        // Tag 10 is (1 << 3) | 2, and tag 18 below is (2 << 3) | 2. Strings and nested messages
        // both use the length-delimited wire type 2.
        output.WriteRawTag(10);
        output.WriteString(TargetTag1);
      }
      if (treeID1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(TreeID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TargetTag1.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their length prefix, so with the tag byte
        // "ab" takes 1 + 1 + 2 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetTag1);
      }
      if (treeID1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TreeID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetBehaviorTreeResultDataContract other) {
      if (other == null) {
        return;
      }
      // An empty incoming tag leaves ours untouched, so a merge cannot blank it.
      if (other.TargetTag1.Length != 0) {
        TargetTag1 = other.TargetTag1;
      }
      if (other.treeID1_ != null) {
        // An empty EnumMember is created before merging so the incoming fields have an object to
        // land in.
        if (treeID1_ == null) {
          treeID1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TreeID1.MergeFrom(other.TreeID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not kept.
            input.SkipLastField();
            break;
          case 10: {
            // A later tag 10 in the same input replaces an earlier one, and a zero-length string
            // read here is stored as empty.
            TargetTag1 = input.ReadString();
            break;
          }
          case 18: {
            if (treeID1_ == null) {
              treeID1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(treeID1_);
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
