#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Six fields numbered 1 to 6; the scalar fields default to false and 0, and the message fields
  /// default to null.
  /// </summary>
  public sealed class WeightedListCoreDataContract : pb::IMessage<WeightedListCoreDataContract> {
    /// <summary>
    /// ParseFrom on this shared parser builds a fresh instance through the lambda and then runs
    /// MergeFrom(CodedInputStream), so the parameterless constructor must leave every field at its
    /// default.
    /// </summary>
    private static readonly pb::MessageParser<WeightedListCoreDataContract> _parser = new pb::MessageParser<WeightedListCoreDataContract>(() => new WeightedListCoreDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WeightedListCoreDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message by position in the file descriptor's message list; the index has to
      // match that position, or descriptor-driven code such as JsonFormatter describes the wrong
      // message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[425]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface implementation so code holding only an IMessage can still reach the
      // static descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WeightedListCoreDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WeightedListCoreDataContract(WeightedListCoreDataContract other) : this() {
      // Scalars are copied by value, while each nested message is cloned so the copy shares no
      // mutable object with other; a null stays null rather than becoming an empty message, which
      // keeps WriteTo and Equals treating it as absent.
      isReverse1_ = other.isReverse1_;
      UnderscoreType1 = other.underscoreType1_ != null ? other.UnderscoreType1.Clone() : null;
      RootWeights1 = other.rootWeights1_ != null ? other.RootWeights1.Clone() : null;
      ActiveWeights1 = other.activeWeights1_ != null ? other.ActiveWeights1.Clone() : null;
      Uses1 = other.uses1_ != null ? other.Uses1.Clone() : null;
      maxUses1_ = other.maxUses1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WeightedListCoreDataContract Clone() {
      // Delegates to the copy constructor, so a field added to the class must also be copied there
      // or clones will drop it.
      return new WeightedListCoreDataContract(this);
    }

    /// <summary>Field number for the "IsReverse1" field.</summary>
    public const int IsReverse1FieldNumber = 1;
    /// <summary>
    /// Field 1, written as a varint bool; false is the default and is never put on the wire.
    /// </summary>
    private bool isReverse1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsReverse1 {
      get { return isReverse1_; }
      set {
        isReverse1_ = value;
      }
    }

    /// <summary>Field number for the "UnderscoreType1" field.</summary>
    public const int UnderscoreType1FieldNumber = 2;
    /// <summary>
    /// The setter stores the given instance as is, without copying, so the caller and this message
    /// share it afterwards.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember underscoreType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember UnderscoreType1 {
      get { return underscoreType1_; }
      set {
        underscoreType1_ = value;
      }
    }

    /// <summary>Field number for the "RootWeights1" field.</summary>
    public const int RootWeights1FieldNumber = 3;
    /// <summary>
    /// Fields 3, 4 and 5 are independent FlattenedArray references; like field 2, their setters
    /// store the given instance directly, and null means the field is absent.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray rootWeights1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray RootWeights1 {
      get { return rootWeights1_; }
      set {
        rootWeights1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveWeights1" field.</summary>
    public const int ActiveWeights1FieldNumber = 4;
    private global::BattleTech.DataObjects.FlattenedArray activeWeights1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ActiveWeights1 {
      get { return activeWeights1_; }
      set {
        activeWeights1_ = value;
      }
    }

    /// <summary>Field number for the "Uses1" field.</summary>
    public const int Uses1FieldNumber = 5;
    private global::BattleTech.DataObjects.FlattenedArray uses1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray Uses1 {
      get { return uses1_; }
      set {
        uses1_ = value;
      }
    }

    /// <summary>Field number for the "MaxUses1" field.</summary>
    public const int MaxUses1FieldNumber = 6;
    /// <summary>
    /// Field 6, written as a varint; zero is the default and is skipped, and a negative value is
    /// sign-extended to a 10-byte varint.
    /// </summary>
    private int maxUses1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxUses1 {
      get { return maxUses1_; }
      set {
        maxUses1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns an object of any other type into null, which the typed overload then
      // rejects.
      return Equals(other as WeightedListCoreDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WeightedListCoreDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in declaration order, stopping at the first difference; nested
      // messages go through object.Equals, which treats two nulls as equal and otherwise calls the
      // nested type's Equals, so equality is by content, not reference.
      if (IsReverse1 != other.IsReverse1) return false;
      if (!object.Equals(UnderscoreType1, other.UnderscoreType1)) return false;
      if (!object.Equals(RootWeights1, other.RootWeights1)) return false;
      if (!object.Equals(ActiveWeights1, other.ActiveWeights1)) return false;
      if (!object.Equals(Uses1, other.Uses1)) return false;
      if (MaxUses1 != other.MaxUses1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields. With IsReverse1 true alone,
      // true.GetHashCode() is 1, so 1 ^ 1 gives 0; adding MaxUses1 = 5 then gives 0 ^ 5 = 5.
      int hash = 1;
      if (IsReverse1 != false) hash ^= IsReverse1.GetHashCode();
      if (underscoreType1_ != null) hash ^= UnderscoreType1.GetHashCode();
      if (rootWeights1_ != null) hash ^= RootWeights1.GetHashCode();
      if (activeWeights1_ != null) hash ^= ActiveWeights1.GetHashCode();
      if (uses1_ != null) hash ^= Uses1.GetHashCode();
      if (MaxUses1 != 0) hash ^= MaxUses1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for debugging, relying on the descriptor above.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is the field number shifted left three bits, OR'd with the wire type. For
      // example, 8 is 1<<3|0 (varint) and 18 is 2<<3|2 (length-delimited). Renumbering a field
      // means changing its tag here, in CalculateSize and in the read switch.
      if (IsReverse1 != false) {
        output.WriteRawTag(8);
        output.WriteBool(IsReverse1);
      }
      if (underscoreType1_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the nested message's size as a varint prefix and then its bytes, so
        // the nested CalculateSize must agree with its WriteTo.
        output.WriteMessage(UnderscoreType1);
      }
      if (rootWeights1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(RootWeights1);
      }
      if (activeWeights1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(ActiveWeights1);
      }
      if (uses1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Uses1);
      }
      if (MaxUses1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(MaxUses1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each leading 1 is the single tag byte, since field numbers up to 15 fit in one byte. For
      // example, IsReverse1 true with MaxUses1 = 300 gives (1 + 1) + (1 + 2) = 5, because 300
      // needs two varint bytes. The total must match WriteTo, or any enclosing message's length
      // prefix is wrong.
      int size = 0;
      if (IsReverse1 != false) {
        size += 1 + 1;
      }
      if (underscoreType1_ != null) {
        // ComputeMessageSize counts the varint length prefix plus the nested payload, so an empty
        // but non-null nested message still costs two bytes: the tag and a zero length.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnderscoreType1);
      }
      if (rootWeights1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RootWeights1);
      }
      if (activeWeights1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActiveWeights1);
      }
      if (uses1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Uses1);
      }
      if (MaxUses1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxUses1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WeightedListCoreDataContract other) {
      // A null source is a no-op.
      if (other == null) {
        return;
      }
      // Scalars are taken only when the source holds a non-default value, so merging cannot reset
      // IsReverse1 to false or MaxUses1 to 0. A target MaxUses1 of 3 stays 3 when other holds 0,
      // and becomes 7 when other holds 7.
      if (other.IsReverse1 != false) {
        IsReverse1 = other.IsReverse1;
      }
      // A missing nested message is created empty and then merged field by field rather than
      // replaced, so the instance held by other is never stored here.
      if (other.underscoreType1_ != null) {
        if (underscoreType1_ == null) {
          underscoreType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        UnderscoreType1.MergeFrom(other.UnderscoreType1);
      }
      if (other.rootWeights1_ != null) {
        if (rootWeights1_ == null) {
          rootWeights1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        RootWeights1.MergeFrom(other.RootWeights1);
      }
      if (other.activeWeights1_ != null) {
        if (activeWeights1_ == null) {
          activeWeights1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ActiveWeights1.MergeFrom(other.ActiveWeights1);
      }
      if (other.uses1_ != null) {
        if (uses1_ == null) {
          uses1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Uses1.MergeFrom(other.Uses1);
      }
      if (other.MaxUses1 != 0) {
        MaxUses1 = other.MaxUses1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not kept, so their data is lost if this message is
            // written back out.
            input.SkipLastField();
            break;
          case 8: {
            // If a scalar tag repeats, the last value read wins.
            IsReverse1 = input.ReadBool();
            break;
          }
          case 18: {
            // A message field that appears more than once is merged into the same instance instead
            // of being replaced. ReadMessage reads the length prefix and limits the nested parse
            // to that many bytes.
            if (underscoreType1_ == null) {
              underscoreType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(underscoreType1_);
            break;
          }
          case 26: {
            if (rootWeights1_ == null) {
              rootWeights1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(rootWeights1_);
            break;
          }
          case 34: {
            if (activeWeights1_ == null) {
              activeWeights1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(activeWeights1_);
            break;
          }
          case 42: {
            if (uses1_ == null) {
              uses1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(uses1_);
            break;
          }
          case 48: {
            MaxUses1 = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// One int field, I1, at field number 1, whose property is marked Obsolete.
  /// </summary>
  public sealed class TestReferenceDataContract : pb::IMessage<TestReferenceDataContract> {
    private static readonly pb::MessageParser<TestReferenceDataContract> _parser = new pb::MessageParser<TestReferenceDataContract>(() => new TestReferenceDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TestReferenceDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The same descriptor lookup as above; the four classes use consecutive indices from 425 to
      // 428, which must follow the message order in the descriptor.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[426]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestReferenceDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestReferenceDataContract(TestReferenceDataContract other) : this() {
      // Copies the backing field directly, which avoids touching the obsolete property.
      i1_ = other.i1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestReferenceDataContract Clone() {
      return new TestReferenceDataContract(this);
    }

    /// <summary>Field number for the "I1" field.</summary>
    public const int I1FieldNumber = 1;
    private int i1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int I1 {
      get { return i1_; }
      set {
        i1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TestReferenceDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TestReferenceDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (I1 != other.I1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A zero I1 leaves the hash at 1, the same as a default instance, which agrees with Equals
      // treating the two as equal.
      if (I1 != 0) hash ^= I1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 as a varint; a zero I1 writes nothing at all.
      if (I1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(I1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (I1 != 0) {
        // For example, I1 = 1 gives 1 + 1 = 2 bytes, while I1 = -1 gives 1 + 10 = 11 bytes because
        // negative int32 values are sign-extended.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(I1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TestReferenceDataContract other) {
      if (other == null) {
        return;
      }
      // As with the weighted list, a zero in the source cannot overwrite a non-zero I1 here.
      if (other.I1 != 0) {
        I1 = other.I1;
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
          case 8: {
            I1 = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Wraps one FlattenedArray at field number 1 behind an Obsolete property; null means absent.
  /// </summary>
  public sealed class ListOfByteArraysDataContract : pb::IMessage<ListOfByteArraysDataContract> {
    private static readonly pb::MessageParser<ListOfByteArraysDataContract> _parser = new pb::MessageParser<ListOfByteArraysDataContract>(() => new ListOfByteArraysDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ListOfByteArraysDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[427]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ListOfByteArraysDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ListOfByteArraysDataContract(ListOfByteArraysDataContract other) : this() {
      // Clones the nested array so the copy and the source never share it; a null source field
      // stays null.
      ListOfByteArrays1 = other.listOfByteArrays1_ != null ? other.ListOfByteArrays1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ListOfByteArraysDataContract Clone() {
      return new ListOfByteArraysDataContract(this);
    }

    /// <summary>Field number for the "ListOfByteArrays1" field.</summary>
    public const int ListOfByteArrays1FieldNumber = 1;
    private global::BattleTech.DataObjects.FlattenedArray listOfByteArrays1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ListOfByteArrays1 {
      get { return listOfByteArrays1_; }
      set {
        listOfByteArrays1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ListOfByteArraysDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ListOfByteArraysDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(ListOfByteArrays1, other.ListOfByteArrays1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A null field leaves the hash at 1; otherwise the nested array's own hash is folded in.
      if (listOfByteArrays1_ != null) hash ^= ListOfByteArrays1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (listOfByteArrays1_ != null) {
        // Tag 10 is field 1 with the length-delimited wire type, the encoding used for nested
        // messages.
        output.WriteRawTag(10);
        output.WriteMessage(ListOfByteArrays1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (listOfByteArrays1_ != null) {
        // One tag byte plus the length prefix and payload that ComputeMessageSize reports.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ListOfByteArrays1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ListOfByteArraysDataContract other) {
      if (other == null) {
        return;
      }
      // Merges into an existing or newly created array rather than taking other's reference.
      if (other.listOfByteArrays1_ != null) {
        if (listOfByteArrays1_ == null) {
          listOfByteArrays1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ListOfByteArrays1.MergeFrom(other.ListOfByteArrays1);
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
          // A repeated occurrence of field 1 merges into the same FlattenedArray instead of
          // replacing it.
          case 10: {
            if (listOfByteArrays1_ == null) {
              listOfByteArrays1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(listOfByteArrays1_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Holds one NestedClass at field number 1, with the same shape and wire handling as the
  /// byte-array container above.
  /// </summary>
  public sealed class StructContainerDataContract : pb::IMessage<StructContainerDataContract> {
    private static readonly pb::MessageParser<StructContainerDataContract> _parser = new pb::MessageParser<StructContainerDataContract>(() => new StructContainerDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StructContainerDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[428]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StructContainerDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StructContainerDataContract(StructContainerDataContract other) : this() {
      // Deep-copies the nested value through its Clone, leaving null as null.
      Def1 = other.def1_ != null ? other.Def1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StructContainerDataContract Clone() {
      return new StructContainerDataContract(this);
    }

    /// <summary>Field number for the "Def1" field.</summary>
    public const int Def1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass def1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass Def1 {
      get { return def1_; }
      set {
        def1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as StructContainerDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StructContainerDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Delegates to NestedClass equality through object.Equals, so two absent values compare
      // equal and a null never equals an empty instance.
      if (!object.Equals(Def1, other.Def1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (def1_ != null) hash ^= Def1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (def1_ != null) {
        // Written only when present, as tag 10 followed by the length-prefixed nested bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Def1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (def1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Def1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(StructContainerDataContract other) {
      if (other == null) {
        return;
      }
      if (other.def1_ != null) {
        if (def1_ == null) {
          // The nested instance is created empty before merging, so other's instance is never
          // stored.
          def1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Def1.MergeFrom(other.Def1);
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
          // Reuses any instance already present, so repeated field 1 data accumulates into one
          // NestedClass.
          case 10: {
            if (def1_ == null) {
              def1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(def1_);
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
