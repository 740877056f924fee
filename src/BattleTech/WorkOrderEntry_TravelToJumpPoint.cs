/*
 * Travel leg to the jump point, registered as a sub-entry of its TravelGeneric parent during
 * construction, with no prepaid cost.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_TravelToJumpPoint")]
	public class WorkOrderEntry_TravelToJumpPoint : WorkOrderEntry
	{
		public WorkOrderEntry_TravelToJumpPoint(string ID, string Description, int baseCost, WorkOrderEntry_TravelGeneric parent, string ToastDescription = "")
			: base(WorkOrderType.TravelToJumpPoint, ID, Description, baseCost, ToastDescription, 0)
		{
			parent.AddSubEntry(this);
		}

		protected WorkOrderEntry_TravelToJumpPoint()
		{
		}
	}
}
