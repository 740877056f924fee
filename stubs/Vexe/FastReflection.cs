// Stand-in for the reflection-delegate helpers (namespace Vexe.Extensions): only the members that src calls, built on .NET reflection.
using System;
using System.Reflection;

namespace Vexe.Extensions
{
    public delegate TReturn MethodCaller<TTarget, TReturn>(TTarget target, object[] args);

    public delegate TReturn MemberGetter<TTarget, TReturn>(TTarget target);

    public delegate void MemberSetter<TTarget, TValue>(ref TTarget target, TValue value);

    public delegate T CtorInvoker<T>(params object[] parameters);

    public static class FastReflection
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>A constructor of the given parameter types (any access); a value type also has the implicit one.</summary>
        public static CtorInvoker<T> DelegateForCtor<T>(this Type type, params Type[] paramTypes)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            paramTypes = paramTypes ?? Type.EmptyTypes;
            var ctor = type.GetConstructor(All & ~BindingFlags.Static, null, paramTypes, null);
            if (ctor == null)
            {
                if (type.IsValueType && paramTypes.Length == 0) return args => (T)Activator.CreateInstance(type);
                throw new MissingMethodException(type.FullName, ".ctor");
            }
            return args => (T)ctor.Invoke(paramTypes.Length == 0 ? null : args);
        }

        public static CtorInvoker<object> DelegateForCtor(this Type type, params Type[] paramTypes)
        {
            return DelegateForCtor<object>(type, paramTypes);
        }

        public static MemberGetter<object, object> DelegateForGet(this PropertyInfo property)
        {
            var getter = property.GetGetMethod(true);
            if (getter == null) throw new ArgumentException("Property has no getter: " + property.Name);
            // Calls go through MethodInfo.Invoke, as the constructor invoker above does, so an
            // exception thrown by the getter or the constructor reaches the caller wrapped in a
            // TargetInvocationException in this stub. Vexe's emitted delegates let such an
            // exception through unwrapped.
            return target => getter.Invoke(getter.IsStatic ? null : target, null);
        }
    }
}
