/*
 * Defines three message types nested under MultiplayerLobbySettingsDataContract.Types, each
 * converting its fields to and from the protocol buffer wire format. One has two strings and an
 * integer, one has a NestedClass and a FlattenedArray sub-message, and one has three strings. Each
 * follows the same path: a static Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream), while CalculateSize and WriteTo emit only fields that differ from
 * their defaults. Clone, Equals and GetHashCode treat empty strings, zero and null sub-messages as
 * absent. Descriptors are looked up by position among the outer message's nested types, so that
 * order must match the reflection data.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// The lance size, map and mood of the lobby settings.
  /// </summary>
  public sealed partial class MultiplayerLobbySettingsDataContract {
    #region Nested types
    /// <summary>Container for nested types declared in the MultiplayerLobbySettingsDataContract message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// LanceSizeDef.cs
      ///  Data used to Serialize/Deserialize data in the LanceSizeDef.cs
      /// </summary>
      public sealed partial class MaxLanceSize1DataContract : pb::IMessage<MaxLanceSize1DataContract> {
        /// <summary>
        /// Parser shared by all callers. Its factory returns a new empty MaxLanceSize1DataContract
        /// for each parse, which MergeFrom(CodedInputStream) then fills.
        /// </summary>
        private static readonly pb::MessageParser<MaxLanceSize1DataContract> _parser = new pb::MessageParser<MaxLanceSize1DataContract>(() => new MaxLanceSize1DataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<MaxLanceSize1DataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Position 0 among the outer message's nested types, while Map1DataContract and
          // Mood2DataContract use 1 and 2. Swapping these indexes would pair each class with
          // another type's field layout for reflection and JSON output.
          get { return global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MaxLanceSize1DataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MaxLanceSize1DataContract(MaxLanceSize1DataContract other) : this() {
          // All three fields are immutable strings or an int, so copying the backing fields
          // already gives a full independent copy. No Clone calls are needed.
          displayName1_ = other.displayName1_;
          name1_ = other.name1_;
          maxCBills1_ = other.maxCBills1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MaxLanceSize1DataContract Clone() {
          return new MaxLanceSize1DataContract(this);
        }

        /// <summary>Field number for the "DisplayName1" field.</summary>
        public const int DisplayName1FieldNumber = 1;
        /// <summary>
        /// Defaults to empty, and the setter throws ArgumentNullException on null. DisplayName1 is
        /// therefore never null, and its Length can be read without a check.
        /// </summary>
        private string displayName1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DisplayName1 {
          get { return displayName1_; }
          set {
            displayName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Name1" field.</summary>
        public const int Name1FieldNumber = 2;
        private string name1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Name1 {
          get { return name1_; }
          set {
            name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "MaxCBills1" field.</summary>
        public const int MaxCBills1FieldNumber = 3;
        /// <summary>
        /// Plain int with a default of 0. Zero is treated as unset, so it is never written, never
        /// hashed and never merged from another instance.
        /// </summary>
        private int maxCBills1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int MaxCBills1 {
          get { return maxCBills1_; }
          set {
            maxCBills1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as MaxLanceSize1DataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(MaxLanceSize1DataContract other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Compares both strings ordinally and the int by value, so two separately built
          // instances with the same values are equal.
          if (DisplayName1 != other.DisplayName1) return false;
          if (Name1 != other.Name1) return false;
          if (MaxCBills1 != other.MaxCBills1) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Seeded with 1 and XORed with each non-default field's hash. Because XOR cancels equal
          // values, an instance whose DisplayName1 and Name1 hold the same string loses both
          // contributions. With MaxCBills1 = 4, for example, the result is 1 ^ 4 = 5, since an int
          // hashes to itself.
          int hash = 1;
          if (DisplayName1.Length != 0) hash ^= DisplayName1.GetHashCode();
          if (Name1.Length != 0) hash ^= Name1.GetHashCode();
          if (MaxCBills1 != 0) hash ^= MaxCBills1.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Fields are written in field-number order, with tags (n << 3) | wire type. 10 and 18
          // are strings on fields 1 and 2 with wire type 2, and 24 is field 3 as a varint.
          if (DisplayName1.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(DisplayName1);
          }
          if (Name1.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Name1);
          }
          if (MaxCBills1 != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(MaxCBills1);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (DisplayName1.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(DisplayName1);
          }
          if (Name1.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
          }
          if (MaxCBills1 != 0) {
            // Example: MaxCBills1 = 150 needs two varint bytes, as every value from 128 to 16383
            // does, so it adds 1 + 2 = 3 bytes.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxCBills1);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(MaxLanceSize1DataContract other) {
          if (other == null) {
            return;
          }
          // Only non-empty strings and a non-zero MaxCBills1 overwrite this object's values.
          // Merging an instance made with the default constructor therefore changes nothing.
          if (other.DisplayName1.Length != 0) {
            DisplayName1 = other.DisplayName1;
          }
          if (other.Name1.Length != 0) {
            Name1 = other.Name1;
          }
          if (other.MaxCBills1 != 0) {
            MaxCBills1 = other.MaxCBills1;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Reads tags until ReadTag returns 0 at the end of input. Each known tag overwrites its
          // field, so when a field is repeated, the last value read wins.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Unknown tags are skipped with SkipLastField and not kept, so a later WriteTo
                // leaves them out.
                input.SkipLastField();
                break;
              case 10: {
                DisplayName1 = input.ReadString();
                break;
              }
              case 18: {
                Name1 = input.ReadString();
                break;
              }
              case 24: {
                MaxCBills1 = input.ReadInt32();
                break;
              }
            }
          }
        }

      }
      /// <summary>
      /// MapAndEncounters.cs
      ///  Data used to Serialize/Deserialize data in the MapAndEncounters.cs
      /// </summary>
      public sealed partial class Map1DataContract : pb::IMessage<Map1DataContract> {
        /// <summary>
        /// Parser for Map1DataContract. Each parse starts from a new instance with both
        /// sub-messages null.
        /// </summary>
        private static readonly pb::MessageParser<Map1DataContract> _parser = new pb::MessageParser<Map1DataContract>(() => new Map1DataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<Map1DataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Map1DataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Map1DataContract(Map1DataContract other) : this() {
          // Each present sub-message is cloned and an absent one stays null. The copy thus holds
          // its own NestedClass and FlattenedArray objects rather than the source's references.
          Map1 = other.map1_ != null ? other.Map1.Clone() : null;
          SerializedEncounters1 = other.serializedEncounters1_ != null ? other.SerializedEncounters1.Clone() : null;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Map1DataContract Clone() {
          return new Map1DataContract(this);
        }

        /// <summary>Field number for the "Map1" field.</summary>
        public const int Map1FieldNumber = 1;
        /// <summary>
        /// Null means the map is absent. The setter does not check for null, and every method below
        /// tests the backing field before using it.
        /// </summary>
        private global::BattleTech.DataObjects.NestedClass map1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass Map1 {
          get { return map1_; }
          set {
            map1_ = value;
          }
        }

        /// <summary>Field number for the "SerializedEncounters1" field.</summary>
        public const int SerializedEncounters1FieldNumber = 2;
        private global::BattleTech.DataObjects.FlattenedArray serializedEncounters1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.FlattenedArray SerializedEncounters1 {
          get { return serializedEncounters1_; }
          set {
            serializedEncounters1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as Map1DataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(Map1DataContract other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // object.Equals treats two null sub-messages as equal, and a null one as different from
          // any instance, even an empty one. Otherwise it defers to the sub-message's own Equals.
          if (!object.Equals(Map1, other.Map1)) return false;
          if (!object.Equals(SerializedEncounters1, other.SerializedEncounters1)) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // Only present sub-messages contribute, so an instance with both fields null hashes to
          // 1.
          if (map1_ != null) hash ^= Map1.GetHashCode();
          if (serializedEncounters1_ != null) hash ^= SerializedEncounters1.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Each present sub-message is written as tag 10 or 18 (wire type 2), followed by a
          // length prefix and the sub-message's bytes. A non-null but empty sub-message is still
          // written, as a zero length.
          if (map1_ != null) {
            output.WriteRawTag(10);
            output.WriteMessage(Map1);
          }
          if (serializedEncounters1_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(SerializedEncounters1);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (map1_ != null) {
            // ComputeMessageSize includes the length prefix. With the tag byte, an empty but
            // non-null NestedClass therefore adds 1 + 1 = 2 bytes.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Map1);
          }
          if (serializedEncounters1_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializedEncounters1);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Map1DataContract other) {
          if (other == null) {
            return;
          }
          // A null target is created empty before merging, so the source's data goes into an
          // object this instance owns. A null source sub-message leaves the target as it was.
          if (other.map1_ != null) {
            if (map1_ == null) {
              map1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            Map1.MergeFrom(other.Map1);
          }
          if (other.serializedEncounters1_ != null) {
            if (serializedEncounters1_ == null) {
              serializedEncounters1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            SerializedEncounters1.MergeFrom(other.SerializedEncounters1);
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
              // A repeated tag 10 merges into the same NestedClass instead of replacing it, so
              // data from both occurrences combines under NestedClass's own merge rules. Tag 18
              // does the same for the FlattenedArray.
              case 10: {
                if (map1_ == null) {
                  map1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                input.ReadMessage(map1_);
                break;
              }
              case 18: {
                if (serializedEncounters1_ == null) {
                  serializedEncounters1_ = new global::BattleTech.DataObjects.FlattenedArray();
                }
                input.ReadMessage(serializedEncounters1_);
                break;
              }
            }
          }
        }

      }
      /// <summary>
      /// Battlemood.cs
      ///  Data used to Serialize/Deserialize data in the Battlemood.cs
      /// </summary>
      public sealed partial class Mood2DataContract : pb::IMessage<Mood2DataContract> {
        /// <summary>
        /// Parser for Mood2DataContract. Each parse starts from a new instance holding three empty
        /// strings.
        /// </summary>
        private static readonly pb::MessageParser<Mood2DataContract> _parser = new pb::MessageParser<Mood2DataContract>(() => new Mood2DataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<Mood2DataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Position 2 among the outer message's nested types. It must match the order in the
          // reflection data, as the other two indexes do.
          get { return global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Descriptor.NestedTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Mood2DataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Mood2DataContract(Mood2DataContract other) : this() {
          // Copying the three string references already gives a full copy, because strings are
          // immutable.
          name1_ = other.name1_;
          friendlyName1_ = other.friendlyName1_;
          path1_ = other.path1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Mood2DataContract Clone() {
          return new Mood2DataContract(this);
        }

        /// <summary>Field number for the "Name1" field.</summary>
        public const int Name1FieldNumber = 1;
        private string name1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Name1 {
          get { return name1_; }
          set {
            name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "FriendlyName1" field.</summary>
        public const int FriendlyName1FieldNumber = 2;
        /// <summary>
        /// Like Name1 and Path1, this defaults to empty and rejects null in its setter. That is
        /// what lets the Length checks below skip null tests.
        /// </summary>
        private string friendlyName1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string FriendlyName1 {
          get { return friendlyName1_; }
          set {
            friendlyName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Path1" field.</summary>
        public const int Path1FieldNumber = 3;
        private string path1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Path1 {
          get { return path1_; }
          set {
            path1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as Mood2DataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(Mood2DataContract other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // All three strings compare ordinally by value. A string that was never set and one set
          // to empty are therefore equal, since both are empty.
          if (Name1 != other.Name1) return false;
          if (FriendlyName1 != other.FriendlyName1) return false;
          if (Path1 != other.Path1) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // XOR of the hashes of non-empty fields, seeded with 1. With all three strings empty,
          // the result is 1.
          if (Name1.Length != 0) hash ^= Name1.GetHashCode();
          if (FriendlyName1.Length != 0) hash ^= FriendlyName1.GetHashCode();
          if (Path1.Length != 0) hash ^= Path1.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2. An empty string is left out
          // entirely rather than written as a zero-length value.
          if (Name1.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Name1);
          }
          if (FriendlyName1.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(FriendlyName1);
          }
          if (Path1.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(Path1);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (Name1.Length != 0) {
            // Example: Name1 = "forest" adds 1 tag byte, 1 length byte and 6 UTF-8 bytes, 8 in
            // all. A string of 128 or more UTF-8 bytes needs a two-byte length prefix.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
          }
          if (FriendlyName1.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(FriendlyName1);
          }
          if (Path1.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Path1);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Mood2DataContract other) {
          if (other == null) {
            return;
          }
          // An empty source string never overwrites a set one, so merging cannot clear Name1,
          // FriendlyName1 or Path1.
          if (other.Name1.Length != 0) {
            Name1 = other.Name1;
          }
          if (other.FriendlyName1.Length != 0) {
            FriendlyName1 = other.FriendlyName1;
          }
          if (other.Path1.Length != 0) {
            Path1 = other.Path1;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Loops until ReadTag returns 0 at the end of input. Any of the three fields read twice
          // keeps its last value.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Skips tags it does not recognise. This includes a known field number sent with a
                // wire type other than 2, whose tag then matches no case.
                input.SkipLastField();
                break;
              case 10: {
                Name1 = input.ReadString();
                break;
              }
              case 18: {
                FriendlyName1 = input.ReadString();
                break;
              }
              case 26: {
                Path1 = input.ReadString();
                break;
              }
            }
          }
        }

      }
    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
