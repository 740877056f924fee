/*
 * A list row that shows one text value, written to _stringField when it is assigned and otherwise
 * to the inherited Text; with neither, SetData does nothing.
 */
using System;
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI;

public class ZENVORIAStringListViewItem : ZENVORIAListViewItem
{
	[SerializeField]
	private LocalizableText _stringField;

	public void SetData(string text)
	{
		if (_stringField != null)
		{
			_stringField.SetText(text, Array.Empty<object>());
		}
		else if (Text != null)
		{
			Text.SetText(text, Array.Empty<object>());
		}
	}

	public void SetData(Localize.Text text)
	{
		if (_stringField != null)
		{
			_stringField.SetText(text);
		}
		else if (Text != null)
		{
			Text.SetText(text);
		}
	}
}
