/*
 * Travel leg for the jump itself. The constructor adds it under the given travel parent, so that
 * parent must not be null.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_TravelJumping")]
	public class WorkOrderEntry_TravelJumping : WorkOrderEntry
	{
		public WorkOrderEntry_TravelJumping(string ID, string Description, int baseCost, WorkOrderEntry_TravelGeneric parent, string ToastDescription = "")
			: base(WorkOrderType.TravelJumping, ID, Description, baseCost, ToastDescription, 0)
		{
			parent.AddSubEntry(this);
		}

		protected WorkOrderEntry_TravelJumping()
		{
		}
	}
}
