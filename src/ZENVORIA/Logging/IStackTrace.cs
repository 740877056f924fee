using System;

namespace ZENVORIA.Logging
{
	/// <summary>
    /// Subset of System.Diagnostics.StackTrace with additional features.
	/// </summary>
    public interface IStackTrace
    {
		/// <summary>
		/// See System.Diagnostics.StackTrace.FrameCount
		/// </summary>
		Int32 FrameCount { get; } 

		/// <summary>
		/// See System.Diagnostics.StackTrace.GetFrame(int)
		/// </summary>
		IStackFrame GetFrame(Int32 index);

		/// <summary>
		/// See System.Diagnostics.StackTrace.GetFrames()
		/// </summary>
		IStackFrame[] GetFrames();
		
        /// <summary>
        /// See System.Diagnostics.StackTrace.ToString()
        /// </summary>
        String ToString();
	}
}
