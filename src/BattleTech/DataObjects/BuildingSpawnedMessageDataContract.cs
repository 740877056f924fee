/*
 * Holds an integer index and two identifier strings, and converts them to and from the protobuf
 * wire format. WriteTo writes only the fields that differ from their defaults (0 or empty), and
 * CalculateSize makes the same checks, so the byte count it returns matches what WriteTo writes.
 * Reading goes through Parser or MergeFrom(CodedInputStream), which loops over tags until the
 * input ends. The copy constructor and MergeFrom(other) copy or combine instances, and Equals and
 * GetHashCode work on field values.
 */
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class BuildingSpawnedMessageDataContract : pb::IMessage<BuildingSpawnedMessageDataContract> {
    /// <summary>
    /// Parser shared by all callers; its factory lambda makes a fresh empty instance, which is then
    /// filled from the input.
    /// </summary>
    private static readonly pb::MessageParser<BuildingSpawnedMessageDataContract> _parser = new pb::MessageParser<BuildingSpawnedMessageDataContract>(() => new BuildingSpawnedMessageDataContract());
    /// <summary>
    /// Backing field for MessageIndex1. Because 0 is the default, it is never written, so a value
    /// set to 0 and a value never set read back the same after a round trip.
    /// </summary>
    private int messageIndex1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BuildingSpawnedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this type's descriptor by its fixed position in the file-level descriptor's list of
      // message types, so that position must match the order of types there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[512]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuildingSpawnedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuildingSpawnedMessageDataContract(BuildingSpawnedMessageDataContract other) : this() {
      // Copies the fields directly; C# strings are immutable, so the copy and the original can
      // safely share the same string references.
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuildingSpawnedMessageDataContract Clone() {
      return new BuildingSpawnedMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "actingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 2;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException when given null, so this field always holds a
        // string and the Length checks in WriteTo, CalculateSize and GetHashCode need no null
        // test.
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "affectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 3;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // An object of any other type, or null, becomes null through as, so the typed overload
      // returns false.
      return Equals(other as BuildingSpawnedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BuildingSpawnedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // C# string != compares contents ordinally, not references, so two separately built
      // identical identifiers count as equal.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their default add nothing to the hash, so an instance with every field at its
      // default hashes to 1.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A field at its default costs no bytes; a reader that finds the field missing gives it the
      // same default.
      if (MessageIndex1 != 0) {
        // Tag 8 is (field 1 << 3) | wire type 0 (varint); the 18 and 26 below are fields 2 and 3
        // with wire type 2 (length-delimited).
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // The 1 counts the tag byte, and ComputeInt32Size gives the varint length: 1 byte for 5, 2
        // bytes for 300, and 10 bytes for any negative value, because negatives are sign-extended
        // to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BuildingSpawnedMessageDataContract other) {
      // A null source does nothing and raises no error.
      if (other == null) {
        return;
      }
      // A source value overwrites only when it is not the default, so merging can never reset a
      // field to 0 or empty; to clear a field, assign it directly.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.ActingObjectGuid1.Length != 0) {
        ActingObjectGuid1 = other.ActingObjectGuid1;
      }
      if (other.AffectedObjectGuid1.Length != 0) {
        AffectedObjectGuid1 = other.AffectedObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the enclosing message's length
      // limit, which ends the loop; if a tag appears again, the later value overwrites the earlier
      // one.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Tags this type does not declare are skipped and their data is discarded. This includes
          // a declared field arriving with an unexpected wire type, because its tag value then
          // differs.
          default:
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 26: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}

#endregion Designer generated code
