/*
 * Holds an action record made of an EnumMember, two strings and a FlattenedArray, and converts it
 * to and from protobuf binary form. Bytes enter through Parser or MergeFrom(CodedInputStream) and
 * leave through CalculateSize then WriteTo, with both sides keyed by the same field tags.
 * Non-empty strings and non-null nested messages count as set. Serialization, hashing and merging
 * skip empty strings and nulls, so after a round trip an unset field and a default one cannot be
 * told apart.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class SimGameResultActionDataContract : pb::IMessage<SimGameResultActionDataContract> {
    /// <summary>
    /// The factory gives each parse a fresh empty instance.
    /// </summary>
    private static readonly pb::MessageParser<SimGameResultActionDataContract> _parser = new pb::MessageParser<SimGameResultActionDataContract>(() => new SimGameResultActionDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameResultActionDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The position in the reflection file's message list must match this type's place there, or
      // descriptor-based code such as ToString would see the wrong fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[444]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameResultActionDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameResultActionDataContract(SimGameResultActionDataContract other) : this() {
      // Both strings copy by reference, which is harmless because strings are immutable. The
      // nested fields are set to what their own Clone returns, or stay null when absent.
      Type1 = other.type1_ != null ? other.Type1.Clone() : null;
      value1_ = other.value1_;
      valueConstant1_ = other.valueConstant1_;
      AdditionalValues1 = other.additionalValues1_ != null ? other.AdditionalValues1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameResultActionDataContract Clone() {
      return new SimGameResultActionDataContract(this);
    }

    /// <summary>Field number for the "type1" field.</summary>
    public const int Type1FieldNumber = 1;
    private global::BattleTech.DataObjects.EnumMember type1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Type1 {
      get { return type1_; }
      set {
        type1_ = value;
      }
    }

    /// <summary>Field number for the "value1" field.</summary>
    public const int Value1FieldNumber = 2;
    /// <summary>
    /// Starts as "" so the Length tests never meet null.
    /// </summary>
    private string value1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Value1 {
      get { return value1_; }
      set {
        // CheckNotNull throws on null, keeping Value1 non-null for every Length test in this
        // class.
        value1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "valueConstant1" field.</summary>
    public const int ValueConstant1FieldNumber = 3;
    /// <summary>
    /// Starts as "" with the same non-null invariant as value1_.
    /// </summary>
    private string valueConstant1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ValueConstant1 {
      get { return valueConstant1_; }
      set {
        // A null value is rejected here, just as in Value1's setter.
        valueConstant1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "additionalValues1" field.</summary>
    public const int AdditionalValues1FieldNumber = 4;
    /// <summary>
    /// Null means the field is absent and is skipped by WriteTo, CalculateSize and GetHashCode.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray additionalValues1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray AdditionalValues1 {
      get { return additionalValues1_; }
      set {
        additionalValues1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SimGameResultActionDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameResultActionDataContract other) {
      // Null is never equal; the same reference is equal without comparing fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Type1, other.Type1)) return false;
      // The strings compare by value, so two instances with equal text but different string
      // objects are equal.
      if (Value1 != other.Value1) return false;
      if (ValueConstant1 != other.ValueConstant1) return false;
      if (!object.Equals(AdditionalValues1, other.AdditionalValues1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR over non-default fields, starting at 1. With only Value1 set, the result is 1 ^
      // Value1.GetHashCode().
      int hash = 1;
      if (type1_ != null) hash ^= Type1.GetHashCode();
      if (Value1.Length != 0) hash ^= Value1.GetHashCode();
      if (ValueConstant1.Length != 0) hash ^= ValueConstant1.GetHashCode();
      if (additionalValues1_ != null) hash ^= AdditionalValues1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags 10, 18, 26 and 34 are fields 1 to 4 with wire type 2, which covers both nested
      // messages and strings. Default fields are left out entirely.
      if (type1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Type1);
      }
      if (Value1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Value1);
      }
      if (ValueConstant1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ValueConstant1);
      }
      if (additionalValues1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(AdditionalValues1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field adds one tag byte plus its length-prefixed payload. For example, Value1
      // = "abc" with every other field default gives 1 + (1 + 3) = 5, and an all-default instance
      // gives 0.
      int size = 0;
      if (type1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type1);
      }
      if (Value1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Value1);
      }
      if (ValueConstant1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ValueConstant1);
      }
      if (additionalValues1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdditionalValues1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SimGameResultActionDataContract other) {
      // Merging from null does nothing.
      if (other == null) {
        return;
      }
      // Type1 is merged into rather than replaced, and an empty target is created first when this
      // side has none.
      if (other.type1_ != null) {
        if (type1_ == null) {
          Type1 = new global::BattleTech.DataObjects.EnumMember();
        }
        Type1.MergeFrom(other.Type1);
      }
      // Each string is copied only when the source's is non-empty, so a merge can set it but never
      // clear it.
      if (other.Value1.Length != 0) {
        Value1 = other.Value1;
      }
      if (other.ValueConstant1.Length != 0) {
        ValueConstant1 = other.ValueConstant1;
      }
      // AdditionalValues1 is combined with the source's through its own MergeFrom, not swapped for
      // it.
      if (other.additionalValues1_ != null) {
        if (additionalValues1_ == null) {
          AdditionalValues1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AdditionalValues1.MergeFrom(other.AdditionalValues1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop runs until ReadTag returns 0 at the end of the input or the current length limit.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // An unrecognised tag, or a known field number with another wire type, is skipped and
          // its data is dropped.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If Type1 appears more than once, each occurrence is merged into this same instance.
            if (type1_ == null) {
              Type1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(type1_);
            break;
          }
          case 18: {
            // If a string appears more than once, the last occurrence wins.
            Value1 = input.ReadString();
            break;
          }
          case 26: {
            ValueConstant1 = input.ReadString();
            break;
          }
          case 34: {
            // An existing AdditionalValues1 is reused, so earlier contents are merged with later
            // occurrences rather than discarded.
            if (additionalValues1_ == null) {
              AdditionalValues1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(additionalValues1_);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
