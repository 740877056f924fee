/*
 * Effect kinds where 5 and 6 have no member, and INVALID_UNSET equals NotSet at 0.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("EffectType")]
	public enum EffectType
	{
		NotSet,
		StatisticEffect,
		TagEffect,
		ActorBurningEffect,
		VFXEffect,
		InstantModEffect = 7,
		PoorlyMaintainedEffect,
		FloatieEffect,
		ActiveAbility,
		INVALID_UNSET = NotSet
	}
}
