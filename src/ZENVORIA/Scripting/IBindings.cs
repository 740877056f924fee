using System.Collections.Generic;

namespace ZENVORIA.Scripting
{
	/// <summary>
	/// Names bound to commands, fields, properties or values, as one scope of a script context.
	/// </summary>
	public interface IBindings : IDictionary<string, Binding>
	{
	}
}
