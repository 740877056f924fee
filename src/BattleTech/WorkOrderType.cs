/*
 * Serializable work order kinds grouped into numeric bands: notifications and med lab 0 to 11,
 * Argo upgrade 20, travel 30 to 33, financial report 50, and mech lab 100 to 105.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableEnum("WorkOrderType")]
    public enum WorkOrderType
    {
        NotificationGeneric,
        NotificationEvent,
        NotificationResoration,
        NotificationArgo,
        NotificationCmdCenter,
        NotificationBarracks,
        NotificationEngineering,
        NotificationNavigation,
        NotificationMechBay,
        NotificationCptQuarters,
        MedLabGeneric,
        MedLabHeal,
        /// <summary>
        /// The explicit band starts leave gaps, so a member added inside a band does not shift
        /// later bands, as long as it stays below the next band start.
        /// </summary>
        ArgoUpgradeGeneric = 20,
        TravelGeneric = 30,
        TravelToJumpPoint,
        TravelJumping,
        TravelToSystem,
        FinancialReport = 50,
        MechLabGeneric = 100,
        MechLabComponentRepair,
        MechLabMechRepair,
        MechLabComponentInstall,
        MechLabModifyArmor,
        MechLabReadyMech
    }
}
