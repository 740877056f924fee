/*
 * Script engine that turns source text into a CompiledSimpleShScript bound to itself. Reader input
 * is read to the end and sent through the string overload; Eval compiles, then evaluates against
 * the given context.
 */
using System;
using ZENVORIA.Scripting;

namespace ZENVORIA.Scripting.SimpleSh
{
	class SimpleShScriptEngine : AbstractScriptEngine, ICompilable
	{
		public SimpleShScriptEngine (SimpleShScriptEngineFactory factory)
		: base (factory, new ScriptContext ())
		{
		}
		
		public CompiledScript Compile (System.IO.TextReader reader)
		{
			return Compile (reader.ReadToEnd ());
		}
		
		public CompiledScript Compile (string script)
		{
			return new CompiledSimpleShScript (this, script);
		}
		
		public override object Eval (System.IO.TextReader reader, IScriptContext context)
		{
			try {
				return Compile (reader).Eval (context);
			} catch (System.FormatException e) {
				// A FormatException from compiling or evaluating becomes a ScriptingException that
				// keeps only its message.
				throw new ScriptingException ("Error parsing script: " + e.Message);
			}
		}
		
		static string FormatMethodPretty (System.Reflection.MethodInfo method)
		{
			return ZENVORIA.Scripting.Reflection.ReflectionUtil.FormatMethodPretty (method);
		}
	}
}
