/*
 * Pairs a reflected method with a target object in one mutable value type.
 */
using System.Reflection;

namespace ZENVORIA.Scripting.Reflection
{
	public struct MethodWrapper
	{
		public MethodInfo method;
		public object target;

		public MethodWrapper(MethodInfo method, object target)
		{
			this.method = method;
			this.target = target;
		}
	}
}
