/*
 * Something that is evaluated against a script context to produce an object.
 */
namespace ZENVORIA.Scripting 
{
	public interface IEvaluable
	{
		object Eval(IScriptContext context);	
	}
}
