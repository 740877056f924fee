using System.Reflection;
using ZENVORIA.Scripting.Attributes;
using ZENVORIA.Scripting.Reflection;

namespace ZENVORIA.Scripting
{
	/// <summary>
	/// What a script name stands for: a method to call (with its target), a static field or
	/// property, or a plain value set by the script itself. ScriptBinder holds the attribute that
	/// named it, with its help text.
	/// </summary>
	public class Binding
	{
		public enum BindingType
		{
			METHOD,
			FIELD_INFO,
			PROPERTY_INFO,
			VALUE
		}

		public BindingType BindType { get; private set; }

		public object BoundObject { get; private set; }

		public ScriptBinding ScriptBinder { get; private set; }

		public Binding(ScriptBinding scriptBinder, MethodWrapper method)
			: this(scriptBinder, BindingType.METHOD, method)
		{
		}

		public Binding(ScriptBinding scriptBinder, FieldInfo field)
			: this(scriptBinder, BindingType.FIELD_INFO, field)
		{
		}

		public Binding(ScriptBinding scriptBinder, PropertyInfo property)
			: this(scriptBinder, BindingType.PROPERTY_INFO, property)
		{
		}

		public Binding(ScriptBinding scriptBinder, object value)
			: this(scriptBinder, BindingType.VALUE, value)
		{
		}

		private Binding(ScriptBinding scriptBinder, BindingType bindType, object boundObject)
		{
			ScriptBinder = scriptBinder;
			BindType = bindType;
			BoundObject = boundObject;
		}

		public override string ToString()
		{
			return BindType + " " + BoundObject;
		}
	}
}
