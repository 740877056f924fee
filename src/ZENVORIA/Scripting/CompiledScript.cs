using System;

namespace ZENVORIA.Scripting
{
	public abstract class CompiledScript : IEvaluable
	{	
		#region IEvaluable implementation
		/// <summary>
		/// The evaluable is responsible for defining their own contexts with which to run.
		/// </summary>
		public abstract object Eval (IScriptContext context);
		#endregion
		
		public object Eval()
		{
			// Runs against the engine's current context, so bindings the engine has installed
			// there apply here too.
			return Eval(Engine.Context);
		}

		public object Eval(IBindings bindings)
		{
			IScriptContext context = Engine.Context;
			// Same swap as the engine's Eval with bindings: the engine scope is replaced, and the
			// saved bindings are put back once Eval returns or throws.
			IBindings save = context.GetBindings(ScriptContext.ENGINE_SCOPE);
			context.SetBindings(bindings, ScriptContext.ENGINE_SCOPE);
			
			object result = null;
			try {
				result = Eval(context);
			} catch (Exception e) {
				context.SetBindings(save, ScriptContext.ENGINE_SCOPE);
				throw e;
			}
			context.SetBindings(save, ScriptContext.ENGINE_SCOPE);

			return result;
		}

		/// <summary>
		/// Returns the engine bound to this program
		/// </summary>
		public abstract IScriptEngine Engine {
			get;
		}
		
		protected CompiledScript() {}
	}
}
