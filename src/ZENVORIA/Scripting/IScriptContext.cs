/*
 * Script context that holds named attributes and bindings for each integer scope, plus the reader
 * and writers used for input, output and errors.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace ZENVORIA.Scripting
{
	public interface IScriptContext
	{
		Object GetAttribute(String name);
		Object GetAttribute(String name, Int32 scope);
		Int32 GetAttributesScope(String name);
		Object RemoveAttribute(String name, Int32 scope);
		void SetAttribute(String name, Object value, Int32 scope);
		IEnumerable<Int32> GetScopes();
		IBindings GetBindings(Int32 scope);
		void SetBindings(IBindings bindings, Int32 scope);
		TextWriter Writer { get; set; }
		TextWriter ErrorWriter { get; set; }
		TextReader Reader { get; set; }
	}
}
