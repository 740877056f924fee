/*
 * Defines a protobuf message with no fields. Every instance equals every other instance, hashes to
 * 1, serializes to zero bytes, and copies or merges nothing. Parsing still walks the input and
 * discards each field it finds, so bytes carrying fields are consumed without error.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;


namespace BattleTech.DataObjects {
	public sealed class IPartIGuidDataContract : IMessage<IPartIGuidDataContract>, IMessage, IEquatable<IPartIGuidDataContract>, IDeepCloneable<IPartIGuidDataContract> {

		private static readonly MessageParser<IPartIGuidDataContract> _parser = new MessageParser<IPartIGuidDataContract>(() => new IPartIGuidDataContract());
		public static MessageParser<IPartIGuidDataContract> Parser { get { return _parser; } }

		public static MessageDescriptor Descriptor {
			// Index 551 into the shared descriptor's message list; it has to match that list's
			// order.
			get { return DataObjectsReflection.Descriptor.MessageTypes[551]; }
		}

		MessageDescriptor IMessage.Descriptor {
			get { return Descriptor; }
		}

		public IPartIGuidDataContract() {
		}

		public IPartIGuidDataContract(IPartIGuidDataContract other) : this() {
		}

		public IPartIGuidDataContract Clone() {
			return new IPartIGuidDataContract(this);
		}

		public override bool Equals(object other) {
			return Equals(other as IPartIGuidDataContract);
		}

		public bool Equals(IPartIGuidDataContract other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			// With no fields to compare, any two non-null instances are equal, which agrees with
			// GetHashCode returning the constant 1.
			return true;
		}

		public override int GetHashCode() {
			int hash = 1;
			return hash;
		}

		public override string ToString() {
			return JsonFormatter.ToDiagnosticString(this);
		}

		public void WriteTo(CodedOutputStream output) {
		}

		public int CalculateSize() {
			int size = 0;
			return size;
		}

		public void MergeFrom(IPartIGuidDataContract other) {
			if (other == null) {
				return;
			}
		}

		public void MergeFrom(CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						// Every tag lands here, and skipping the field keeps the stream aligned
						// with whatever follows.
						input.SkipLastField();
						break;
				}
			}
		}
	}
}
