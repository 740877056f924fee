/*
 * Lets the player choose one of a mech customization's paint patterns from a horizontal selector.
 * Init binds it to either a mech bay or a mech lab. TryShow builds the option list. A change of
 * selection writes the new texture id into the active MechDef, blocks further input and asks the
 * owner to refresh. SetSelection changes the shown option without triggering that write.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleTech;
using BattleTech.Rendering.MechCustomization;

namespace BattleTech.UI
{
	public class MechPaintPatternSelectorWidget : MonoBehaviour
	{
		[SerializeField]
		private HorizontalScrollSelectorText ScrollSelector;
		// bay
		private MechBayPanel MechBay;
		// mechlab
		private MechLabPanel MechLab;

		// internal
		private MechCustomization ActiveCustomization;
		private MechDef ActiveDef;
		private bool ableToChange;
		private bool skipOnValueChanged;

		public void Init(MechBayPanel mechBay)
		{
			MechBay = mechBay;
			MechLab = null;

			CommonInit();
		}

		public void Init(MechLabPanel mechLab)
		{
			MechBay = null;
			MechLab = mechLab;

			CommonInit();
		}

		protected void CommonInit()
		{
			// Removing before adding keeps a single subscription even if Init runs more than once.
			ScrollSelector.onValueChanged -= OnValueChanged;
			ScrollSelector.onValueChanged += OnValueChanged;

			TryShow(null);
			SetAllowInput(true);
		}

		// returns nothing for now
		public void TryShow(MechRepresentationSimGame mechRep)
		{
			if (mechRep == null)
			{
				gameObject.SetActive(false);
				return;
			}

			TryShow(mechRep.mechCustomization, mechRep.mechDef);
		}

		public void TryShow(MechCustomization customization, MechDef def)
		{
			if (customization == null || def == null)
			{
				gameObject.SetActive(false);
				return;
			}

			// For the same def and customization while shown, the options and selection are left untouched.
			if (def == ActiveDef && customization == ActiveCustomization && gameObject.activeSelf)
			{
				return;
			}

			ActiveCustomization = customization;
			ActiveDef = def;

			// Ids and display names share indices: three patterns give the three texture names as
			// ids and Pattern 1, Pattern 2, Pattern 3 as names.
			List<string> importantTexIds = new List<string>();
			List<string> importantTexNames = new List<string>();
			{
				int Count = customization.paintPatterns.Length;
				for (int i = 0; i < Count; i++)
				{
					importantTexIds.Add(customization.paintPatterns[i].name);
					importantTexNames.Add(Localize.Strings.T("Pattern {0}", i + 1));
				}
			}

			// get current pattern
			string curPaintId = customization.paintScheme.paintSchemeTex.name;
			// IndexOf returns -1 when the current texture is not among the patterns, and that
			// value is passed to the selector as is.
			int curCost = importantTexIds.IndexOf(curPaintId);


			// pop up selector
			ScrollSelector.ClearOptions();
			ScrollSelector.AddOptions(importantTexNames.ToArray());
			ScrollSelector.selectionIdx = curCost;
			// With a single pattern there is nothing to choose, so the widget stays hidden.
			gameObject.SetActive(customization.paintPatterns.Length > 1);
		}

		private void OnValueChanged()
		{
			if (ActiveCustomization == null || ActiveDef == null || !ableToChange || skipOnValueChanged)
			{
				return;
			}

			int patternCount = ActiveCustomization.paintPatterns.Length;
			int index = ScrollSelector.selectionIdx;


			if (index > patternCount)
			{
				return;
			}

			string newPaintId = ActiveCustomization.paintPatterns[index].name;
			if (newPaintId == ActiveCustomization.paintScheme.paintSchemeTex.name)
			{
				return;
			}

			// Input stays blocked until SetAllowInput(true) runs again, as CommonInit does, so a
			// second change cannot start before the owner refreshes.
			ActiveDef.UpdatePaintTextureId(newPaintId);

			SetAllowInput(false);
			RefreshPaintSelector();
		}


		public void RefreshPaintSelector()
		{
			if (MechBay == null && MechLab == null)
			{
				return;
			}

			// Each Init overload nulls the other owner, so only one branch applies.
			if (MechBay != null)
			{
				MechBay.ReselectMech(true, null);
				return;
			}

			if (MechLab != null)
			{
				MechLab.RefreshPaintSelector();
				return;
			}

			return;
		}

		public void SetAllowInput(bool bInput)
		{
			ableToChange = bInput;
		}

		public string GetSelection()
		{
			return ScrollSelector.selection;
		}

		public void SetSelection(string text)
		{
			skipOnValueChanged = true;
			ScrollSelector.SelectOption(text);
			skipOnValueChanged = false;
		}
	}
}
