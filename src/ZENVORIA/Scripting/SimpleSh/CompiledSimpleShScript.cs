/*
 * Parses SimpleSh source once, at construction, into an evaluable block. Each Eval then runs that
 * block against the context it is given, and the creating engine is reported as its engine.
 */
using ZENVORIA.Scripting.SimpleSh;

namespace ZENVORIA.Scripting.SimpleSh
{
	internal class CompiledSimpleShScript : CompiledScript
	{
		private SimpleShScriptEngine engine;
		private IEvaluable program;
		
		public CompiledSimpleShScript(SimpleShScriptEngine engine, string source) {
			this.engine = engine;
			
			Parser parser = new Parser(source);
			
			program = parser.ParseBlock();
		}
		
		#region CompiledScript implementation
		public override object Eval (IScriptContext context)
		{
			return program.Eval(context);
		}
		public override IScriptEngine Engine {
			get { return engine; }
		}
		#endregion
	}
}
