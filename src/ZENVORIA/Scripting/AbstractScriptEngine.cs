/*
 * A base class for script engines. Subclasses supply only Eval(TextReader, IScriptContext), and
 * every other Eval overload ends in it: strings are wrapped in a StringReader, and the stored
 * context is used unless a context is passed in. Get, Put and the bindings accessors forward to
 * that same context, and Get and Put use only the engine scope.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;

namespace ZENVORIA.Scripting
{
	public abstract class AbstractScriptEngine : IScriptEngine
	{
		protected IScriptEngineFactory factory;
		protected IScriptContext context;
		
		/// <summary>
		/// A null for either argument throws before any field is set, so construction never leaves
		/// either field null.
		/// </summary>
		protected AbstractScriptEngine(IScriptEngineFactory factory, IScriptContext context)
		{
			if (factory == null) {
				throw new ArgumentNullException("factory");
			}

			if (context == null) {
				throw new ArgumentNullException("context");
			}

			this.factory = factory;
			this.context = context;
		}
		
		#region IScriptEngine implementation
		public IBindings CreateBindings ()
		{
			return new BindingsDictionary();
		}

		public object Eval (TextReader reader)
		{
			return Eval(reader, this.context);
		}

		/// <summary>
		/// Installs bindings as the engine scope of the shared context for this run. The earlier
		/// bindings are put back once evaluation returns or throws.
		/// </summary>
		public object Eval (TextReader reader, IBindings bindings)
		{
			// The old bindings are saved before the swap so that both the catch path and the
			// normal path can restore them. The shared context itself is changed, so any nested
			// Eval on this engine sees the temporary bindings.
			IBindings save = this.context.GetBindings(ScriptContext.ENGINE_SCOPE);

			this.context.SetBindings(bindings, ScriptContext.ENGINE_SCOPE);
			
			object result = null;
			
			try {
				result = Eval(reader, this.context);
			} catch (Exception e) {
				this.context.SetBindings(save, ScriptContext.ENGINE_SCOPE);
				throw e;
			}
			
			this.context.SetBindings(save, ScriptContext.ENGINE_SCOPE);
			return result;
		}

		public object Eval (string script)
		{
			return Eval(new StringReader(script), this.context);
		}

		public object Eval (string script, IBindings bindings)
		{
			// This goes through the bindings overload above, so the engine-scope swap and its
			// restore apply here too.
			return Eval(new StringReader(script), bindings);
		}

		/// <summary>
		/// Uses the caller's context as it is, not the stored one, and swaps no bindings.
		/// </summary>
		public object Eval (string script, IScriptContext context)
		{
			return Eval(new StringReader(script), context);
		}

		public object Get (string name)
		{
			// A name that is set only in the global scope is not found here.
			return this.context.GetAttribute(name, ScriptContext.ENGINE_SCOPE);
		}

		public void Put (string name, object value)
		{
			this.context.SetAttribute(name, value, ScriptContext.ENGINE_SCOPE);
		}

		public IBindings GetBindings (int scope)
		{
			return this.context.GetBindings(scope);
		}

		public void SetBindings (IBindings bindings, int scope)
		{
			this.context.SetBindings(bindings, scope);
		}
		#endregion
		
		#region IScriptEngine .Net Bean properties
		public IScriptContext Context {
			get {
				return this.context;
			}
			set {
				this.context = value;
			}
		}
		#endregion
		
		public IScriptEngineFactory Factory {
			get {
				return this.factory;
			}
		}

		#region IScriptEngine implementation
		/// <summary>
		/// The one method a concrete engine has to implement.
		/// </summary>
		public abstract object Eval (TextReader reader, IScriptContext context);
		#endregion
	}
}
