/*
 * Protocol Buffers message that holds three optional nested messages, two NestedClass and one
 * EnumMember. It can be built by hand, parsed from bytes through Parser, deep-copied, compared by
 * value and written back out. A null field means absent. When data for a field arrives, from bytes
 * or from another instance, it merges into the existing nested instance instead of replacing it.
 * WriteTo and CalculateSize apply the same null checks in the same field order, so the computed
 * size matches the bytes written.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages
  /// <summary>
  /// The debugger shows the JSON text from ToString instead of the type name.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class AnimateDropshipResultDataContract : pb::IMessage<AnimateDropshipResultDataContract>
      , global::System.IEquatable<AnimateDropshipResultDataContract>, pb::IDeepCloneable<AnimateDropshipResultDataContract> {
    /// <summary>
    /// One shared parser; its factory makes an empty instance, which MergeFrom(CodedInputStream)
    /// then fills from the bytes.
    /// </summary>
    private static readonly pb::MessageParser<AnimateDropshipResultDataContract> _parser = new pb::MessageParser<AnimateDropshipResultDataContract>(() => new AnimateDropshipResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AnimateDropshipResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's descriptor at position 76 in the shared file descriptor's message
      // list, so that position must agree with the descriptor's ordering.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[76]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AnimateDropshipResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AnimateDropshipResultDataContract(AnimateDropshipResultDataContract other) : this() {
      // Deep copy: each set nested message is cloned, so the copy shares no nested object with the
      // source; null stays null.
      Dropship1 = other.dropship1_ != null ? other.Dropship1.Clone() : null;
      AnimateCommand1 = other.animateCommand1_ != null ? other.AnimateCommand1.Clone() : null;
      DropshipLandingSpot1 = other.dropshipLandingSpot1_ != null ? other.DropshipLandingSpot1.Clone() : null;
    }

    /// <summary>Field number for the "Dropship1" field.</summary>
    public const int Dropship1FieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent; WriteTo, CalculateSize, GetHashCode and both MergeFrom
    /// overloads then skip it.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass dropship1_;
    /// <summary>
    /// Marked obsolete, so code outside this class that uses the property gets a compiler warning;
    /// the class itself still uses it for copying, equality and serialization.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass Dropship1 {
      get { return dropship1_; }
      set {
        // Stores the reference as given, with no copy and no null check, so the caller and this
        // message share the object.
        dropship1_ = value;
      }
    }

    /// <summary>Field number for the "AnimateCommand1" field.</summary>
    public const int AnimateCommand1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember animateCommand1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember AnimateCommand1 {
      get { return animateCommand1_; }
      set {
        animateCommand1_ = value;
      }
    }

    /// <summary>Field number for the "DropshipLandingSpot1" field.</summary>
    public const int DropshipLandingSpot1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass dropshipLandingSpot1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass DropshipLandingSpot1 {
      get { return dropshipLandingSpot1_; }
      set {
        dropshipLandingSpot1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.AnimateDropshipResultDataContract Clone() {
      return new AnimateDropshipResultDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AnimateDropshipResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AnimateDropshipResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and otherwise calls the nested message's own
      // Equals, so each field is compared by value.
      if (!object.Equals(Dropship1, other.Dropship1)) return false;
      if (!object.Equals(AnimateCommand1, other.AnimateCommand1)) return false;
      if (!object.Equals(DropshipLandingSpot1, other.DropshipLandingSpot1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field; unset fields leave it unchanged, so an
      // empty message hashes to 1.
      int hash = 1;
      if (dropship1_ != null) hash ^= Dropship1.GetHashCode();
      if (animateCommand1_ != null) hash ^= AnimateCommand1.GetHashCode();
      if (dropshipLandingSpot1_ != null) hash ^= DropshipLandingSpot1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (dropship1_ != null) {
        // Tag 10 is (1 << 3) | 2, field 1 with the length-delimited wire type; WriteMessage then
        // writes the length followed by the nested bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Dropship1);
      }
      if (animateCommand1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(AnimateCommand1);
      }
      if (dropshipLandingSpot1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(DropshipLandingSpot1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each set field costs one tag byte plus ComputeMessageSize, which counts the length prefix
      // and the body; a 5-byte Dropship1 adds 1 + 1 + 5 = 7.
      int size = 0;
      if (dropship1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Dropship1);
      }
      if (animateCommand1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AnimateCommand1);
      }
      if (dropshipLandingSpot1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DropshipLandingSpot1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AnimateDropshipResultDataContract other) {
      if (other == null) {
        return;
      }
      if (other.dropship1_ != null) {
        // An empty target is created first, so the source's fields merge into it and the source's
        // reference is never shared.
        if (dropship1_ == null) {
          dropship1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Dropship1.MergeFrom(other.Dropship1);
      }
      if (other.animateCommand1_ != null) {
        if (animateCommand1_ == null) {
          animateCommand1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        AnimateCommand1.MergeFrom(other.AnimateCommand1);
      }
      if (other.dropshipLandingSpot1_ != null) {
        if (dropshipLandingSpot1_ == null) {
          dropshipLandingSpot1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        DropshipLandingSpot1.MergeFrom(other.DropshipLandingSpot1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped, so bytes carrying fields this class does not know still
            // parse.
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once, later occurrences merge into the same instance.
            if (dropship1_ == null) {
              dropship1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(dropship1_);
            break;
          }
          case 18: {
            if (animateCommand1_ == null) {
              animateCommand1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(animateCommand1_);
            break;
          }
          case 26: {
            if (dropshipLandingSpot1_ == null) {
              dropshipLandingSpot1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(dropshipLandingSpot1_);
            break;
          }
        }
      }
    }

  }

  #endregion
}
