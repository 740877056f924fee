/*
 * Runs a shell-style command. The first argument evaluates to a command name, which is looked up
 * across the context's scopes and then invoked through MethodInvoker with the other arguments,
 * each evaluated first.
 */
using System.Reflection;

using UnityEngine;
using ZENVORIA.Scripting;
using ZENVORIA.Scripting.Reflection;

namespace ZENVORIA.Scripting.SimpleSh
{
	public class ExecuteCommand : IEvaluable
	{
		public IEvaluable[] args;

		public object Eval (IScriptContext context)
		{
			if (args.Length == 0) {
				return null;
			}
			
			object command = args[0].Eval(context);
			if (command == null) {
				throw new ScriptingException("Invalid command: null");
			}
			
			if ( !(command is string) ) {
				throw new ScriptingException("Invalid command: " + command);
			}
			
			// Searches the engine scope first and then the global scope, so an engine-scope
			// command hides a global one with the same name.
			object commandObject = context.GetAttribute(command as string);
			
			if (commandObject == null) {
				throw new ScriptingException("Unknown command: " + command);
			}
			
			MethodInvoker mi = MethodInvoker.Create(commandObject);
			// The arguments are evaluated left to right, and only after the command has been
			// resolved, so an unknown command throws before any argument runs.
			for (int i = 1; i < args.Length; i++) {
				object o = args[i].Eval(context);
				mi.Arg(o);
			}
			
			return mi.Invoke();
		}
	}
}
