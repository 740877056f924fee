using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using BattleTech.Common;
using UnityEngine;

/// <summary>
/// General helpers used all over the game: list shuffling and copying, enum parsing, type and
/// member lookup by name, path and text helpers.
/// </summary>
public static class Utilities
{
	private const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

	/// <summary>
	/// Fisher-Yates shuffle in place, drawing from the engine's random generator.
	/// </summary>
	public static void Shuffle<T>(IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			Swap(list, i, UnityEngine.Random.Range(0, i + 1));
		}
	}

	/// <summary>
	/// Fisher-Yates shuffle in place, drawing from the given generator so that every player's game
	/// shuffles alike.
	/// </summary>
	public static void Shuffle<T>(IList<T> list, NetworkRandom random)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			Swap(list, i, random.Int(0, i + 1));
		}
	}

	private static void Swap<T>(IList<T> list, int a, int b)
	{
		T item = list[a];
		list[a] = list[b];
		list[b] = item;
	}

	/// <summary>
	/// A random valid index of the list, or -1 when it is empty.
	/// </summary>
	public static int GetRandomIndex<T>(IList<T> list)
	{
		return list == null || list.Count == 0 ? -1 : UnityEngine.Random.Range(0, list.Count);
	}

	/// <summary>
	/// Parses an enum value by name (any case) or number; false when the text is neither.
	/// </summary>
	public static bool EnumTryParse<T>(string value, out T result) where T : struct
	{
		result = default(T);
		if (string.IsNullOrEmpty(value))
		{
			return false;
		}
		try
		{
			result = (T)Enum.Parse(typeof(T), value.Trim(), true);
			return true;
		}
		catch (ArgumentException)
		{
			return false;
		}
		catch (OverflowException)
		{
			return false;
		}
	}

	public static bool IsStringAllWhitespace(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (!char.IsWhiteSpace(text[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Makes a code name readable: underscores become spaces and words run together are split,
	/// e.g. "ClanGhostBear" becomes "Clan Ghost Bear".
	/// </summary>
	public static string BeautifyName(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return name;
		}
		StringBuilder builder = new StringBuilder(name.Length + 8);
		for (int i = 0; i < name.Length; i++)
		{
			char c = name[i] == '_' ? ' ' : name[i];
			if (i > 0 && char.IsUpper(c) && char.IsLower(name[i - 1]))
			{
				builder.Append(' ');
			}
			builder.Append(c);
		}
		return builder.ToString().Trim();
	}

	public static string UppercaseFirst(string text)
	{
		return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
	}

	public static string LowercaseFirst(string text)
	{
		return string.IsNullOrEmpty(text) ? text : char.ToLower(text[0]) + text.Substring(1);
	}

	/// <summary>
	/// A regex matching the whole text against a pattern in which '*' stands for any run of
	/// characters and '?' for one.
	/// </summary>
	public static Regex WildcardRegex(string pattern, bool ignoreCase)
	{
		string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
		return new Regex(regex, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
	}

	public static byte[] ReadToEnd(Stream stream)
	{
		using (MemoryStream memory = new MemoryStream())
		{
			stream.CopyTo(memory);
			return memory.ToArray();
		}
	}

	/// <summary>
	/// "RRGGBB" or "RRGGBBAA", with or without '#'; throws FormatException otherwise.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		string digits = hex.Trim().TrimStart('#');
		if ((digits.Length != 6 && digits.Length != 8) || !Regex.IsMatch(digits, "^[0-9a-fA-F]+$"))
		{
			throw new FormatException("Not a hex colour: " + hex);
		}
		byte r = Convert.ToByte(digits.Substring(0, 2), 16);
		byte g = Convert.ToByte(digits.Substring(2, 2), 16);
		byte b = Convert.ToByte(digits.Substring(4, 2), 16);
		byte a = digits.Length == 8 ? Convert.ToByte(digits.Substring(6, 2), 16) : (byte)255;
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	public static string ColorToHexWithAlpha(Color color)
	{
		return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", ToByte(color.r), ToByte(color.g), ToByte(color.b), ToByte(color.a));
	}

	private static int ToByte(float channel)
	{
		return (int)Math.Round(Math.Max(0f, Math.Min(1f, channel)) * 255f);
	}

	/// <summary>
	/// Every loaded type whose name (without namespace) or full name is the one given.
	/// </summary>
	public static Type[] GetTypesByAssemblyUnqualifiedName(string name)
	{
		// Every loaded type is indexed by its name and full name, again whenever another assembly has been loaded.
		Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
		lock (typesByNameCache)
		{
			if (typesByNameAssemblyCount != assemblies.Length)
			{
				typesByNameCache.Clear();
				typesByNameAssemblyCount = assemblies.Length;
				foreach (Assembly assembly in assemblies)
				{
					foreach (Type type in SafeGetTypes(assembly))
					{
						AddToIndex(type.Name, type);
						if (type.FullName != type.Name)
						{
							AddToIndex(type.FullName, type);
						}
					}
				}
			}
			List<Type> found;
			return name != null && typesByNameCache.TryGetValue(name, out found) ? found.ToArray() : new Type[0];
		}
	}

	private static void AddToIndex(string name, Type type)
	{
		List<Type> types;
		if (name == null)
		{
			return;
		}
		if (!typesByNameCache.TryGetValue(name, out types))
		{
			typesByNameCache[name] = types = new List<Type>();
		}
		types.Add(type);
	}

	private static readonly Dictionary<string, List<Type>> typesByNameCache = new Dictionary<string, List<Type>>();
	private static int typesByNameAssemblyCount;

	public static Type GetFirstTypeByAssemblyUnqualifiedName(string name)
	{
		Type[] types = GetTypesByAssemblyUnqualifiedName(name);
		return types.Length > 0 ? types[0] : null;
	}

	private static Type[] SafeGetTypes(Assembly assembly)
	{
		try
		{
			return assembly.GetTypes();
		}
		catch (ReflectionTypeLoadException e)
		{
			return Array.FindAll(e.Types, t => t != null);
		}
	}

	/// <summary>
	/// The field of that name, public or not, static or not, declared on the type or a base type.
	/// </summary>
	public static FieldInfo GetFieldComprehensive(string name, Type source)
	{
		for (Type type = source; type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(name, AllMembers);
			if (field != null)
			{
				return field;
			}
		}
		return null;
	}

	public static PropertyInfo GetPropertyComprehensive(string name, Type source)
	{
		for (Type type = source; type != null; type = type.BaseType)
		{
			foreach (PropertyInfo property in type.GetProperties(AllMembers))
			{
				if (property.Name == name)
				{
					return property;
				}
			}
		}
		return null;
	}

	public static MethodInfo GetMethodComprehensive(string name, Type source)
	{
		for (Type type = source; type != null; type = type.BaseType)
		{
			foreach (MethodInfo method in type.GetMethods(AllMembers))
			{
				if (method.Name == name)
				{
					return method;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// A loaded extension method of that name whose first parameter takes the type.
	/// </summary>
	public static MethodInfo GetExtensionMethod(string name, Type source)
	{
		foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
		{
			foreach (Type type in SafeGetTypes(assembly))
			{
				if (!type.IsSealed || !type.IsAbstract || !type.IsDefined(typeof(ExtensionAttribute), false))
				{
					continue;
				}
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
				{
					if (method.Name != name || !method.IsDefined(typeof(ExtensionAttribute), false))
					{
						continue;
					}
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length > 0 && parameters[0].ParameterType.IsAssignableFrom(source))
					{
						return method;
					}
				}
			}
		}
		return null;
	}

	public static class CopyUtils
	{
		/// <summary>
		/// A new list of copies of the items (null stays null).
		/// </summary>
		public static List<T> CopyList<T>(List<T> list) where T : ICopyable<T>
		{
			if (list == null)
			{
				return null;
			}
			List<T> copy = new List<T>(list.Count);
			foreach (T item in list)
			{
				copy.Add(item == null ? item : item.Copy());
			}
			return copy;
		}

		/// <summary>
		/// A new list holding the same items.
		/// </summary>
		public static List<T> CopyListByReference<T>(List<T> list)
		{
			return list == null ? null : new List<T>(list);
		}

		public static T[] CopyArray<T>(T[] array) where T : ICopyable<T>
		{
			if (array == null)
			{
				return null;
			}
			T[] copy = new T[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				copy[i] = array[i] == null ? array[i] : array[i].Copy();
			}
			return copy;
		}

		public static T[] CopyArrayByReference<T>(T[] array)
		{
			return array == null ? null : (T[])array.Clone();
		}
	}

	public static class Cloner
	{
		/// <summary>
		/// A copy of the whole object graph: every field of every object reached is copied, and
		/// an object reached twice is copied once. Engine objects and delegates are shared.
		/// </summary>
		public static T DeepCopy<T>(T source)
		{
			return (T)Copy(source, new Dictionary<object, object>(ReferenceComparer.Instance));
		}

		private static object Copy(object source, Dictionary<object, object> copies)
		{
			if (source == null)
			{
				return null;
			}
			Type type = source.GetType();
			if (type.IsPrimitive || type.IsEnum || source is string || source is Delegate || source is UnityEngine.Object || source is Type)
			{
				return source;
			}
			object copy;
			if (copies.TryGetValue(source, out copy))
			{
				return copy;
			}
			Array array = source as Array;
			if (array != null)
			{
				Array arrayCopy = (Array)array.Clone();
				copies[source] = arrayCopy;
				int[] index = new int[array.Rank];
				for (int i = 0; i < array.Length; i++)
				{
					int rest = i;
					for (int d = array.Rank - 1; d >= 0; d--)
					{
						int length = array.GetLength(d);
						index[d] = array.GetLowerBound(d) + rest % length;
						rest /= length;
					}
					arrayCopy.SetValue(Copy(array.GetValue(index), copies), index);
				}
				return arrayCopy;
			}
			copy = MemberwiseCloneMethod.Invoke(source, null);
			copies[source] = copy;
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (!field.FieldType.IsPrimitive && !field.FieldType.IsEnum)
					{
						field.SetValue(copy, Copy(field.GetValue(source), copies));
					}
				}
			}
			return copy;
		}

		private static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

		private class ReferenceComparer : IEqualityComparer<object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();

			public new bool Equals(object a, object b)
			{
				return ReferenceEquals(a, b);
			}

			public int GetHashCode(object o)
			{
				return RuntimeHelpers.GetHashCode(o);
			}
		}
	}

	public static class PathUtils
	{
		public static string ForceUseForwardSlash(string path)
		{
			return path == null ? null : path.Replace('\\', '/');
		}

		public static string EnsureAppendingForwardSlash(string path)
		{
			path = ForceUseForwardSlash(path) ?? string.Empty;
			return path.EndsWith("/") ? path : path + "/";
		}

		/// <summary>
		/// The folder part of a path, ending in '/', e.g. "Assets/Scenes/" for
		/// "Assets/Scenes/Main.unity".
		/// </summary>
		public static string GetFolderOnly(string path)
		{
			path = ForceUseForwardSlash(path) ?? string.Empty;
			int slash = path.LastIndexOf('/');
			return slash < 0 ? string.Empty : path.Substring(0, slash + 1);
		}

		public static string GetFilenameWithoutExtension(string path)
		{
			return Path.GetFileNameWithoutExtension(ForceUseForwardSlash(path));
		}

		public static string PathFromArray(string[] parts)
		{
			return string.Join("/", parts);
		}

		/// <summary>
		/// Joins two parts with exactly one '/' between them, optionally ending in '/'.
		/// </summary>
		public static string AppendPath(string basePath, string addition, bool endWithSlash)
		{
			string result = ForceUseForwardSlash(basePath ?? string.Empty).TrimEnd('/') + "/" + ForceUseForwardSlash(addition ?? string.Empty).TrimStart('/');
			return endWithSlash ? EnsureAppendingForwardSlash(result) : result;
		}
	}

	public static class UnityUtils
	{
		public enum AxisRotation
		{
			x,
			y,
			z
		}

		/// <summary>
		/// The one component of that type on the object: added if missing, extra ones destroyed.
		/// </summary>
		public static T EnsureJustOneComponent<T>(GameObject gameObject) where T : Component
		{
			T[] components = gameObject.GetComponents<T>();
			if (components.Length == 0)
			{
				return gameObject.AddComponent<T>();
			}
			for (int i = 1; i < components.Length; i++)
			{
				UnityEngine.Object.Destroy(components[i]);
			}
			return components[0];
		}

		/// <summary>
		/// A rotation about one axis by one of numOptions even steps of maxDegrees/numOptions.
		/// </summary>
		public static Quaternion GetRandomSingleAxisRotation(AxisRotation axis, float maxDegrees, int numOptions)
		{
			float angle = numOptions > 0 ? UnityEngine.Random.Range(0, numOptions) * (maxDegrees / numOptions) : 0f;
			switch (axis)
			{
				case AxisRotation.x:
					return Quaternion.Euler(angle, 0f, 0f);
				case AxisRotation.z:
					return Quaternion.Euler(0f, 0f, angle);
				default:
					return Quaternion.Euler(0f, angle, 0f);
			}
		}
	}

	public static class ImageUtils
	{
		/// <summary>
		/// A sprite of a whole image file (PNG or JPG), pivot in the middle; null if unreadable.
		/// </summary>
		public static Sprite LoadSprite(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			Texture2D texture = new Texture2D(2, 2);
			if (!ImageConversion.LoadImage(texture, File.ReadAllBytes(path)))
			{
				return null;
			}
			return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
	}
}
