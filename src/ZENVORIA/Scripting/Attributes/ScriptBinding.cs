/*
 * Defines a repeatable attribute for any target that carries an optional name, optional help text
 * and an auto-run flag.
 */
using System;

namespace ZENVORIA.Scripting.Attributes
{
	[AttributeUsage (AttributeTargets.All, AllowMultiple = true)]
	public class ScriptBinding : System.Attribute
	{
		public ScriptBinding() {
			Name = null;
			Help = null;
			AutoRun = false;
		}
		public ScriptBinding(string name) {
			Name = name;
			Help = null;
			AutoRun = false;
		}
		public ScriptBinding(string name, string help) {
			Name = name;
			Help = help;
			AutoRun = false;
		}
		
		public string Name { get; set; }
		public string Help { get; set; }
		/// <summary>
		/// No constructor takes this flag, so it stays false unless set as a named argument.
		/// </summary>
		public bool AutoRun { get; set; }
	}
}
