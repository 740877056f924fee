/*
 * Offers a choice among a chassis's visual variants: its base prefab plus any alternates known to
 * the unlocks data. TryShow builds the list and shows the selector only when there is more than
 * one entry. A change builds a new MechDef that carries the chosen prefab as an override and hands
 * it to the mech bay to reselect.
 */
using ZENVORIA.Logging;
using System.Collections.Generic;
using UnityEngine;
using BattleTech;
using BattleTech.Data;

namespace BattleTech.UI
{
	public class MechSkinSelectorWidget : MonoBehaviour
	{
		[SerializeField]
		private HorizontalScrollSelectorText scrollSelector;

		// Store Data
		private DataManager dataManager;
		private MechBayPanel mechBay;

		// Last State
		private MechDef activeDef;
		/// <summary>
		/// Index 0 is the base prefab, and the indices match the selector's options.
		/// </summary>
		private List<string> familyPrefabs = new List<string>();

		public void Init(MechBayPanel mechBay, DataManager dataManager)
		{
			this.dataManager = dataManager;
			this.mechBay = mechBay;
			this.scrollSelector.onValueChanged += OnValueChanged;
			TryShow(null);
		}

		public void TryShow(MechDef def)
		{
			if (def == null)
			{
				this.activeDef = null;
				this.gameObject.SetActive(false);
				return;
			}

			// For the same MechDef reference, the list and the selection are left as they are.
			if (def == this.activeDef)
			{
				// bypass
				return;
			}

			// activeDef stays null unless alternates exist, so OnValueChanged ignores changes
			// while the widget is hidden.
			this.activeDef = null;
			this.familyPrefabs.Clear();

			// Base type
			string BaseAsset = this.dataManager.Unlocks.GetBasePrefabIdForPrefabId(def.Chassis.PrefabIdentifier);
			// Without a base mapping, the chassis's own prefab serves as the base.
			if (string.IsNullOrEmpty(BaseAsset))
			{
				BaseAsset = def.Chassis.PrefabIdentifier;
			}

			this.familyPrefabs.Add(BaseAsset);
			// Append alternates if they exist
			this.familyPrefabs.AddRange(this.dataManager.Unlocks.GetMechAlternatesForPrefabId(def.Chassis.PrefabIdentifier));

			// continue
			if (this.familyPrefabs.Count > 1)
			{
				this.activeDef = def;

				List<string> resultNames = new List<string>();
				for (int i = 0; i < this.familyPrefabs.Count; i++)
				{
					// Variant names are prefab suffixes, and any suffix containing 001 is shown as
					// Default.
					var name = AssetUnlocks.GetSuffix(this.familyPrefabs[i]);
					if (name.ToLower().Contains("001"))
					{
						name = "Default";
					}

					resultNames.Add(Localize.Strings.T(name));
				}

				// pop up selector
				this.scrollSelector.ClearOptions();
				this.scrollSelector.AddOptions(resultNames.ToArray());
				// A prefab missing from the list gives -1, which is clamped to 0, the base.
				int curManu = Mathf.Clamp(this.familyPrefabs.IndexOf(def.Chassis.PrefabIdentifier), 0, this.familyPrefabs.Count);
				this.scrollSelector.selectionIdx = curManu;
				this.gameObject.SetActive(true);
				return;
			}

			this.gameObject.SetActive(false);
		}

		private void OnValueChanged()
		{
			// should not be happening but might be a scenario I dont know
			if (this.activeDef == null)
				return;

			string prefabId = this.familyPrefabs[this.scrollSelector.selectionIdx];

			// Already the same or the base one already
			if (this.activeDef.prefabOverride == prefabId || this.activeDef.Chassis.PrefabIdentifier == prefabId)
			{
				return;
			}

			// Regenerate
			this.activeDef = new MechDef(this.activeDef, this.activeDef.Description.Name, this.activeDef.Description.UIName, this.activeDef.Description.Id, prefabId);

			// if the base, null out
			if (prefabId == this.familyPrefabs[0])
			{
				// The base choice leaves the new def with no override.
				this.activeDef.prefabOverride = null;
			}

			// Both refreshes run before the bay reselects the new def.
			this.activeDef.Refresh();
			this.activeDef.Chassis.Refresh();

			// force reselect
			this.mechBay.ReselectMech(true, this.activeDef);
		}
	}
}
