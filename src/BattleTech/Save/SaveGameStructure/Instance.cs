/*
 * Keeps the save slots of one instance, sorted by slot group, and caches the newest slot across
 * all groups. Adding, deleting and trimming are handed to the grouping stored for each slot's
 * group in groups. The cache is updated on each add and recomputed by scanning every group when
 * the cached slot is deleted.
 */
using System;
using System.Collections.Generic;

namespace BattleTech.Save.SaveGameStructure
{
	public class Instance : InstanceModel
	{
		public Slot MostRecentSlot
		{
			get
			{
				return this.mostRecentSlot;
			}
		}
		public Instance(string instanceGUID)
		{
			this.InstanceGUID = instanceGUID;
		}
		public bool HasSpace(Slot slot)
		{
			SlotGroup slotGroup = slot.SlotGroup;
			return this.groups[slotGroup].HasSpace;
		}
		public SlotGroupFullBehavior GetFullBehavior(SlotGroup slotGroup)
		{
			return this.groups[slotGroup].FullBehavior;
		}
		public bool Delete(Slot slot)
		{
			SlotGroup slotGroup = slot.SlotGroup;
			bool deleted = this.groups[slotGroup].Delete(slot);
			if (!deleted)
			{
				return deleted;
			}
			// Only a successful delete of the cached slot forces the full rescan, since removing
			// any other slot cannot change which is newest.
			if (slot == this.mostRecentSlot)
			{
				this.RebuildMostRecent();
			}
			return deleted;
		}
		public void Delete()
		{
			foreach (KeyValuePair<SlotGroup, SlotGrouping> groupEntry in this.groups)
			{
				groupEntry.Value.Delete();
			}
			this.mostRecentSlot = null;
		}
		public void AddSlot(Slot slot)
		{
			this.SetIfMostRecentSlot(slot);
			this.groups[slot.SlotGroup].AddSlot(slot);
		}
		public void Trim()
		{
			foreach (KeyValuePair<SlotGroup, SlotGrouping> groupEntry in this.groups)
			{
				groupEntry.Value.Trim();
			}
		}
		private void RebuildMostRecent()
		{
			// Cleared first so the first slot scanned seeds the cache; with no slots left it stays
			// null.
			this.mostRecentSlot = null;
			foreach (KeyValuePair<SlotGroup, SlotGrouping> groupEntry in this.groups)
			{
				foreach (Slot slot in groupEntry.Value.Slots)
				{
					this.SetIfMostRecentSlot(slot);
				}
			}
		}
		private void SetIfMostRecentSlot(Slot slot)
		{
			if (this.mostRecentSlot == null || this.mostRecentSlot.IsOlderThan(slot))
			{
				this.mostRecentSlot = slot;
			}
		}
	}
}
