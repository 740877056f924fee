#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

#region Messages
/// <summary>
/// Context message whose fields 1 to 5 are NestedClass sub-messages except field 4, a string id;
/// each sub-message is optional on its own (null means absent), and the id defaults to empty.
/// </summary>
public sealed class SimGameContextDataContract : pb::IMessage<SimGameContextDataContract> {
  /// <summary>
  /// One shared parser for all callers; its factory gives each parse a fresh instance, which
  /// MergeFrom(CodedInputStream) then fills, so parsing never reuses an earlier object.
  /// </summary>
  private static readonly pb::MessageParser<SimGameContextDataContract> _parser = new pb::MessageParser<SimGameContextDataContract>(() => new SimGameContextDataContract());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SimGameContextDataContract> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up this type's schema at position 503 of the reflection descriptor's message list;
    // reflection and JSON formatting rely on this index pointing at the matching message.
    get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[503]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SimGameContextDataContract() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SimGameContextDataContract(SimGameContextDataContract other) : this() {
    // Deep copy: each present sub-message is cloned, so the copy and the source never share
    // mutable nested state, and null stays null; the id is assigned directly because strings are
    // immutable.
    PilotHandler1 = other.pilotHandler1_ != null ? other.PilotHandler1.Clone() : null;
    MechDefHandler1 = other.mechDefHandler1_ != null ? other.MechDefHandler1.Clone() : null;
    StarSystemHandler1 = other.starSystemHandler1_ != null ? other.StarSystemHandler1.Clone() : null;
    gUID1_ = other.gUID1_;
    FactionDefHandler1 = other.factionDefHandler1_ != null ? other.FactionDefHandler1.Clone() : null;
    FlashpointHandler1 = other.flashpointHandler1_ != null ? other.FlashpointHandler1.Clone() : null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SimGameContextDataContract Clone() {
    return new SimGameContextDataContract(this);
  }

  /// <summary>Field number for the "PilotHandler1" field.</summary>
  public const int PilotHandler1FieldNumber = 1;
  /// <summary>
  /// Null means field 1 is absent: WriteTo, CalculateSize and GetHashCode then skip it, and merging
  /// from this message leaves the target's field 1 untouched.
  /// </summary>
  private global::BattleTech.DataObjects.NestedClass pilotHandler1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass PilotHandler1 {
    get { return pilotHandler1_; }
    // Accepts null, which clears the field so it is no longer written; the assigned object is
    // stored by reference, so later changes to it show through this message.
    set {
      pilotHandler1_ = value;
    }
  }

  /// <summary>Field number for the "MechDefHandler1" field.</summary>
  public const int MechDefHandler1FieldNumber = 2;
  private global::BattleTech.DataObjects.NestedClass mechDefHandler1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass MechDefHandler1 {
    get { return mechDefHandler1_; }
    set {
      mechDefHandler1_ = value;
    }
  }

  /// <summary>Field number for the "StarSystemHandler1" field.</summary>
  public const int StarSystemHandler1FieldNumber = 3;
  private global::BattleTech.DataObjects.NestedClass starSystemHandler1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass StarSystemHandler1 {
    get { return starSystemHandler1_; }
    set {
      starSystemHandler1_ = value;
    }
  }

  /// <summary>Field number for the "GUID1" field.</summary>
  public const int GUID1FieldNumber = 4;
  /// <summary>
  /// Starts empty rather than null, and the setter rejects null, so the Length checks in the other
  /// methods never see null; an empty id counts as unset and is never written.
  /// </summary>
  private string gUID1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GUID1 {
    get { return gUID1_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule that
      // WriteTo, CalculateSize and GetHashCode depend on.
      gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FactionDefHandler1" field.</summary>
  public const int FactionDefHandler1FieldNumber = 5;
  private global::BattleTech.DataObjects.NestedClass factionDefHandler1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.ObsoleteAttribute()]
  public global::BattleTech.DataObjects.NestedClass FactionDefHandler1 {
    get { return factionDefHandler1_; }
    set {
      factionDefHandler1_ = value;
    }
  }

  /// <summary>Field number for the "FlashpointHandler1" field.</summary>
  public const int FlashpointHandler1FieldNumber = 6;
  private global::BattleTech.DataObjects.NestedClass flashpointHandler1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.ObsoleteAttribute()]
  public global::BattleTech.DataObjects.NestedClass FlashpointHandler1 {
    get { return flashpointHandler1_; }
    set {
      flashpointHandler1_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SimGameContextDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SimGameContextDataContract other) {
    // Null is never equal to an instance; the same reference is equal without comparing fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals counts two nulls as equal and null against a set field as unequal, otherwise
    // it calls NestedClass.Equals, so messages compare by content, not identity.
    if (!object.Equals(PilotHandler1, other.PilotHandler1)) return false;
    if (!object.Equals(MechDefHandler1, other.MechDefHandler1)) return false;
    if (!object.Equals(StarSystemHandler1, other.StarSystemHandler1)) return false;
    // Ordinal string comparison; because unset means empty, an id that was never assigned equals
    // one explicitly set to empty.
    if (GUID1 != other.GUID1) return false;
    if (!object.Equals(FactionDefHandler1, other.FactionDefHandler1)) return false;
    if (!object.Equals(FlashpointHandler1, other.FlashpointHandler1)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each present field, so a message with nothing set hashes
    // to 1; these are the same fields Equals compares, so equal messages give equal hashes.
    int hash = 1;
    if (pilotHandler1_ != null) hash ^= PilotHandler1.GetHashCode();
    if (mechDefHandler1_ != null) hash ^= MechDefHandler1.GetHashCode();
    if (starSystemHandler1_ != null) hash ^= StarSystemHandler1.GetHashCode();
    if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
    if (factionDefHandler1_ != null) hash ^= FactionDefHandler1.GetHashCode();
    if (flashpointHandler1_ != null) hash ^= FlashpointHandler1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as diagnostic JSON for logs and debugging, using the descriptor to name
    // fields.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields are written in ascending field-number order; each raw tag is (field number << 3) | 2,
    // the length-delimited wire type, so field 1 gives 10 and field 6 gives 50, the same values
    // the reader's case labels expect.
    if (pilotHandler1_ != null) {
      output.WriteRawTag(10);
      // WriteMessage writes a length prefix and then the sub-message's bytes, so a reader can
      // bound or skip it.
      output.WriteMessage(PilotHandler1);
    }
    if (mechDefHandler1_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(MechDefHandler1);
    }
    if (starSystemHandler1_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(StarSystemHandler1);
    }
    // An empty id writes nothing, so after a round trip an empty id cannot be told apart from one
    // never assigned.
    if (GUID1.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(GUID1);
    }
    if (factionDefHandler1_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(FactionDefHandler1);
    }
    if (flashpointHandler1_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(FlashpointHandler1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Mirrors WriteTo field by field: each present field costs one tag byte, since every tag here
    // is below 128, plus its length-prefixed payload; for example GUID1 = "abc" adds 1 + (1 length
    // byte + 3 bytes) = 5. Must stay in step with WriteTo, because this figure becomes the length
    // prefix when the message is nested.
    int size = 0;
    if (pilotHandler1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(PilotHandler1);
    }
    if (mechDefHandler1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MechDefHandler1);
    }
    if (starSystemHandler1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(StarSystemHandler1);
    }
    if (GUID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
    }
    if (factionDefHandler1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(FactionDefHandler1);
    }
    if (flashpointHandler1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(FlashpointHandler1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SimGameContextDataContract other) {
    // A null source does nothing and raises no error.
    if (other == null) {
      return;
    }
    // A present sub-message is merged into this message's own, after creating an empty one if
    // needed, so nested fields combine recursively instead of being replaced; absent source fields
    // leave the current values alone.
    if (other.pilotHandler1_ != null) {
      if (pilotHandler1_ == null) {
        pilotHandler1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      PilotHandler1.MergeFrom(other.PilotHandler1);
    }
    if (other.mechDefHandler1_ != null) {
      if (mechDefHandler1_ == null) {
        mechDefHandler1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      MechDefHandler1.MergeFrom(other.MechDefHandler1);
    }
    if (other.starSystemHandler1_ != null) {
      if (starSystemHandler1_ == null) {
        starSystemHandler1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      StarSystemHandler1.MergeFrom(other.StarSystemHandler1);
    }
    // A non-empty source id overwrites the current one; an empty source id cannot clear it.
    if (other.GUID1.Length != 0) {
      GUID1 = other.GUID1;
    }
    if (other.factionDefHandler1_ != null) {
      if (factionDefHandler1_ == null) {
        factionDefHandler1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      FactionDefHandler1.MergeFrom(other.FactionDefHandler1);
    }
    if (other.flashpointHandler1_ != null) {
      if (flashpointHandler1_ == null) {
        flashpointHandler1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      FlashpointHandler1.MergeFrom(other.FlashpointHandler1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; every other tag is matched on
    // its combined field number and wire type.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unknown tags, including a known field number sent with a different wire type, are
          // skipped and dropped; the class has no store for them, so they are lost when the
          // message is written again.
          input.SkipLastField();
          break;
        case 10: {
          // A repeated occurrence of field 1 merges into the instance already read rather than
          // replacing it, the same rule MergeFrom(other) follows.
          if (pilotHandler1_ == null) {
            pilotHandler1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(pilotHandler1_);
          break;
        }
        case 18: {
          if (mechDefHandler1_ == null) {
            mechDefHandler1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(mechDefHandler1_);
          break;
        }
        case 26: {
          if (starSystemHandler1_ == null) {
            starSystemHandler1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(starSystemHandler1_);
          break;
        }
        case 34: {
          // For the id, the last occurrence in the stream wins; ReadString does not return null,
          // so the setter's check passes.
          GUID1 = input.ReadString();
          break;
        }
        case 42: {
          if (factionDefHandler1_ == null) {
            factionDefHandler1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(factionDefHandler1_);
          break;
        }
        case 50: {
          if (flashpointHandler1_ == null) {
            flashpointHandler1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(flashpointHandler1_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Wraps one FlattenedArray at field 1 under the same rules as the context message: null means
/// absent, and merging is recursive.
/// </summary>
public sealed class GameContextObjectTagEnumListDataContract : pb::IMessage<GameContextObjectTagEnumListDataContract> {
  private static readonly pb::MessageParser<GameContextObjectTagEnumListDataContract> _parser = new pb::MessageParser<GameContextObjectTagEnumListDataContract>(() => new GameContextObjectTagEnumListDataContract());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<GameContextObjectTagEnumListDataContract> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 504 in the shared descriptor's message list.
    get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[504]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameContextObjectTagEnumListDataContract() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameContextObjectTagEnumListDataContract(GameContextObjectTagEnumListDataContract other) : this() {
    // Clones the array message when it is present, so the copy owns its own nested data.
    SerializedValues1 = other.serializedValues1_ != null ? other.SerializedValues1.Clone() : null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameContextObjectTagEnumListDataContract Clone() {
    return new GameContextObjectTagEnumListDataContract(this);
  }

  /// <summary>Field number for the "SerializedValues1" field.</summary>
  public const int SerializedValues1FieldNumber = 1;
  private global::BattleTech.DataObjects.FlattenedArray serializedValues1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.FlattenedArray SerializedValues1 {
    get { return serializedValues1_; }
    set {
      serializedValues1_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as GameContextObjectTagEnumListDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(GameContextObjectTagEnumListDataContract other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(SerializedValues1, other.SerializedValues1)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // With the field unset, every instance hashes to 1.
    if (serializedValues1_ != null) hash ^= SerializedValues1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (serializedValues1_ != null) {
      // Tag 10 is field 1, length-delimited; a null field writes nothing, so an empty message
      // serializes to zero bytes and CalculateSize returns 0.
      output.WriteRawTag(10);
      output.WriteMessage(SerializedValues1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (serializedValues1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializedValues1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(GameContextObjectTagEnumListDataContract other) {
    if (other == null) {
      return;
    }
    // Delegates to FlattenedArray.MergeFrom, so that type decides how the values inside the array
    // combine.
    if (other.serializedValues1_ != null) {
      if (serializedValues1_ == null) {
        serializedValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
      }
      SerializedValues1.MergeFrom(other.SerializedValues1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag other than 10 is skipped and dropped.
          input.SkipLastField();
          break;
        case 10: {
          // A second field 1 in the stream is merged into the first rather than replacing it.
          if (serializedValues1_ == null) {
            serializedValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          input.ReadMessage(serializedValues1_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Handler record with a NestedClass at field 1 and a string id at field 2.
/// MechDefHandlerDataContract below uses the same tags and wire types, so bytes from one parse as
/// the other, yet Equals never matches across the two types because of its "as" cast.
/// </summary>
public sealed class PilotHandlerDataContract : pb::IMessage<PilotHandlerDataContract> {
  private static readonly pb::MessageParser<PilotHandlerDataContract> _parser = new pb::MessageParser<PilotHandlerDataContract>(() => new PilotHandlerDataContract());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PilotHandlerDataContract> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 505 in the descriptor's message list.
    get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[505]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PilotHandlerDataContract() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PilotHandlerDataContract(PilotHandlerDataContract other) : this() {
    // Deep-clones the tag message and shares the immutable id string.
    SetTagEnums1 = other.setTagEnums1_ != null ? other.SetTagEnums1.Clone() : null;
    gUID1_ = other.gUID1_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PilotHandlerDataContract Clone() {
    return new PilotHandlerDataContract(this);
  }

  /// <summary>Field number for the "SetTagEnums1" field.</summary>
  public const int SetTagEnums1FieldNumber = 1;
  private global::BattleTech.DataObjects.NestedClass setTagEnums1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass SetTagEnums1 {
    get { return setTagEnums1_; }
    set {
      setTagEnums1_ = value;
    }
  }

  /// <summary>Field number for the "GUID1" field.</summary>
  public const int GUID1FieldNumber = 2;
  /// <summary>
  /// Empty by default and never null; writing, hashing and merging all treat empty as unset.
  /// </summary>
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
    return Equals(other as PilotHandlerDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PilotHandlerDataContract other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares the tag message by content (two nulls are equal), then the id by ordinal string
    // equality.
    if (!object.Equals(SetTagEnums1, other.SetTagEnums1)) return false;
    if (GUID1 != other.GUID1) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Starts at 1 and XORs in only the fields that are present, the same ones Equals checks.
    if (setTagEnums1_ != null) hash ^= SetTagEnums1.GetHashCode();
    if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Writes field 1 with tag 10 and then field 2 with tag 18, both length-delimited; absent
    // fields produce no bytes.
    if (setTagEnums1_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(SetTagEnums1);
    }
    if (GUID1.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(GUID1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Example: with SetTagEnums1 null and GUID1 = "p1", the size is 1 tag byte + 1 length byte + 2
    // bytes = 4.
    if (setTagEnums1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SetTagEnums1);
    }
    if (GUID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PilotHandlerDataContract other) {
    if (other == null) {
      return;
    }
    // A present source message is merged into this one, after creating an empty target if needed,
    // rather than replacing it.
    if (other.setTagEnums1_ != null) {
      if (setTagEnums1_ == null) {
        setTagEnums1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      SetTagEnums1.MergeFrom(other.SetTagEnums1);
    }
    // An empty source id leaves the current id in place.
    if (other.GUID1.Length != 0) {
      GUID1 = other.GUID1;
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
        case 10: {
          // A repeated field 1 merges into the instance already read.
          if (setTagEnums1_ == null) {
            setTagEnums1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(setTagEnums1_);
          break;
        }
        // Tag 18 is field 2 as a string; a later occurrence replaces an earlier one.
        case 18: {
          GUID1 = input.ReadString();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Same layout and rules as PilotHandlerDataContract: a NestedClass at field 1 and a string id at
/// field 2.
/// </summary>
public sealed class MechDefHandlerDataContract : pb::IMessage<MechDefHandlerDataContract> {
  private static readonly pb::MessageParser<MechDefHandlerDataContract> _parser = new pb::MessageParser<MechDefHandlerDataContract>(() => new MechDefHandlerDataContract());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<MechDefHandlerDataContract> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 506 in the descriptor's message list.
    get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[506]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MechDefHandlerDataContract() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MechDefHandlerDataContract(MechDefHandlerDataContract other) : this() {
    // Deep-clones the tag message when present; the id string is shared, since strings are
    // immutable.
    SetTagEnums1 = other.setTagEnums1_ != null ? other.SetTagEnums1.Clone() : null;
    gUID1_ = other.gUID1_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MechDefHandlerDataContract Clone() {
    return new MechDefHandlerDataContract(this);
  }

  /// <summary>Field number for the "SetTagEnums1" field.</summary>
  public const int SetTagEnums1FieldNumber = 1;
  private global::BattleTech.DataObjects.NestedClass setTagEnums1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass SetTagEnums1 {
    get { return setTagEnums1_; }
    set {
      setTagEnums1_ = value;
    }
  }

  /// <summary>Field number for the "GUID1" field.</summary>
  public const int GUID1FieldNumber = 2;
  /// <summary>
  /// Never null, because of the default and the setter's check; an empty id counts as unset and is
  /// not written.
  /// </summary>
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
    return Equals(other as MechDefHandlerDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(MechDefHandlerDataContract other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Null and null compare equal here; otherwise the comparison is by NestedClass content, then
    // by ordinal id.
    if (!object.Equals(SetTagEnums1, other.SetTagEnums1)) return false;
    if (GUID1 != other.GUID1) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // An empty id adds nothing to the hash, so an empty message hashes to 1.
    if (setTagEnums1_ != null) hash ^= SetTagEnums1.GetHashCode();
    if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tags 10 and 18 encode fields 1 and 2 as length-delimited; they must match the case labels in
    // MergeFrom(CodedInputStream).
    if (setTagEnums1_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(SetTagEnums1);
    }
    if (GUID1.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(GUID1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (setTagEnums1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SetTagEnums1);
    }
    if (GUID1.Length != 0) {
      // The id costs 1 tag byte plus its length prefix and UTF-8 bytes, counted only when it is
      // non-empty, as in WriteTo.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(MechDefHandlerDataContract other) {
    if (other == null) {
      return;
    }
    if (other.setTagEnums1_ != null) {
      if (setTagEnums1_ == null) {
        setTagEnums1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      // Recursive merge into the existing tag message; its own MergeFrom decides how the contents
      // combine.
      SetTagEnums1.MergeFrom(other.SetTagEnums1);
    }
    if (other.GUID1.Length != 0) {
      GUID1 = other.GUID1;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognized tags are skipped and are not kept for later writes.
          input.SkipLastField();
          break;
        case 10: {
          // Creates the target before reading, so the first field 1 fills a new instance and any
          // later one merges into it.
          if (setTagEnums1_ == null) {
            setTagEnums1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          input.ReadMessage(setTagEnums1_);
          break;
        }
        case 18: {
          // Each occurrence of field 2 overwrites the id, so the last one in the stream wins.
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
