/*
 * Shows the date-format enum names as readable dropdown labels and converts the selected label
 * back to the enum. Initialize fills the dropdown, picks a culture-based default when no format id
 * is stored, and records the starting label. HasUnsavedChanges and Revert compare against that
 * label, and Save applies the selection and makes it the new starting point.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using Localize;
using UnityEngine;

public class DateFormatSelect : MonoBehaviour
{
    [SerializeField]
	private ZENVORIA_Dropdown _dropdown;

    private string OriginalFormatName;

	public void Initialize()
	{
		_dropdown.ClearOptions();
		string[] names = Enum.GetNames(typeof(Date.Format));
		List<Text> list = new List<Text>();
		int value = 0;

		if (string.IsNullOrEmpty(BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.dateFormatId))
		{
			// An empty stored id is replaced by the format guessed from the current culture, so
			// the loop below has a name to match.
			BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.dateFormatId = Enum.GetName(typeof(Date.Format), Date.GuessDefaultDateFormatForLanguage(Strings.CurrentCulture));
        }

		for (int i = 0; i < names.Length; i++)
		{
			string text = names[i];
			if (text != "WTF")
			{
				list.Add(Beautify(text));
			}
			if (text == BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.dateFormatId)
			{
				value = i;
			}
		}

		_dropdown.AddOptions(list.ConvertAll(t => t.ToString()));
		_dropdown.value = value;

		OriginalFormatName = SelectedFormatName;
    }

	/// <summary>
	/// Turns a name into words letter by letter: D gives Day, M gives Month, Y gives Year, and
	/// other letters are skipped. A separator follows positions 0 and 1, so DMY becomes Day / Month
	/// / Year.
	/// </summary>
	private Text Beautify(string dateString)
	{
		Text text = new Text();
		for (int i = 0; i < dateString.Length; i++)
		{
			char c = dateString[i];
			if (c == 'D')
			{
				text.Append("Day");
			}
			else if (c == 'M')
			{
				text.Append("Month");
			}
			else
			{
				if (c != 'Y')
				{
					continue;
				}

				text.Append("Year");
			}
			if (i < 2)
			{
				text.Append(" / ");
			}
		}
		return text;
	}

	/// <summary>
	/// Keeps only uppercase letters, undoing Beautify: Day / Month / Year gives DMY again.
	/// </summary>
	private string Acronymify(string optionString)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (char c in optionString)
		{
			if (char.IsUpper(c))
			{
				stringBuilder.Append(c);
			}
		}
		return stringBuilder.ToString();
	}

	public string SelectedFormatName => _dropdown.selectedOption.localizableText.ToString(false);
    public string SelectedFormatId => Acronymify(SelectedFormatName);
    public Date.Format SelectedFormat => (Date.Format)Enum.Parse(typeof(Date.Format), SelectedFormatId);

    public bool HasUnsavedChanges()
	{
		return OriginalFormatName != SelectedFormatName;
	}


	public void Revert()
	{
		string[] names = Enum.GetNames(typeof(Date.Format));
		string applicationPreferenceString = Enum.GetName(
			typeof(Date.Format),
			(Date.Format)Enum.Parse(typeof(Date.Format),
			Acronymify(OriginalFormatName))
		);

		for (int i = 0; i < names.Length; i++)
		{
			if (applicationPreferenceString == names[i])
			{
				_dropdown.value = i;
				return;
			}
		}
	}

	public void Save()
	{
		Date.SetUserPreference(SelectedFormat);
		BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.dateFormatId = SelectedFormatId;
		// Resetting the baseline makes HasUnsavedChanges false until the selection moves again.
		OriginalFormatName = SelectedFormatName;
	}

	public void HideDropdown()
	{
		_dropdown.HideNow();
	}
}
