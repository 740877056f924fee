/*
 * Presents one bay row: a label, an overlay shown while the bay is locked, and fixed arrays of
 * unit elements and drag-drop slots paired by index. Adding baySlotStart to a row index gives the
 * fleet slot, and GetMechUnitForSlot reverses that mapping. SetData must run before SetMech, which
 * reads dropParent, sim and baySlotStart.
 */
using System;
using UnityEngine;
using BattleTech;
using BattleTech.UI.TMProWrapper;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_mechBay_bay-Element")]
	public class MechBayRowWidget : UIModule
	{
		[SerializeField]
		private LocalizableText bayLabel;
		[SerializeField]
		private GameObject upgradeOverlay;
		[SerializeField]
		private MechBayMechUnitElement[] mechList;
		[SerializeField]
		private MechBayDragDropSlot[] mechDropSlots;
		private IMechLabDropTarget dropParent;
		private SimGameState sim;
		public bool isUnlocked;
		public int baySlotStart;
		public int baySlotEnd;

		public MechBayMechUnitElement[] MechList
		{
			get { return this.mechList; }
		}

		public MechBayDragDropSlot[] MechDropSlots
		{
			get { return this.mechDropSlots; }
		}

		public void SetData(IMechLabDropTarget dropParent, SimGameState sim, string bayName, bool isUnlocked, int baySlotStart, int baySlotEnd)
		{
			this.dropParent = dropParent;
			this.sim = sim;
			this.isUnlocked = isUnlocked;
			this.baySlotStart = baySlotStart;
			// The end argument is exclusive and is stored inclusive: start 6 with end 12 gives
			// slots 6 to 11.
			this.baySlotEnd = baySlotEnd - 1;
			this.bayLabel.SetText(bayName, Array.Empty<object>());
			this.upgradeOverlay.SetActive(!isUnlocked);

			for (int i = 0; i < this.mechDropSlots.Length; i++)
			{
				// The cast yields null when the parent is not a MechBayPanel, as with the
				// placement popup.
				this.mechDropSlots[i].SetData(sim, dropParent as MechBayPanel, this, i + baySlotStart);
			}

			if (!isUnlocked)
			{
				Image component = this.upgradeOverlay.GetComponent<Image>();
				component.color = Color.black;
				component.enabled = true;
			}

			// Each element is detached from its drop slot and reset to empty, so the row starts
			// blank before the group widget fills it.
			for (int index = 0; index < this.mechList.Length; ++index)
			{
				if (this.mechDropSlots.Length > index)
				{
					this.mechDropSlots[index].OnRemoveItem(this.mechList[index], false);
				}

				this.SetMech(index, null, false, true, false);
			}
		}

		public void SetMech(
		  int slot,
		  MechDef mech,
		  bool inMaintenance,
		  bool isFieldable,
		  bool hasFieldableWarnings)
		{
			this.mechList[slot].gameObject.SetActive(mech != null);
			this.mechList[slot].SetData(this.dropParent, this.sim.DataManager, slot + this.baySlotStart, mech, inMaintenance, isFieldable, hasFieldableWarnings, true, true, true);
			this.mechList[slot].SetValueTextActive(false);
			if (this.mechDropSlots.Length > slot)
				this.mechDropSlots[slot].OnAddItem(this.mechList[slot], false);
			// In a locked bay the element is fully hidden even when it holds a mech.
			if (isUnlocked)
				return;
			this.mechList[slot].FullyHide();
		}

		public void UpdateMechList(MechBayMechUnitElement newElement, int oldElementSlot)
		{
			for (int i = 0; i < this.mechList.Length; i++)
			{
				// Replaces only the first element whose baySlot matches; with no match the array
				// is left unchanged.
				if (this.mechList[i].baySlot == oldElementSlot)
				{
					this.mechList[i] = newElement;
					break;
				}
			}
		}

		public MechBayMechUnitElement GetMechUnitForSlot(int baySlot)
		{
			// There is no bounds check, so baySlot must lie between baySlotStart and baySlotEnd.
			return this.mechList[baySlot - this.baySlotStart];
		}
	}
}
