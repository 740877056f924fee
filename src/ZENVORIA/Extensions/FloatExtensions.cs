/*
 * Formats floats as whole-number text: a percent in the invariant culture, or a grouped number in
 * the current culture.
 */
using System.Globalization;

namespace ZENVORIA.Extensions
{
	public static class FloatExtensions
	{
		public static string ToPercentString(this float thisFloat)
		{
			// The % format multiplies by 100 before rounding, so 0.456 gives "46%".
			return string.Format(CultureInfo.InvariantCulture, "{0:0%}", new object[]
			{
				thisFloat
			});
		}

		public static string ToCommaSeparatedString(this float thisFloat)
		{
			return string.Format("{0:n0}", thisFloat);
		}
	}
}
