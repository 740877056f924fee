/*
 * Shows one mech's summary (name, chassis, weight, cost, armour bar and as many weapon names as
 * there are text slots) and passes clicks to the owning IDetailSelectable. Init fills everything
 * and subscribes to the parent's ready status, which locks the button while ready; OnDestroy
 * removes that subscription. SetMaxArmor must come after Init, since it scales the pips from the
 * armour value Init stored.
 */
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SK_MechSlotDetails")]
	public class SkirmishMenuDetailsEntry : MonoBehaviour
	{
		[SerializeField]
		private LocalizableText mechName;

		[SerializeField]
		private LocalizableText armorValue;

		[SerializeField]
		private CombatHUDLifeBarPips armorBar;

		[SerializeField]
		private CombatHUDLifeBarPips structureBar;

		[SerializeField]
		private LocalizableText chassisName;

		[SerializeField]
		private LocalizableText weight;

		[SerializeField]
		private LocalizableText mechValue;

		[SerializeField]
		private List<LocalizableText> weaponList;

		[SerializeField]
		private HBSDOTweenButton detailEntryButton;

		private MechDef curDef;

		private float curArmorValue;

		private float maxArmorValue;

		private IDetailSelectable listParent;

		public MechDef Def => curDef;

		public void Init(MechDef def, IDetailSelectable parent, bool calcArmor = true, float curArmor = 0f)
		{
			// Listeners are cleared first so that calling Init again on a reused entry does not
			// stack click handlers.
			detailEntryButton.OnClicked.RemoveAllListeners();
			detailEntryButton.OnClicked.AddListener(OnClick);
			parent.ReadyStatusChange.AddListener(OnReadyStatusChange);
			armorBar.Init();
			listParent = parent;
			curDef = def;
			if (calcArmor)
			{
				curArmorValue = SkirmishListView.GetMechArmor(def);
			}
			else
			{
				curArmorValue = curArmor;
			}
			armorValue.SetText(curArmorValue.ToString());
			// Each comma right before the decimal point divides by 1000, so a cost of 5,250,000
			// shows as 5.25M.
			mechValue.SetText("{0:0,,.00}M", def.Description.Cost);
			mechName.SetText(def.Description.Name);
			chassisName.SetText(def.Chassis.Description.Name);
			weight.SetText("{0} [{1}]", def.Chassis.weightClass, def.Chassis.Tonnage);
			// All slots are hidden first, then weapons with an ID fill them in inventory order.
			// Weapons beyond the slot count are left out.
			for (int i = 0; i < weaponList.Count; i++)
			{
				weaponList[i].gameObject.SetActive(value: false);
			}
			int slotIndex = 0;
			for (int j = 0; j < def.Inventory.Length; j++)
			{
				MechComponentRef mechComponentRef = def.Inventory[j];
				if (mechComponentRef.ComponentDefType == ComponentType.Weapon && !string.IsNullOrEmpty(mechComponentRef.ComponentDefID))
				{
					weaponList[slotIndex].gameObject.SetActive(value: true);
					weaponList[slotIndex].SetText(PrettifyName(mechComponentRef.ComponentDefID));
					slotIndex++;
					if (slotIndex >= weaponList.Count)
					{
						break;
					}
				}
			}
		}

		private void OnDestroy()
		{
			listParent.ReadyStatusChange.RemoveListener(OnReadyStatusChange);
		}

		private void OnReadyStatusChange(bool isReady)
		{
			if (isReady)
			{
				detailEntryButton.SetState(ButtonState.Unavailable);
			}
			else
			{
				detailEntryButton.SetState(ButtonState.Enabled);
			}
		}

		/// <summary>
		/// Current armour is capped at armorVal, then the fraction sets the lit pips: 300 of 500
		/// with 10 pips lights 6.
		/// </summary>
		public void SetMaxArmor(float armorVal)
		{
			maxArmorValue = armorVal;
			float value = curArmorValue;
			if (curArmorValue > armorVal)
			{
				value = armorVal;
			}
			float armorFraction = value / maxArmorValue;
			armorBar.ActivatePips(Mathf.RoundToInt(armorFraction * armorBar.PipCount));
		}

		/// <summary>
		/// For example, Weapon_Laser_Medium becomes Laser_Medium, then Laser Medium, then Medium
		/// LASER.
		/// </summary>
		private string PrettifyName(string id)
		{
			if (id.Contains("Weapon_"))
			{
				id = id.Substring(7);
			}
			id = id.Replace("_", " ");
			if (id.ToLowerInvariant().Contains("laser "))
			{
				id = id.Substring(6);
				id += " LASER";
			}
			return id;
		}

		private void OnClick()
		{
			listParent.OnDetailSelected(this);
		}
	}
}
