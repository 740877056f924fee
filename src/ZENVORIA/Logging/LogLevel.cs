namespace ZENVORIA.Logging
{
	/// <summary>
	/// The logging levels in ascending order of severity.
	/// </summary>
	public enum LogLevel
	{
		/// <summary>
		/// A debug message.
		/// </summary>
		Debug,

		/// <summary>
		/// A normal informative message.
		/// </summary>
		Log,

		/// <summary>
		/// A warning.
		/// </summary>
		Warning,

		/// <summary>
		/// An error.
		/// </summary>
		Error
	}
}
