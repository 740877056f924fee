/*
 * Memoizes reflection helpers for fields, properties and methods behind one shared instance, keyed
 * by a string built from the type's namespace, the type name and the member name. Get, Set and
 * Invoke build that key, then call TryCacheMember or TryCacheMethod to fetch or create the helper,
 * and hand the access to it. A helper is stored only when GetHelper returns non-null and reports
 * Initalized. Failed lookups are not stored, so they repeat on every call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZENVORIA.Reflection
{
	public class ReflectionCache
	{
		private static readonly ReflectionCache instance = new ReflectionCache();

		public static ReflectionCache Instance { get { return instance; } }

		Dictionary<string, MemberInfoHelper> members = new Dictionary<string, MemberInfoHelper>();
		Dictionary<string, MethodInfoHelper> methods = new Dictionary<string, MethodInfoHelper>();

		public bool Get(System.Type t, string memberName, object target, out object result, params object[] idx)
		{
			// For a type Foo in namespace Game and member hp, the key is Game.Foo.hp. A type with
			// no namespace gives .Foo.hp, because Format writes null as empty.
			string keyMember = string.Format("{0}.{1}.{2}", t.Namespace, t.Name, memberName);

			if (TryCacheMember(t, memberName, keyMember))
			{
				result = members[keyMember].GetValue(target, idx);
				return true;
			}
			// result is also null when the member exists but holds null, so only the return value
			// tells the two cases apart.
			result = null;

			return false;
		}

		public bool Set(System.Type t, string memberName, ref object target, object value, params object[] idx)
		{
			string keyMember = string.Format("{0}.{1}.{2}", t.Namespace, t.Name, memberName);

			if (TryCacheMember(t, memberName, keyMember))
			{
				// target is passed by ref so the helper may replace it, and Set passes that change
				// back to the caller.
				members[keyMember].SetValue(ref target, value, idx);
				return true;
			}

			return false;
		}

		public bool Invoke(System.Type t, string methodName, object target, out object result, params object[] args)
		{
			string keyMethod = string.Format("{0}.{1}.{2}", t.Namespace, t.Name, methodName);

			if (TryCacheMethod(t, methodName, keyMethod))
			{
				result = methods[keyMethod].Call(target, args);
				return true;
			}
			result = null;

			return false;
		}

		public MemberInfoHelper GetMemberHelper(System.Type t, string memberName)
		{
			string keyMember;

			if (TryCacheMember(t, memberName, out keyMember))
			{
				return members[keyMember];
			}

			return null;
		}

		private bool TryCacheMember(System.Type t, string memberName, out string key)
		{
			key = string.Format("{0}.{1}.{2}", t.Namespace, t.Name, memberName);
			return TryCacheMember(t, memberName, key);
		}

		private bool TryCacheMember(System.Type t, string memberName, string key)
		{
			// A hit skips GetHelper entirely, so the reflection lookup runs once per key.
			if (members.ContainsKey(key))
			{
				return true;
			}
			else
			{
				MemberInfoHelper mih = MemberInfoHelper.GetHelper(t, memberName);

				if (mih != null && mih.Initalized)
				{
					members[key] = mih;
					return true;
				}
			}
			return false;
		}

		public MethodInfoHelper GetMethodHelper(System.Type t, string memberName)
		{
			string keyMethod;

			if (TryCacheMethod(t, memberName, out keyMethod))
			{
				return methods[keyMethod];
			}

			return null;
		}

		public bool TryCacheMethod(System.Type t, string methodName, out string key)
		{
			key = string.Format("{0}.{1}.{2}", t.Namespace, t.Name, methodName);
			return TryCacheMethod(t, methodName, key);
		}

		private bool TryCacheMethod(System.Type t, string methodName, string key)
		{
			if (methods.ContainsKey(key))
			{
				return true;
			}
			else
			{
				MethodInfoHelper mih = MethodInfoHelper.GetHelper(t, methodName);

				if (mih != null && mih.Initalized)
				{
					methods[key] = mih;
					return true;
				}
			}
			return false;
		}
	}
}
