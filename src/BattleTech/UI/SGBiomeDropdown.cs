/*
 * Builds a filter dropdown of planet biomes in which each option index maps one-to-one onto a
 * cached list of biome records, and shows the chosen biome's vector icon beside the label.
 * InitBiomeDataLists fills that list, skipping biomes from content packs the player does not own,
 * and hooks the value-changed event. SetupBiomeEntries then turns the list into dropdown labels
 * and stores the sim used for icon loading, so the two must run in that order. Selection changes
 * go to one caller-supplied callback, which can be muted for changes made in code.
 * RefreshShownValue and Show dress the shown value and the popup rows with names and icons from
 * the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENVORIA;
using SVGImporter;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ZENVORIA.Util;

namespace BattleTech.UI
{
	public class SGBiomeDropdown : ZENVORIA_Dropdown
	{
		[SerializeField]
		public SVGImage ShownValueImage;

		/// <summary>
		/// Set by SetupBiomeEntries and used to request icon assets in RefreshShownValue and Show.
		/// </summary>
		private SimGameState theSim;

		/// <summary>
		/// Index i here is dropdown option i, because SetupBiomeEntries builds the options in list
		/// order.
		/// </summary>
		private List<BiomeData> BiomeDataList;

		/// <summary>
		/// The single target for selection changes; while null, OnSelectionChanged drops them.
		/// </summary>
		private UnityAction<int> valueChangedCallback;

		// Constructor
		public SGBiomeDropdown()
		{
			this.BiomeDataList = new List<BiomeData>();
		}

		// numbers start 0 on up in order listed below
		public void InitBiomeDataLists()
		{
			// set up label-key value pairs
			BiomeData newBiomeData = new BiomeData();
			// BiomeData is a struct, so each Add below stores a copy and the one local can be
			// refilled for the next entry without altering earlier ones.
			BiomeDataList = new List<BiomeData>();

			// check content pack
			bool ShowHeatedPlanets = UnityGameInstance.BattleTechGame.DataManager.ContentPackIndex.IsContentPackOwned("flashpoint", true);
			bool ShowHighTechPlanets = UnityGameInstance.BattleTechGame.DataManager.ContentPackIndex.IsContentPackOwned("urbanwarfare", true);

			// set this one right here since it's a "clear values"
			newBiomeData.SetValues(Biome.BIOMESKIN.UNDEFINED, "No Filter", "uixSvgIcon_Generic");
			BiomeDataList.Add(newBiomeData);

			newBiomeData.SetValues(Biome.BIOMESKIN.desertParched, "Desert", "uixSvgIcon_biome_Heated");
			BiomeDataList.Add(newBiomeData);

			newBiomeData.SetValues(Biome.BIOMESKIN.polarFrozen, "Glacier", "uixSvgIcon_biome_Polar");
			BiomeDataList.Add(newBiomeData);

			// With both packs owned there are nine entries; without the flashpoint pack Jungle is
			// skipped and Lunar moves from index 4 to 3, so an index only identifies a biome for a
			// given set of owned packs.
			if (ShowHeatedPlanets)
			{
				newBiomeData.SetValues(Biome.BIOMESKIN.jungleTropical, "Jungle", "uixSvgIcon_biome_Tropical");
				BiomeDataList.Add(newBiomeData);
			}

			newBiomeData.SetValues(Biome.BIOMESKIN.lunarVacuum, "Lunar", "uixSvgIcon_biome_Vacuum");
			BiomeDataList.Add(newBiomeData);

			newBiomeData.SetValues(Biome.BIOMESKIN.martianVacuum, "Martian", "uixSvgIcon_biome_PartialVacuum");
			BiomeDataList.Add(newBiomeData);

			newBiomeData.SetValues(Biome.BIOMESKIN.lowlandsSpring, "Terran", "uixSvgIcon_biome_Normal");
			BiomeDataList.Add(newBiomeData);

			newBiomeData.SetValues(Biome.BIOMESKIN.tundraFrozen, "Tundra", "uixSvgIcon_biome_Cooled");
			BiomeDataList.Add(newBiomeData);

			if (ShowHighTechPlanets)
			{
				newBiomeData.SetValues(Biome.BIOMESKIN.urbanHighTech, "Urban", "uixSvgIcon_biome_Urban");
				BiomeDataList.Add(newBiomeData);
			}

			// add changed value listener
			this.onValueChanged.AddListener(OnSelectionChanged);
		}

		public BiomeData GetDataFromIndex(int index)
		{
			// An out-of-range index, such as -1 or 12 on a nine-entry list, falls back to entry 0,
			// the no-filter record.
			if ((index >= BiomeDataList.Count) || (index < 0))
			{
				index = 0;
			}
			return BiomeDataList[index];
		}

		public void SetupBiomeEntries(SimGameState sim)
		{
			this.theSim = sim;

			// clear dropdown
			this.ClearOptions();

			// generate a label-only list
			List<OptionData> ItemDataList = new List<OptionData>();
			for (int i = 0; i < BiomeDataList.Count; i++)
			{
				OptionData theData = new OptionData(BiomeDataList[i].biomeName);
				ItemDataList.Add(theData);
			}

			// push to dropdown
			AddOptions(ItemDataList);
		}

		public void SetSelectionCallback(UnityAction<int> call)
		{
			valueChangedCallback = call;
		}

		public void OnSelectionChanged(int index)
		{
			if (valueChangedCallback != null)
			{
				valueChangedCallback(index);
			}   
		}

		public void SetDropdownIndexWithoutCallback(int i)
		{
			if ((i < 0) || (i > this.options.Count))
			{
				return;
			}

			// memo callback for a sec
			UnityAction<int> callbackStore = this.valueChangedCallback;
			// The value-changed listener added in InitBiomeDataLists calls OnSelectionChanged,
			// which skips the caller while this field is null; the stored callback is put back
			// once the value is set.
			this.valueChangedCallback = null;

			// set value
			this.value = i;

			// set callback
			this.valueChangedCallback = callbackStore;
		}

		public override void RefreshShownValue()
		{
			base.RefreshShownValue();

			// update the image stuff - check for filled dropdown
			BiomeData newData = new BiomeData();
			// Before both the options and the biome list are filled, only the base refresh runs
			// and no icon is requested.
			if (this.options.Count > 0 && BiomeDataList.Count > 0)
			{
				newData = GetDataFromIndex(this.m_Value);
			}
			else
			{
				return;
			}

			// do the image aswell
			if ((this.ShownValueImage != null) && (!string.IsNullOrEmpty(newData.iconName)))
			{
				// The icon is applied when the requested asset is handed to the delegate, not at
				// this point.
				this.theSim.RequestItem<SVGAsset>(newData.iconName, delegate (SVGAsset asset)
				{
					ShownValueImage.vectorGraphics = asset;
				}, BattleTechResourceType.SVGAsset);
			}
		}

		// overriden when dropdown pops up
		public override void Show()
		{
			base.Show();

			// index items
			int numberOfItems = m_Items.Count;
			for (int j = 0; j < numberOfItems; j++)
			{
				// Popup row j is paired with biome record j, which relies on the rows being
				// created from the options in list order.
				SGBiomeDropdown_Entry theEntry = m_Items[j].GetComponentInChildren<SGBiomeDropdown_Entry>();
				if (theEntry != null)
				{
					theEntry.SetTitleAndIcon(BiomeDataList[j].biomeName, BiomeDataList[j].iconName, theSim);
				}
			}
		}

		// cached data per-biome
		public struct BiomeData
		{
			public Biome.BIOMESKIN biomeType;
			public string biomeName;
			public string iconName;

			public void SetValues(Biome.BIOMESKIN type, string name, string icon)
			{
				this.biomeType = type;
				this.biomeName = name;
				this.iconName = icon;
			}
		}
	}
}
