/*
 * Byte-sized field type codes running from None at 0 to Byte at 15.
 */
using System;

namespace BattleTech.Serialization.Models
{

	public enum SerializableFieldType : byte
	{
		None,
		Double,
		Float,
		Int64,
		UInt64,
		Int32,
		Bool,
		String,
		UInt32,
		Class,
		Array,
		List,
		Dictionary,
		Enum,
		Bytes,
		Byte
	}
}
