/*
 * Holds build metadata as static string properties that the static constructor fills once from a
 * JSON text resource. Reflection matches each public static property name to a JSON key of the
 * same name, so adding a property means adding that key. Missing keys and load failures are only
 * logged, leaving those properties unset.
 */
using System;
using System.Reflection;
using UnityEngine;
using fastJSON;
using System.Collections.Generic;

public class VersionInfo
{
	private const string CURRENT_VERSION_NUMBER = "1.8.1";
	private const string UNKNOWN = "UNKNOWN";
	private static string ResourceFile = "version";

	public static string ProductName { get; private set; }

	public static string ProductVersion { get; private set; }

	public static string Platform { get; private set; }

	public static string BuildRevision { get; private set; }

	public static string BuildBranch { get; private set; }

	public static string BuildDate { get; private set; }

	public static string BuildStamp { get; private set; }

	public static string BuildNumber { get; private set; }

	public static string GetReleaseVersion()
	{
		return string.Format("{0}-{1}", ProductVersion, BuildNumber);
	}

	public static string GetFormattedName()
	{
		// BuildDate must parse as a date; "yyMMdd" reduces it to a six-digit year-month-day stamp.
		string text = DateTime.Parse(BuildDate).ToString("yyMMdd");
		return string.Format("{0}-{1}-{2}", text, BuildBranch, BuildNumber);
	}

	public static string GetFormattedInfo()
	{
		string text = string.Empty;
		// Every property must hold a value here, since ToString is called on each one.
		foreach (PropertyInfo propertyInfo in typeof(VersionInfo).GetProperties(BindingFlags.Static | BindingFlags.Public))
		{
			text += string.Format("{0}: {1}{2}", propertyInfo.Name, propertyInfo.GetValue(null, null).ToString(), Environment.NewLine);
		}
		return text;
	}

	static VersionInfo()
	{
		UpdatePropertiesFromFile();
	}

	public static void PutBuildInfoIntoClipboard()
	{
		// A TextEditor copies the text to the system clipboard once it selects all of it.
		TextEditor textEditor = new TextEditor
		{
			text = GetFormattedInfo()
		};
		textEditor.SelectAll();
		textEditor.Copy();
	}

	private static void UpdatePropertiesFromFile()
	{
		try
		{
			// A missing resource or non-object JSON throws, and the catch below logs it.
			Dictionary<string, object> jTokenDictionary = (Dictionary<string, object>)JSON.Parse((Resources.Load(ResourceFile) as TextAsset).text);
			foreach (PropertyInfo propertyInfo in typeof(VersionInfo).GetProperties(BindingFlags.Static | BindingFlags.Public))
			{
				if (jTokenDictionary.ContainsKey(propertyInfo.Name))
				{
					// ToString turns JSON numbers into strings to fit the string properties.
					propertyInfo.SetValue(null, jTokenDictionary[propertyInfo.Name].ToString(), null);
				}
				else
				{
					Debug.LogError("Hashtable does not contain key " + propertyInfo.Name);
				}
			}
		}
		catch (Exception ex)
		{
			Debug.LogError("Error fetching version info from '" + ResourceFile + "': " + ex.Message);
		}
	}
}
