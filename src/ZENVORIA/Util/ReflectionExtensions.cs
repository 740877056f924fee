using System;
using System.Reflection;

namespace ZENVORIA.Util
{
	public static class ReflectionExtensions {
		/// <summary>
		/// Never returns null: when GetTypes throws, the error is logged and the types that did load
		/// (or an empty array) come back.
		/// </summary>
		public static Type[] GetTypesSafe(this Assembly assembly) {
			Type[] types = new Type[0];
			try {
				types = assembly.GetTypes();
			} catch (ReflectionTypeLoadException e) {
				// Only the types that did load are returned.
				types = Array.FindAll(e.Types, t => t != null);
				UnityEngine.Debug.Log("Error getting types in assembly (this is probably safe to ignore): " + assembly.FullName + ": " + e.Message);
			} catch (Exception e) {
				UnityEngine.Debug.Log("Error getting types in assembly: " + assembly.FullName + ": " + e.Message);
			}
			return types;
		}
	}
}
