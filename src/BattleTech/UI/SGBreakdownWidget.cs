/*
 * Drives a reusable breakdown panel with a section header, three sub-headers, a list under three
 * column headers, an optional dropdown, radio-style selection buttons and extra action buttons.
 * Buttons are never created here: they are taken in order from serialized pools, and the active
 * lists record which ones are in use so Hide can switch them off again. A caller fills the panel
 * with the Add and Set methods, then calls Show to set the texts and make it visible. Pressing
 * back hides the panel, which resets the buttons and clears the list, and only then runs the
 * caller's back callback.
 */
using System;
using System.Collections.Generic;
using Localize;
using UIWidgets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SVGImporter;
using Rect = UnityEngine.Rect;


namespace BattleTech.UI
{

	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_breakdownWidget")]
	public class SGBreakdownWidget : UIModule
	{

		[SerializeField] ZENVORIARadioSet selectionButtonSet;
		[SerializeField] List<ZENVORIARadioButton> selectionButtons;
		[SerializeField] List<TMProWrapper.LocalizableText> selectionButtonText;

		[SerializeField] TMProWrapper.LocalizableText sectionHeader;

		[SerializeField] TMProWrapper.LocalizableText dropdownHeader;
		[SerializeField] TMProWrapper.ZENVORIA_Dropdown dropdown;
		[SerializeField] SVGImage dropdownFrame;

		[SerializeField] TMProWrapper.LocalizableText subHeaderLeft;
		[SerializeField] TMProWrapper.LocalizableText subHeaderCenter;
		[SerializeField] TMProWrapper.LocalizableText subHeaderRight;

		[SerializeField] TMProWrapper.LocalizableText listHeaderLeft;
		[SerializeField] TMProWrapper.LocalizableText listHeaderCenter;
		[SerializeField] TMProWrapper.LocalizableText listHeaderRight;

		[SerializeField] SGListView listView;

		[SerializeField] HBSDOTweenButton backButton;
		[SerializeField] List<HBSDOTweenButton> additionalButtons;
		[SerializeField] List<TMProWrapper.LocalizableText> additionalButtonText;

		/// <summary>
		/// Parallel to temp_FactionLogoRefs: the sprite at each index is the logo for the faction
		/// at the same index there.
		/// </summary>
		[SerializeField]
		private List<Sprite> temp_FactionLogos;

		[SerializeField]
		private List<Faction> temp_FactionLogoRefs;
		

		/// <summary>
		/// Set by Show and run after the back button has hidden the panel; when it is null, no
		/// callback runs.
		/// </summary>
		UnityAction OnBackCallback = null;

		public bool Showing { get { return gameObject.activeSelf; } }

		public void Init(SimGameState sim)
		{
			Hide();
		}
		public void Hide()
		{
			gameObject.SetActive(false);

			ResetSelectionButtons();
			ResetAdditionalButtons();
			ClearList();
		}

		public void ClearList()
		{
			listView.Clear();
		}

		/// <summary>
		/// Pooled buttons currently switched on; their count (or the radio set's count) picks the
		/// next pool slot to hand out.
		/// </summary>
		List<ZENVORIARadioButton> activeSelectionButtons = new List<ZENVORIARadioButton>();
		List<HBSDOTweenButton> activeAdditionalButtons = new List<HBSDOTweenButton>();
		public void ResetSelectionButtons()
		{
			foreach(ZENVORIARadioButton b in activeSelectionButtons) { 
				b.gameObject.SetActive(false);
			}
			activeSelectionButtons.Clear();
			selectionButtonSet.RadioButtons.Clear();
		}
		public void ResetAdditionalButtons()
		{
			foreach(HBSDOTweenButton b in activeAdditionalButtons) { 
				b.gameObject.SetActive(false);
			}
			activeAdditionalButtons.Clear();
		}

		public void AddSelectionButton(string text, UnityAction onSelection, bool isActive)
		{
			// The next slot is the radio set's current count, so after a reset the first call
			// takes slot 0; more calls than pooled buttons make the list indexer throw.
			ZENVORIARadioButton button = selectionButtons[selectionButtonSet.RadioButtons.Count];
			TMProWrapper.LocalizableText buttonText = selectionButtonText[selectionButtonSet.RadioButtons.Count];

			activeSelectionButtons.Add(button);
			// Pooled buttons keep listeners from earlier use, so those are removed before the new
			// onSelection is attached.
			button.OnClicked.RemoveAllListeners();
			selectionButtonSet.RadioButtons.Add(button);

			buttonText.SetText(text);
			button.gameObject.SetActive(true);
			button.SetParent(selectionButtonSet);
			button.SetState(isActive ? ButtonState.Selected : ButtonState.Enabled);
			button.OnClicked.AddListener(onSelection);
		}

