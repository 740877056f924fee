/*
 * Travel leg into the destination system; building it adds it to the given TravelGeneric parent's
 * sub-entries.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_TravelToSystem")]
	public class WorkOrderEntry_TravelToSystem : WorkOrderEntry
	{
		public WorkOrderEntry_TravelToSystem(string ID, string Description, int baseCost, WorkOrderEntry_TravelGeneric parent, string ToastDescription = "")
			: base(WorkOrderType.TravelToSystem, ID, Description, baseCost, ToastDescription, 0)
		{
			parent.AddSubEntry(this);
		}

		protected WorkOrderEntry_TravelToSystem()
		{
		}
	}
}
