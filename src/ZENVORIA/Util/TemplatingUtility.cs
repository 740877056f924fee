/*
 * Uses reflection over every assembly loaded in the current AppDomain to find the types assignable
 * to ICSVTemplated or IJsonTemplated, and returns them as one list sorted by simple type name. The
 * attribute declared here tags a field or property with a single category string.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZENVORIA.Util {

	[AttributeUsage(AttributeTargets.Property|AttributeTargets.Field, AllowMultiple = false)]
	public class TemplateCategory : Attribute
	{
		public readonly string Category;
		public TemplateCategory(string category)
		{
			this.Category = category;
		}
	}
	
	public static class TemplatingUtility
	{
		public static List<System.Type> GetTemplatedItemTypes()
		{
			List<System.Type> result = new List<System.Type>();

			IEnumerable<System.Type> csvTemplated = TypesImplementingInAppDomain<ICSVTemplated>();
			foreach (var type in csvTemplated)
			{
				result.Add(type);
			}

			IEnumerable<System.Type> jsonTemplated = TypesImplementingInAppDomain<IJsonTemplated>();
			foreach (var type in jsonTemplated)
			{
				result.Add(type);
			}

			// Sorts by Name, not FullName, so types with the same name in different namespaces end
			// up next to each other in no defined order.
			result.Sort(delegate(Type x, Type y)
			{
				return x.Name.CompareTo(y.Name);
			});
			
			return result;
		}

		// Finds all the types that implement T in all the assemblies
		public static IEnumerable<System.Type> TypesImplementingInAppDomain<T>()
		{
			return TypesImplementingInAppDomain(typeof(T));
		}
		// Finds all the types that implement the specified type in all the assemblies
		public static IEnumerable<System.Type> TypesImplementingInAppDomain(System.Type implementsType)
		{
			Assembly[] assemblyList = System.AppDomain.CurrentDomain.GetAssemblies();

			// The search is lazy: assemblies are scanned only as the caller enumerates the result.
			foreach (var assembly in assemblyList)
			{
				
				foreach (var type in assembly.GetTypesSafe())
				{
					// Skips the queried type itself, which IsAssignableFrom would otherwise match.
					if (implementsType != type)
					{
						if (implementsType.IsAssignableFrom(type))
						{
							yield return type;
						}
					}
				}
			}
		}
	}
}
