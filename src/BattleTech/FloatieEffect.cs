/*
 * Shows an effect's description as a floating buff or debuff message over its target when the
 * effect begins and, for damage-triggered effects, again each time the target is damaged.
 * OnEffectBegin and OnEffectTakeDamage both lead into Trigger, which checks the trigger limit,
 * counts the trigger, extends the effect's timer and publishes the message.
 */
using System;
using BattleTech.Serialization;
using Localize;
using UnityEngine;

namespace BattleTech
{
	[SerializableContract("FloatieEffect")]
	public class FloatieEffect : Effect
	{
		public AbstractActor Target
		{
			get
			{
				return this.target as AbstractActor;
			}
		}

		public FloatieEffect(CombatGameState combat, string effectID, int stackItemUID, ICombatant creator, ICombatant target, object targetObject, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, targetObject, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
		{
		}

		public FloatieEffect(CombatGameState combat, string effectID, int stackItemUID, Team creator, ICombatant target, object targetObject, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, targetObject, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
		{
		}

		public FloatieEffect()
		{
		}

		public override void OnEffectBegin(bool skipLogging = false)
		{
			base.OnEffectBegin(skipLogging);

			Trigger();
		}

		public override void OnEffectTakeDamage(AbstractActor attacker, AbstractActor target)
		{
			base.OnEffectTakeDamage(attacker, target);

			// Only effects set to fire on damage react here. Under the HalfArmorOrLess rule, the
			// target must also be at or below half its starting armor.
			if (this.effectData.targetingData.effectTriggerType == EffectTriggerType.OnDamaged && SpecialRulesMet(attacker, target))
			{
				Trigger();
			}
		}

		public override void Trigger()
		{
			base.Trigger();
			// A triggerLimit of zero or less means no limit. With a limit of 2, the third call
			// finds triggerCount already at 2 and publishes nothing.
			if ((effectData.targetingData.triggerLimit <= 0) || (triggerCount < effectData.targetingData.triggerLimit))
			{
				triggerCount++;
				eTimer.IncrementActivations(effectData.targetingData.extendDurationOnTrigger);
				combat.MessageCenter.PublishMessage(new FloatieMessage(Target.GUID, Target.GUID, effectData.Description.Details, effectData.nature == EffectNature.Buff ? FloatieMessage.MessageNature.Buff : FloatieMessage.MessageNature.Debuff));
			}
		}

		private bool SpecialRulesMet(AbstractActor attacker, AbstractActor target)
		{
			var specialRules = this.effectData.targetingData.specialRules;
			if (specialRules == AbilityDef.SpecialRules.HalfArmorOrLess && target.CurrentArmor > (float)target.StartingArmor * 0.5f)
			{
				return false;
			}

			return true;
		}

		public override string ToString()
		{
			if (!String.IsNullOrEmpty(this.effectData.Description.Details))
			{
				return string.Format(this.effectData.Description.Details);
			}
			return "";
		}
	}
}
