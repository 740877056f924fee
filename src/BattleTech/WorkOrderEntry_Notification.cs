/*
 * Cost-free work order that only carries a message, whose text can be replaced later.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_Notification")]
	public class WorkOrderEntry_Notification : WorkOrderEntry
	{
		public WorkOrderEntry_Notification(WorkOrderType type, string ID, string Description, string ToastDescription = "")
			: base(WorkOrderType.NotificationGeneric, ID, Description, 0, ToastDescription, 0)
		{
			// The base is built as NotificationGeneric; this replaces that type with the caller's.
			Type = type;
		}

		protected WorkOrderEntry_Notification()
		{
		}

		public void SetDescription(string text)
		{
			Description = text;
		}
	}
}
