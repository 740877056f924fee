/*
 * Carries an optional nested position message and a flag in protobuf binary form. Position1 stays
 * null until it is set or read, and null means the field is absent: WriteTo, CalculateSize, Equals
 * and GetHashCode all test for it before they use it. Both MergeFrom overloads create the nested
 * instance on demand and merge into it rather than replace it, so fields already present in
 * Position1 survive unless the incoming data sets them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// WayPoint.cs
  ///  Data used to Serialize/Deserialize data in the WayPoint.cs
  /// </summary>
  public sealed partial class WayPointDataContract : pb::IMessage<WayPointDataContract> {
    private static readonly pb::MessageParser<WayPointDataContract> _parser = new pb::MessageParser<WayPointDataContract>(() => new WayPointDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WayPointDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[707]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WayPointDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WayPointDataContract(WayPointDataContract other) : this() {
      // Deep-copies the nested message with its own Clone so the copy and the source never share
      // it; a null source stays null.
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      backwards1_ = other.backwards1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WayPointDataContract Clone() {
      return new WayPointDataContract(this);
    }

    /// <summary>Field number for the "Position1" field.</summary>
    public const int Position1FieldNumber = 1;
    /// <summary>
    /// The setter has no null check, and assigning null removes the field from output and from
    /// comparisons.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "Backwards1" field.</summary>
    public const int Backwards1FieldNumber = 2;
    private bool backwards1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Backwards1 {
      get { return backwards1_; }
      set {
        backwards1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as WayPointDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WayPointDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two nulls as equal and otherwise defers to the nested message's
      // Equals.
      if (!object.Equals(Position1, other.Position1)) return false;
      if (Backwards1 != other.Backwards1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (position1_ != null) hash ^= Position1.GetHashCode();
      // A false flag is skipped, so a default instance hashes to the seed value 1.
      if (Backwards1 != false) hash ^= Backwards1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tag 10 is field 1 with wire type 2 (length-delimited), and WriteMessage puts the nested
    /// message's length before its bytes. Tag 16 is field 2 as a varint, and false is never
    /// written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (position1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Position1);
      }
      if (Backwards1 != false) {
        output.WriteRawTag(16);
        output.WriteBool(Backwards1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (position1_ != null) {
        // ComputeMessageSize counts the nested length prefix plus the body. A true flag costs one
        // tag byte and one value byte.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position1);
      }
      if (Backwards1 != false) {
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WayPointDataContract other) {
      if (other == null) {
        return;
      }
      if (other.position1_ != null) {
        if (position1_ == null) {
          position1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        // Merges field by field into the existing or newly created instance, so this message never
        // holds the source's object.
        Position1.MergeFrom(other.Position1);
      }
      // Only true is copied across, so a false source flag cannot clear a true one.
      if (other.Backwards1 != false) {
        Backwards1 = other.Backwards1;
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
          // A second occurrence of field 1 merges into the same nested object, so its set fields
          // add up across occurrences.
          case 10: {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 16: {
            Backwards1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
