using System;

public static class VersionNumberComparer
{
	public static bool IsGreaterThan(this string thisVersionNumber, string otherVersionNumber)
	{
		// Both strings need at least three dot-separated integers, or parsing or indexing throws.
		int[] data = Array.ConvertAll(thisVersionNumber.Split(new char[]{'.'}),
				new Converter<string, int>(int.Parse));

		int[] data2 = Array.ConvertAll(otherVersionNumber.Split(new char[] { '.' }),
				new Converter<string, int>(int.Parse));

		// Check the high order release digits
		if (data[0] > data2[0]) // 2.2.0.0 > 1.3.0.0
		{
			return true;
		}
		// Check the major release digits
		else if ((data[0] == data2[0]) && (data[1] > data2[1])) // 1.3.0.0 > 1.2.0.0
		{
			return true;
		}
		// Check the minor release digits
		else if ((data[0] == data2[0]) && (data[1] == data2[1]) && (data[2] > data2[2])) // 1.1.3.0 > 1.1.2.0
		{
			return true;
		}

		return false;
	}
}
