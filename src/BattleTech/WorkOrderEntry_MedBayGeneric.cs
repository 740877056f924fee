/*
 * Top-level med bay work order that holds only a base cost and type MedLabGeneric; heal orders
 * attach to it as sub-entries.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_MedBayGeneric")]
	public class WorkOrderEntry_MedBayGeneric : WorkOrderEntry
	{
		public WorkOrderEntry_MedBayGeneric(string ID, string Description, int baseCost, string ToastDescription = "")
			: base(WorkOrderType.MedLabGeneric, ID, Description, baseCost, ToastDescription, 0)
		{
		}

		protected WorkOrderEntry_MedBayGeneric()
		{
		}
	}
}
