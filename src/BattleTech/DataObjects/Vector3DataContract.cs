/*
 * Holds three float components and converts them to and from the protobuf binary form through the
 * Google.Protobuf IMessage contract. Parser supplies empty instances that
 * MergeFrom(CodedInputStream) fills tag by tag. WriteTo emits only the non-zero components, and
 * CalculateSize must count exactly the bytes WriteTo produces. Both MergeFrom overloads follow one
 * rule: a later non-zero value overwrites, and a zero never clears an earlier one.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// A Vector3 as its x, y and z components.
  /// </summary>
  public sealed partial class Vector3DataContract : pb::IMessage<Vector3DataContract> {
    /// <summary>
    /// A single shared parser whose factory gives MergeFrom a fresh instance each time, so parsed
    /// objects never share state.
    /// </summary>
    private static readonly pb::MessageParser<Vector3DataContract> _parser = new pb::MessageParser<Vector3DataContract>(() => new Vector3DataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Vector3DataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the schema by position in the shared reflection descriptor, so this index has to
      // match where the message is registered there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3DataContract() {
    }

    /// <summary>
    /// All three fields are value types, so copying them gives a full independent copy; Clone
    /// relies on this constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3DataContract(Vector3DataContract other) : this() {
      x1_ = other.x1_;
      y1_ = other.y1_;
      z1_ = other.z1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3DataContract Clone() {
      return new Vector3DataContract(this);
    }

    /// <summary>Field number for the "X1" field.</summary>
    public const int X1FieldNumber = 1;
    private float x1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float X1 {
      get { return x1_; }
      set {
        x1_ = value;
      }
    }

    /// <summary>Field number for the "Y1" field.</summary>
    public const int Y1FieldNumber = 2;
    private float y1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Y1 {
      get { return y1_; }
      set {
        y1_ = value;
      }
    }

    /// <summary>Field number for the "Z1" field.</summary>
    public const int Z1FieldNumber = 3;
    private float z1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Z1 {
      get { return z1_; }
      set {
        z1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Vector3DataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Vector3DataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Uses float !=, so 0 and -0 count as equal components.
      if (X1 != other.X1) return false;
      if (Y1 != other.Y1) return false;
      if (Z1 != other.Z1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR of the non-zero components' hashes over a seed of 1; skipping zeros keeps a default
      // instance at 1. Equal components cancel each other: X1 = Y1 = 2 with Z1 = 0 also gives 1.
      int hash = 1;
      if (X1 != 0F) hash ^= X1.GetHashCode();
      if (Y1 != 0F) hash ^= Y1.GetHashCode();
      if (Z1 != 0F) hash ^= Z1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each tag is field number * 8 + 5 (fixed32), which gives 13, 21 and 29 for fields 1 to 3. A
    /// component equal to 0, including -0, is left out and reads back as +0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (X1 != 0F) {
        output.WriteRawTag(13);
        output.WriteFloat(X1);
      }
      if (Y1 != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(Y1);
      }
      if (Z1 != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(Z1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (X1 != 0F) {
        // One tag byte plus the four fixed bytes of a float, so a vector with all three components
        // set takes 15 bytes.
        size += 1 + 4;
      }
      if (Y1 != 0F) {
        size += 1 + 4;
      }
      if (Z1 != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Vector3DataContract other) {
      if (other == null) {
        return;
      }
      // Only non-zero source components overwrite: merging {0, 5, 0} into {1, 2, 3} gives {1, 5,
      // 3}.
      if (other.X1 != 0F) {
        X1 = other.X1;
      }
      if (other.Y1 != 0F) {
        Y1 = other.Y1;
      }
      if (other.Z1 != 0F) {
        Z1 = other.Z1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input or the current length limit is used up, which ends the
      // loop; a repeated tag overwrites, so the last value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not stored, so writing the object back out drops them.
            input.SkipLastField();
            break;
          case 13: {
            X1 = input.ReadFloat();
            break;
          }
          case 21: {
            Y1 = input.ReadFloat();
            break;
          }
          case 29: {
            Z1 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
