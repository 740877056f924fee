/*
 * A list row with a label and a selection toggle. SetData writes the label to _stringField, or to
 * the inherited Text when _stringField is missing, then stores the toggled flag and routes the
 * toggle's click and double-click to the row's OnClicked.
 */
using System;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI;

public class ZENVORIANamedCheckboxListViewItem : ZENVORIAListViewItem
{
	[SerializeField]
	private LocalizableText _stringField;

	[SerializeField]
	private HBSDOTweenToggle _selectionToggle;

	private bool _toggled;

	public void SetData(string text, bool toggled)
	{
		if (_stringField != null)
		{
			_stringField.SetText(text, Array.Empty<object>());
		}
		else if (Text != null)
		{
			Text.SetText(text, Array.Empty<object>());
		}
		SetToggled(toggled);
	}

	public void SetData(Localize.Text text, bool toggled)
	{
		if (_stringField != null)
		{
			_stringField.SetText(text);
		}
		else if (Text != null)
		{
			Text.SetText(text);
		}
		SetToggled(toggled);
	}

	private void SetToggled(bool toggled)
	{
		// Listeners are cleared before adding so repeated SetData calls leave one handler each;
		// without a toggle the flag is not stored.
		if (!(_selectionToggle == null))
		{
			_toggled = toggled;
			RefreshToggleState();
			_selectionToggle.OnClicked.RemoveAllListeners();
			_selectionToggle.OnClicked.AddListener(OnSelectionToggle);
			_selectionToggle.OnDoubleClicked.RemoveAllListeners();
			_selectionToggle.OnDoubleClicked.AddListener(OnSelectionToggle);
		}
	}

	/// <summary>
	/// Does not flip _toggled, so the toggle redraws from the value last passed to SetData.
	/// </summary>
	private void OnSelectionToggle()
	{
		OnClicked.Invoke();
		RefreshToggleState();
	}

	private void RefreshToggleState()
	{
		if (_selectionToggle != null)
		{
			_selectionToggle.SetState(_toggled ? ButtonState.Selected : ButtonState.Enabled);
		}
	}
}
