/*
 * Stores a boolean and a string as a protobuf message with field numbers 1 and 2, and supports
 * copying, value equality, binary serialization and merging. WriteTo and CalculateSize must agree,
 * and both skip a field left at its default (false or an empty string), so a default instance
 * serializes to zero bytes. MergeFrom(CodedInputStream) decodes the tags that WriteTo emits.
 * MergeFrom(other) overwrites only the fields that the other instance holds at non-default values.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;

namespace BattleTech.DataObjects {
	public sealed class ClassOneIPartIGuidDataContract : IMessage<ClassOneIPartIGuidDataContract>, IMessage, IEquatable<ClassOneIPartIGuidDataContract>, IDeepCloneable<ClassOneIPartIGuidDataContract> {

		public const int Yo1FieldNumber = 1;
		private bool yo1_;
		public const int GUID1FieldNumber = 2;
		private string gUID1_ = "";

		private static readonly MessageParser<ClassOneIPartIGuidDataContract> _parser = new MessageParser<ClassOneIPartIGuidDataContract>(() => new ClassOneIPartIGuidDataContract());
		public static MessageParser<ClassOneIPartIGuidDataContract> Parser { get { return _parser; } }

		public static MessageDescriptor Descriptor {
			// Looks up this type's descriptor by its position in the shared descriptor's message
			// list, so index 552 has to match that list's order.
			get { return DataObjectsReflection.Descriptor.MessageTypes[552]; }
		}

		MessageDescriptor IMessage.Descriptor {
			get { return Descriptor; }
		}

		public ClassOneIPartIGuidDataContract() {
		}

		public ClassOneIPartIGuidDataContract(ClassOneIPartIGuidDataContract other) : this() {
			yo1_ = other.yo1_;
			gUID1_ = other.gUID1_;
		}

		public ClassOneIPartIGuidDataContract Clone() {
			return new ClassOneIPartIGuidDataContract(this);
		}

		/// <summary>
		/// Both properties carry ObsoleteAttribute, so code outside this class that reads or writes
		/// them gets compiler warnings.
		/// </summary>
		[global::System.ObsoleteAttribute]
		public bool Yo1 {
			get { return yo1_; }
			set {
				yo1_ = value;
			}
		}

		[global::System.ObsoleteAttribute]
		public string GUID1 {
			get { return gUID1_; }
			set {
				// Null is rejected with an exception, so GUID1 is never null and the Length checks
				// elsewhere cannot throw.
				gUID1_ = ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		public override bool Equals(object other) {
			return Equals(other as ClassOneIPartIGuidDataContract);
		}

		public bool Equals(ClassOneIPartIGuidDataContract other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (Yo1 != other.Yo1) return false;
			if (GUID1 != other.GUID1) return false;
			return true;
		}

		public override int GetHashCode() {
			int hash = 1;
			if (Yo1 != false) hash ^= Yo1.GetHashCode();
			if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
			return hash;
		}

		public override string ToString() {
			return JsonFormatter.ToDiagnosticString(this);
		}

		public void WriteTo(CodedOutputStream output) {
			if (Yo1 != false) {
				// Tag 8 is field 1 with varint wire type (1 << 3 | 0). Tag 18 below is field 2
				// with length-delimited wire type (2 << 3 | 2).
				output.WriteRawTag(8);
				output.WriteBool(Yo1);
			}
			if (GUID1.Length != 0) {
				output.WriteRawTag(18);
				output.WriteString(GUID1);
			}
		}

		public int CalculateSize() {
			int size = 0;
			if (Yo1 != false) {
				// One tag byte plus one varint byte for true, matching the two bytes that WriteTo
				// emits.
				size += 1 + 1;
			}
			if (GUID1.Length != 0) {
				size += 1 + CodedOutputStream.ComputeStringSize(GUID1);
			}
			return size;
		}

		public void MergeFrom(ClassOneIPartIGuidDataContract other) {
			if (other == null) {
				return;
			}
			if (other.Yo1 != false) {
				Yo1 = other.Yo1;
			}
			if (other.GUID1.Length != 0) {
				GUID1 = other.GUID1;
			}
		}

		public void MergeFrom(CodedInputStream input) {
			uint tag;
			// ReadTag returns 0 at end of input, which ends the loop. Unknown tags are skipped and
			// not kept, so they are lost if the message is written out again.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						input.SkipLastField();
						break;
					case 8: {
						Yo1 = input.ReadBool();
						break;
					}
					case 18: {
						GUID1 = input.ReadString();
						break;
					}
				}
			}
		}
	}
}
