using System.Collections.Generic;
using System.Text;
using ZENVORIA.Scripting.Attributes;

namespace ZENVORIA.Scripting.SimpleSh
{
	/// <summary>
	/// A script: its lines run in order, and the result of the last one is the result.
	/// </summary>
	public class Block : IEvaluable
	{
		public List<IEvaluable> statements = new List<IEvaluable>();

		public object Eval(IScriptContext context)
		{
			object result = null;
			for (int i = 0; i < statements.Count; i++)
			{
				result = statements[i].Eval(context);
			}
			return result;
		}
	}

	/// <summary>
	/// "name=value": binds the expanded value to the name in the engine scope.
	/// </summary>
	public class VariableSet : IEvaluable
	{
		public string variableName;
		public IEvaluable value;

		public object Eval(IScriptContext context)
		{
			object result = value.Eval(context);
			context.SetAttribute(variableName, new Binding(new ScriptBinding(variableName), result), ScriptContext.ENGINE_SCOPE);
			return result;
		}
	}

	/// <summary>
	/// "$name": the value bound to the name, or null when nothing is.
	/// </summary>
	public class VariableGet : IEvaluable
	{
		public string variableName;

		public VariableGet(string variableName)
		{
			this.variableName = variableName;
		}

		public object Eval(IScriptContext context)
		{
			return context.GetAttribute(variableName);
		}
	}

	public class LiteralValue : IEvaluable
	{
		public object value;

		public LiteralValue(object value)
		{
			this.value = value;
		}

		public object Eval(IScriptContext context)
		{
			return value;
		}
	}

	/// <summary>
	/// Joins the text of its parts; a part that is null adds nothing.
	/// </summary>
	public class ConcatenateString : IEvaluable
	{
		public List<IEvaluable> parts = new List<IEvaluable>();

		public object Eval(IScriptContext context)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < parts.Count; i++)
			{
				object part = parts[i].Eval(context);
				if (part != null)
				{
					builder.Append(part);
				}
			}
			return builder.ToString();
		}
	}
}
