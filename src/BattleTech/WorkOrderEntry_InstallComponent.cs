/*
 * Describes a mech lab order to install one component. It records the component's ID, type,
 * save-game UID and damage level, the location it moves from and to, the hardpoint slot and the
 * C-Bill cost. The members marked for save-game serialization are filled only by the full
 * constructor, since their setters are private.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("WorkOrderEntry_InstallComponent")]
	public class WorkOrderEntry_InstallComponent : WorkOrderEntry_MechLab
	{
		public override WorkOrderEntry_MechLab MechLabParent
		{
			get
			{
				// The `as` cast yields null when Parent is unset or is not a mech lab entry, so
				// callers must check the result.
				return this.Parent as WorkOrderEntry_MechLab;
			}
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public string MechComponentID { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public ComponentType ComponentType { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public string ComponentSimGameUID { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public ComponentDamageLevel DamageLevel { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public ChassisLocations DesiredLocation { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public ChassisLocations PreviousLocation { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public int HardpointSlot { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public MechComponentRef MechComponentRef { get; private set; }

		/// <summary>
		/// Reads ID, type and damage from `component` once, at construction. A null component
		/// throws at the first dereference, after MechComponentRef is already assigned.
		/// </summary>
		public WorkOrderEntry_InstallComponent(string ID, string Description, string mechSimGameUID, MechComponentRef component, int techCost, string componentSimGameUID, ChassisLocations newLocation, ChassisLocations oldLocation, int hardpointSlot, int cbillCost, string ToastDescription = "") : base(WorkOrderType.MechLabComponentInstall, ID, Description, mechSimGameUID, techCost, ToastDescription)
		{
			this.MechComponentRef = component;
			this.MechComponentID = component.ComponentDefID;
			this.ComponentType = component.ComponentDefType;
			this.ComponentSimGameUID = componentSimGameUID;
			this.DamageLevel = component.DamageLevel;
			this.DesiredLocation = newLocation;
			this.PreviousLocation = oldLocation;
			this.HardpointSlot = hardpointSlot;
			this.CBillCost = cbillCost;
		}

		/// <summary>
		/// Leaves every property at its default, such as a null MechComponentID and a HardpointSlot
		/// of 0.
		/// </summary>
		protected WorkOrderEntry_InstallComponent()
		{
		}
	}
}
