/*
 * Script engine that evaluates source from a reader or a string, optionally against given bindings
 * or a whole context. It also gets and puts named values, sets bindings per scope, and exposes its
 * context and factory.
 */
using System;
using System.IO;

namespace ZENVORIA.Scripting 
{
	public interface IScriptEngine 
	{
		IBindings CreateBindings();
		Object Eval(TextReader reader);
		Object Eval(TextReader reader, IBindings bindings);
		object Eval(TextReader reader, IScriptContext context);
		Object Eval(String script);
		Object Eval(String script, IBindings bindings);
		object Eval(String script, IScriptContext context);
		Object Get(String name);
		void Put(String name, Object value);
		IBindings GetBindings(Int32 scope);
		void SetBindings(IBindings bindings, Int32 scope);
		IScriptContext Context { get; set; }
		IScriptEngineFactory Factory { get; }
	}
}
