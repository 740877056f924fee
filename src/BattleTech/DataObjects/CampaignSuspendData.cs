/*
 * Defines four protocol buffer message classes on Google.Protobuf, each holding a few optional
 * sub-message fields (plus one bool in DialogResultDataContract) that are written to and read from
 * the protobuf wire format. Every class follows one pattern: a static parser and descriptor, a
 * copy constructor behind Clone, value equality and hashing over the fields, and WriteTo,
 * CalculateSize and two MergeFrom overloads that must all agree on the same tag for each field
 * number. A sub-message left null, or a bool left false, counts as absent and is neither written
 * nor counted in the size. Reading merges into sub-messages already held rather than replacing
 * them.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

	#region Messages
	/// <summary>
	/// Holds five optional fields: NestedClass sub-messages in fields 1, 3, 4 and 5 and a bool in
	/// field 2; a new instance has all four references null and the bool false.
	/// </summary>
	public sealed class DialogResultDataContract : pb::IMessage<DialogResultDataContract>
	{
		/// <summary>
		/// Shared parser whose factory yields an empty instance, which parsing then fills through
		/// MergeFrom(CodedInputStream).
		/// </summary>
		private static readonly pb::MessageParser<DialogResultDataContract> _parser = new pb::MessageParser<DialogResultDataContract>(() => new DialogResultDataContract());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<DialogResultDataContract> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			// Index 80 is this message's position in the reflection descriptor's list of message
			// types; it has to match that list, or reflection and JSON formatting would describe
			// another message's layout.
			get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[80]; }
		}

		/// <summary>
		/// Explicit IMessage implementation so code holding only the interface reaches the same
		/// static descriptor.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public DialogResultDataContract() {
		}

		/// <summary>
		/// Calls Clone on each non-null sub-message so the copy does not hold the same references
		/// as other; null stays null and the bool is copied by value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public DialogResultDataContract(DialogResultDataContract other) : this() {
			dialogueRef1_ = other.dialogueRef1_ != null ? other.dialogueRef1_.Clone() : null;
			isInterrupt1_ = other.isInterrupt1_;
			transmissionList1_ = other.transmissionList1_ != null ? other.transmissionList1_.Clone() : null;
			messageMemory1_ = other.messageMemory1_ != null ? other.messageMemory1_.Clone() : null;
			dialogueSequenceRef1_ = other.dialogueSequenceRef1_ != null ? other.dialogueSequenceRef1_.Clone() : null;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public DialogResultDataContract Clone() {
			return new DialogResultDataContract(this);
		}

		/// <summary>Field number for the "DialogueRef1" field.</summary>
		public const int DialogueRef1FieldNumber = 1;
		/// <summary>
		/// Null means the field is absent; the setter stores null without a check, and WriteTo,
		/// CalculateSize and GetHashCode then skip the field.
		/// </summary>
		private global::BattleTech.DataObjects.NestedClass dialogueRef1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass DialogueRef1 {
			get { return dialogueRef1_; }
			set {
				dialogueRef1_ = value;
			}
		}

		/// <summary>Field number for the "IsInterrupt1" field.</summary>
		public const int IsInterrupt1FieldNumber = 2;
		/// <summary>
		/// False is the protobuf default and counts as unset: it is never written, so after a round
		/// trip a false value cannot be told apart from a missing one.
		/// </summary>
		private bool isInterrupt1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool IsInterrupt1 {
			get { return isInterrupt1_; }
			set {
				isInterrupt1_ = value;
			}
		}

		/// <summary>Field number for the "TransmissionList1" field.</summary>
		public const int TransmissionList1FieldNumber = 3;
		private global::BattleTech.DataObjects.NestedClass transmissionList1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass TransmissionList1 {
			get { return transmissionList1_; }
			set {
				transmissionList1_ = value;
			}
		}

		/// <summary>Field number for the "MessageMemory1" field.</summary>
		public const int MessageMemory1FieldNumber = 4;
		private global::BattleTech.DataObjects.NestedClass messageMemory1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
			get { return messageMemory1_; }
			set {
				messageMemory1_ = value;
			}
		}

		/// <summary>Field number for the "DialogueSequenceRef1" field.</summary>
		public const int DialogueSequenceRef1FieldNumber = 5;
		private global::BattleTech.DataObjects.NestedClass dialogueSequenceRef1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass DialogueSequenceRef1 {
			get { return dialogueSequenceRef1_; }
			set {
				dialogueSequenceRef1_ = value;
			}
		}

		/// <summary>
		/// The as cast turns null or any other type into null, for which the typed overload returns
		/// false.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other) {
			return Equals(other as DialogResultDataContract);
		}

		/// <summary>
		/// Checks null and identity first, then compares field by field; object.Equals treats two
		/// null sub-messages as equal, a null against a non-null one as unequal, and otherwise
		/// defers to the sub-message's own Equals.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(DialogResultDataContract other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (!object.Equals(DialogueRef1, other.DialogueRef1)) return false;
			if (IsInterrupt1 != other.IsInterrupt1) return false;
			if (!object.Equals(TransmissionList1, other.TransmissionList1)) return false;
			if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
			if (!object.Equals(DialogueSequenceRef1, other.DialogueSequenceRef1)) return false;
			return true;
		}

		/// <summary>
		/// Starts from 1 and XORs in the hash of each set field; unset fields leave it unchanged,
		/// so an empty message hashes to 1, consistent with Equals treating all empty instances as
		/// equal.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode() {
			int hash = 1;
			if (dialogueRef1_ != null) hash ^= DialogueRef1.GetHashCode();
			if (IsInterrupt1 != false) hash ^= IsInterrupt1.GetHashCode();
			if (transmissionList1_ != null) hash ^= TransmissionList1.GetHashCode();
			if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
			if (dialogueSequenceRef1_ != null) hash ^= DialogueSequenceRef1.GetHashCode();
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		/// <summary>
		/// Writes fields in ascending field-number order, each preceded by its tag, the field
		/// number shifted left three bits ORed with the wire type: field 1 length-delimited gives
		/// 1*8+2 = 10, the bool in field 2 as a varint gives 2*8+0 = 16, and fields 3, 4 and 5 give
		/// 26, 34 and 42.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			if (dialogueRef1_ != null) {
				output.WriteRawTag(10);
				output.WriteMessage(DialogueRef1);
			}
			if (IsInterrupt1 != false) {
				output.WriteRawTag(16);
				output.WriteBool(IsInterrupt1);
			}
			if (transmissionList1_ != null) {
				output.WriteRawTag(26);
				output.WriteMessage(TransmissionList1);
			}
			if (messageMemory1_ != null) {
				output.WriteRawTag(34);
				output.WriteMessage(MessageMemory1);
			}
			if (dialogueSequenceRef1_ != null) {
				output.WriteRawTag(42);
				output.WriteMessage(DialogueSequenceRef1);
			}
		}

		/// <summary>
		/// Must count exactly the bytes WriteTo emits; every tag fits in one byte because all field
		/// numbers here are below 16, and ComputeMessageSize includes the length prefix as well as
		/// the body.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (dialogueRef1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(DialogueRef1);
			}
			if (IsInterrupt1 != false) {
				// One tag byte plus one byte for the bool, which is only written when true and
				// then encodes as the varint 1.
				size += 1 + 1;
			}
			if (transmissionList1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(TransmissionList1);
			}
			if (messageMemory1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
			}
			if (dialogueSequenceRef1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(DialogueSequenceRef1);
			}
			return size;
		}

		/// <summary>
		/// Merges rather than assigns: a sub-message set in other is merged into the instance held
		/// here, created empty first if absent, so fields already set here survive unless other
		/// sets them; a null other is a no-op.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(DialogResultDataContract other) {
			if (other == null) {
				return;
			}
			if (other.dialogueRef1_ != null) {
				if (dialogueRef1_ == null) {
					DialogueRef1 = new global::BattleTech.DataObjects.NestedClass();
				}
				DialogueRef1.MergeFrom(other.DialogueRef1);
			}
			// A false in other is indistinguishable from unset, so it never clears a true already
			// held here.
			if (other.IsInterrupt1 != false) {
				IsInterrupt1 = other.IsInterrupt1;
			}
			if (other.transmissionList1_ != null) {
				if (transmissionList1_ == null) {
					TransmissionList1 = new global::BattleTech.DataObjects.NestedClass();
				}
				TransmissionList1.MergeFrom(other.TransmissionList1);
			}
			if (other.messageMemory1_ != null) {
				if (messageMemory1_ == null) {
					MessageMemory1 = new global::BattleTech.DataObjects.NestedClass();
				}
				MessageMemory1.MergeFrom(other.MessageMemory1);
			}
			if (other.dialogueSequenceRef1_ != null) {
				if (dialogueSequenceRef1_ == null) {
					DialogueSequenceRef1 = new global::BattleTech.DataObjects.NestedClass();
				}
				DialogueSequenceRef1.MergeFrom(other.DialogueSequenceRef1);
			}
		}

		/// <summary>
		/// Reads tags until ReadTag returns 0 at the end of the input; each case must match the tag
		/// WriteTo emits for that field.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						// Unknown tags, including a known field number arriving with a different
						// wire type, are skipped and their data dropped, so it is absent from the
						// next WriteTo.
						input.SkipLastField();
						break;
					case 10: {
						// A repeated occurrence of the same field merges into the instance already
						// read instead of replacing it, as the protobuf format requires for
						// message fields.
						if (dialogueRef1_ == null) {
							DialogueRef1 = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(DialogueRef1);
						break;
					}
					case 16: {
						// For the bool, the last value read wins.
						IsInterrupt1 = input.ReadBool();
						break;
					}
					case 26: {
						if (transmissionList1_ == null) {
							TransmissionList1 = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(TransmissionList1);
						break;
					}
					case 34: {
						if (messageMemory1_ == null) {
							MessageMemory1 = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(MessageMemory1);
						break;
					}
					case 42: {
						if (dialogueSequenceRef1_ == null) {
							DialogueSequenceRef1 = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(DialogueSequenceRef1);
						break;
					}
				}
			}
		}

	}

	/// <summary>
	/// Wraps a single optional NestedClass sub-message in field 1; with that field null the message
	/// is empty and serialises to zero bytes.
	/// </summary>
	public sealed class HACK_ActivateChunkResultDataContract : pb::IMessage<HACK_ActivateChunkResultDataContract>
	{
		private static readonly pb::MessageParser<HACK_ActivateChunkResultDataContract> _parser = new pb::MessageParser<HACK_ActivateChunkResultDataContract>(() => new HACK_ActivateChunkResultDataContract());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<HACK_ActivateChunkResultDataContract> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			// Index 81 must be this message's position in the descriptor's message type list,
			// right after DialogResultDataContract at 80.
			get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[81]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public HACK_ActivateChunkResultDataContract() {
		}

		/// <summary>
		/// Clones the sub-message when present, so the copy does not share that reference with
		/// other.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public HACK_ActivateChunkResultDataContract(HACK_ActivateChunkResultDataContract other) : this() {
			encounterChunk1_ = other.encounterChunk1_ != null ? other.encounterChunk1_.Clone() : null;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public HACK_ActivateChunkResultDataContract Clone() {
			return new HACK_ActivateChunkResultDataContract(this);
		}

		/// <summary>Field number for the "EncounterChunk1" field.</summary>
		public const int EncounterChunk1FieldNumber = 1;
		/// <summary>
		/// Null means absent; it is then skipped by WriteTo, CalculateSize, GetHashCode and
		/// MergeFrom.
		/// </summary>
		private global::BattleTech.DataObjects.NestedClass encounterChunk1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass EncounterChunk1 {
			get { return encounterChunk1_; }
			set {
				encounterChunk1_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other) {
			return Equals(other as HACK_ActivateChunkResultDataContract);
		}

		/// <summary>
		/// Same null and identity checks as the other messages, then a single object.Equals on the
		/// one field.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(HACK_ActivateChunkResultDataContract other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (!object.Equals(EncounterChunk1, other.EncounterChunk1)) return false;
			return true;
		}

		/// <summary>
		/// With the field unset the result stays 1, so every empty instance hashes alike.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode() {
			int hash = 1;
			if (encounterChunk1_ != null) hash ^= EncounterChunk1.GetHashCode();
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			if (encounterChunk1_ != null) {
				// Tag 10 is field 1 with the length-delimited wire type (1*8+2).
				output.WriteRawTag(10);
				output.WriteMessage(EncounterChunk1);
			}
		}

		/// <summary>
		/// For example, a sub-message whose body is 3 bytes adds 1 tag byte, 1 length byte and 3
		/// body bytes, giving 5.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (encounterChunk1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterChunk1);
			}
			return size;
		}

		/// <summary>
		/// Merges into the existing sub-message, creating an empty one first when none is held; a
		/// null other changes nothing.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(HACK_ActivateChunkResultDataContract other) {
			if (other == null) {
				return;
			}
			if (other.encounterChunk1_ != null) {
				if (encounterChunk1_ == null) {
					EncounterChunk1 = new global::BattleTech.DataObjects.NestedClass();
				}
				EncounterChunk1.MergeFrom(other.EncounterChunk1);
			}
		}

		/// <summary>
		/// Tag 10 fills or merges into the sub-message; any other tag is skipped until the input
		/// ends.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						input.SkipLastField();
						break;
					case 10: {
						if (encounterChunk1_ == null) {
							EncounterChunk1 = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(EncounterChunk1);
						break;
					}
				}
			}
		}

	}

	/// <summary>
	/// Holds an EnumMember sub-message in field 1 and a NestedClass sub-message in field 2, both
	/// optional.
	/// </summary>
	public sealed class IdentifyUnitsResultDataContract : pb::IMessage<IdentifyUnitsResultDataContract>
	{
		private static readonly pb::MessageParser<IdentifyUnitsResultDataContract> _parser = new pb::MessageParser<IdentifyUnitsResultDataContract>(() => new IdentifyUnitsResultDataContract());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<IdentifyUnitsResultDataContract> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			// Index 82 ties this class to its entry in the descriptor's message type list and must
			// stay in step with it.
			get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[82]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public IdentifyUnitsResultDataContract() {
		}

		/// <summary>
		/// Clones each non-null sub-message; a null field stays null in the copy.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public IdentifyUnitsResultDataContract(IdentifyUnitsResultDataContract other) : this() {
			applyThisTo1_ = other.applyThisTo1_ != null ? other.applyThisTo1_.Clone() : null;
			requiredTags1_ = other.requiredTags1_ != null ? other.requiredTags1_.Clone() : null;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public IdentifyUnitsResultDataContract Clone() {
			return new IdentifyUnitsResultDataContract(this);
		}

		/// <summary>Field number for the "ApplyThisTo1" field.</summary>
		public const int ApplyThisTo1FieldNumber = 1;
		/// <summary>
		/// Null means absent, the same rule as for the NestedClass fields.
		/// </summary>
		private global::BattleTech.DataObjects.EnumMember applyThisTo1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.EnumMember ApplyThisTo1 {
			get { return applyThisTo1_; }
			set {
				applyThisTo1_ = value;
			}
		}

		/// <summary>Field number for the "RequiredTags1" field.</summary>
		public const int RequiredTags1FieldNumber = 2;
		private global::BattleTech.DataObjects.NestedClass requiredTags1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass RequiredTags1 {
			get { return requiredTags1_; }
			set {
				requiredTags1_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other) {
			return Equals(other as IdentifyUnitsResultDataContract);
		}

		/// <summary>
		/// Both fields are compared with object.Equals, so null on both sides counts as equal.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(IdentifyUnitsResultDataContract other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (!object.Equals(ApplyThisTo1, other.ApplyThisTo1)) return false;
			if (!object.Equals(RequiredTags1, other.RequiredTags1)) return false;
			return true;
		}

		/// <summary>
		/// XOR ignores which field a hash came from, so two messages with hashes swapped between
		/// fields can collide; Equals still tells them apart.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode() {
			int hash = 1;
			if (applyThisTo1_ != null) hash ^= ApplyThisTo1.GetHashCode();
			if (requiredTags1_ != null) hash ^= RequiredTags1.GetHashCode();
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			if (applyThisTo1_ != null) {
				output.WriteRawTag(10);
				output.WriteMessage(ApplyThisTo1);
			}
			// Tag 18 is field 2 with the length-delimited wire type (2*8+2), unlike the 16 used
			// for the bool in field 2 of DialogResultDataContract.
			if (requiredTags1_ != null) {
				output.WriteRawTag(18);
				output.WriteMessage(RequiredTags1);
			}
		}

		/// <summary>
		/// Adds one tag byte plus the length-prefixed size for each non-null field, matching what
		/// WriteTo emits.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (applyThisTo1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(ApplyThisTo1);
			}
			if (requiredTags1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredTags1);
			}
			return size;
		}

		/// <summary>
		/// The EnumMember field is merged the same way as the NestedClass field, with an empty
		/// instance created first when none is held.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(IdentifyUnitsResultDataContract other) {
			if (other == null) {
				return;
			}
			if (other.applyThisTo1_ != null) {
				if (applyThisTo1_ == null) {
					ApplyThisTo1 = new global::BattleTech.DataObjects.EnumMember();
				}
				ApplyThisTo1.MergeFrom(other.ApplyThisTo1);
			}
			if (other.requiredTags1_ != null) {
				if (requiredTags1_ == null) {
					RequiredTags1 = new global::BattleTech.DataObjects.NestedClass();
				}
				RequiredTags1.MergeFrom(other.RequiredTags1);
			}
		}

		/// <summary>
		/// Tags 10 and 18 must match the ones WriteTo writes; a mismatch would send the data to the
		/// skip branch and lose it.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						input.SkipLastField();
						break;
					case 10: {
						if (applyThisTo1_ == null) {
							ApplyThisTo1 = new global::BattleTech.DataObjects.EnumMember();
						}
						input.ReadMessage(ApplyThisTo1);
						break;
					}
					case 18: {
						if (requiredTags1_ == null) {
							RequiredTags1 = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(RequiredTags1);
						break;
					}
				}
			}
		}

	}

	/// <summary>
	/// Holds three optional sub-messages: an EnumMember in field 1 and NestedClass instances in
	/// fields 2 and 3.
	/// </summary>
	public sealed class IssueAIOrderResultDataContract : pb::IMessage<IssueAIOrderResultDataContract>
	{
		private static readonly pb::MessageParser<IssueAIOrderResultDataContract> _parser = new pb::MessageParser<IssueAIOrderResultDataContract>(() => new IssueAIOrderResultDataContract());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<IssueAIOrderResultDataContract> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			// Index 83 must match this message's position in the descriptor's message type list.
			get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[83]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public IssueAIOrderResultDataContract() {
		}

		/// <summary>
		/// Clones each of the three sub-messages when present; nulls are kept as null.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public IssueAIOrderResultDataContract(IssueAIOrderResultDataContract other) : this() {
			issueAIOrderTo1_ = other.issueAIOrderTo1_ != null ? other.issueAIOrderTo1_.Clone() : null;
			requiredReceiverTags1_ = other.requiredReceiverTags1_ != null ? other.requiredReceiverTags1_.Clone() : null;
			aiOrder1_ = other.aiOrder1_ != null ? other.aiOrder1_.Clone() : null;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public IssueAIOrderResultDataContract Clone() {
			return new IssueAIOrderResultDataContract(this);
		}

		/// <summary>Field number for the "IssueAIOrderTo1" field.</summary>
		public const int IssueAIOrderTo1FieldNumber = 1;
		/// <summary>
		/// Null means absent; no field here has a default other than null.
		/// </summary>
		private global::BattleTech.DataObjects.EnumMember issueAIOrderTo1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.EnumMember IssueAIOrderTo1 {
			get { return issueAIOrderTo1_; }
			set {
				issueAIOrderTo1_ = value;
			}
		}

		/// <summary>Field number for the "RequiredReceiverTags1" field.</summary>
		public const int RequiredReceiverTags1FieldNumber = 2;
		private global::BattleTech.DataObjects.NestedClass requiredReceiverTags1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass RequiredReceiverTags1 {
			get { return requiredReceiverTags1_; }
			set {
				requiredReceiverTags1_ = value;
			}
		}

		/// <summary>Field number for the "AiOrder1" field.</summary>
		public const int AiOrder1FieldNumber = 3;
		private global::BattleTech.DataObjects.NestedClass aiOrder1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass AiOrder1 {
			get { return aiOrder1_; }
			set {
				aiOrder1_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other) {
			return Equals(other as IssueAIOrderResultDataContract);
		}

		/// <summary>
		/// Returns false at the first field that differs, comparing fields in field-number order.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(IssueAIOrderResultDataContract other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (!object.Equals(IssueAIOrderTo1, other.IssueAIOrderTo1)) return false;
			if (!object.Equals(RequiredReceiverTags1, other.RequiredReceiverTags1)) return false;
			if (!object.Equals(AiOrder1, other.AiOrder1)) return false;
			return true;
		}

		/// <summary>
		/// Each non-null field is XORed into a starting value of 1.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode() {
			int hash = 1;
			if (issueAIOrderTo1_ != null) hash ^= IssueAIOrderTo1.GetHashCode();
			if (requiredReceiverTags1_ != null) hash ^= RequiredReceiverTags1.GetHashCode();
			if (aiOrder1_ != null) hash ^= AiOrder1.GetHashCode();
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		/// <summary>
		/// Tags 10, 18 and 26 are fields 1, 2 and 3, all length-delimited.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			if (issueAIOrderTo1_ != null) {
				output.WriteRawTag(10);
				output.WriteMessage(IssueAIOrderTo1);
			}
			if (requiredReceiverTags1_ != null) {
				output.WriteRawTag(18);
				output.WriteMessage(RequiredReceiverTags1);
			}
			if (aiOrder1_ != null) {
				output.WriteRawTag(26);
				output.WriteMessage(AiOrder1);
			}
		}

		/// <summary>
		/// For example, with all three fields set and bodies of 2, 0 and 10 bytes the size is
		/// (1+1+2)+(1+1+0)+(1+1+10) = 18; an empty sub-message still costs two bytes because
		/// presence depends on the reference, not its content.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (issueAIOrderTo1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(IssueAIOrderTo1);
			}
			if (requiredReceiverTags1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredReceiverTags1);
			}
			if (aiOrder1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(AiOrder1);
			}
			return size;
		}

		/// <summary>
		/// Each sub-message set in other is merged into the one held here, created empty first if
		/// needed; fields null in other leave this instance's values alone.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(IssueAIOrderResultDataContract other) {
			if (other == null) {
				return;
			}
			if (other.issueAIOrderTo1_ != null) {
				if (issueAIOrderTo1_ == null) {
					IssueAIOrderTo1 = new global::BattleTech.DataObjects.EnumMember();
				}
				IssueAIOrderTo1.MergeFrom(other.IssueAIOrderTo1);
			}
			if (other.requiredReceiverTags1_ != null) {
				if (requiredReceiverTags1_ == null) {
					RequiredReceiverTags1 = new global::BattleTech.DataObjects.NestedClass();
				}
				RequiredReceiverTags1.MergeFrom(other.RequiredReceiverTags1);
			}
			if (other.aiOrder1_ != null) {
				if (aiOrder1_ == null) {
					AiOrder1 = new global::BattleTech.DataObjects.NestedClass();
				}
				AiOrder1.MergeFrom(other.AiOrder1);
			}
		}

		/// <summary>
		/// Reading stops when ReadTag returns 0; repeated tags merge into the sub-message already
		/// read.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						input.SkipLastField();
						break;
					case 10: {
						if (issueAIOrderTo1_ == null) {
							IssueAIOrderTo1 = new global::BattleTech.DataObjects.EnumMember();
						}
						input.ReadMessage(IssueAIOrderTo1);
						break;
					}
					case 18: {
						if (requiredReceiverTags1_ == null) {
							RequiredReceiverTags1 = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(RequiredReceiverTags1);
						break;
					}
					case 26: {
						if (aiOrder1_ == null) {
							AiOrder1 = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(AiOrder1);
						break;
					}
				}
			}
		}

	}

	#endregion

}
