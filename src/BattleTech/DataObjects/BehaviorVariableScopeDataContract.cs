/*
 * Holds one message with two nested-message fields, a string and a byte block, and converts it to
 * and from the protobuf wire format through Google.Protobuf's IMessage contract. Parser makes
 * empty instances that MergeFrom(CodedInputStream) fills tag by tag. WriteTo emits the same tags
 * in field-number order, and CalculateSize must count exactly the bytes WriteTo writes. The nested
 * messages stay null until they are set or read. The string and bytes default to empty and are
 * left off the wire while empty. Clone, Equals, GetHashCode and both MergeFrom overloads all treat
 * null and empty as unset.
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
    public sealed partial class BehaviorVariableScopeDataContract : pb::IMessage<BehaviorVariableScopeDataContract> {
      /// <summary>
      /// One static parser whose factory makes a fresh empty instance for every parse, which
      /// ParseFrom then fills through MergeFrom(CodedInputStream).
      /// </summary>
      private static readonly pb::MessageParser<BehaviorVariableScopeDataContract> _parser = new pb::MessageParser<BehaviorVariableScopeDataContract>(() => new BehaviorVariableScopeDataContract());
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<BehaviorVariableScopeDataContract> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::Reflection.MessageDescriptor Descriptor {
        // Looks the schema up by position in the DataObjectsReflection descriptor's message list.
        // The index must match this message's place there, or reflection and JSON output would
        // describe another message's fields.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[545]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public BehaviorVariableScopeDataContract() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public BehaviorVariableScopeDataContract(BehaviorVariableScopeDataContract other) : this() {
        // Each nested message gets its own Clone() copy and null stays null. The string and
        // ByteString are immutable, so sharing their references is enough.
        MagicKnowledgeTargetGUIDs1 = other.magicKnowledgeTargetGUIDs1_ != null ? other.MagicKnowledgeTargetGUIDs1.Clone() : null;
        SerializableMagicKnowledgeTagSets1 = other.serializableMagicKnowledgeTagSets1_ != null ? other.SerializableMagicKnowledgeTagSets1.Clone() : null;
        gUID1_ = other.gUID1_;
        internalRefContainerBytes1_ = other.internalRefContainerBytes1_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public BehaviorVariableScopeDataContract Clone() {
        return new BehaviorVariableScopeDataContract(this);
      }

      /// <summary>Field number for the "MagicKnowledgeTargetGUIDs1" field.</summary>
      public const int MagicKnowledgeTargetGUIDs1FieldNumber = 1;
      /// <summary>
      /// Null means absent: WriteTo, CalculateSize and GetHashCode skip it, and both MergeFrom
      /// overloads create an instance only when the source carries the field.
      /// </summary>
      private global::BattleTech.DataObjects.FlattenedArray magicKnowledgeTargetGUIDs1_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public global::BattleTech.DataObjects.FlattenedArray MagicKnowledgeTargetGUIDs1 {
        get { return magicKnowledgeTargetGUIDs1_; }
        set {
          magicKnowledgeTargetGUIDs1_ = value;
        }
      }

      /// <summary>Field number for the "SerializableMagicKnowledgeTagSets1" field.</summary>
      public const int SerializableMagicKnowledgeTagSets1FieldNumber = 2;
      /// <summary>
      /// Marked obsolete, so callers get compiler warnings, yet it is still copied, compared,
      /// merged and serialized as field 2.
      /// </summary>
      private global::BattleTech.DataObjects.NestedClass serializableMagicKnowledgeTagSets1_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.ObsoleteAttribute]
      public global::BattleTech.DataObjects.NestedClass SerializableMagicKnowledgeTagSets1 {
        get { return serializableMagicKnowledgeTagSets1_; }
        set {
          serializableMagicKnowledgeTagSets1_ = value;
        }
      }

      /// <summary>Field number for the "GUID1" field.</summary>
      public const int GUID1FieldNumber = 3;
      private string gUID1_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string GUID1 {
        get { return gUID1_; }
        set {
          // CheckNotNull throws on null, so the field is never null and "unset" is always the
          // empty string.
          gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "InternalRefContainerBytes1" field.</summary>
      public const int InternalRefContainerBytes1FieldNumber = 4;
      /// <summary>
      /// Starts as ByteString.Empty, and the setter refuses null, so the Length checks below never
      /// meet a null reference.
      /// </summary>
      private pb::ByteString internalRefContainerBytes1_ = pb::ByteString.Empty;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.ObsoleteAttribute]
      public pb::ByteString InternalRefContainerBytes1 {
        get { return internalRefContainerBytes1_; }
        set {
          internalRefContainerBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as BehaviorVariableScopeDataContract);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(BehaviorVariableScopeDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Nested messages compare through their own Equals. Two nulls match, but null against an
        // empty instance does not.
        if (!object.Equals(MagicKnowledgeTargetGUIDs1, other.MagicKnowledgeTargetGUIDs1)) return false;
        if (!object.Equals(SerializableMagicKnowledgeTagSets1, other.SerializableMagicKnowledgeTagSets1)) return false;
        if (GUID1 != other.GUID1) return false;
        // ByteString's == compares contents, so two separately read blocks with the same bytes are
        // equal.
        if (InternalRefContainerBytes1 != other.InternalRefContainerBytes1) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        // Starts at 1 and XORs in only non-default fields, so a fresh instance hashes to 1.
        int hash = 1;
        if (magicKnowledgeTargetGUIDs1_ != null) hash ^= MagicKnowledgeTargetGUIDs1.GetHashCode();
        if (serializableMagicKnowledgeTagSets1_ != null) hash ^= SerializableMagicKnowledgeTagSets1.GetHashCode();
        if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
        if (InternalRefContainerBytes1.Length != 0) hash ^= InternalRefContainerBytes1.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
        // Each tag is (field number << 3) | wire type. Here 10, 18, 26 and 34 are fields 1 to 4,
        // all with wire type 2, which is length-delimited.
        if (magicKnowledgeTargetGUIDs1_ != null) {
          output.WriteRawTag(10);
          output.WriteMessage(MagicKnowledgeTargetGUIDs1);
        }
        if (serializableMagicKnowledgeTagSets1_ != null) {
          output.WriteRawTag(18);
          output.WriteMessage(SerializableMagicKnowledgeTagSets1);
        }
        if (GUID1.Length != 0) {
          output.WriteRawTag(26);
          output.WriteString(GUID1);
        }
        if (InternalRefContainerBytes1.Length != 0) {
          output.WriteRawTag(34);
          output.WriteBytes(InternalRefContainerBytes1);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        // Each present field adds one tag byte plus its payload. For GUID1 "abc",
        // ComputeStringSize gives 1 length byte plus 3 bytes, so the field adds 5.
        int size = 0;
        if (magicKnowledgeTargetGUIDs1_ != null) {
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(MagicKnowledgeTargetGUIDs1);
        }
        if (serializableMagicKnowledgeTagSets1_ != null) {
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializableMagicKnowledgeTagSets1);
        }
        if (GUID1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
        }
        if (InternalRefContainerBytes1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeBytesSize(InternalRefContainerBytes1);
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(BehaviorVariableScopeDataContract other) {
        if (other == null) {
          return;
        }
        // A nested message is merged into any existing instance rather than replaced, so its inner
        // fields that other leaves unset keep their values here.
        if (other.magicKnowledgeTargetGUIDs1_ != null) {
          if (magicKnowledgeTargetGUIDs1_ == null) {
            magicKnowledgeTargetGUIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          MagicKnowledgeTargetGUIDs1.MergeFrom(other.MagicKnowledgeTargetGUIDs1);
        }
        if (other.serializableMagicKnowledgeTagSets1_ != null) {
          if (serializableMagicKnowledgeTagSets1_ == null) {
            serializableMagicKnowledgeTagSets1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          SerializableMagicKnowledgeTagSets1.MergeFrom(other.SerializableMagicKnowledgeTagSets1);
        }
        // Empty values in other count as unset, so a merge can never clear GUID1 or the bytes back
        // to empty.
        if (other.GUID1.Length != 0) {
          GUID1 = other.GUID1;
        }
        if (other.InternalRefContainerBytes1.Length != 0) {
          InternalRefContainerBytes1 = other.InternalRefContainerBytes1;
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
              // Any tag not listed below is skipped, including a known field number arriving with
              // a different wire type.
              input.SkipLastField();
              break;
            case 10: {
              if (magicKnowledgeTargetGUIDs1_ == null) {
                magicKnowledgeTargetGUIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
              }
              // A second occurrence of field 1 in the stream merges into the instance already read
              // instead of replacing it.
              input.ReadMessage(magicKnowledgeTargetGUIDs1_);
              break;
            }
            case 18: {
              if (serializableMagicKnowledgeTagSets1_ == null) {
                serializableMagicKnowledgeTagSets1_ = new global::BattleTech.DataObjects.NestedClass();
              }
              input.ReadMessage(serializableMagicKnowledgeTagSets1_);
              break;
            }
            case 26: {
              // A later occurrence of a string or bytes field overwrites the earlier one, so the
              // last value in the stream wins.
              GUID1 = input.ReadString();
              break;
            }
            case 34: {
              InternalRefContainerBytes1 = input.ReadBytes();
              break;
            }
          }
        }
      }
    }
    #endregion
}
