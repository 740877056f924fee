/*
 * Caches an enum type's values and uppercase names once per type T, so each can be converted to
 * the other by dictionary lookup. Name lookups are exact matches, so only uppercase strings are
 * found, and callers such as ElementsFromString uppercase tokens first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZENVORIA.Formulas
{
	public static class FormulaEnum<T> where T : struct
	{
		public static bool IsDefined(T value)
		{
			return FormulaEnum<T>.typeToUppercase.ContainsKey(value);
		}

		public static bool IsDefined(string value)
		{
			return FormulaEnum<T>.uppercaseToType.ContainsKey(value);
		}

		public static IEnumerable<T> GetValues()
		{
			return FormulaEnum<T>.all;
		}

		public static string[] GetNames()
		{
			return FormulaEnum<T>.typeToUppercase.Values.ToArray<string>();
		}

		public static string GetName(T value)
		{
			string result;
			// An undefined value leaves result null, and null is returned.
			FormulaEnum<T>.typeToUppercase.TryGetValue(value, out result);
			return result;
		}

		public static T Parse(string value)
		{
			T result;
			if (!FormulaEnum<T>.uppercaseToType.TryGetValue(value, out result))
			{
				throw new ArgumentException(value + " is not one of the named constants defined for the enumeration", "value");
			}
			return result;
		}

		public static bool TryParse(string value, out T returnValue)
		{
			return FormulaEnum<T>.uppercaseToType.TryGetValue(value, out returnValue);
		}

		/// <summary>
		/// Null, empty and unknown names all give null instead of throwing.
		/// </summary>
		public static T? ParseOrNull(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return null;
			}
			T parsed;
			if (FormulaEnum<T>.uppercaseToType.TryGetValue(value, out parsed))
			{
				return new T?(parsed);
			}
			return null;
		}

		/// <summary>
		/// Static fields initialise in textual order, so this must stay above the two dictionaries
		/// built from it.
		/// </summary>
		private static readonly IEnumerable<T> all = Enum.GetValues(typeof(T)).Cast<T>();

		private static readonly Dictionary<string, T> uppercaseToType = FormulaEnum<T>.all.ToDictionary((T k) => Enum.GetName(typeof(T), k).ToUpper(), (T v) => v);

		/// <summary>
		/// ToDictionary throws on a repeated key, so an enum with two names for one value fails
		/// type initialisation.
		/// </summary>
		private static readonly Dictionary<T, string> typeToUppercase = FormulaEnum<T>.all.ToDictionary((T k) => k, (T v) => v.ToString().ToUpper());
	}
}
