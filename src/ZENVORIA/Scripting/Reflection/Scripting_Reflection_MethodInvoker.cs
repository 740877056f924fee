/*
 * Runs C# members from script text by reflection. MethodInvoker collects arguments one at a time
 * for a MethodInfo, a MethodWrapper or a delegate, converting each to its parameter type and
 * packing trailing params values into an array before the call. ReflectionUtil registers members
 * marked with ScriptBinding into an IBindings table under an optional prefix and case rule, and
 * finds types by attribute or base type across loaded assemblies. It also reads and writes fields
 * and properties by member or dotted name, and invokes methods from string argument lists. Both
 * invocation paths rewrap failures as ScriptingException, with a readable signature from
 * FormatMethodPretty.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZENVORIA.Util;

namespace ZENVORIA.Scripting.Reflection {
	/// <summary>
	/// Holds mutable per-call state, so one instance handles one argument list at a time: Arg calls
	/// fill slots in order, Invoke makes the call, and Reset must run before the next list.
	/// </summary>
	public class MethodInvoker {
		private MethodInfo method;
		private object target;
		/// <summary>
		/// Index of the next parameter Arg will fill; it stays on the params slot while extra
		/// values are collected.
		/// </summary>
		private int paramIndex;
		private ParameterInfo[] parameters;
		private object[] parameterValues;
		private bool hasVarArg;
		private List<object> paramsCollector;

		public MethodInvoker(MethodInfo methodInfo, object target) {
			method = methodInfo;
			this.target = target;
			parameters = methodInfo.GetParameters();
			paramIndex = 0;
			// A trailing parameter marked with ParamArrayAttribute is a C# params array, so Arg
			// gathers its values into paramsCollector instead of filling one slot.
			hasVarArg = (parameters.Length > 0 && parameters[parameters.Length - 1].IsDefined(typeof(ParamArrayAttribute), true));
			parameterValues = parameters.Length == 0 ? null : new object[parameters.Length];
			paramsCollector = null;
			Reset();
		}

		/// <summary>
		/// Delegates are called through their own Invoke method with the delegate as target; a bare
		/// MethodInfo gets a null target, which suits static methods only.
		/// </summary>
		public static MethodInvoker Create(object method) {
			if(method is MethodInfo) {
				return new MethodInvoker((MethodInfo)method, null);
			}
			else if(method is MethodWrapper) {
				MethodWrapper mw = (MethodWrapper)method;
				return new MethodInvoker(mw.method, mw.target);
			}
			else if(method is Delegate) {
				return new MethodInvoker(method.GetType().GetMethod("Invoke"), method);
			}
			else {
				throw new ScriptingException("Cannot invoke object: " + method);
			}
		}

		public void Reset() {
			for(int ix = 0; ix < parameters.Length; ix++) {
				// DefaultValue is DBNull.Value for parameters without a default, so any slot not
				// later filled by Arg holds that value when Invoke runs.
				parameterValues[ix] = parameters[ix].DefaultValue;
			}

			paramsCollector = null;
			paramIndex = 0;
		}

		public void Arg(object arg) {
			if(paramIndex >= parameters.Length) {
				return;
			}

			// Once the params slot is reached, every further argument is collected and paramIndex
			// no longer advances; arguments past the last parameter of a method without params are
			// dropped.
			if(hasVarArg && paramIndex == parameters.Length - 1) {
				if(paramsCollector == null) {
					paramsCollector = new List<object>();
				}

				paramsCollector.Add(arg);
			}
			else {
				Type type = parameters[paramIndex].ParameterType;
				// Convert.ChangeType turns the string "12" into the int 12 but throws for "abc".
				parameterValues[paramIndex] = Convert.ChangeType(arg, type);
				paramIndex++;
			}
		}

		public object Invoke() {
			// paramIndex still points at the params slot here, because Arg never advanced past it.
			if(paramsCollector != null) {
				// Collected params values become an array of the params element type.
				Type elemType = parameters[paramIndex].ParameterType.GetElementType();
				Array values = Array.CreateInstance(elemType, paramsCollector.Count);
				for(int ix = 0; ix < paramsCollector.Count; ix++) {
					values.SetValue(elemType == typeof(object) ? paramsCollector[ix] : Convert.ChangeType(paramsCollector[ix], elemType), ix);
				}
				parameterValues[paramIndex] = values;
				// Clearing the collector keeps a second Invoke from rebuilding the array, while
				// the built array stays in parameterValues.
				paramsCollector = null;
			}

			try {
				return method.Invoke(target, parameterValues);
			}
			catch(TargetInvocationException e) {
				if(e.InnerException != null) {
					throw new ScriptingException("Error invoking method " + ReflectionUtil.FormatMethodPretty(method) + ": " + e.InnerException.Message, e.InnerException);
				}
				else {
					throw new ScriptingException("Error invoking method " + ReflectionUtil.FormatMethodPretty(method) + ": " + e.Message, e);
				}
			}
			catch(Exception e) {
				throw new ScriptingException("Error invoking method " + ReflectionUtil.FormatMethodPretty(method) + ": " + e.Message, e);
			}
		}
	}

	public class ReflectionUtil {
		private static readonly char[] DOT = new char[] { '.' };

		/// <summary>
		/// Applied by BindMembersByReflection to the full binding name, prefix included.
		/// </summary>
		public enum CaseMode {
			Unmodified,
			ForceLowercase,
			ForceUppercase
		}

		/// <summary>
		/// A binding name is the type prefix plus the member's ScriptBinding Name, or the member's
		/// own name. With a null type-level Name and FullName A.B, member Run becomes A.B.Run, or
		/// a.b.run under ForceLowercase. With a null target only static members are bound: instance
		/// methods are skipped quietly, and instance properties and fields are refused.
		/// </summary>
		public static void BindMembersByReflection(IBindings bindings, Type type, object target, CaseMode caseMode) {
			if(bindings == null) {
				throw new ArgumentNullException("bindings");
			}
			if(type == null) {
				throw new ArgumentNullException("type");
			}

			string prefix = String.Empty;

			object[] bindingAttrs = type.GetCustomAttributes(typeof(ZENVORIA.Scripting.Attributes.ScriptBinding), true);
			// The first type-level attribute with a non-empty resolved name sets the prefix; an
			// empty Name gives no prefix from that attribute.
			if(bindingAttrs.Length > 0) {
				foreach(ZENVORIA.Scripting.Attributes.ScriptBinding bindingAttr in bindingAttrs) {
					string name = bindingAttr.Name;
					if(name == null) {
						name = type.FullName;
					}

					if(!String.Equals(name, "")) {
						prefix = name + ".";
						break;
					}
				}
			}

			foreach(MemberInfo member in type.GetMembers()) {
				// A member with several ScriptBinding attributes gets one binding per attribute;
				// inherit is false here, unlike the type-level lookup.
				foreach(ZENVORIA.Scripting.Attributes.ScriptBinding attr in member.GetCustomAttributes(typeof(ZENVORIA.Scripting.Attributes.ScriptBinding), false)) {
					string name = attr.Name;
					if(String.IsNullOrEmpty(name)) {
						name = member.Name;
					}
					name = prefix + name;

					switch(caseMode) {
						case CaseMode.ForceLowercase:
							name = name.ToLowerInvariant();
							break;

						case CaseMode.ForceUppercase:
							name = name.ToUpperInvariant();
							break;
					}

					if(member is MethodInfo) {
						MethodInfo method = member as MethodInfo;
						if(target != null || method.IsStatic) {
							bindings[name] = new Binding(attr, new MethodWrapper(method, target));
						}
					}
					else if(member is PropertyInfo) {
						PropertyInfo property = member as PropertyInfo;
						MethodInfo getter = property.GetGetMethod();
						MethodInfo setter = property.GetSetMethod();
						// A property is refused if either accessor is an instance accessor,
						// whatever target was passed.
						if((getter != null && !getter.IsStatic) || (setter != null && !setter.IsStatic)) {
							UnityEngine.Debug.Log("Binding non-static properties is not supported: " + member.DeclaringType.FullName + "." + member.Name);
							continue;
						}
						bindings[name] = new Binding(attr, property);
					}
					else if(member is FieldInfo) {
						FieldInfo fieldInfo = member as FieldInfo;
						if(!fieldInfo.IsStatic) {
							// The log is written only when a target was given; with a null target,
							// instance fields are skipped without a message.
							if(target != null) {
								UnityEngine.Debug.Log("Binding non-static fields is not supported: " + member.DeclaringType.FullName + "." + member.Name);
							}
							continue;
						}
						bindings[name] = new Binding(attr, fieldInfo);
					}
				}
			}
		}

		/// <summary>
		/// Accepts the same three callable kinds as MethodInvoker.Create and throws
		/// ScriptingException for anything else.
		/// </summary>
		public static MethodInvoker Create(object method) {
			if(method is MethodInfo) {
				return new MethodInvoker((MethodInfo)method, null);
			}
			else if(method is MethodWrapper) {
				MethodWrapper mw = (MethodWrapper)method;
				return new MethodInvoker(mw.method, mw.target);
			}
			else if(method is Delegate) {
				return new MethodInvoker(method.GetType().GetMethod("Invoke"), method);
			}
			else {
				throw new ScriptingException("Cannot invoke object: " + method);
			}
		}

		/// <summary>
		/// Builds a one-line signature from the declaring type's short name and each parameter's
		/// full type name, e.g. Math.Max(System.Int32 val1, System.Int32 val2).
		/// </summary>
		public static string FormatMethodPretty(MethodInfo method) {
			System.Text.StringBuilder buffer = new System.Text.StringBuilder(300);

			buffer.Append(method.DeclaringType.Name);
			buffer.Append('.');
			buffer.Append(method.Name);
			buffer.Append('(');

			ParameterInfo[] parameters = method.GetParameters();
			for(int ix = 0; ix < parameters.Length; ix++) {
				if(ix > 0) {
					buffer.Append(", ");
				}
				buffer.Append(parameters[ix].ParameterType.ToString());
				buffer.Append(' ');
				buffer.Append(parameters[ix].Name);
			}

			buffer.Append(')');
			return buffer.ToString();
		}

		/// <summary>
		/// Lazily yields matching types, recursing into nested types when asked; null or empty
		/// input yields nothing, and the attribute check includes inherited attributes.
		/// </summary>
		public static IEnumerable<Type> TypesWithAttribute(Type[] types, bool includeNestedTypes, Type attributeType) {
			if(types == null || types.Length == 0) {
				yield break;
			}

			foreach(Type type in types) {
				if(type.IsDefined(attributeType, true)) {
					yield return type;
				}

				if(includeNestedTypes) {
					Type[] nestedTypes = type.GetNestedTypes(BindingFlags.Static | BindingFlags.Public);
					foreach(Type nestedType in TypesWithAttribute(nestedTypes, includeNestedTypes, attributeType)) {
						yield return nestedType;
					}
				}
			}
		}

		/// <summary>
		/// The assembly list is taken when enumeration starts, not when this is called, because the
		/// method is an iterator.
		/// </summary>
		public static IEnumerable<Type> TypesWithAttributeInAppDomain(Type attributeType) {
			foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach(Type type in TypesWithAttribute(assembly.GetTypesSafe(), true, attributeType)) {
					yield return type;
				}
			}
		}

		public static IEnumerable<Type> TypesWithAttributeInAppDomain<T>() where T : System.Attribute {
			return TypesWithAttributeInAppDomain(typeof(T));
		}

		public static IEnumerable<Type> TypesInheritingFrom(Type parentType) {
			foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach(Type type in assembly.GetTypesSafe()) {
					// IsAssignableFrom also matches parentType itself and, for an interface, every
					// implementing type.
					if(parentType.IsAssignableFrom(type)) {
						yield return type;
					}
				}
			}
		}

		public static IEnumerable<Type> TypesInheritingFrom<T>() {
			return TypesInheritingFrom(typeof(T));
		}

		/// <summary>
		/// Traverses a a set objects based on the name list parse from the string
		/// Stops one object lookup before the end, to allow for data operations (getter and setters)
		/// </summary>
		/// <param name="obj">the initial object to traverse from</param>
		/// <param name="name">the hierarchy path to traveserse</param>
		/// <returns>the resulting MemberInfo.  ref obj contains the new object calling it again can set or get the data</returns>
		public static MemberInfo TraverseMembers(ref object obj, string name) {
			// For a.b.c, member a is looked up on obj's type, then a's value replaces obj before b
			// is looked up, and so on. The member c is returned unread, with obj set to its owner.
			// Only the first member of each name is used, and a method before the last token
			// throws.
			MemberInfo lastMI = null;
			foreach(string token in name.Split(DOT)) {
				if(lastMI != null) {
					if(lastMI is PropertyInfo) {
						PropertyInfo pi = lastMI as PropertyInfo;
						obj = pi.GetValue(obj, null);
					}
					else if(lastMI is FieldInfo) {
						FieldInfo fi = lastMI as FieldInfo;
						obj = fi.GetValue(obj);
					}
					else {
						throw new MemberAccessException("Can't read member '" + lastMI.Name + "' traversing '" + name + "'");
					}
				}

				// A null value read from an intermediate member makes this call throw
				// NullReferenceException.
				MemberInfo[] members = obj.GetType().GetMember(token);

				if(members.Length == 0) {
					throw new MemberAccessException("Cannot find member '" + token + "' traversing '" + name + "' from " + obj);
				}

				lastMI = members[0];
			}

			if(lastMI == null) {
				throw new MemberAccessException("Cannot find member '" + name + "' in " + obj);
			}

			return lastMI;
		}

		public static object GetValue(object obj, string name) {
			return obj;
		}

		/// <summary>
		/// Splits at the last dot into a type name and a member name: System.Math.PI gives type
		/// System.Math and member PI. No dot or a leading dot throws, while an unknown type or
		/// member returns null.
		/// </summary>
		public static MemberInfo GetMemberInfo(string name, BindingFlags bindingFlags = BindingFlags.Public) {
			if(String.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name");
			}

			int lastDot = name.LastIndexOf('.');
			if(lastDot <= 0) {
				throw new ArgumentException("Invalid fully-qualified member name: " + name, "name");
			}

			string typeName = name.Substring(lastDot + 1);
			// Type.GetType with a name that is not assembly-qualified searches only the calling
			// assembly and mscorlib.
			Type type = Type.GetType(name.Substring(0, lastDot), false);
			if(type == null) {
				return null;
			}

			MemberInfo[] members = type.GetMember(typeName, bindingFlags);
			if(members.Length == 0) {
				return null;
			}

			// it's ambiguous when there are overloads, but we can't invoke methods like this anyway, so we grab the first member
			return members[0];
		}

		public static object GetValue(MemberInfo member) {
			return GetValue(null, member);
		}

		/// <summary>
		/// A null target reads static members; a write-only property, or any member other than a
		/// property or field, throws ArgumentException.
		/// </summary>
		public static object GetValue(object target, MemberInfo member) {
			if(member == null) {
				throw new ArgumentNullException("member");
			}

			if(member is PropertyInfo) {
				PropertyInfo propertyInfo = member as PropertyInfo;
				if(!(member as PropertyInfo).CanRead) {
					throw new ArgumentException("Cannot read property: " + member.DeclaringType.Name + "." + member.Name);
				}

				return propertyInfo.GetValue(target, null);
			}
			else if(member is FieldInfo) {
				return (member as FieldInfo).GetValue(target);
			}
			else {
				throw new ArgumentException("cannot read member: " + member.DeclaringType.Name + "." + member.Name);
			}
		}

		public static void SetValue(MemberInfo member, object value) {
			SetValue(null, member, value);
		}

		/// <summary>
		/// The value is first converted with Convert.ChangeType to the member's type, so a string
		/// "3" can be stored in an int field; a failed conversion throws from ChangeType.
		/// </summary>
		public static void SetValue(object target, MemberInfo member, object value) {
			if(member == null) {
				throw new ArgumentNullException("member");
			}

			if(member is PropertyInfo) {
				PropertyInfo propertyInfo = member as PropertyInfo;
				if(!propertyInfo.CanWrite) {
					throw new ArgumentException("Cannot write property: " + member.DeclaringType.Name + "." + member.Name);
				}

				propertyInfo.SetValue(target, Convert.ChangeType(value, propertyInfo.PropertyType), null);
			}
			else if(member is FieldInfo) {
				FieldInfo fieldInfo = member as FieldInfo;
				fieldInfo.SetValue(target, Convert.ChangeType(value, fieldInfo.FieldType));
			}
			else {
				throw new ArgumentException("cannot write member: " + member.DeclaringType.Name + "." + member.Name);
			}
		}

		/// <summary>
		/// Both name-based accessors resolve only public static members, then hand off to the
		/// member-based versions with a null target.
		/// </summary>
		public static object GetValue(string name) {
			MemberInfo member = GetMemberInfo(name, BindingFlags.Static | BindingFlags.Public);
			if(member == null) {
				throw new ArgumentException("unknown member: " + name, "name");
			}

			return GetValue(null, member);
		}

		public static void SetValue(string name, object value) {
			MemberInfo member = GetMemberInfo(name, BindingFlags.Static | BindingFlags.Public);
			if(member == null) {
				throw new ArgumentException("unknown member: " + name, "name");
			}

			SetValue(null, member, value);
		}

		private static readonly Type StringType = typeof(string);
		private static readonly Type StringArrayType = typeof(string[]);

		/// <summary>
		/// Sends the three callable kinds to the MethodInfo overload, passing a wrapper's target or
		/// the delegate itself as target.
		/// </summary>
		public static object InvokeMethod(object command, IEnumerable<string> args) {
			if(command is MethodInfo) {
				return InvokeMethod((MethodInfo)command, null, args);
			}
			else if(command is MethodWrapper) {
				MethodWrapper mw = (MethodWrapper)command;
				return InvokeMethod(mw.method, mw.target, args);
			}
			else if(command is Delegate) {
				return InvokeMethod(command.GetType().GetMethod("Invoke"), command, args);
			}
			else {
				throw new ScriptingException("Cannot invoke object: " + command);
			}
		}

		/// <summary>
		/// Consumes args in parameter order. A string parameter takes the text as is, others go
		/// through Convert.ChangeType, a missing argument falls back to the parameter default or
		/// throws, and a trailing params string[] takes all remaining text. For Foo(int a, string b
		/// = "x") and args ["5"], the call receives 5 and "x"; surplus args are ignored.
		/// </summary>
		public static object InvokeMethod(MethodInfo method, object target, IEnumerable<string> args) {
			if(target == null && !method.IsStatic) {
				throw new ScriptingException("attempt to invoke non-static method without target object");
			}

			ParameterInfo[] parameters = method.GetParameters();
			IEnumerator<string> argIt = args.GetEnumerator();
			object[] invokeArgs = new object[parameters.Length];
			for(int ix = 0; ix < parameters.Length; ix++) {
				ParameterInfo pi = parameters[ix];

				// grabbing multiple return values is too ugly
				if(pi.IsOut || pi.IsRetval) {
					throw new ScriptingException("Out or Retval parameters are not supported: " + FormatMethodPretty(method));
				}

				// The params slot is entered even with no arguments left, producing an empty
				// array.
				bool isVararg = (ix == parameters.Length - 1 && pi.IsDefined(typeof(ParamArrayAttribute), true));
				if(!isVararg && !argIt.MoveNext()) {
					// DefaultValue equals DBNull.Value when the parameter declares no default.
					if(pi.DefaultValue != System.DBNull.Value) {
						invokeArgs[ix] = pi.DefaultValue;
					}
					else
						throw new ScriptingException("Not enough arguments to: " + FormatMethodPretty(method));
				}
				else {
					Type t = pi.ParameterType;
					try {
						if(isVararg) {
							if(t == StringArrayType) {
								List<string> arr = new List<string>();
								while(argIt.MoveNext()) {
									arr.Add(argIt.Current);
								}
								invokeArgs[ix] = arr.ToArray();
							}
							else {
								throw new ScriptingException("Non-string varargs not supported for parameter '" + pi.Name + "' of method: " + FormatMethodPretty(method));
							}
						}
						else if(t == StringType) {
							invokeArgs[ix] = argIt.Current;
						}
						else {
							invokeArgs[ix] = Convert.ChangeType(argIt.Current, t);
						}
					}
					catch(Exception e) {
						// The ScriptingException for non-string params is also caught here and
						// rewrapped with the conversion message.
						throw new ScriptingException("Cannot convert argument to " + t.Name + " (" + e.Message + "): " + argIt.Current, e);
					}
				}
			}

			try {
				return method.Invoke(target, invokeArgs);
			}
			catch(TargetInvocationException e) {
				if(e.InnerException != null) {
					throw new ScriptingException("Error invoking method " + FormatMethodPretty(method) + ": " + e.InnerException.Message, e.InnerException);
				}
				else {
					throw new ScriptingException("Error invoking method " + FormatMethodPretty(method) + ": " + e.Message, e);
				}
			}
			catch(Exception e) {
				throw new ScriptingException("Error invoking method " + FormatMethodPretty(method) + ": " + e.Message, e);
			}
		}
	}
}
