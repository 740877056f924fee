/*
 * Keeps a map from string keys to FlattenedArray messages and converts it to and from the protobuf
 * wire format. Parser creates empty instances, and MergeFrom(CodedInputStream) fills them by
 * reading map entries under tag 10 and skipping every other tag. WriteTo and CalculateSize both
 * use the same static map codec, so the byte count matches what is actually written. Copying,
 * merging, equality and hashing all work on the one map field, which is created with the instance
 * and never replaced.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// LanceConfiguration.cs
  ///  Data used to Serialize/Deserialize data in the LanceConfiguration.cs
  /// </summary>
  public sealed partial class LanceConfigurationDataContract : pb::IMessage<LanceConfigurationDataContract> {
    /// <summary>
    /// The parser is shared by all callers, and its factory gives each parse a new empty instance,
    /// so parsed messages never share a map.
    /// </summary>
    private static readonly pb::MessageParser<LanceConfigurationDataContract> _parser = new pb::MessageParser<LanceConfigurationDataContract>(() => new LanceConfigurationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LanceConfigurationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's descriptor by its position in the file descriptor's message list, so
      // the index has to match where the message sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[704]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LanceConfigurationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LanceConfigurationDataContract(LanceConfigurationDataContract other) : this() {
      // Cloning the map gives the copy its own map instance, so adding or removing keys on one
      // message does not change the other.
      lanceConfigurations1_ = other.lanceConfigurations1_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LanceConfigurationDataContract Clone() {
      return new LanceConfigurationDataContract(this);
    }

    /// <summary>Field number for the "LanceConfigurations1" field.</summary>
    public const int LanceConfigurations1FieldNumber = 1;
    /// <summary>
    /// The map codec writes each entry as a nested record: the key goes under tag 10 (field 1,
    /// length-delimited string) and the value under tag 18 (field 2, length-delimited message). The
    /// whole entry goes under tag 10, this message's field 1.
    /// </summary>
    private static readonly pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>.Codec _map_lanceConfigurations1_codec
        = new pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::BattleTech.DataObjects.FlattenedArray.Parser), 10);
    /// <summary>
    /// The field is readonly and the property has no setter, so callers change the contents of this
    /// one map and cannot swap it for another.
    /// </summary>
    private readonly pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray> lanceConfigurations1_ = new pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray> LanceConfigurations1 {
      get { return lanceConfigurations1_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LanceConfigurationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LanceConfigurationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Map equality compares the keys and their values, not the references, so two separate maps
      // holding the same pairs are equal.
      if (!LanceConfigurations1.Equals(other.LanceConfigurations1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and is XORed with the map's content hash, so equal maps give equal
      // hashes, as Equals requires.
      hash ^= LanceConfigurations1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes one tag-10 record for each entry; an empty map writes no bytes at all.
      lanceConfigurations1_.WriteTo(output, _map_lanceConfigurations1_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += lanceConfigurations1_.CalculateSize(_map_lanceConfigurations1_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LanceConfigurationDataContract other) {
      if (other == null) {
        return;
      }
      // Adds each entry of other to this map one by one; a key that already exists here makes Add
      // throw instead of overwriting the value.
      lanceConfigurations1_.Add(other.lanceConfigurations1_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; unknown tags are skipped, so
      // input with extra fields still parses.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Reads one length-delimited entry for each tag 10 it meets; if a key appears twice in
            // the input, the later value replaces the earlier one.
            lanceConfigurations1_.AddEntriesFrom(input, _map_lanceConfigurations1_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
