using ZENVORIA.Logging;

namespace ZENVORIA.Util
{
	/// <summary>
	/// Short fixed names for log levels (at most five characters, so they line up in padded columns).
	/// </summary>
	public static class FormatHelper
	{
		private static readonly string[] levelNames = { "DEBUG", "LOG", "WARN", "ERROR" };

		/// <summary>
		/// A level outside the enum shows as its number.
		/// </summary>
		public static string ToString(LogLevel level)
		{
			int index = (int)level;
			return index >= 0 && index < levelNames.Length ? levelNames[index] : index.ToString();
		}
	}
}
