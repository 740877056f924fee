#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class AIOrderDataContract : pb::IMessage<AIOrderDataContract> {
    private static readonly pb::MessageParser<AIOrderDataContract> _parser = new pb::MessageParser<AIOrderDataContract>(() => new AIOrderDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AIOrderDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by position in the shared DataObjectsReflection descriptor, and
      // ToString's JSON output uses it.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[87]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AIOrderDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AIOrderDataContract(AIOrderDataContract other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AIOrderDataContract Clone() {
      return new AIOrderDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // An argument of another type becomes null through as, and the typed overload reports null
      // as unequal.
      return Equals(other as AIOrderDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AIOrderDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // With no fields to compare, any non-null instance is equal to this one.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A constant hash keeps GetHashCode consistent with Equals, which makes all instances equal.
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The size is zero, matching WriteTo, which emits no bytes.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AIOrderDataContract other) {
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Every field in the input is unknown to this type, so all of them are skipped and
            // discarded; the loop stops when ReadTag returns 0.
            input.SkipLastField();
            break;
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
