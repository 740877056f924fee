/*
 * Exception that tags a failure with a SaveBlockError code; each of the three constructors stores
 * that code, and ToString puts it in front of the standard exception text.
 */
using System;

namespace BattleTech.Save.Core
{
    public class SaveBlockException : Exception
    {
        public SaveBlockError BlockError { get; private set; }

        public SaveBlockException(SaveBlockError blockError)
        {
            this.BlockError = blockError;
        }

        public SaveBlockException(SaveBlockError blockError, string message) : base(message)
        {
            this.BlockError = blockError;
        }

        public SaveBlockException(SaveBlockError blockError, string message, Exception innerException) : base(message, innerException)
        {
            this.BlockError = blockError;
        }

        public override string ToString()
        {
            // The output is "[", the enum name and "] ", followed by the base text, so logs show
            // the code before the type, message and stack trace.
            return $"[{BlockError.ToString()}] {base.ToString()}";
        }
    }
}
