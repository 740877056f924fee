/*
 * Records a mech lab work order that restores a set amount of structure to one chassis location.
 * Its type is MechLabMechRepair. Location and amount are saved with the game, and CBillCost is set
 * after the base constructor runs.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("WorkOrderEntry_RepairMechStructure")]
    public class WorkOrderEntry_RepairMechStructure : WorkOrderEntry_MechLab
    {

        [SerializableMember(SerializationTarget.SaveGame)]
        public ChassisLocations Location { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int StructureAmount { get; private set; }

        public WorkOrderEntry_RepairMechStructure(string ID, string Description, string mechSimGameUID, int techCost, ChassisLocations location, int structureAmount, int cbillCost, string ToastDescription = "")
            : base(WorkOrderType.MechLabMechRepair, ID, Description, mechSimGameUID, techCost, ToastDescription)
        {
            this.Location = location;
			this.StructureAmount = structureAmount;
            this.CBillCost = cbillCost;
        }

        /// <summary>
        /// Leaves the location, the amount and the cost at their default values.
        /// </summary>
        protected WorkOrderEntry_RepairMechStructure()
        {

        }

        public override WorkOrderEntry_MechLab MechLabParent
        {
            get
            {
                // Parent is read only when HasParent is true; otherwise the result is null.
                if (this.HasParent)
                {
                    // A parent of any other type also gives null.
                    return this.Parent as WorkOrderEntry_MechLab;
                }

                return null;
            }
        }
    }
}
