/*
 * Top-level travel work order holding a base cost; jumping, jump-point and system travel orders
 * attach to it as sub-entries.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_TravelGeneric")]
	public class WorkOrderEntry_TravelGeneric : WorkOrderEntry
	{
		public WorkOrderEntry_TravelGeneric(string ID, string Description, int baseCost, string ToastDescription = "")
			: base(WorkOrderType.TravelGeneric, ID, Description, baseCost, ToastDescription, 0)
		{
		}

		protected WorkOrderEntry_TravelGeneric()
		{
		}
	}
}
