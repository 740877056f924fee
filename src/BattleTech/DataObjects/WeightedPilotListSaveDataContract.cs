/*
 * Stores a byte payload and two strings as a protobuf message and reads and writes them through
 * the Google.Protobuf IMessage contract. The payload is kept as an opaque ByteString, and nothing
 * here looks inside it. All three fields start empty rather than null, and their setters reject
 * null, so every method can test Length without a null check. An empty value is what marks a field
 * as absent, both on the wire and when merging.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// WeightedPilotListSave.cs
  ///  Data used to Serialize/Deserialize data in the WeightedPilotListSave.cs
  /// </summary>
  public sealed partial class WeightedPilotListSaveDataContract : pb::IMessage<WeightedPilotListSaveDataContract> {
    private static readonly pb::MessageParser<WeightedPilotListSaveDataContract> _parser = new pb::MessageParser<WeightedPilotListSaveDataContract>(() => new WeightedPilotListSaveDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WeightedPilotListSaveDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[15]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WeightedPilotListSaveDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WeightedPilotListSaveDataContract(WeightedPilotListSaveDataContract other) : this() {
      // Copies references only; ByteString and string are immutable, so neither copy can change
      // what the other sees.
      coreWeightedList1_ = other.coreWeightedList1_;
      listName1_ = other.listName1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WeightedPilotListSaveDataContract Clone() {
      return new WeightedPilotListSaveDataContract(this);
    }

    /// <summary>Field number for the "CoreWeightedList1" field.</summary>
    public const int CoreWeightedList1FieldNumber = 1;
    /// <summary>
    /// Starts as ByteString.Empty so Length can always be read; the setter keeps this true by
    /// throwing ArgumentNullException on null.
    /// </summary>
    private pb::ByteString coreWeightedList1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString CoreWeightedList1 {
      get { return coreWeightedList1_; }
      set {
        coreWeightedList1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ListName1" field.</summary>
    public const int ListName1FieldNumber = 2;
    private string listName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ListName1 {
      get { return listName1_; }
      set {
        listName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 3;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as WeightedPilotListSaveDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WeightedPilotListSaveDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // ByteString's != compares content, so two payloads read separately with the same bytes are
      // equal; the strings compare ordinally.
      if (CoreWeightedList1 != other.CoreWeightedList1) return false;
      if (ListName1 != other.ListName1) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Empty fields are skipped, so a fresh instance hashes to 1.
      if (CoreWeightedList1.Length != 0) hash ^= CoreWeightedList1.GetHashCode();
      if (ListName1.Length != 0) hash ^= ListName1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// All three fields are length-delimited (wire type 2), so tags 10, 18 and 26 are field numbers
    /// 1 to 3 times 8 plus 2. Each value follows its tag as a byte length and then the content,
    /// with strings as UTF-8.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CoreWeightedList1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(CoreWeightedList1);
      }
      if (ListName1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ListName1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CoreWeightedList1.Length != 0) {
        // One tag byte plus the length prefix and the content; a ListName1 of "Alpha" gives 1 + 1
        // + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(CoreWeightedList1);
      }
      if (ListName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ListName1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WeightedPilotListSaveDataContract other) {
      if (other == null) {
        return;
      }
      // A non-empty source field replaces ours whole, and an empty one leaves ours unchanged, so a
      // merge can never blank a field.
      if (other.CoreWeightedList1.Length != 0) {
        CoreWeightedList1 = other.CoreWeightedList1;
      }
      if (other.ListName1.Length != 0) {
        ListName1 = other.ListName1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // If a field appears twice the last value is kept; unrecognised tags are skipped and lost.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            CoreWeightedList1 = input.ReadBytes();
            break;
          }
          case 18: {
            ListName1 = input.ReadString();
            break;
          }
          case 26: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
