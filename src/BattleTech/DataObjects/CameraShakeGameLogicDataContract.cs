/*
 * Holds one protocol buffers message with fourteen fields and converts it to and from the protobuf
 * binary wire format. Callers fill the fields through the properties. WriteTo then emits each
 * non-default field in ascending field-number order, and CalculateSize must predict exactly the
 * bytes WriteTo produces so that an enclosing message can write a correct length prefix. Reading
 * runs the other way: Parser builds an empty instance, and MergeFrom(CodedInputStream) sends each
 * wire tag to its field. Clone, the copy constructor and MergeFrom(other) follow one rule: the
 * five NestedClass fields are cloned or merged recursively, while scalars, strings and bytes are
 * assigned.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
	public sealed class CameraShakeGameLogicDataContract : pb::IMessage<CameraShakeGameLogicDataContract>, pb::IMessage, System.IEquatable<CameraShakeGameLogicDataContract>, pb::IDeepCloneable<CameraShakeGameLogicDataContract> {
		/// <summary>
		/// One parser is reused for every parse; its factory supplies the empty instance that the
		/// stream MergeFrom then fills.
		/// </summary>
		private static readonly pb::MessageParser<CameraShakeGameLogicDataContract> _parser = new pb::MessageParser<CameraShakeGameLogicDataContract>(() => new CameraShakeGameLogicDataContract());

		[System.Diagnostics.DebuggerNonUserCode]
		public static pb::MessageParser<CameraShakeGameLogicDataContract> Parser { get { return _parser; } }

		[System.Diagnostics.DebuggerNonUserCode]
		public static pbr::MessageDescriptor Descriptor {
			// Looks up this message's schema by position in the DataObjectsReflection descriptor
			// list. The index must stay in step with that list's order, or reflection and the JSON
			// text from ToString would describe a different message.
			get { return DataObjectsReflection.Descriptor.MessageTypes[613]; }
		}

		[System.Diagnostics.DebuggerNonUserCode]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public CameraShakeGameLogicDataContract() {
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public CameraShakeGameLogicDataContract(CameraShakeGameLogicDataContract other) : this() {
			// Scalars and strings are assigned directly. Strings and ByteString are immutable in
			// .NET and Google.Protobuf, so the copy and the source can share them.
			audioEventEntryIndex1_ = other.audioEventEntryIndex1_;
			audioEventEntryText1_ = other.audioEventEntryText1_;
			// Nested messages are cloned rather than shared. A null source field stays null, which
			// keeps the field unset in the copy.
			MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
			encounterObjectGuid1_ = other.encounterObjectGuid1_;
			subscribedToSignals1_ = other.subscribedToSignals1_;
			subscribedToMessages1_ = other.subscribedToMessages1_;
			EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
			savedMessageMemory1_ = other.savedMessageMemory1_;
			machineBytes1_ = other.machineBytes1_;
			Position1 = other.position1_ != null ? other.Position1.Clone() : null;
			LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
			Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
			encounterObjectName1_ = other.encounterObjectName1_;
			builtItemRegistry1_ = other.builtItemRegistry1_;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public CameraShakeGameLogicDataContract Clone() {
			return new CameraShakeGameLogicDataContract(this);
		}

		/// <summary>
		/// Field number 1 combines with wire type 0 (varint) into tag 1&lt;&lt;3|0 = 8, the value
		/// WriteTo writes and the stream MergeFrom switches on.
		/// </summary>
		public const int AudioEventEntryIndex1FieldNumber = 1;
		private int audioEventEntryIndex1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public int AudioEventEntryIndex1 {
			get { return audioEventEntryIndex1_; }
			set { audioEventEntryIndex1_ = value; }
		}

		public const int AudioEventEntryText1FieldNumber = 2;
		/// <summary>
		/// Defaults to empty rather than null. The setter rejects null through CheckNotNull, which
		/// throws ArgumentNullException, so Length checks elsewhere need no null test.
		/// </summary>
		private string audioEventEntryText1_ = "";
		[System.Diagnostics.DebuggerNonUserCode]
		public string AudioEventEntryText1 {
			get { return audioEventEntryText1_; }
			set { audioEventEntryText1_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int MessageMemory1FieldNumber = 3;
		/// <summary>
		/// Null means the field is absent, and WriteTo, CalculateSize and GetHashCode skip it. An
		/// empty NestedClass is different: it is still written, as tag 26 plus a zero length, which
		/// is two bytes.
		/// </summary>
		private NestedClass messageMemory1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public NestedClass MessageMemory1 {
			get { return messageMemory1_; }
			set { messageMemory1_ = value; }
		}

		public const int EncounterObjectGuid1FieldNumber = 4;
		private string encounterObjectGuid1_ = "";
		[System.Diagnostics.DebuggerNonUserCode]
		public string EncounterObjectGuid1 {
			get { return encounterObjectGuid1_; }
			set { encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int SubscribedToSignals1FieldNumber = 5;
		private bool subscribedToSignals1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public bool SubscribedToSignals1 {
			get { return subscribedToSignals1_; }
			set { subscribedToSignals1_ = value; }
		}

		public const int SubscribedToMessages1FieldNumber = 6;
		private bool subscribedToMessages1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public bool SubscribedToMessages1 {
			get { return subscribedToMessages1_; }
			set { subscribedToMessages1_ = value; }
		}

		public const int EncounterTags1FieldNumber = 7;
		private NestedClass encounterTags1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public NestedClass EncounterTags1 {
			get { return encounterTags1_; }
			set { encounterTags1_ = value; }
		}

		public const int SavedMessageMemory1FieldNumber = 8;
		private bool savedMessageMemory1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public bool SavedMessageMemory1 {
			get { return savedMessageMemory1_; }
			set { savedMessageMemory1_ = value; }
		}

		public const int MachineBytes1FieldNumber = 9;
		/// <summary>
		/// Starts as ByteString.Empty and refuses null like the string fields. An empty value
		/// counts as unset and is not written.
		/// </summary>
		private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
		[System.Diagnostics.DebuggerNonUserCode]
		public pb::ByteString MachineBytes1 {
			get { return machineBytes1_; }
			set { machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int Position1FieldNumber = 10;
		private NestedClass position1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public NestedClass Position1 {
			get { return position1_; }
			set { position1_ = value; }
		}

		public const int LocalPosition1FieldNumber = 11;
		private NestedClass localPosition1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public NestedClass LocalPosition1 {
			get { return localPosition1_; }
			set { localPosition1_ = value; }
		}

		public const int Rotation1FieldNumber = 12;
		private NestedClass rotation1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public NestedClass Rotation1 {
			get { return rotation1_; }
			set { rotation1_ = value; }
		}

		public const int EncounterObjectName1FieldNumber = 13;
		private string encounterObjectName1_ = "";
		[System.Diagnostics.DebuggerNonUserCode]
		public string EncounterObjectName1 {
			get { return encounterObjectName1_; }
			set { encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		/// <summary>
		/// This is the highest field number here. Its tag, 14&lt;&lt;3 = 112, still fits in one
		/// varint byte, which is why CalculateSize counts one byte for every tag.
		/// </summary>
		public const int BuiltItemRegistry1FieldNumber = 14;
		private bool builtItemRegistry1_;
		[System.Diagnostics.DebuggerNonUserCode]
		public bool BuiltItemRegistry1 {
			get { return builtItemRegistry1_; }
			set { builtItemRegistry1_ = value; }
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public override bool Equals(object other) {
			// The `as` cast yields null for any other type, and the typed Equals turns null into
			// false.
			return Equals(other as CameraShakeGameLogicDataContract);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public bool Equals(CameraShakeGameLogicDataContract other) {
			// Compares the fields in field-number order and stops at the first difference. Nested
			// messages go through object.Equals, so two nulls match, but null and an empty
			// NestedClass do not.
			if (ReferenceEquals(other, null)) return false;
			if (ReferenceEquals(other, this)) return true;
			if (AudioEventEntryIndex1 != other.AudioEventEntryIndex1) return false;
			if (AudioEventEntryText1 != other.AudioEventEntryText1) return false;
			if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
			if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
			if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
			if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
			if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
			if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
			if (MachineBytes1 != other.MachineBytes1) return false;
			if (!object.Equals(Position1, other.Position1)) return false;
			if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
			if (!object.Equals(Rotation1, other.Rotation1)) return false;
			if (EncounterObjectName1 != other.EncounterObjectName1) return false;
			if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
			return true;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public override int GetHashCode() {
			// Starts at 1 and XORs in the hash of each non-default field only. An instance with
			// every field at its default therefore hashes to 1, and a field left at its default
			// never changes the result.
			int hash = 1;
			if (AudioEventEntryIndex1 != 0) hash ^= AudioEventEntryIndex1.GetHashCode();
			if (AudioEventEntryText1.Length != 0) hash ^= AudioEventEntryText1.GetHashCode();
			if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
			if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
			if (SubscribedToSignals1) hash ^= SubscribedToSignals1.GetHashCode();
			if (SubscribedToMessages1) hash ^= SubscribedToMessages1.GetHashCode();
			if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
			if (SavedMessageMemory1) hash ^= SavedMessageMemory1.GetHashCode();
			if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
			if (position1_ != null) hash ^= Position1.GetHashCode();
			if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
			if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
			if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
			if (BuiltItemRegistry1) hash ^= BuiltItemRegistry1.GetHashCode();
			return hash;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public override string ToString() {
			// Gives a JSON rendering of the fields for logs and debugging, not the binary form.
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// Each field is written only when it differs from its default (0, empty, false or
			// null), tag first and value second. For example, AudioEventEntryIndex1 = 5 writes the
			// two bytes 8 and 5.
			if (AudioEventEntryIndex1 != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(AudioEventEntryIndex1);
			}
			if (AudioEventEntryText1.Length != 0) {
				// Tag 18 is field 2 with wire type 2 (length-delimited), so WriteString puts a
				// length varint before the UTF-8 bytes.
				output.WriteRawTag(18);
				output.WriteString(AudioEventEntryText1);
			}
			if (messageMemory1_ != null) {
				output.WriteRawTag(26);
				// WriteMessage writes the nested message's size before its bytes, which relies on
				// that message's CalculateSize agreeing with its WriteTo.
				output.WriteMessage(MessageMemory1);
			}
			if (EncounterObjectGuid1.Length != 0) {
				output.WriteRawTag(34);
				output.WriteString(EncounterObjectGuid1);
			}
			if (SubscribedToSignals1) {
				output.WriteRawTag(40);
				output.WriteBool(SubscribedToSignals1);
			}
			if (SubscribedToMessages1) {
				output.WriteRawTag(48);
				output.WriteBool(SubscribedToMessages1);
			}
			if (encounterTags1_ != null) {
				output.WriteRawTag(58);
				output.WriteMessage(EncounterTags1);
			}
			if (SavedMessageMemory1) {
				output.WriteRawTag(64);
				output.WriteBool(SavedMessageMemory1);
			}
			if (MachineBytes1.Length != 0) {
				output.WriteRawTag(74);
				// Bytes are also length-delimited (74 = 9<<3|2), so the content follows a length
				// varint.
				output.WriteBytes(MachineBytes1);
			}
			if (position1_ != null) {
				output.WriteRawTag(82);
				output.WriteMessage(Position1);
			}
			if (localPosition1_ != null) {
				output.WriteRawTag(90);
				output.WriteMessage(LocalPosition1);
			}
			if (rotation1_ != null) {
				output.WriteRawTag(98);
				output.WriteMessage(Rotation1);
			}
			if (EncounterObjectName1.Length != 0) {
				output.WriteRawTag(106);
				output.WriteString(EncounterObjectName1);
			}
			if (BuiltItemRegistry1) {
				output.WriteRawTag(112);
				output.WriteBool(BuiltItemRegistry1);
			}
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			// Must test the same conditions as WriteTo. Any mismatch gives a wrong length prefix
			// when this message is nested in another. Each tag costs one byte because every field
			// number here is below 16.
			int size = 0;
			if (AudioEventEntryIndex1 != 0) {
				// For example, 300 takes two varint bytes, so the field costs 3. A negative int32
				// is sign-extended to ten bytes, so it costs 11.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(AudioEventEntryIndex1);
			}
			if (AudioEventEntryText1.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeStringSize(AudioEventEntryText1);
			}
			if (messageMemory1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
			}
			if (EncounterObjectGuid1.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
			}
			if (SubscribedToSignals1) {
				// A bool is a one-byte varint, so the tag plus the value always take two bytes.
				size += 1 + 1;
			}
			if (SubscribedToMessages1) {
				size += 1 + 1;
			}
			if (encounterTags1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
			}
			if (SavedMessageMemory1) {
				size += 1 + 1;
			}
			if (MachineBytes1.Length != 0) {
				// ComputeBytesSize counts the length prefix as well as the content, matching what
				// WriteBytes emits.
				size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
			}
			if (position1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position1);
			}
			if (localPosition1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(LocalPosition1);
			}
			if (rotation1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(Rotation1);
			}
			if (EncounterObjectName1.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
			}
			if (BuiltItemRegistry1) {
				size += 1 + 1;
			}
			return size;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(CameraShakeGameLogicDataContract other) {
			// A null source is ignored rather than rejected.
			if (other == null) {
				return;
			}
			// Scalars, strings and bytes overwrite only when the source holds a non-default value.
			// A merge therefore cannot reset a field to 0, empty or false.
			if (other.AudioEventEntryIndex1 != 0) {
				AudioEventEntryIndex1 = other.AudioEventEntryIndex1;
			}
			if (other.AudioEventEntryText1.Length != 0) {
				AudioEventEntryText1 = other.AudioEventEntryText1;
			}
			if (other.messageMemory1_ != null) {
				// Nested messages are merged into the existing instance, which is created empty
				// first if absent, rather than replaced. Fields the source leaves unset keep their
				// values here.
				if (messageMemory1_ == null) {
					messageMemory1_ = new NestedClass();
				}
				MessageMemory1.MergeFrom(other.MessageMemory1);
			}
			if (other.EncounterObjectGuid1.Length != 0) {
				EncounterObjectGuid1 = other.EncounterObjectGuid1;
			}
			if (other.SubscribedToSignals1) {
				SubscribedToSignals1 = other.SubscribedToSignals1;
			}
			if (other.SubscribedToMessages1) {
				SubscribedToMessages1 = other.SubscribedToMessages1;
			}
			if (other.encounterTags1_ != null) {
				if (encounterTags1_ == null) {
					encounterTags1_ = new NestedClass();
				}
				EncounterTags1.MergeFrom(other.EncounterTags1);
			}
			if (other.SavedMessageMemory1) {
				SavedMessageMemory1 = other.SavedMessageMemory1;
			}
			if (other.MachineBytes1.Length != 0) {
				MachineBytes1 = other.MachineBytes1;
			}
			if (other.position1_ != null) {
				if (position1_ == null) {
					position1_ = new NestedClass();
				}
				Position1.MergeFrom(other.Position1);
			}
			if (other.localPosition1_ != null) {
				if (localPosition1_ == null) {
					localPosition1_ = new NestedClass();
				}
				LocalPosition1.MergeFrom(other.LocalPosition1);
			}
			if (other.rotation1_ != null) {
				if (rotation1_ == null) {
					rotation1_ = new NestedClass();
				}
				Rotation1.MergeFrom(other.Rotation1);
			}
			if (other.EncounterObjectName1.Length != 0) {
				EncounterObjectName1 = other.EncounterObjectName1;
			}
			if (other.BuiltItemRegistry1) {
				BuiltItemRegistry1 = other.BuiltItemRegistry1;
			}
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// Reads tags until ReadTag returns 0 at the end of the input. Each tag picks a field
			// by the same numbers WriteTo uses.
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					default:
						// Unknown tags, including a known field number with an unexpected wire
						// type, are skipped. Input with extra fields still parses, but those
						// fields are dropped rather than kept.
						input.SkipLastField();
						break;
					case 8: {
						// If a scalar field appears more than once in the input, the last
						// occurrence wins.
						AudioEventEntryIndex1 = input.ReadInt32();
						break;
					}
					case 18: {
						AudioEventEntryText1 = input.ReadString();
						break;
					}
					case 26: {
						// An existing nested instance is reused, so a second occurrence of the
						// field merges into the first instead of replacing it.
						if (messageMemory1_ == null) {
							messageMemory1_ = new NestedClass();
						}
						input.ReadMessage(messageMemory1_);
						break;
					}
					case 34: {
						EncounterObjectGuid1 = input.ReadString();
						break;
					}
					case 40: {
						SubscribedToSignals1 = input.ReadBool();
						break;
					}
					case 48: {
						SubscribedToMessages1 = input.ReadBool();
						break;
					}
					case 58: {
						if (encounterTags1_ == null) {
							encounterTags1_ = new NestedClass();
						}
						input.ReadMessage(encounterTags1_);
						break;
					}
					case 64: {
						SavedMessageMemory1 = input.ReadBool();
						break;
					}
					case 74: {
						// Assigning through the property keeps the rule that the field is never
						// null.
						MachineBytes1 = input.ReadBytes();
						break;
					}
					case 82: {
						if (position1_ == null) {
							position1_ = new NestedClass();
						}
						input.ReadMessage(position1_);
						break;
					}
					case 90: {
						if (localPosition1_ == null) {
							localPosition1_ = new NestedClass();
						}
						input.ReadMessage(localPosition1_);
						break;
					}
					case 98: {
						if (rotation1_ == null) {
							rotation1_ = new NestedClass();
						}
						input.ReadMessage(rotation1_);
						break;
					}
					case 106: {
						EncounterObjectName1 = input.ReadString();
						break;
					}
					case 112: {
						BuiltItemRegistry1 = input.ReadBool();
						break;
					}
				}
			}
		}
	}
}
