/*
 * Holds one default-value record: an optional nested Type1 message, a GUID1 string and four value
 * slots (float, int, bool, string). It converts the record to and from the protobuf wire format.
 * Parser creates empty instances for MergeFrom(CodedInputStream) to fill. WriteTo and
 * CalculateSize must agree byte for byte. Zero, false and empty string are the defaults, and every
 * method treats them as unset: they are not written, not hashed and never copied over another
 * value by MergeFrom.
 */
using pb = global::Google.Protobuf;
using gcs = global::System.Collections.Generic;
using sd = global::System.Diagnostics;
using st = global::System;
using st13 = global::System.IO;
using scg = global::System.Collections.Generic;
using sc = global::System.Collections;

namespace BattleTech.DataObjects {

    #region Messages
    public sealed partial class DefaultBehaviorVariableValueDataContract : pb::IMessage<DefaultBehaviorVariableValueDataContract> {
      private static readonly pb::MessageParser<DefaultBehaviorVariableValueDataContract> _parser = new pb::MessageParser<DefaultBehaviorVariableValueDataContract>(() => new DefaultBehaviorVariableValueDataContract());
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<DefaultBehaviorVariableValueDataContract> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::Reflection.MessageDescriptor Descriptor {
        // Schema lookup by position in the shared descriptor's message list. The index has to
        // match this message's place there.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[542]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public DefaultBehaviorVariableValueDataContract() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public DefaultBehaviorVariableValueDataContract(DefaultBehaviorVariableValueDataContract other) : this() {
        // Only Type1 is a message and gets its own Clone(). The other five fields are values or
        // immutable strings, so copying them directly is enough.
        Type1 = other.type1_ != null ? other.Type1.Clone() : null;
        gUID1_ = other.gUID1_;
        floatVal1_ = other.floatVal1_;
        intVal1_ = other.intVal1_;
        boolVal1_ = other.boolVal1_;
        stringVal1_ = other.stringVal1_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public DefaultBehaviorVariableValueDataContract Clone() {
        return new DefaultBehaviorVariableValueDataContract(this);
      }

      /// <summary>Field number for the "Type1" field.</summary>
      public const int Type1FieldNumber = 1;
      /// <summary>
      /// Null means absent: it is not written or hashed, and MergeFrom creates it only when the
      /// source has one.
      /// </summary>
      private global::BattleTech.DataObjects.EnumMember type1_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::BattleTech.DataObjects.EnumMember Type1 {
        get { return type1_; }
        set {
          type1_ = value;
        }
      }

      /// <summary>Field number for the "GUID1" field.</summary>
      public const int GUID1FieldNumber = 2;
      private string gUID1_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string GUID1 {
        get { return gUID1_; }
        set {
          // CheckNotNull throws on null, so GUID1 and StringVal1 are never null, and their Length
          // checks below are safe to call.
          gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "FloatVal1" field.</summary>
      public const int FloatVal1FieldNumber = 3;
      /// <summary>
      /// 0F is the default and counts as unset. A stored 0 is not written, so a reader sees it as
      /// never set. -0F also equals 0F and is treated the same way.
      /// </summary>
      private float floatVal1_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public float FloatVal1 {
        get { return floatVal1_; }
        set {
          floatVal1_ = value;
        }
      }

      /// <summary>Field number for the "IntVal1" field.</summary>
      public const int IntVal1FieldNumber = 4;
      private int intVal1_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int IntVal1 {
        get { return intVal1_; }
        set {
          intVal1_ = value;
        }
      }

      /// <summary>Field number for the "BoolVal1" field.</summary>
      public const int BoolVal1FieldNumber = 5;
      private bool boolVal1_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool BoolVal1 {
        get { return boolVal1_; }
        set {
          boolVal1_ = value;
        }
      }

      /// <summary>Field number for the "StringVal1" field.</summary>
      public const int StringVal1FieldNumber = 6;
      private string stringVal1_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string StringVal1 {
        get { return stringVal1_; }
        set {
          stringVal1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as DefaultBehaviorVariableValueDataContract);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(DefaultBehaviorVariableValueDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // object.Equals lets two null Type1 values match but treats null and an empty instance as
        // different.
        if (!object.Equals(Type1, other.Type1)) return false;
        if (GUID1 != other.GUID1) return false;
        // Float != is false whenever either side is NaN, so two separate instances both holding
        // NaN are not Equal. Only the reference check above makes an instance equal to itself in
        // that case.
        if (FloatVal1 != other.FloatVal1) return false;
        if (IntVal1 != other.IntVal1) return false;
        if (BoolVal1 != other.BoolVal1) return false;
        if (StringVal1 != other.StringVal1) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        // Starts at 1 and XORs in only the non-default fields, which keeps equal instances hashing
        // alike. A fresh instance hashes to 1.
        int hash = 1;
        if (type1_ != null) hash ^= Type1.GetHashCode();
        if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
        if (FloatVal1 != 0F) hash ^= FloatVal1.GetHashCode();
        if (IntVal1 != 0) hash ^= IntVal1.GetHashCode();
        if (BoolVal1 != false) hash ^= BoolVal1.GetHashCode();
        if (StringVal1.Length != 0) hash ^= StringVal1.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
        // Tags are (field << 3) | wire type. 10 and 18 are fields 1 and 2 as length-delimited, 29
        // is field 3 as fixed 32-bit, 32 and 40 are fields 4 and 5 as varints, and 50 is field 6
        // as length-delimited.
        if (type1_ != null) {
          output.WriteRawTag(10);
          output.WriteMessage(Type1);
        }
        if (GUID1.Length != 0) {
          output.WriteRawTag(18);
          output.WriteString(GUID1);
        }
        if (FloatVal1 != 0F) {
          output.WriteRawTag(29);
          output.WriteFloat(FloatVal1);
        }
        if (IntVal1 != 0) {
          output.WriteRawTag(32);
          output.WriteInt32(IntVal1);
        }
        if (BoolVal1 != false) {
          output.WriteRawTag(40);
          output.WriteBool(BoolVal1);
        }
        if (StringVal1.Length != 0) {
          output.WriteRawTag(50);
          output.WriteString(StringVal1);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        if (type1_ != null) {
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type1);
        }
        if (GUID1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
        }
        if (FloatVal1 != 0F) {
          // A float is always 4 fixed bytes after its 1-byte tag, so the field costs 5.
          size += 1 + 4;
        }
        if (IntVal1 != 0) {
          // ComputeInt32Size gives the varint length. 300 takes 2 bytes, so 3 with the tag. Any
          // negative value is sign-extended to 10 bytes, so 11.
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(IntVal1);
        }
        if (BoolVal1 != false) {
          // One tag byte plus one byte for the varint 1, since only true is ever written.
          size += 1 + 1;
        }
        if (StringVal1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(StringVal1);
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(DefaultBehaviorVariableValueDataContract other) {
        if (other == null) {
          return;
        }
        // Type1 is merged into any existing instance, creating one first if needed, rather than
        // replaced.
        if (other.type1_ != null) {
          if (type1_ == null) {
            type1_ = new global::BattleTech.DataObjects.EnumMember();
          }
          Type1.MergeFrom(other.Type1);
        }
        if (other.GUID1.Length != 0) {
          GUID1 = other.GUID1;
        }
        // Only non-default values overwrite. Merging a source with FloatVal1 0 or BoolVal1 false
        // leaves the current values in place.
        if (other.FloatVal1 != 0F) {
          FloatVal1 = other.FloatVal1;
        }
        if (other.IntVal1 != 0) {
          IntVal1 = other.IntVal1;
        }
        if (other.BoolVal1 != false) {
          BoolVal1 = other.BoolVal1;
        }
        if (other.StringVal1.Length != 0) {
          StringVal1 = other.StringVal1;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // Runs until ReadTag returns 0 at the end of the input or length limit.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Unrecognized tags are skipped. This includes a known field arriving with another
              // wire type, which makes a tag value not listed below.
              input.SkipLastField();
              break;
            case 10: {
              if (type1_ == null) {
                type1_ = new global::BattleTech.DataObjects.EnumMember();
              }
              input.ReadMessage(type1_);
              break;
            }
            case 18: {
              GUID1 = input.ReadString();
              break;
            }
            case 29: {
              // Reads the 4 fixed bytes announced by tag 29. A repeated occurrence overwrites, so
              // the last one wins.
              FloatVal1 = input.ReadFloat();
              break;
            }
            case 32: {
              IntVal1 = input.ReadInt32();
              break;
            }
            case 40: {
              BoolVal1 = input.ReadBool();
              break;
            }
            case 50: {
              StringVal1 = input.ReadString();
              break;
            }
          }
        }
      }
    }
    #endregion
}
