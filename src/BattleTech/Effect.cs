using BattleTech.Save.Test;
using BattleTech.Serialization;

namespace BattleTech
{
    /// <summary>
    /// Counts down how long an effect lasts. Only the counter picked by the duration data ticks: activations,
    /// movements, end of round, or (when none is set) phases. A negative duration never runs out.
    /// </summary>
    [SerializableContract("ETimer")]
    public class ETimer
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public string effectCreatorGUID;
        /// <summary>Whose activations and movements tick this timer: the target's or the creator's.</summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string activationActorGUID;
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool isRunning;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int numActivationsRemaining = -1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int numMovementsRemaining = -1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int numPhasesRemaining = -1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int numRoundsRemaining = -1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool isPermanent;

        public ETimer(string creatorGUID, string targetGUID, EffectDurationData durationData)
        {
            effectCreatorGUID = creatorGUID;
            activationActorGUID = durationData.useActivationsOfTarget ? targetGUID : creatorGUID;
            int duration = durationData.duration;
            isPermanent = duration < 0;
            if (durationData.ticksOnActivations)
                numActivationsRemaining = duration;
            else if (durationData.ticksOnMovements)
                numMovementsRemaining = duration;
            else if (durationData.ticksOnEndOfRound)
                numRoundsRemaining = duration;
            else
                numPhasesRemaining = duration;
        }

        private ETimer()
        {
        }

        public bool DecrementActivations() { return Decrement(ref numActivationsRemaining); }
        public bool DecrementMovements() { return Decrement(ref numMovementsRemaining); }
        public bool DecrementPhases() { return Decrement(ref numPhasesRemaining); }
        public bool DecrementRounds() { return Decrement(ref numRoundsRemaining); }

        /// <summary>
        /// False once the counter reaches 0. A counter this timer does not use (-1) or a permanent one never ends it.
        /// </summary>
        private bool Decrement(ref int remaining)
        {
            if (isPermanent || remaining < 0)
                return true;
            if (remaining > 0)
                remaining--;
            return remaining > 0;
        }

        /// <summary>Adds activations to a timer that counts them (a trigger extending the effect).</summary>
        public void IncrementActivations(int count)
        {
            if (!isPermanent && numActivationsRemaining >= 0 && count > 0)
                numActivationsRemaining += count;
        }

