using System;

namespace ZENVORIA.Logging
{
	/// <summary>
    /// Subset of System.Diagnostics.StackFrame with additional features.
	/// </summary>
	public interface IStackFrame
    {
		string Method { get; }
		string FileName { get; }
		/// <summary>
		/// This follows StackFrame, where 0 means the line is unknown.
		/// </summary>
		Int32 FileLineNumber { get; }
	}
}
