/*
 * Keeps named bindings in two scopes, engine (100) and global (200), as an array of scope/bindings
 * pairs. The array is searched in order, so a lookup that gives no scope finds an engine entry
 * before a global one. SetAttribute wraps reflection members and MethodWrapper values in Binding
 * objects before storing them. The reader and writers fall back to the console streams when they
 * are set to null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

using ZENVORIA.Scripting.Reflection;
using ZENVORIA.Scripting.Attributes;


namespace ZENVORIA.Scripting
{
	/// <summary>
	/// Derivation of Script context, with bindings setup used in SimpleSh.
	/// </summary>
	public class ScriptContext : IScriptContext
	{
		public const int ENGINE_SCOPE = 100;
		public const int GLOBAL_SCOPE = 200;
		
		protected struct BindingPair {
			public int scope;
			public IBindings bindings;
		}
		
		/// <summary>
		/// The constructor fills this with two entries, and their order sets which scope wins a
		/// lookup. SetBindings will not set the engine entry to null.
		/// </summary>
		protected BindingPair[] scopedBindings;
		
		protected TextWriter writer = Console.Out;
		protected TextReader reader = Console.In;
		protected TextWriter errorWriter = Console.Error;

		public ScriptContext()
		{
			this.scopedBindings = new BindingPair[] { 
				new BindingPair() {
					scope = ScriptContext.ENGINE_SCOPE,
					bindings = new BindingsDictionary()
				},
				new BindingPair() {
					scope = ScriptContext.GLOBAL_SCOPE,
					bindings = new BindingsDictionary()
				}
			};
		}

		#region IScriptContext implementation
		public object GetAttribute (string name)
		{
			for (int i = 0; i < this.scopedBindings.Length; i++) {
				Binding b;
				// Null bindings are skipped, not read. If 'x' is bound in both scopes, this
				// returns the engine value, because the engine scope is entry 0.
				if (this.scopedBindings[i].bindings != null && this.scopedBindings[i].bindings.TryGetValue(name, out b)) {
					return b.BoundObject;
				}
			}
			return null;
		}

		public object GetAttribute (string name, int scope)
		{
			for (int i = 0; i < this.scopedBindings.Length; i++) {
				Binding b;
				if (this.scopedBindings[i].scope == scope && this.scopedBindings[i].bindings != null && this.scopedBindings[i].bindings.TryGetValue(name, out b)) {
					return b.BoundObject;
				}
			}
			return null;
		}

		public int GetAttributesScope (string name)
		{
			for (int i = 0; i < this.scopedBindings.Length; i++) {
				if (this.scopedBindings[i].bindings != null && this.scopedBindings[i].bindings.ContainsKey(name)) {
					return this.scopedBindings[i].scope;
				}
			}
			return -1;
		}

		public object RemoveAttribute (string name, int scope)
		{
			// Throws NullReferenceException both for an unknown scope id and for a scope whose
			// bindings are null, because GetBindings returns null in both cases.
			IBindings bindings = GetBindings(scope);
			if (bindings == null) {
				throw new NullReferenceException("Scope does not exist: " + scope);
			}
			
			Binding b = null;
			if (bindings.TryGetValue(name, out b)) {
				bindings.Remove(name);
				return b.BoundObject;
			}
			return null;
		}

		public void SetAttribute (string name, object value, int scope)
		{
			IBindings bindings = GetBindings(scope);
			if (bindings == null) {
				throw new NullReferenceException("Scope does not exist: " + scope);
			}
			
			// Only four kinds of value are accepted, and anything else, null included, throws
			// ArgumentException. A Binding is stored as it is. A PropertyInfo, FieldInfo or
			// MethodWrapper is wrapped in a new Binding whose ScriptBinding carries the key name.
			if (value is Binding) {
				bindings[name] = value as Binding;
			} else if (value is PropertyInfo) {
				bindings[name] = new Binding(new ScriptBinding(name), value as PropertyInfo);
			} else if (value is FieldInfo) {
				bindings[name] = new Binding(new ScriptBinding(name), value as FieldInfo);
			} else if (value is MethodWrapper) {
				bindings[name] = new Binding(new ScriptBinding(name), (MethodWrapper)value);
			} else {
				throw new ArgumentException("not a supported type", "value");
			}
		}

		public IEnumerable<int> GetScopes ()
		{
			// Returns a new list, engine scope then global, so callers can change the list without
			// touching the scope array.
			List<int> list = new List<int>();
			for (int i = 0; i < this.scopedBindings.Length; i++) {
				list.Add(this.scopedBindings[i].scope);
			}
			return list;
		}

		public IBindings GetBindings (int scope)
		{
			for (int i = 0; i < this.scopedBindings.Length; i++) {
				if (this.scopedBindings[i].scope == scope) {
					return this.scopedBindings[i].bindings;
				}
			}
			return null;
		}

		public void SetBindings (IBindings bindings, int scope)
		{
			// Only the engine scope must have bindings. The global entry may be set to null, and
			// the lookups above then skip it.
			if ((bindings == null) && (scope == ENGINE_SCOPE)) {
				throw new ArgumentNullException("bindings");
			}	
									
			for (int i = 0; i < this.scopedBindings.Length; i++) {
				if ( this.scopedBindings[i].scope == scope) {
					this.scopedBindings[i].bindings = bindings;
					return;
				}
			}
			// An unknown scope id is rejected, not added, so this method never adds a scope.
			throw new InvalidOperationException("Scope level is not well-defined:" + scope);
		}

		#endregion
		
		#region IScriptContext .Net Bean properties
		public TextWriter Writer {
			get {
				return this.writer;
			}
			set {
				this.writer = (value == null) ? Console.Out : value;
			}
		}

		public TextReader Reader {
			get {
				return this.reader;
			}
			set {
				this.reader = (value == null) ? Console.In : value;
			}
		}

		public TextWriter ErrorWriter {
			get {
				return this.errorWriter;
			}
			set {
				this.errorWriter = (value == null) ? Console.Error : value;
			}
		}
		#endregion

	}
	
}
