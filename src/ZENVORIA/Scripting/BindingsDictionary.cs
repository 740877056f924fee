/*
 * A string-keyed dictionary of Binding values that can also be used wherever IBindings is
 * expected.
 */
using System.Collections.Generic;

namespace ZENVORIA.Scripting
{
	public class BindingsDictionary : Dictionary<string, Binding>, IBindings
	{
	}
}
