/*
 * Bit flags for array serialization, combinable with bitwise OR; None is 0.
 */
using System;

namespace BattleTech.Serialization
{
	[Flags]
	public enum ArraySerializationOptions
	{
		None = 0,
		DoNotInstantiate = 2,
		Overwrite = 4,
		MatchElements = 8
	}
}