        public void CopyCountsFrom(ETimer other)
        {
            numActivationsRemaining = other.numActivationsRemaining;
            numMovementsRemaining = other.numMovementsRemaining;
            numPhasesRemaining = other.numPhasesRemaining;
            numRoundsRemaining = other.numRoundsRemaining;
            isPermanent = other.isPermanent;
        }
    }

    /// <summary>
    /// One instance of an EffectData applied to one target. EffectManager creates it, calls OnEffectBegin, ticks it
    /// through the On* hooks while its timer runs, and ends it by expiration or removal; both end in OnEffectEnd,
    /// which takes the effect out of the manager and tells the target.
    /// </summary>
    [SerializableContract("Effect")]
    public abstract class Effect : IGuid
    {
        protected CombatGameState combat;
        protected object target;
        [SerializableMember(SerializationTarget.SaveGame)]
        protected EffectData effectData;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string id;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int stackItemUID;
        [SerializableMember(SerializationTarget.SaveGame)]
        public string creatorID;
        [SerializableMember(SerializationTarget.SaveGame)]
        public string targetID;
        [SerializableMember(SerializationTarget.SaveGame)]
        public WeaponHitInfo hitInfo;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int attackIndex;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int triggerCount;
        [SerializableMember(SerializationTarget.SaveGame)]
        protected ETimer eTimer;
        [SerializableMember(SerializationTarget.SaveGame)]
        protected bool isMark;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        public EffectData EffectData => effectData;
        public object Target => target;
        public ETimer Duration => eTimer;
        public bool IsMark => isMark;

        /// <summary>
        /// creator is the ICombatant or Team that made the effect; only its GUID is kept.
        /// </summary>
        protected Effect(CombatGameState combat, string effectID, int stackItemUID, object creator, object target, string creatorGUID, string targetGUID, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex)
        {
            this.combat = combat;
            this.id = effectID;
            this.stackItemUID = stackItemUID;
            this.target = target;
            this.creatorID = creatorGUID;
            this.targetID = targetGUID;
            this.effectData = effectData;
            this.hitInfo = hitInfo;
            this.attackIndex = attackIndex;
            this.eTimer = new ETimer(creatorGUID, targetGUID, effectData.durationData);
            this.GUID = System.Guid.NewGuid().ToString();
        }

        protected Effect()
        {
        }

        public void SetGuid(string guid)
        {
            GUID = guid;
        }

        public void SetAsMark()
        {
            isMark = true;
        }

        public void RefreshDuration(ETimer newDuration)
        {
            eTimer.CopyCountsFrom(newDuration);
        }

        public virtual void OnEffectBegin(bool skipLogging = false)
        {
            eTimer.isRunning = true;
        }

        public virtual void OnEffectPhaseBegin()
        {
        }

        public virtual void OnEffectActivationEnd()
        {
        }

        public virtual void OnEffectMovementEnd()
        {
        }

        public virtual void OnEffectTakeDamage(AbstractActor attacker, AbstractActor target)
        {
        }

        /// <summary>Called when an OnDamaged-style effect fires; subclasses add what the trigger does.</summary>
        public virtual void Trigger()
        {
        }

        /// <summary>Ends the effect early (cancelled, cleared when attacked, creator gone).</summary>
        public virtual void OnEffectRemoval(bool skipLogging = false)
        {
            OnEffectEnd(false, skipLogging);
        }

        /// <summary>Ends the effect because its timer ran out.</summary>
        public virtual void OnEffectExpiration()
        {
            OnEffectEnd(true, false);
        }

        public virtual void OnEffectEnd(bool expired, bool skipLogging = false)
        {
            eTimer.isRunning = false;
            combat.EffectManager.EffectComplete(this);
            ICombatant combatant = target as ICombatant;
            if (combatant != null)
            {
                combatant.OnEffectEnd(this);
            }
            if (!skipLogging && EffectManager.AbilityLogger.IsLogEnabled && effectData.Description != null)
            {
                EffectManager.AbilityLogger.Log(string.Format("effect {0} {1} on {2}", effectData.Description.Name, expired ? "expires" : "is removed", targetID));
            }
        }

        public virtual bool CheckEffectTarget(object target)
        {
            return this.target == target;
        }

        public virtual void Dehydrate(SerializableReferenceContainer references)
        {
        }

        /// <summary>
        /// Restores the combat and the target (found again by its GUID); the effect data is taken from the ability or
        /// status that owns the id when the saved one is missing.
        /// </summary>
        public virtual void Hydrate(CombatGameState combat, SerializableReferenceContainer references)
        {
            this.combat = combat;
            if (target == null && !string.IsNullOrEmpty(targetID))
            {
                target = combat.FindCombatantByGUID(targetID, false);
            }
        }
    }

    /// <summary>
    /// Sets an actor on fire: every tick of its duration (each phase, or each activation when the duration counts
    /// activations) a mech gains the effect's heat per tick and every location exposed from above takes its damage
    /// per tick.
    /// </summary>
    [SerializableContract("ActorBurningEffect")]
    public class ActorBurningEffect : Effect
    {
        public ActorBurningEffect(CombatGameState combat, string effectID, int stackItemUID, ICombatant creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex)
            : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {
        }

        public ActorBurningEffect(CombatGameState combat, string effectID, int stackItemUID, Team creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex)
            : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {
        }

        private ActorBurningEffect()
        {
        }

        public override void OnEffectPhaseBegin()
        {
            base.OnEffectPhaseBegin();
            if (!effectData.durationData.ticksOnActivations)
                Burn();
        }

        public override void OnEffectActivationEnd()
        {
            base.OnEffectActivationEnd();
            if (effectData.durationData.ticksOnActivations)
                Burn();
        }

        private void Burn()
        {
            ICombatant combatant = target as ICombatant;
            ActorBurningEffectData burning = effectData.actorBurningData;
            if (combatant == null || combatant.IsDead || burning == null)
                return;
            Mech mech = combatant as Mech;
            if (mech != null && burning.heatPerTick != 0)
                mech.AddExternalHeat("Burning", burning.heatPerTick);
            if (burning.damagePerTick > 0)
                DamageOrderUtility.ApplyDamageToAllLocations(creatorID, stackItemUID, attackIndex, combatant, burning.damagePerTick, 0, AttackDirection.FromTop, DamageType.Unknown);
        }

        public override bool CheckEffectTarget(object target)
        {
            return this.target == target;
        }
    }
}
