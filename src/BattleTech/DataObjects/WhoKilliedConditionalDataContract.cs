/*
 * Stores the optional nested NestedClass value KillingUnitTagSet1 as protobuf field 1 and converts
 * it to and from binary form. A null field means absent: it is skipped on write, adds nothing to
 * size or hash, and compares equal only to another null. Incoming data flows through the static
 * Parser into MergeFrom(CodedInputStream). That method builds the nested message the first time it
 * sees tag 10 and merges any later copies into it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  ///     This conditional references who killed the unit, if it exists, and tests based on their tags.
  /// </summary>
  public sealed class WhoKilliedConditionalDataContract : pb::IMessage<WhoKilliedConditionalDataContract> {
    private static readonly pb::MessageParser<WhoKilliedConditionalDataContract> _parser = new pb::MessageParser<WhoKilliedConditionalDataContract>(() => new WhoKilliedConditionalDataContract());
    /// <summary>
    /// Tag 10 is field 1 times eight plus wire type 2: 1 * 8 + 2.
    /// </summary>
    public const int KillingUnitTagSet1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass killingUnitTagSet1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WhoKilliedConditionalDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 285 must remain this type's position in the shared reflection descriptor's message
      // list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[285]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WhoKilliedConditionalDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WhoKilliedConditionalDataContract(WhoKilliedConditionalDataContract other) : this() {
      // A present nested value is copied through its Clone rather than shared; an absent one stays
      // null.
      KillingUnitTagSet1 = other.killingUnitTagSet1_ != null ? other.KillingUnitTagSet1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WhoKilliedConditionalDataContract Clone() {
      return new WhoKilliedConditionalDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass KillingUnitTagSet1 {
      get { return killingUnitTagSet1_; }
      set {
        // There is no null check: assigning null clears the value, and a non-null object is kept
        // by reference.
        killingUnitTagSet1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as WhoKilliedConditionalDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WhoKilliedConditionalDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(KillingUnitTagSet1, other.KillingUnitTagSet1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // XOR with the starting 1 means an absent value hashes to 1.
      if (killingUnitTagSet1_ != null) hash ^= KillingUnitTagSet1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty but non-null nested message is still emitted, as tag 10 with length 0, so it
      // survives a round trip as present rather than null.
      if (killingUnitTagSet1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(KillingUnitTagSet1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (killingUnitTagSet1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(KillingUnitTagSet1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WhoKilliedConditionalDataContract other) {
      if (other == null) {
        return;
      }
      // A null source field is ignored. Otherwise the source is merged into a target that is first
      // created empty if missing.
      if (other.killingUnitTagSet1_ != null) {
        if (killingUnitTagSet1_ == null) {
          killingUnitTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        KillingUnitTagSet1.MergeFrom(other.KillingUnitTagSet1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Stops when ReadTag returns 0 at end of input. Unknown tags are skipped and lost.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (killingUnitTagSet1_ == null) {
              killingUnitTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(killingUnitTagSet1_);
            break;
          }
        }
      }
    }

  }

  #endregion

}
