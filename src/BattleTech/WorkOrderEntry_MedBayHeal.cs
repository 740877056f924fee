/*
 * Med bay order that heals one pilot. The constructor attaches it under a generic med bay parent.
 * The pilot is saved and restored through the save's global references rather than as a serialized
 * member.
 */
using BattleTech.Serialization;
using BattleTech.Save;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_MedBayHeal")]
	public class WorkOrderEntry_MedBayHeal : WorkOrderEntry
	{
		public Pilot Pilot { get; private set; }

		public WorkOrderEntry_MedBayHeal(string ID, string Description, int cost, Pilot pilot, WorkOrderEntry_MedBayGeneric parent, string ToastDescription = "", int prePaidCost = 0)
			: base(WorkOrderType.MedLabHeal, ID, Description, cost, ToastDescription, prePaidCost)
		{
			Pilot = pilot;
			parent.AddSubEntry(this);
		}

		public void SetPilot(Pilot pilot)
		{
			Pilot = pilot;
		}

		protected WorkOrderEntry_MedBayHeal()
		{
		}

		public override void Hydrate(SimGameSave save)
		{
			base.Hydrate(save);
			// Reads back under the same owner and key that Dehydrate wrote, after the base state
			// is restored.
			Pilot = save.GlobalReferences.GetItem<Pilot>(this, "WOEMedBayHeal");
		}

		public override void Dehydrate(SimGameSave save)
		{
			base.Dehydrate(save);
			save.GlobalReferences.AddItem<Pilot>(this, "WOEMedBayHeal", Pilot);
		}
	}
}
