/*
 * Wraps a single optional sub-message of type Types.ActiveSessionDataContract as a Protocol
 * Buffers message. The sub-message field is written, sized and hashed only when non-null. Both
 * MergeFrom overloads create the sub-message on demand and merge into it rather than replacing it.
 * The copy constructor clones it, so copies do not share the nested instance.
 */
namespace BattleTech.DataObjects
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public sealed partial class ProfileManagerDataContract : global::Google.Protobuf.IMessage<global::BattleTech.DataObjects.ProfileManagerDataContract>, global::System.IEquatable<global::BattleTech.DataObjects.ProfileManagerDataContract>, global::Google.Protobuf.IMessage, global::Google.Protobuf.IDeepCloneable<global::BattleTech.DataObjects.ProfileManagerDataContract>
	{
		public const int ActiveSession1FieldNumber = 1;

		/// <summary>
		/// Null means field 1 is absent. The setter accepts null too, unlike the string setters in
		/// this namespace.
		/// </summary>
		private global::BattleTech.DataObjects.ProfileManagerDataContract.Types.ActiveSessionDataContract activeSession1_;

		/// <summary>
		/// Parser factory: each parse starts from a new instance with no active session.
		/// </summary>
		private static readonly global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.ProfileManagerDataContract> _parser = new global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.ProfileManagerDataContract>(() => new global::BattleTech.DataObjects.ProfileManagerDataContract());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.ProfileManagerDataContract> Parser
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
			get
			{
				return _parser;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
			get
			{
				// Index of this message in DataObjectsReflection's shared list. It must match this
				// class for descriptor lookups to be right.
				return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[538];
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
			get
			{
				return Descriptor;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public ProfileManagerDataContract()
		{
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public ProfileManagerDataContract(global::BattleTech.DataObjects.ProfileManagerDataContract other)
			: this()
		{
			// Clone gives the copy its own sub-message, so later MergeFrom calls on either side do
			// not affect the other.
			ActiveSession1 = ((other.activeSession1_ != null) ? other.ActiveSession1.Clone() : null);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.ProfileManagerDataContract Clone()
		{
			return new global::BattleTech.DataObjects.ProfileManagerDataContract(this);
		}

		/// <summary>
		/// Obsolete raises a compiler warning for callers only. The field is still fully serialized
		/// and compared.
		/// </summary>
		[global::System.Obsolete]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.ProfileManagerDataContract.Types.ActiveSessionDataContract ActiveSession1
		{
			get
			{
				return activeSession1_;
			}
			set
			{
				activeSession1_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other)
		{
			return Equals(other as global::BattleTech.DataObjects.ProfileManagerDataContract);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(global::BattleTech.DataObjects.ProfileManagerDataContract other)
		{
			if (other == null)
			{
				return false;
			}
			if (other == this)
			{
				return true;
			}
			// Equal when both sessions are null, or both are non-null and equal by
			// ActiveSessionDataContract's Equals.
			if (!object.Equals(ActiveSession1, other.ActiveSession1))
			{
				return false;
			}
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode()
		{
			int hash = 1;
			// An instance with no session hashes to 1. Otherwise the seed is XORed with the
			// session's hash.
			if (activeSession1_ != null)
			{
				hash ^= ActiveSession1.GetHashCode();
			}
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override string ToString()
		{
			return global::Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
		{
			if (activeSession1_ != null)
			{
				// Tag 10 is field 1, wire type 2: the session is written as a length-prefixed
				// nested message.
				output.WriteRawTag(10);
				output.WriteMessage(ActiveSession1);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize()
		{
			int size = 0;
			if (activeSession1_ != null)
			{
				// 1 tag byte plus the nested message's size and its varint length prefix. For
				// example, a 20-byte session adds 1 + 1 + 20 = 22.
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeMessageSize(ActiveSession1);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::BattleTech.DataObjects.ProfileManagerDataContract other)
		{
			// A null other, or one without a session, leaves this instance unchanged.
			if (other != null && other.activeSession1_ != null)
			{
				if (activeSession1_ == null)
				{
					// Created empty so the merge below can fill it, which leaves the source's
					// session object unshared.
					activeSession1_ = new global::BattleTech.DataObjects.ProfileManagerDataContract.Types.ActiveSessionDataContract();
				}
				ActiveSession1.MergeFrom(other.ActiveSession1);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::Google.Protobuf.CodedInputStream input)
		{
			uint tag;
			while ((tag = input.ReadTag()) != 0)
			{
				// Every tag except 10 is skipped and discarded.
				if (tag != 10)
				{
					input.SkipLastField();
					continue;
				}
				if (activeSession1_ == null)
				{
					activeSession1_ = new global::BattleTech.DataObjects.ProfileManagerDataContract.Types.ActiveSessionDataContract();
				}
				// ReadMessage fills the existing session, so several field-1 occurrences in one
				// stream merge together.
				input.ReadMessage(activeSession1_);
			}
		}
	}
}
