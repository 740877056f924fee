/*
 * Holds local user settings (resolution, monitor number, gamma, windowed mode, a nested
 * advanced-settings message, two display flags and two string-to-bool mod maps) and moves them to
 * and from the protobuf binary wire format. Values arrive through the setters, through MergeFrom
 * on a CodedInputStream (which Parser runs on a fresh instance), or by merging another instance.
 * WriteTo and CalculateSize visit the same fields in field-number order and must agree on every
 * byte. Fields at their default (empty string, zero, false, null message) are skipped when
 * writing, hashing and merging, so a merge never resets a set value to its default.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed class LocalUserSettingsDataContract : pb::IMessage<LocalUserSettingsDataContract> {
    /// <summary>
    /// The factory gives the parser an empty instance, which it then fills by calling MergeFrom
    /// with the input.
    /// </summary>
    private static readonly pb::MessageParser<LocalUserSettingsDataContract> _parser = new pb::MessageParser<LocalUserSettingsDataContract>(() => new LocalUserSettingsDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<LocalUserSettingsDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message by its index in the shared reflection descriptor's list of message
      // types.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[573]; }
    }
    /// <summary>
    /// Explicit interface member, so code holding only an IMessage reaches the same static
    /// descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// The string fields start as "" rather than null, and the setters reject null, so the Length
    /// checks below never see a null reference.
    /// </summary>
    private string resolution1_ = "";
    private string monitorNumber1_ = "";
    /// <summary>
    /// Both map fields are readonly and created once here; callers edit the contents through the
    /// getters, and only the copy constructor assigns a different map.
    /// </summary>
    private readonly pbc::MapField<string, bool> enabledMods1_ = new pbc::MapField<string, bool>();
    private string hello1_ = "";
    private readonly pbc::MapField<string, bool> loadedMods1_ = new pbc::MapField<string, bool>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LocalUserSettingsDataContract() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LocalUserSettingsDataContract(LocalUserSettingsDataContract other) : this() {
      resolution1_ = other.resolution1_;
      monitorNumber1_ = other.monitorNumber1_;
      gamma1_ = other.gamma1_;
      windowed1_ = other.windowed1_;
      // The nested message is cloned rather than shared, so editing the copy's advanced settings
      // leaves the source alone; a null source stays null.
      AdvancedSettings1 = other.advancedSettings1_ != null ? other.AdvancedSettings1.Clone() : null;
      showUnsupportedResolutions1_ = other.showUnsupportedResolutions1_;
      disableUrbanBiomeCars1_ = other.disableUrbanBiomeCars1_;
      // Maps are cloned so the copy and the source can gain or lose entries independently; the
      // strings and primitives above need no cloning.
      enabledMods1_ = other.enabledMods1_.Clone();
      hello1_ = other.hello1_;
      loadedMods1_ = other.loadedMods1_.Clone();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LocalUserSettingsDataContract Clone() {
      return new LocalUserSettingsDataContract(this);
    }

    /// <summary>Field number for the "Resolution1" field.</summary>
    public const int Resolution1FieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Resolution1 {
      get { return resolution1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps the non-null rule that
        // hashing and writing depend on.
        resolution1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MonitorNumber1" field.</summary>
    public const int MonitorNumber1FieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string MonitorNumber1 {
      get { return monitorNumber1_; }
      set {
        monitorNumber1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Gamma1" field.</summary>
    public const int Gamma1FieldNumber = 3;
    private float gamma1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public float Gamma1 {
      get { return gamma1_; }
      set {
        gamma1_ = value;
      }
    }

    /// <summary>Field number for the "Windowed1" field.</summary>
    public const int Windowed1FieldNumber = 4;
    private bool windowed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Windowed1 {
      get { return windowed1_; }
      set {
        windowed1_ = value;
      }
    }

    /// <summary>Field number for the "AdvancedSettings1" field.</summary>
    public const int AdvancedSettings1FieldNumber = 5;
    /// <summary>
    /// Null means absent: it is neither written nor hashed, and reading or merging creates an
    /// instance only when data for it exists.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass advancedSettings1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass AdvancedSettings1 {
      get { return advancedSettings1_; }
      set {
        advancedSettings1_ = value;
      }
    }

    /// <summary>Field number for the "ShowUnsupportedResolutions1" field.</summary>
    public const int ShowUnsupportedResolutions1FieldNumber = 6;
    private bool showUnsupportedResolutions1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ShowUnsupportedResolutions1 {
      get { return showUnsupportedResolutions1_; }
      set {
        showUnsupportedResolutions1_ = value;
      }
    }

    /// <summary>Field number for the "DisableUrbanBiomeCars1" field.</summary>
    public const int DisableUrbanBiomeCars1FieldNumber = 7;
    private bool disableUrbanBiomeCars1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool DisableUrbanBiomeCars1 {
      get { return disableUrbanBiomeCars1_; }
      set {
        disableUrbanBiomeCars1_ = value;
      }
    }

    /// <summary>Field number for the "EnabledMods1" field.</summary>
    public const int EnabledMods1FieldNumber = 8;
    /// <summary>
    /// Outer tag 66 is field 8 with wire type 2 (length-delimited), so each map entry goes out as
    /// its own small message: key under tag 10 (field 1, string) and value under tag 16 (field 2,
    /// varint bool).
    /// </summary>
    private static readonly pbc::MapField<string, bool>.Codec _map_enabledMods1_codec
        = new pbc::MapField<string, bool>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForBool(16), 66);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public pbc::MapField<string, bool> EnabledMods1 {
      get { return enabledMods1_; }
    }

    /// <summary>Field number for the "Hello1" field.</summary>
    public const int Hello1FieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public string Hello1 {
      get { return hello1_; }
      set {
        hello1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LoadedMods1" field.</summary>
    public const int LoadedMods1FieldNumber = 10;
    /// <summary>
    /// Same entry layout as the EnabledMods1 codec, but the outer tag 82 marks field 10.
    /// </summary>
    private static readonly pbc::MapField<string, bool>.Codec _map_loadedMods1_codec
        = new pbc::MapField<string, bool>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForBool(16), 82);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::MapField<string, bool> LoadedMods1 {
      get { return loadedMods1_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as LocalUserSettingsDataContract);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(LocalUserSettingsDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Resolution1 != other.Resolution1) return false;
      if (MonitorNumber1 != other.MonitorNumber1) return false;
      // Plain float comparison, so a NaN gamma makes two separate instances unequal even when
      // every other field matches.
      if (Gamma1 != other.Gamma1) return false;
      if (Windowed1 != other.Windowed1) return false;
      // object.Equals handles null on either side: two nulls are equal, and one null against an
      // instance is not.
      if (!object.Equals(AdvancedSettings1, other.AdvancedSettings1)) return false;
      if (ShowUnsupportedResolutions1 != other.ShowUnsupportedResolutions1) return false;
      if (DisableUrbanBiomeCars1 != other.DisableUrbanBiomeCars1) return false;
      if (!EnabledMods1.Equals(other.EnabledMods1)) return false;
      if (Hello1 != other.Hello1) return false;
      if (!LoadedMods1.Equals(other.LoadedMods1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Defaults are left out of the XOR so the hash matches Equals; an instance with every scalar
      // at its default hashes to 1 XORed with the two map hashes.
      if (Resolution1.Length != 0) hash ^= Resolution1.GetHashCode();
      if (MonitorNumber1.Length != 0) hash ^= MonitorNumber1.GetHashCode();
      if (Gamma1 != 0F) hash ^= Gamma1.GetHashCode();
      if (Windowed1 != false) hash ^= Windowed1.GetHashCode();
      if (advancedSettings1_ != null) hash ^= AdvancedSettings1.GetHashCode();
      if (ShowUnsupportedResolutions1 != false) hash ^= ShowUnsupportedResolutions1.GetHashCode();
      if (DisableUrbanBiomeCars1 != false) hash ^= DisableUrbanBiomeCars1.GetHashCode();
      hash ^= EnabledMods1.GetHashCode();
      if (Hello1.Length != 0) hash ^= Hello1.GetHashCode();
      hash ^= LoadedMods1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Gives a JSON-style text form for logging and debugging; it is not the binary format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is (field number << 3) | wire type: 10 is field 1, length-delimited, and the
      // bytes that follow are the string's length prefix and its UTF-8 content.
      if (Resolution1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Resolution1);
      }
      if (MonitorNumber1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MonitorNumber1);
      }
      if (Gamma1 != 0F) {
        // Tag 29 is field 3 with wire type 5, a fixed 32-bit value, so gamma always takes four
        // bytes whatever its value.
        output.WriteRawTag(29);
        output.WriteFloat(Gamma1);
      }
      if (Windowed1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(Windowed1);
      }
      // The nested message is written with a length prefix, so a reader can find where it ends.
      if (advancedSettings1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(AdvancedSettings1);
      }
      if (ShowUnsupportedResolutions1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(ShowUnsupportedResolutions1);
      }
      if (DisableUrbanBiomeCars1 != false) {
        output.WriteRawTag(56);
        output.WriteBool(DisableUrbanBiomeCars1);
      }
      // Writes one tagged entry per key-value pair; an empty map writes nothing.
      enabledMods1_.WriteTo(output, _map_enabledMods1_codec);
      if (Hello1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Hello1);
      }
      loadedMods1_.WriteTo(output, _map_loadedMods1_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Resolution1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Resolution1);
      }
      if (MonitorNumber1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MonitorNumber1);
      }
      if (Gamma1 != 0F) {
        // Every field number here is at most 15, so each tag fits in one byte; that byte plus four
        // for the float gives 5.
        size += 1 + 4;
      }
      if (Windowed1 != false) {
        size += 1 + 1;
      }
      // ComputeMessageSize counts the nested message's length prefix and its body, matching what
      // WriteMessage emits.
      if (advancedSettings1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdvancedSettings1);
      }
      if (ShowUnsupportedResolutions1 != false) {
        size += 1 + 1;
      }
      if (DisableUrbanBiomeCars1 != false) {
        size += 1 + 1;
      }
      size += enabledMods1_.CalculateSize(_map_enabledMods1_codec);
      if (Hello1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Hello1);
      }
      size += loadedMods1_.CalculateSize(_map_loadedMods1_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(LocalUserSettingsDataContract other) {
      // Merging null does nothing instead of throwing.
      if (other == null) {
        return;
      }
      if (other.Resolution1.Length != 0) {
        Resolution1 = other.Resolution1;
      }
      if (other.MonitorNumber1.Length != 0) {
        MonitorNumber1 = other.MonitorNumber1;
      }
      if (other.Gamma1 != 0F) {
        Gamma1 = other.Gamma1;
      }
      // A false Windowed1 in other is never copied, so if this instance holds true it stays true
      // after the merge.
      if (other.Windowed1 != false) {
        Windowed1 = other.Windowed1;
      }
      // The nested message is merged field by field into any existing one instead of being
      // replaced, so settings it already holds survive unless other sets them.
      if (other.advancedSettings1_ != null) {
        if (advancedSettings1_ == null) {
          advancedSettings1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        AdvancedSettings1.MergeFrom(other.AdvancedSettings1);
      }
      if (other.ShowUnsupportedResolutions1 != false) {
        ShowUnsupportedResolutions1 = other.ShowUnsupportedResolutions1;
      }
      if (other.DisableUrbanBiomeCars1 != false) {
        DisableUrbanBiomeCars1 = other.DisableUrbanBiomeCars1;
      }
      // Add inserts each entry of other's map; a key already present here makes MapField.Add throw
      // rather than overwrite.
      enabledMods1_.Add(other.enabledMods1_);
      if (other.Hello1.Length != 0) {
        Hello1 = other.Hello1;
      }
      loadedMods1_.Add(other.loadedMods1_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a scalar field that
      // appears more than once keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped, not stored, so data for fields this class lacks is lost if
            // the message is written back out.
            input.SkipLastField();
            break;
          case 10: {
            Resolution1 = input.ReadString();
            break;
          }
          case 18: {
            MonitorNumber1 = input.ReadString();
            break;
          }
          case 29: {
            Gamma1 = input.ReadFloat();
            break;
          }
          case 32: {
            Windowed1 = input.ReadBool();
            break;
          }
          // A repeated field 5 merges into the same nested instance instead of starting a new one.
          case 42: {
            if (advancedSettings1_ == null) {
              advancedSettings1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(advancedSettings1_);
            break;
          }
          case 48: {
            ShowUnsupportedResolutions1 = input.ReadBool();
            break;
          }
          case 56: {
            DisableUrbanBiomeCars1 = input.ReadBool();
            break;
          }
          // Each occurrence of tag 66 holds one map entry, so the map grows one entry per tag
          // read.
          case 66: {
            enabledMods1_.AddEntriesFrom(input, _map_enabledMods1_codec);
            break;
          }
          case 74: {
            Hello1 = input.ReadString();
            break;
          }
          case 82: {
            loadedMods1_.AddEntriesFrom(input, _map_loadedMods1_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
