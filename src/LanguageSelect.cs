using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.UI.TMProWrapper;
using Localize;
using UnityEngine;

public class LanguageSelect : MonoBehaviour
{
	[SerializeField]
	private ZENVORIA_Dropdown _dropdown;

	private int originalIndex;

	/// <summary>
	/// Fills the dropdown with the languages by their English names and selects the saved one.
	/// An unknown saved name selects English.
	/// </summary>
	public void Initialize()
	{
		_dropdown.ClearOptions();
		Array cultures = Enum.GetValues(typeof(Strings.Culture));
		List<string> names = new List<string>();
		int value = 0;
		for (int i = 0; i < cultures.Length; i++)
		{
			string name = Strings.GetCultureNameEnglish((Strings.Culture)cultures.GetValue(i));
			names.Add(name);
			if (name == BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.languageId)
			{
				value = i;
			}
		}
		_dropdown.AddOptions(names);
		_dropdown.value = value;
		originalIndex = value;
	}

	public string SelectedLanguageName => Strings.GetCultureNameEnglish((Strings.Culture)Mathf.Max(0, _dropdown.value));

	public bool HasUnsavedChanges()
	{
		return _dropdown.value != originalIndex;
	}

	public void Revert()
	{
		_dropdown.value = originalIndex;
	}

	/// <summary>
	/// Stores the choice in the user settings; a changed language's strings are loaded, then the
	/// change is announced so listeners can reload their text.
	/// </summary>
	public void Save()
	{
		bool changed = HasUnsavedChanges();
		BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.languageId = SelectedLanguageName;
		originalIndex = _dropdown.value;
		if (changed && UnityGameInstance.BattleTechGame != null)
		{
			Strings.Provider.LoadCulture((Strings.Culture)Mathf.Max(0, _dropdown.value));
			UnityGameInstance.BattleTechGame.MessageCenter.PublishMessage(new LanguageChangedMessage());
		}
	}

	public void HideDropdown()
	{
		_dropdown.HideNow();
	}
}
