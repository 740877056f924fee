/*
 * Records a mech lab work order that sets one chassis location's front and rear armor to target
 * values. The constructor tags the order as MechLabModifyArmor and passes the shared fields to the
 * base class. Location and both armor targets are saved with the game and cannot be changed from
 * outside.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("WorkOrderEntry_ModifyMechArmor")]
    public class WorkOrderEntry_ModifyMechArmor : WorkOrderEntry_MechLab
    {

        [SerializableMember(SerializationTarget.SaveGame)]
        public ChassisLocations Location { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int DesiredFrontArmor { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int DesiredRearArmor { get; private set; }

        public WorkOrderEntry_ModifyMechArmor(string ID, string Description, string mechSimGameUID, int techCost, ChassisLocations location, int desiredFrontArmor, int desiredRearArmor, int cbillCost, string ToastDescription = "") 
            : base(WorkOrderType.MechLabModifyArmor, ID, Description, mechSimGameUID, techCost, ToastDescription) {
            this.Location = location;
            this.DesiredFrontArmor = desiredFrontArmor; 
            this.DesiredRearArmor = desiredRearArmor;
            // The cost is set here, after the base constructor has run, so the value given by the
            // caller is the one kept.
            this.CBillCost = cbillCost;
        }

        /// <summary>
        /// Leaves the location, both armor targets and the cost at their default values.
        /// </summary>
        protected WorkOrderEntry_ModifyMechArmor() {

        }

        public override WorkOrderEntry_MechLab MechLabParent
        {
            get
            {
                // Gives null when the parent is not a WorkOrderEntry_MechLab.
                return this.Parent as WorkOrderEntry_MechLab;
            }
        }
    }
}
