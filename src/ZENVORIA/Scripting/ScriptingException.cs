/*
 * An Exception subclass of its own, so scripting failures can be caught apart from others,
 * optionally with their cause.
 */
using System;

namespace ZENVORIA.Scripting
{
	public class ScriptingException : Exception
	{
		public ScriptingException(string message)
			: base(message)
		{
		}

		public ScriptingException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
