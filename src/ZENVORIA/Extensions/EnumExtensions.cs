/*
 * Checks that every bit of one enum value is also set in another, comparing both as unsigned
 * 64-bit integers.
 */
using System;

namespace ZENVORIA.Extensions
{
	public static class EnumExtensions
	{
		public static bool HasFlag(this Enum keys, Enum flag)
		{
			ulong keyBits = Convert.ToUInt64(keys);
			ulong flagBits = Convert.ToUInt64(flag);
			return (keyBits & flagBits) == flagBits;
		}
	}
}
