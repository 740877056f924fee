/*
 * Mech lab order that repairs one component, saving its ID, type, sim-game UID and damage level.
 * MechLabParent is Parent cast to a mech lab entry, and is null for any other parent type.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_RepairComponent")]
	public class WorkOrderEntry_RepairComponent : WorkOrderEntry_MechLab
	{
		public override WorkOrderEntry_MechLab MechLabParent { get { return Parent as WorkOrderEntry_MechLab; } }

		[SerializableMember(SerializationTarget.SaveGame)]
		public string MechComponentID { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public ComponentType ComponentType { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public string ComponentSimGameUID { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public ComponentDamageLevel DamageLevel { get; private set; }

		public WorkOrderEntry_RepairComponent(string ID, string Description, int techCost, string mechComponentID, ComponentType componentType, string componentSimGameUID, ComponentDamageLevel damageLevel, int cbillCost, string ToastDescription = "")
			: base(WorkOrderType.MechLabComponentRepair, ID, Description, "", techCost, ToastDescription)
		{
			MechComponentID = mechComponentID;
			ComponentType = componentType;
			ComponentSimGameUID = componentSimGameUID;
			DamageLevel = damageLevel;
			// The C-Bill cost is set after the base constructor, which receives only the tech
			// cost.
			CBillCost = cbillCost;
		}

		protected WorkOrderEntry_RepairComponent()
		{
		}
	}
}
