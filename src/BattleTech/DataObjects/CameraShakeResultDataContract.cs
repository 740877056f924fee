/*
 * Wraps one optional sub-message of type NestedClass under field 1 and gives it protobuf message
 * behaviour. It is parsed through Parser and MergeFrom(CodedInputStream) and serialized through
 * WriteTo with CalculateSize. It also supports value equality, hashing, cloning and merging.
 * Presence is tracked by null: a null cameraShakeRef1_ is omitted from the wire, while any
 * non-null instance is written even if it holds nothing. Merges combine into the existing
 * sub-message rather than replacing it.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

  /// <summary>Message holding the result of a camera shake.</summary>
  public sealed class CameraShakeResultDataContract : pb::IMessage<CameraShakeResultDataContract> {
    /// <summary>Field number for the "CameraShakeRef" field.</summary>
    public const int CameraShakeRef1FieldNumber = 1;
    /// <summary>
    /// Null means the field is absent; the public setter accepts null to clear it.
    /// </summary>
    private NestedClass cameraShakeRef1_;

    private static readonly pb::MessageParser<CameraShakeResultDataContract> _parser = new pb::MessageParser<CameraShakeResultDataContract>(() => new CameraShakeResultDataContract());

    /// <summary>Parser for this message type.</summary>
    public static pb::MessageParser<CameraShakeResultDataContract> Parser {
      get { return _parser; }
    }

    /// <summary>Descriptor for this message type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return DataObjectsReflection.Descriptor.MessageTypes[612]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Empty constructor used by the parser.</summary>
    public CameraShakeResultDataContract() {
    }

    /// <summary>
    /// Copy constructor to implement deep copying in Clone().
    /// </summary>
    /// <param name="other">The other object being copied.</param>
    public CameraShakeResultDataContract(CameraShakeResultDataContract other) : this() {
      // Clones the sub-message so the copy does not share a mutable instance with the source.
      CameraShakeRef1 = other.cameraShakeRef1_ != null ? other.CameraShakeRef1.Clone() : null;
    }

    /// <summary>
    /// Creates a deep clone of this object.
    /// </summary>
    /// <returns>A deep clone of this object.</returns>
    public CameraShakeResultDataContract Clone() {
      return new CameraShakeResultDataContract(this);
    }

    public NestedClass CameraShakeRef1 {
      get { return cameraShakeRef1_; }
      set {
        cameraShakeRef1_ = value;
      }
    }

    /// <inheritdoc />
    public override bool Equals(object other) {
      return Equals(other as CameraShakeResultDataContract);
    }

    /// <inheritdoc />
    public bool Equals(CameraShakeResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal but null and any instance as different, even an
      // instance with nothing set.
      if (!object.Equals(CameraShakeRef1, other.CameraShakeRef1)) return false;
      return true;
    }

    /// <inheritdoc />
    public override int GetHashCode() {
      int hash = 1;
      if (cameraShakeRef1_ != null) hash ^= CameraShakeRef1.GetHashCode();
      return hash;
    }

    /// <inheritdoc />
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <inheritdoc />
    public void WriteTo(pb::CodedOutputStream output) {
      if (cameraShakeRef1_ != null) {
        // Tag 10 is field 1, length-delimited; WriteMessage writes the sub-message's length before
        // its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(CameraShakeRef1);
      }
    }

    /// <inheritdoc />
    public int CalculateSize() {
      int size = 0;
      if (cameraShakeRef1_ != null) {
        // One tag byte plus ComputeMessageSize, which counts the length prefix and the
        // sub-message's own CalculateSize.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CameraShakeRef1);
      }
      return size;
    }

    /// <inheritdoc />
    public void MergeFrom(CameraShakeResultDataContract other) {
      if (other == null) {
        return;
      }
      if (other.cameraShakeRef1_ != null) {
        // Creating our own instance before merging keeps this message from aliasing other's
        // sub-message.
        if (cameraShakeRef1_ == null) {
          cameraShakeRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CameraShakeRef1.MergeFrom(other.CameraShakeRef1);
      }
    }

    /// <inheritdoc />
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // ReadMessage merges into an existing instance, so repeated occurrences of field 1
            // combine instead of the last one replacing earlier ones.
            if (cameraShakeRef1_ == null) {
              cameraShakeRef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(cameraShakeRef1_);
            break;
          }
        }
      }
    }

  }

}
