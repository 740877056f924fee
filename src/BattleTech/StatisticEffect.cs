/*
 * Modifies a named statistic in a stat collection while the effect lasts, recording each change as
 * a history event so it can be undone. The change is applied once at begin, or at each phase or
 * activation for ticking effects. For damage-triggered effects, it is applied to the attacker's
 * collection whenever the target is hit. Each applied change adds its UID to historyEventUIDs, and
 * OnEffectEnd removes those events newest first. Dehydrate records the used collection's GUID, and
 * Hydrate finds that collection again and rebuilds the modifier variant.
 */
using System;
using System.Collections.Generic;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using UnityEngine;
using BattleTech;

namespace BattleTech
{
	[SerializableContract("StatisticEffect")]
	public class StatisticEffect : Effect
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		private string StatCollectionOwnerGUID;

		public AbstractActor Target
		{
			get {
                return target as AbstractActor;
            }
		}

		public Variant ModVariant
		{
			get
			{
				return modVariant;
			}
		}

		private StatCollection statCollection { get; set; }

		public StatisticEffect(CombatGameState combat, string effectID, int stackItemUID, ICombatant creator, ICombatant target, StatCollection targetStatCollection, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
		{
			initStatisiticEffect(target, effectData, targetStatCollection);
		}

		public StatisticEffect(CombatGameState combat, string effectID, int stackItemUID, Team creator, ICombatant target, StatCollection targetStatCollection, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
		{
			initStatisiticEffect(target, effectData, targetStatCollection);
		}

		private StatisticEffect()
		{
		}

		private void initStatisiticEffect(ICombatant target, EffectData effectData, StatCollection targetStatCollection)
		{
			SetupVariant(target, effectData);
			this.historyEventUIDs = new List<int>();

			this.statCollection = targetStatCollection;
			if (this.statCollection == null)
			{
				Debug.LogError( "STATEFFECT: Couldn't find stat collection on " + target.DisplayName + " containing stat " + this.modVariant.statName);
			}
		}

		private void SetupVariant(ICombatant target, EffectData effectData)
		{
			// modType is a type name resolved with Type.GetType. The variant gets that type, the
			// stat name and the mod value. modVariant is not serialized, so Hydrate rebuilds it
			// this same way.
			Type type = Type.GetType(effectData.statisticData.modType);
			
			modVariant = new Variant(type)
			{
				statName = effectData.statisticData.statName
			};
			modVariant.SetValue(effectData.statisticData.modValue);
		}

		public override void OnEffectBegin(bool skipLogging = false)
		{
			base.OnEffectBegin(skipLogging);

			// Damage-triggered effects apply nothing here; their changes come only from
			// OnEffectTakeDamage.
			if (this.effectData.targetingData.effectTriggerType == EffectTriggerType.OnDamaged)
			{
				return;
			}

			// Non-ticking effects apply the change once here. Ticking effects wait for the phase
			// or activation hooks.
			if(!effectData.statisticData.appliesEachTick)
			{
				int historyUID = statCollection.ModifyStatistic(id, stackItemUID, effectData.statisticData.statName, effectData.statisticData.operation, modVariant, -1, skipLogging);
				historyEventUIDs.Add(historyUID);
			}
		}

		public override void OnEffectPhaseBegin()
		{
			base.OnEffectPhaseBegin();

			if (this.effectData.targetingData.effectTriggerType == EffectTriggerType.OnDamaged)
			{
				return;
			}

			// Ticking effects apply again at each phase start unless they tick on activations, in
			// which case OnEffectActivationEnd applies them instead. Each application adds another
			// history event, so three phases stack three modifications.
			if (this.effectData.statisticData.appliesEachTick && !this.effectData.durationData.ticksOnActivations)
			{
				int historyUID = statCollection.ModifyStatistic(id, stackItemUID, effectData.statisticData.statName, effectData.statisticData.operation, modVariant, -1, true);
				historyEventUIDs.Add(historyUID);
			}
		}

		public override void OnEffectTakeDamage(AbstractActor attacker, AbstractActor target)
		{
			base.OnEffectTakeDamage(attacker, target);
            if (this.effectData.targetingData.effectTriggerType == EffectTriggerType.OnDamaged)
            {
                // A limit of zero or less means unlimited. Otherwise triggerCount caps the number
                // of applications.
                if((effectData.targetingData.triggerLimit <= 0) || (triggerCount < effectData.targetingData.triggerLimit))
                {
	                if (SpecialRulesMet(attacker, target))
	                {
	                    triggerCount++;							  
		                eTimer.IncrementActivations(effectData.targetingData.extendDurationOnTrigger);
		                // The collection is looked up on the attacker by stat name, not taken from
		                // the cached statCollection, so on-damage modifiers land on whoever dealt
		                // the damage.
		                StatCollection statCollection = attacker.GetStatCollectionContaining(this.effectData.statisticData.statName);
		                if (statCollection != null)
		                {
		                    // Apply a history event to whichever stat collection owns the target stat
                            int historyUID = statCollection.ModifyStatistic(id, stackItemUID, effectData.statisticData.statName, effectData.statisticData.operation, modVariant, -1, true);
                            historyEventUIDs.Add(historyUID);
		                }
	                }
                }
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

		public override void OnEffectActivationEnd()
		{
			base.OnEffectActivationEnd();

			if (this.effectData.targetingData.effectTriggerType == EffectTriggerType.OnDamaged)
			{
				return;
			}

			if (this.effectData.statisticData.appliesEachTick && this.effectData.durationData.ticksOnActivations)
			{
				int historyUID = statCollection.ModifyStatistic(id, stackItemUID, effectData.statisticData.statName, effectData.statisticData.operation, modVariant, -1, true);
				historyEventUIDs.Add(historyUID);
			}
		}

		public override void OnEffectEnd(bool expired, bool skipLogging = false)
		{
			// Damage-triggered effects skip history removal, so modifications made on attackers
			// remain.
			if (this.effectData.targetingData.effectTriggerType == EffectTriggerType.OnDamaged)
			{
				base.OnEffectEnd(expired, skipLogging);
				return;
			}

			// Changes are undone unless the effect expired with effectsPersistAfterDestruction
			// set; only that case keeps them.
			if (!expired || !effectData.statisticData.effectsPersistAfterDestruction)
			{
				if (this.statCollection == null)
				{
					Debug.LogError( "Stat collection doesn't exists. " + this.Target.Description.Id + " | " + this.ModVariant.statName);
					base.OnEffectEnd(expired, skipLogging);
					return;
				}
				Statistic statistic = this.statCollection.GetStatistic(effectData.statisticData.statName);
				// Removal runs from the newest UID to the oldest, undoing stacked modifications in
				// the reverse order they were applied.
				for (int i = historyEventUIDs.Count - 1; i >= 0; i--)
				{
					int UID = historyEventUIDs[i];
					this.statCollection.RemoveHistoryEvent(statistic, UID, skipLogging);
				}
			}
			base.OnEffectEnd(expired, skipLogging);
		}

		public override void OnEffectRemoval(bool skipLogging = false)
		{
			base.OnEffectRemoval(skipLogging);
		}

		public override void OnEffectExpiration()
		{
			base.OnEffectExpiration();
		}

		public override bool CheckEffectTarget(object target)
		{
			AbstractActor abstractActor = target as AbstractActor;
			return Target == abstractActor;
		}

		public override string ToString()
		{
			if (!String.IsNullOrEmpty(this.effectData.Description.Details))
			{
				// The details text is a format string whose {0} receives the modifier value.
				return string.Format(this.effectData.Description.Details, modVariant.ToString());
			}
			return "";
		}

		public override void Dehydrate(SerializableReferenceContainer references)
		{
			base.Dehydrate(references);

			// A collection without a GUID is given a new one, stored on the live collection, so it
			// can be matched again on load.
			if (this.statCollection != null)
			{
				if (!String.IsNullOrEmpty(this.statCollection.GUID))
				{
					this.StatCollectionOwnerGUID = this.statCollection.GUID;
				}
				else
				{
					this.statCollection.SetGuid(Guid.NewGuid().ToString());
					this.StatCollectionOwnerGUID = this.statCollection.GUID;
				}
			}
		}

		public override void Hydrate(CombatGameState combat, SerializableReferenceContainer references)
		{
			base.Hydrate(combat, references);

			// Both steps read Target and effectData, so they run after base.Hydrate.
			GetProperStatCollectionOnLoad();

			SetupVariant(this.Target, this.effectData);
		}

		private void GetProperStatCollectionOnLoad()
		{
			StatisticEffectData.TargetCollection targetCollection = this.effectData.statisticData.targetCollection;
			// Unit and Pilot collections are taken straight from the target. Any other kind is
			// matched by the saved GUID, first among all components and then against a mech's
			// melee and DFA weapons. If nothing matches, an error is logged and statCollection is
			// not assigned.
			if (targetCollection == StatisticEffectData.TargetCollection.Unit)
			{
				this.statCollection = this.Target.StatCollection;
				return;
			}
			if (targetCollection == StatisticEffectData.TargetCollection.Pilot)
			{
				if (Target.GetPilot() != null)
				{
					this.statCollection = this.Target.GetPilot().StatCollection;
					return;
				}
				Debug.LogError(string.Format("Failed to find Pilot for StatCollection Target: {0}", this.Target.UnitName));
				return;
			}
			else
			{
				if (string.IsNullOrEmpty(this.StatCollectionOwnerGUID))
				{
					Debug.LogError(string.Format("StatCollectionOwnerGUID is not set for Effect {0} on Hydrate", this.effectData.Description.Name));
					return;
				}
				foreach (MechComponent mechComponent in this.Target.allComponents)
				{
					if (mechComponent.StatCollection.GUID == this.StatCollectionOwnerGUID)
					{
						this.statCollection = mechComponent.StatCollection;
						return;
					}
				}
				Mech mech = this.Target as Mech;
				if (mech != null)
				{
					if (mech.MeleeWeapon.StatCollection.GUID == this.StatCollectionOwnerGUID)
					{
						this.statCollection = mech.MeleeWeapon.StatCollection;
						return;
					}
					if (mech.DFAWeapon.StatCollection.GUID == this.StatCollectionOwnerGUID)
					{
						this.statCollection = mech.DFAWeapon.StatCollection;
						return;
					}
				}
				Debug.LogError(string.Format("Failed to find StatCollection for {0} with target {1}", this.effectData.Description.Name, this.Target.Description.Name));
				return;
			}
		}

		private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.GameLogic");
		private Variant modVariant;
		/// <summary>
		/// The UIDs are saved, so a loaded effect can still remove the modifications it made before
		/// the save.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		private List<int> historyEventUIDs;
	}
}
