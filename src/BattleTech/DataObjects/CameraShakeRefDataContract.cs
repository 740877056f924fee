/*
 * Holds one string, EncounterObjectGuid1, as a protobuf message. Parser builds an empty instance
 * and fills it through MergeFrom(CodedInputStream). WriteTo and CalculateSize produce and measure
 * the wire form. Equals, GetHashCode, Clone and MergeFrom(other) give value semantics. An empty
 * string is the unset value, so it is never written, never hashed and never copied by a merge.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

  /// <summary>Message referring to a camera shake encounter object.</summary>
  public sealed class CameraShakeRefDataContract : pb::IMessage<CameraShakeRefDataContract> {
    /// <summary>Field number for the "EncounterObjectGuid" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 1;

    /// <summary>
    /// Shared by all callers; its factory gives each parse a fresh instance for
    /// MergeFrom(CodedInputStream) to fill.
    /// </summary>
    private static readonly pb::MessageParser<CameraShakeRefDataContract> _parser = new pb::MessageParser<CameraShakeRefDataContract>(() => new CameraShakeRefDataContract());

    /// <summary>Parser for this message type.</summary>
    public static pb::MessageParser<CameraShakeRefDataContract> Parser {
      get { return _parser; }
    }

    /// <summary>Descriptor for this message type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return DataObjectsReflection.Descriptor.MessageTypes[611]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Empty constructor used by the parser.</summary>
    public CameraShakeRefDataContract() {
    }

    /// <summary>
    /// Copy constructor to implement deep copying in Clone().
    /// </summary>
    /// <param name="other">The other object being copied.</param>
    public CameraShakeRefDataContract(CameraShakeRefDataContract other) : this() {
      // Strings are immutable, so sharing the reference is enough for a deep copy.
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
    }

    /// <summary>
    /// Creates a deep clone of this object.
    /// </summary>
    /// <returns>A deep clone of this object.</returns>
    public CameraShakeRefDataContract Clone() {
      return new CameraShakeRefDataContract(this);
    }

    private string encounterObjectGuid1_ = "";
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // Null is rejected with ArgumentNullException; assign an empty string to mean unset.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <inheritdoc />
    public override bool Equals(object other) {
      return Equals(other as CameraShakeRefDataContract);
    }

    /// <inheritdoc />
    public bool Equals(CameraShakeRefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      return true;
    }

    /// <inheritdoc />
    public override int GetHashCode() {
      int hash = 1;
      // Skipping the empty string keeps a default instance hashing to 1, consistent with Equals.
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      return hash;
    }

    /// <inheritdoc />
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <inheritdoc />
    public void WriteTo(pb::CodedOutputStream output) {
      if (EncounterObjectGuid1.Length != 0) {
        // Tag 10 is field 1 with wire type 2 (length-delimited), that is (1 << 3) | 2.
        output.WriteRawTag(10);
        output.WriteString(EncounterObjectGuid1);
      }
    }

    /// <inheritdoc />
    public int CalculateSize() {
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        // One tag byte plus the length prefix and the UTF-8 bytes; for example "abc" gives 1 + 1 +
        // 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      return size;
    }

    /// <inheritdoc />
    public void MergeFrom(CameraShakeRefDataContract other) {
      if (other == null) {
        return;
      }
      // An empty source value leaves this one unchanged, so a merge can never clear the guid.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
    }

    /// <inheritdoc />
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not kept, so re-serializing drops them.
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once in the stream, the last value read wins.
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}
