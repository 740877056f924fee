/*
 * A component reference for turrets whose serialization members all defer to BaseComponentRef
 * unchanged.
 */
using BattleTech.Save.Test;
using BattleTech.Serialization;
namespace BattleTech
{
	[SerializableContract("TurretComponentRef")]
	public class TurretComponentRef : BaseComponentRef
	{
		public TurretComponentRef()
		{
		}

		/// <summary>
		/// An omitted HardpointSlot becomes -1 and an omitted DamageLevel becomes Functional before
		/// both are passed to the base constructor.
		/// </summary>
		public TurretComponentRef(string ID, string simGameUID, ComponentType type, VehicleChassisLocations loc, int HardpointSlot = -1, ComponentDamageLevel DamageLevel = ComponentDamageLevel.Functional) : base(ID, simGameUID, type, HardpointSlot, DamageLevel, false)
		{
		}

		public override int Size()
		{
			return base.Size();
		}
		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}
		public override void Save(ZENVORIA.Util.SerializationStream stream)
		{
			base.Save(stream);
		}

		public override void Load(ZENVORIA.Util.SerializationStream stream)
		{
			base.Load(stream);
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
		}
	}
}
