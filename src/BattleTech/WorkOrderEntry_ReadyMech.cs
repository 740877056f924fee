/*
 * Mech lab order that readies a mech in a given bay. bayIdx is saved as a member, while the
 * MechDef itself goes into the save's global references, keyed by this entry's GUID.
 */
using BattleTech.Serialization;
using BattleTech.Save;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_ReadyMech")]
	public class WorkOrderEntry_ReadyMech : WorkOrderEntry_MechLab
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		protected string MechJson;

		[SerializableMember(SerializationTarget.SaveGame)]
		public int bayIdx { get; private set; }

		public MechDef Mech { get; private set; }

		public override WorkOrderEntry_MechLab MechLabParent { get { return Parent as WorkOrderEntry_MechLab; } }

		/// <summary>
		/// mech must not be null, since its GUID is read before the body runs.
		/// </summary>
		public WorkOrderEntry_ReadyMech(string ID, string Description, int techCost, int bayIdx, MechDef mech, string ToastDescription = "")
			: base(WorkOrderType.MechLabReadyMech, ID, Description, mech.GUID, techCost, ToastDescription)
		{
			this.bayIdx = bayIdx;
			Mech = mech;
		}

		public void UpdateBayIdx(int newIdx)
		{
			bayIdx = newIdx;
		}

		protected WorkOrderEntry_ReadyMech()
		{
		}

		public override void Hydrate(SimGameSave save)
		{
			base.Hydrate(save);
			// The key joins "WOEReadyMech" with GUID, so GUID must match the value used in
			// Dehydrate.
			Mech = save.GlobalReferences.GetItem<MechDef>("WOEReadyMech" + GUID);
		}

		public override void Dehydrate(SimGameSave save)
		{
			base.Dehydrate(save);
			save.GlobalReferences.AddItem<MechDef>("WOEReadyMech" + GUID, Mech);
		}
	}
}
