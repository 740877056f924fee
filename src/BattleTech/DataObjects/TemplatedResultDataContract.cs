/*
 * Defines a message type with no fields, so it reads, writes and compares as an empty message.
 * Parsing skips every tag it meets, writing emits nothing and the size is always 0. All non-null
 * instances are equal and hash to 1, so Clone and both MergeFrom overloads have no state to carry.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  public sealed class TemplatedResultDataContract : pb::IMessage<TemplatedResultDataContract>, pb::IMessage, global::System.IEquatable<TemplatedResultDataContract>, pb::IDeepCloneable<TemplatedResultDataContract> {
    /// <summary>
    /// A single shared parser whose factory builds a fresh empty instance for each parse; Parser
    /// exposes it to callers.
    /// </summary>
    private static readonly pb::MessageParser<TemplatedResultDataContract> _parser = new pb::MessageParser<TemplatedResultDataContract>(() => new TemplatedResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TemplatedResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Takes entry 55 of the shared descriptor's message list, so the lookup depends on this
      // message's position in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[55]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TemplatedResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TemplatedResultDataContract(TemplatedResultDataContract other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TemplatedResultDataContract Clone() {
      return new TemplatedResultDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TemplatedResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TemplatedResultDataContract other) {
      // With no fields, equality reduces to a null check: any two non-null instances compare
      // equal, which keeps the constant hash below consistent with Equals.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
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
      // Stays 0 to match WriteTo, which writes no bytes.
      int size = 0;
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TemplatedResultDataContract other) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, and every other tag falls to default, where
      // SkipLastField discards that field's payload; the message stays empty whatever bytes it is
      // fed.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }
}

#endregion Designer generated code
