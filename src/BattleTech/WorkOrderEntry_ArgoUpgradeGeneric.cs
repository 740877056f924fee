/*
 * Work order for an Argo upgrade that saves the upgrade ID and a C-Bill price alongside the base
 * cost, with no prepaid cost passed to the base entry.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_ArgoUpgradeGeneric")]
	public class WorkOrderEntry_ArgoUpgradeGeneric : WorkOrderEntry
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		public string upgradeID;

		[SerializableMember(SerializationTarget.SaveGame)]
		public int cBillCost;

		public WorkOrderEntry_ArgoUpgradeGeneric(string ID, string upgradeID, string Description, int baseCost, int cBillCost, string ToastDescription = "")
			: base(WorkOrderType.ArgoUpgradeGeneric, ID, Description, baseCost, ToastDescription, 0)
		{
			this.upgradeID = upgradeID;
			this.cBillCost = cBillCost;
		}

		protected WorkOrderEntry_ArgoUpgradeGeneric()
		{
		}
	}
}
