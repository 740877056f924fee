/*
 * Defines a Protocol Buffers message with no fields. Every instance is equivalent: all serialize
 * to zero bytes, hash to 1 and compare equal to one another. Parsing consumes and discards
 * whatever fields the input contains.
 */
namespace BattleTech.DataObjects
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public sealed class StarSystemNodeDataContract : global::Google.Protobuf.IMessage<global::BattleTech.DataObjects.StarSystemNodeDataContract>, global::System.IEquatable<global::BattleTech.DataObjects.StarSystemNodeDataContract>, global::Google.Protobuf.IMessage, global::Google.Protobuf.IDeepCloneable<global::BattleTech.DataObjects.StarSystemNodeDataContract>
	{
		/// <summary>
		/// Parser factory returning a fresh empty instance. Since nothing is stored, every parsed
		/// result looks the same.
		/// </summary>
		private static readonly global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.StarSystemNodeDataContract> _parser = new global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.StarSystemNodeDataContract>(() => new global::BattleTech.DataObjects.StarSystemNodeDataContract());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.StarSystemNodeDataContract> Parser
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
				return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[539];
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
		public StarSystemNodeDataContract()
		{
		}

		/// <summary>
		/// Nothing to copy, because the message has no state.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public StarSystemNodeDataContract(global::BattleTech.DataObjects.StarSystemNodeDataContract other)
			: this()
		{
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.StarSystemNodeDataContract Clone()
		{
			return new global::BattleTech.DataObjects.StarSystemNodeDataContract(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other)
		{
			return Equals(other as global::BattleTech.DataObjects.StarSystemNodeDataContract);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(global::BattleTech.DataObjects.StarSystemNodeDataContract other)
		{
			// Any non-null instance of this type is equal to any other, since there are no fields
			// to differ.
			if (other == null)
			{
				return false;
			}
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode()
		{
			// A constant hash keeps GetHashCode consistent with Equals, which treats all instances
			// as equal.
			return 1;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override string ToString()
		{
			return global::Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
		}

		/// <summary>
		/// Writes nothing, matching CalculateSize's result of 0.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
		{
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize()
		{
			// Must stay 0 while WriteTo emits no bytes.
			return 0;
		}

		/// <summary>
		/// No-op, because there are no fields to merge.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::BattleTech.DataObjects.StarSystemNodeDataContract other)
		{
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::Google.Protobuf.CodedInputStream input)
		{
			uint tag;
			while ((tag = input.ReadTag()) != 0)
			{
				// Every tag is skipped, so any input parses into the same empty message and its
				// contents are discarded.
				input.SkipLastField();
			}
		}
	}
}
