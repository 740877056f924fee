using UnityEngine;
using BattleTech;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_mechBays-Widget")]
	public class MechBayRowGroupWidget : UIModule
	{
		[SerializeField]
		private MechBayRowWidget[] bays;

		public MechBayRowWidget[] Bays
		{
			get { return this.bays; }
		}

		/// <summary>
		/// Fills the three rows in order. Each row covers MaxMechsPerPod consecutive bay slots;
		/// with 4 per pod, bay 1 holds slots 0–3, bay 2 holds 4–7 and bay 3 holds 8–11.
		/// </summary>
		public void SetData(IMechLabDropTarget dropParent, SimGameState sim)
		{
			int numSlotsPerPod = sim.Constants.Story.MaxMechsPerPod;
			int maxMechs = sim.GetMaxActiveMechs();
			int currentSlot = 0;
			int nextSlot = numSlotsPerPod;
			// Bay 1 is always unlocked. Each later bay unlocks only when GetMaxActiveMechs exceeds
			// the slots before it.
			this.bays[0].SetData(dropParent, sim, "Bay 1", true, currentSlot, nextSlot);

			int mechListIndex = 0;
			for (int i = currentSlot; i < nextSlot; i++)
			{
				// An active mech wins over a readying one. A slot in neither list leaves mech
				// null, and SetMech still runs so the slot shows empty.
				MechDef mech;

				// check both lists
				if (!sim.ActiveMechs.TryGetValue(i, out mech))
				{
					sim.ReadyingMechs.TryGetValue(i, out mech);
				}

				bool inMaintenance = sim.GetWorkOrderEntryForMech(mech) != null;
				bool isFieldable = MechValidationRules.ValidateMechCanBeFielded(sim, mech);
				bool hasFieldableWarnings = MechValidationRules.GetMechFieldableWarnings(sim.DataManager, mech).Count > 0;
				// mechListIndex is the 0-based position within this row; i is the global bay slot.
				this.bays[0].SetMech(mechListIndex, mech, inMaintenance, isFieldable, hasFieldableWarnings);
				mechListIndex += 1;
			}

			currentSlot = nextSlot;
			nextSlot += numSlotsPerPod;
			this.bays[1].SetData(dropParent, sim, "Bay 2", maxMechs > numSlotsPerPod, currentSlot, nextSlot);

			mechListIndex = 0;
			for (int i = currentSlot; i < nextSlot; i++)
			{
				MechDef mech;

				// check both lists
				if (!sim.ActiveMechs.TryGetValue(i, out mech))
				{
					sim.ReadyingMechs.TryGetValue(i, out mech);
				}

				bool inMaintenance = sim.GetWorkOrderEntryForMech(mech) != null;
				bool isFieldable = MechValidationRules.ValidateMechCanBeFielded(sim, mech);
				bool hasFieldableWarnings = MechValidationRules.GetMechFieldableWarnings(sim.DataManager, mech).Count > 0;
				this.bays[1].SetMech(mechListIndex, mech, inMaintenance, isFieldable, hasFieldableWarnings);
				mechListIndex += 1;
			}

			currentSlot = nextSlot;
			nextSlot += numSlotsPerPod;
			this.bays[2].SetData(dropParent, sim, "Bay 3", maxMechs > (numSlotsPerPod * 2), currentSlot, nextSlot);

			mechListIndex = 0;
			for (int i = currentSlot; i < nextSlot; i++)
			{
				MechDef mech;

				// check both lists
				if (!sim.ActiveMechs.TryGetValue(i, out mech))
				{
					sim.ReadyingMechs.TryGetValue(i, out mech);
				}

				bool inMaintenance = sim.GetWorkOrderEntryForMech(mech) != null;
				bool isFieldable = MechValidationRules.ValidateMechCanBeFielded(sim, mech);
				bool hasFieldableWarnings = MechValidationRules.GetMechFieldableWarnings(sim.DataManager, mech).Count > 0;
				this.bays[2].SetMech(mechListIndex, mech, inMaintenance, isFieldable, hasFieldableWarnings);
				mechListIndex += 1;
			}
		}

		public MechBayMechUnitElement GetMechUnitForSlot(int baySlot)
		{
			for (int i = 0; i < this.bays.Length; i++)
			{
				MechBayRowWidget bay = this.bays[i];
				// baySlotEnd is inclusive. Slots inside locked rows give null.
				if (bay.isUnlocked && baySlot >= bay.baySlotStart && baySlot <= bay.baySlotEnd)
				{
					return bay.GetMechUnitForSlot(baySlot);
				}
			}
			return null;
		}

		// returns -1 if no free slots
		public int GetFirstFreeBaySlot()
		{
			// Rows are scanned in order, so the lowest free slot in an unlocked row is returned.
			for (int i = 0; i < this.bays.Length; i++)
			{
				MechBayRowWidget bay = this.bays[i];
				if (bay.isUnlocked)
				{
					for (int j = 0; j < bay.MechList.Length; j++)
					{
						if (bay.MechList[j].MechDef == null)
						{
							return bay.MechList[j].baySlot;
						}
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns the element itself, not its slot. Gives null when no unlocked row holds a mech.
		/// </summary>
		public MechBayMechUnitElement GetFirstOccupiedBaySlot()
		{
			for (int i = 0; i < this.bays.Length; i++)
			{
				MechBayRowWidget bay = this.bays[i];
				if (bay.isUnlocked)
				{
					for (int j = 0; j < bay.MechList.Length; j++)
					{
						if (bay.MechList[j].MechDef != null)
						{
							return bay.MechList[j];
						}
					}
				}
			}

			return null;
		}
	}
}
