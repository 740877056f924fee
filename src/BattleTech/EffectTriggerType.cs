/*
 * Lists when an effect triggers; Passive is 0, so an unset value reads as Passive.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("EffectTriggerType")]
	public enum EffectTriggerType
	{
		Passive,
		OnActivation,
		OnHit,
		OnDamaged,
		OnWeaponFire,
		OnUnitActivationBegin,
		OnUnitActivationEnd,
		OnUnitActivationBeginOrEnd,
		TurnUpdate,
		Preview
	}
}
