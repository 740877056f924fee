/*
 * Wraps a method found by name on a type, falling back to an extension method, and invokes it
 * through reflection. For extension methods, Call moves the target into the first argument and
 * passes a null instance, as a static call requires.
 */
using System;
using System.Reflection;
using UnityEngine;
using Vexe.Extensions;

namespace ZENVORIA.Reflection
{
	public class MethodInfoHelper
	{
		public bool Initalized => methodInfo != null;
		
		public MethodInfoHelper(MethodInfo method, bool extensionMethod = false)
		{
			this.methodInfo = method;
			this.isExtensionMethod = extensionMethod;
		}

		private readonly bool isExtensionMethod;
		private readonly MethodInfo methodInfo;
		private readonly Vexe.Extensions.MethodCaller<object, object> methodCaller;

		public object Call(object target, params object[] args)
		{
			object[] callArgs = args;
			if (isExtensionMethod)
			{
				if (args != null)
				{
					// For example, target t with args [a, b] becomes [t, a, b].
					callArgs = new object[args.Length + 1];
					callArgs[0] = target;
					Array.Copy(args, 0, callArgs, 1, args.Length);
				}
				else
				{
					callArgs = new object[]{ target };
				}
				target = null;
			}
			if (methodInfo.ReturnType == typeof(void))
			{
				if (methodCaller == null)
				{
					methodInfo.Invoke(target, callArgs);
				}
				else
				{
					methodCaller.Invoke(target, callArgs);
				}
				// Void methods always report null, the same result a method returning null would
				// give.
				return null;
			}
			else
			{
				if (methodCaller == null)
				{
					return methodInfo.Invoke(target, callArgs);
				}
				return methodCaller.Invoke(target, callArgs);
			}
		}

		public static MethodInfoHelper GetHelper(Type source, string methodName)
		{
			MethodInfo match = Utilities.GetMethodComprehensive(methodName, source);
			if (match != null)
			{
				return new MethodInfoHelper(match);
			}
			match = Utilities.GetExtensionMethod(methodName, source);
			if (match != null)
			{
				return new MethodInfoHelper(match, true);
			}
			// A helper with no method reports Initalized as false, so callers can test it before
			// calling Call.
			return new MethodInfoHelper(null);
		}

	}
}