		public void AddAdditionalButton(string text, UnityAction onSelection, ButtonState defaultState = ButtonState.Enabled)
		{
			// The slot index comes from the active list's count, which ResetAdditionalButtons sets
			// back to zero.
			HBSDOTweenButton button = additionalButtons[activeAdditionalButtons.Count];
			TMProWrapper.LocalizableText buttonText = additionalButtonText[activeAdditionalButtons.Count];

			button.OnClicked.RemoveAllListeners();
			
			activeAdditionalButtons.Add(button);
			buttonText.SetText(text);
			button.gameObject.SetActive(true);
			button.OnClicked.AddListener(onSelection);
			button.SetState(defaultState);
		}

		public void SetDropdown(bool visible = false, string dropdownText = null, List<string> options = null, bool dropdownActive = false, int curOption = -1, UnityAction<int> onSelectedCB = null)
		{
			// A null options list hides the dropdown even when visible is true.
			visible = visible && options != null;

			// Listeners are removed before the early return so that a hidden dropdown keeps no
			// callback from an earlier setup.
			dropdown.onValueChanged.RemoveAllListeners();

			dropdownHeader.gameObject.SetActive(visible);
			dropdown.gameObject.SetActive(visible);

			if (!visible) { return; }

			dropdownHeader.SetText(dropdownText);

			dropdown.ClearOptions();
			dropdown.AddOptions(options);
			// A negative curOption leaves the dropdown's value as it is after the options are
			// replaced.
			if (curOption >= 0) { dropdown.value = curOption; }

			dropdownFrame.enabled = dropdownActive;
			dropdown.interactable = dropdownActive;

			dropdown.onValueChanged.AddListener(onSelectedCB);
		}

		public void AddListItem(string leftText, string rightText, string centerText = null, int rightColor = 0, int centerColor = 0)
		{
			// The constructor takes the columns as left, center, right and the colours as center,
			// right, which differs from this method's parameter order.
			SGListView.SGListViewData data = new SGListView.SGListViewData(leftText, centerText, rightText, centerColor, rightColor);
			listView.Add(data);
		}

		public bool AddFactionListItem(Faction faction, SGProgressBar.Style fillStyle, float curValue, float maxValue, string text, int color = 0)
		{
			// Returns false and adds nothing for a faction without a logo entry; if a faction
			// appears twice, IndexOf picks the first entry.
			if (!temp_FactionLogoRefs.Contains(faction)) { return false; }

			int index = temp_FactionLogoRefs.IndexOf(faction);
			SGListView.SGListViewData data = new SGListView.SGListViewData(temp_FactionLogos[index], fillStyle, curValue, maxValue, text, color);
			listView.Add(data);
			return true;
		}

		public void SetListSelectCallback(UnityAction<int, ListViewItem> cb)
		{
			listView.OnSelect.RemoveAllListeners();
			listView.OnSelect.AddListener(cb);
		}

		public void Show(string header, string subHeaderLeft, string subHeaderCenter, string subHeaderRight, string listHeaderLeft, string listHeaderCenter, string listHeaderRight, UnityAction onBackCB)
		{
			sectionHeader.SetText(header);

			this.subHeaderLeft.SetText(subHeaderLeft);
			this.subHeaderCenter.SetText(subHeaderCenter);
			this.subHeaderRight.SetText(subHeaderRight);

			this.listHeaderLeft.SetText(listHeaderLeft);
			this.listHeaderCenter.SetText(listHeaderCenter);
			this.listHeaderRight.SetText(listHeaderRight);

			OnBackCallback = onBackCB;
			// Rewiring on every Show keeps exactly one back listener however often the panel is
			// shown.
			backButton.OnClicked.RemoveAllListeners();
			backButton.OnClicked.AddListener(OnBackClicked);

			gameObject.SetActive(true);
		}

		void OnBackClicked()
		{
			// Hide runs first, so anything the callback sets up, such as showing this panel again,
			// is not wiped by the reset.
			Hide();
			if (OnBackCallback != null) { OnBackCallback(); }
		}
	}
}
