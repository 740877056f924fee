/*
 * Wraps a System.Diagnostics stack trace behind the IStackTrace and IStackFrame interfaces so
 * logging code can read frames without touching the diagnostics types directly. Callers either
 * capture the current stack or wrap an existing trace, then read frames by index or all at once as
 * Frame wrappers.
 */
using System.Diagnostics;

namespace ZENVORIA.Logging
{
    public struct DiagnosticsStackTrace : IStackTrace
    {
        public class Frame : IStackFrame
        {
            private StackFrame frame;

            public Frame(StackFrame frame)
            {
                this.frame = frame;
            }

            public string Method
            {
                get
                {
                    return frame.GetMethod().ToString();
                }
            }

            public string FileName
            {
                get
                {
                    // Returns null and the line number returns 0 when file info was not requested
                    // or symbols are unavailable.
                    return frame.GetFileName();
                }
            }

            public int FileLineNumber
            {
                get
                {
                    return frame.GetFileLineNumber();
                }
            }
        }

        private StackTrace stackTrace;

        /// <summary>
        /// The skip count includes this constructor's own frame, so passing 1 makes the trace start
        /// at its caller.
        /// </summary>
        public DiagnosticsStackTrace(int skipFrames, bool needFileInfo)
        {
            stackTrace = new StackTrace(skipFrames, needFileInfo);
        }

        public DiagnosticsStackTrace(StackTrace stackTrace)
        {
            this.stackTrace = stackTrace;
        }

        public int FrameCount
        {
            get
            {
                return stackTrace.FrameCount;
            }
        }

        public IStackFrame GetFrame(int index)
        {
            // Allocates a new wrapper on every call, so repeated lookups of one index yield
            // distinct objects.
            return new Frame(stackTrace.GetFrame(index));
        }

        public IStackFrame[] GetFrames()
        {
            // Index 0 is the most recent call, matching the wrapped trace's order.
            IStackFrame[] frames = new IStackFrame[stackTrace.FrameCount];

            for (int i = 0; i < frames.Length; i++)
            {
                frames[i] = GetFrame(i);
            }

            return frames;
        }

        public override string ToString()
        {
            return stackTrace.ToString();
        }
    }
}
