/*
 * Compares dotted version strings numerically by part, so "1.10.0" is greater than "1.9.0".
 */
using System;

public static class VersionNumberComparer
{
	public static bool IsGreaterThan(this string thisVersionNumber, string otherVersionNumber)
	{
		int[] thisVersion = Array.ConvertAll(thisVersionNumber.Split(new char[]{'.'}),
				new Converter<string, int>(int.Parse));

		int[] otherVersion = Array.ConvertAll(otherVersionNumber.Split(new char[] { '.' }),
				new Converter<string, int>(int.Parse));

		// Check the high order release digits
		if (thisVersion[0] > otherVersion[0]) // 2.2.0.0 > 1.3.0.0
		{
			return true;
		}
		// Check the major release digits
		else if ((thisVersion[0] == otherVersion[0]) && (thisVersion[1] > otherVersion[1])) // 1.3.0.0 > 1.2.0.0
		{
			return true;
		}
		// Check the minor release digits
		else if ((thisVersion[0] == otherVersion[0]) && (thisVersion[1] == otherVersion[1]) && (thisVersion[2] > otherVersion[2])) // 1.1.3.0 > 1.1.2.0
		{
			return true;
		}

		// Equal versions also return false.
		return false;
	}
}
