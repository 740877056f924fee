/*
 * Tracks every active combat effect and drives its lifetime. The two CreateEffect overloads build
 * effects from EffectData, resolving targets through GetTargetStatCollections, GetTargetObjects
 * and GetTargetComponents. They then either add each new effect or fold it into an existing one
 * when a stack limit is reached. Turn-director hooks (OnPhaseBegin, OnRoundEnd) and message-center
 * callbacks for activation and movement end count down durations and fire expiration. The effects
 * and expiringEffects lists are shared by all of these and are saved and restored through
 * Dehydrate and Hydrate.
 */
using System;
using System.Collections.Generic;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using UnityEngine;
using ZENVORIA.Logging;
using ZENVORIA.Util;
#pragma warning disable 0649 // assigned via reflection

namespace BattleTech
{
    /// <summary>
    /// The EffectManager handles all instance behavior of Effects in Battletech.
    /// Note: Effects ONLY instance (apply to a specific actor) and never effect a combat environment (such as an attack modifier)
    /// </summary>

    [SerializableContract("EffectManager")]
    public class EffectManager : TurnActor
    {
        /// <summary>
        /// Every manager passes this same fixed GUID to its TurnActor base, so within one combat
        /// the manager is identified by this constant rather than a generated value.
        /// </summary>
        private const string EFFECT_MANAGER_SINGLETON_GUID = "EFFECT MANAGER SINGLETON";


        /// <summary>
        /// Shared by all managers; excluded from both serializers because it is static runtime
        /// state. Its output is gated on IsLogEnabled so message strings are only formatted when
        /// logging is on.
        /// </summary>
        [NonSerialized]
        [fastJSON.JsonIgnore]
        public static readonly ILog AbilityLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.AbilitiesAndEffects", LogLevel.Warning);

        /// <summary>
        /// Master list of live effects; every lookup, countdown and stack-limit check scans it in
        /// insertion order.
        /// </summary>
        private List<Effect> effects;
        /// <summary>
        /// Scratch buffer reused by each sweep: cleared, filled with effects to end, then walked
        /// backward. It is also saved and restored with the effects list.
        /// </summary>
        private List<Effect> expiringEffects;

        /// <summary>
        /// Primary constructor for creating a new instance of the EffectManager for a fresh combat encounter
        /// </summary>
        /// <param name="combat">The combat game state</param>
        public EffectManager(CombatGameState combat) : base(EFFECT_MANAGER_SINGLETON_GUID, combat)
        {
            effects = new List<Effect>();
            expiringEffects = new List<Effect>();
            // Registering as a turn actor is what lets the OnPhaseBegin and OnRoundEnd overrides
            // below take part in the turn flow; Hydrate repeats this registration and both
            // subscriptions for a restored manager.
            Combat.TurnDirector.AddTurnActor(this);
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete, OnTurnActorActivateComplete);
            combat.MessageCenter.AddSubscriber(MessageCenterMessageType.MovementPhaseComplete, OnActorMovePhaseComplete);
        }

        /// <summary>
        /// Leaves Combat and both lists unset, so the lists only become usable after Hydrate
        /// assigns them; the null-conditional clears in ClearNonSerializedMembers allow for this
        /// state.
        /// </summary>
        private EffectManager()
        {

        }

        /// <summary>
        /// Drops the two message subscriptions added by the constructor or Hydrate so the callbacks
        /// stop firing after combat teardown.
        /// </summary>
        public override void OnCombatGameDestroyed()
        {
            base.OnCombatGameDestroyed();
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete, OnTurnActorActivateComplete);
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.MovementPhaseComplete, OnActorMovePhaseComplete);
        }

        /// <summary>
        /// Releases the combat reference and empties both lists without firing any removal or
        /// expiration callbacks on the effects.
        /// </summary>
        public void ClearNonSerializedMembers()
        {
            Combat = null;
            effects?.Clear();
            expiringEffects?.Clear();
        }

        

        /// <summary>
        /// Team-creator overload: builds effects of one EffectData on the target and applies
        /// stacking limits. It returns every effect it constructed, including ones whose values
        /// were merged into an existing effect instead of being added.
        /// </summary>
        public List<Effect> CreateEffect(EffectData effectData, string effectID, int stackItemUID, Team creator, ICombatant target, WeaponHitInfo hitInfo, int attackIndex, bool skipLogging = false)
        {
            // Both lists are snapshots taken before anything is added. For example, with
            // stackLimit 2, one existing effect and three new component effects, the count stays 1
            // for all three, so all three are added.
            List<Effect> statusEffectsOfThisType = GetAllEffectsTargetingWithBaseID(target, effectData.Description.Id);
            List<Effect> statusEffectsOfThisUID = GetAllEffectsTargetingWithUniqueID(target, effectID);
            List<Effect> newEffects = new List<Effect>();
            switch (effectData.effectType)
            {
                // One StatisticEffect per resolved stat collection, skipping collections that lack
                // the named statistic; with zero matches nothing is created or logged.
                case EffectType.StatisticEffect:
                    List<StatCollection> targetStatCollections = GetTargetStatCollections(effectData, target);
                    for (int e = 0; e < targetStatCollections.Count; e++)
                    {
                        if (targetStatCollections[e].ContainsStatistic(effectData.statisticData.statName))
                        {
                            newEffects.Add(new StatisticEffect(Combat, effectID, stackItemUID, creator, target, targetStatCollections[e], effectData, hitInfo, attackIndex));
                        }
                    }
                    break;
                // Effect types not listed in this switch produce an empty list and the method
                // returns it unchanged.
                case EffectType.TagEffect:
                    newEffects.Add(new TagEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
                        // One FloatieEffect per resolved object, which may be the unit, its pilot
                        // or a set of components.
                        case EffectType.FloatieEffect:
                            List<object> targetObjsForFloatie= GetTargetObjects(effectData, target);
                            for (int e = 0; e < targetObjsForFloatie.Count; e++)
                            {
                                newEffects.Add(new FloatieEffect(Combat, effectID, stackItemUID, creator, target, targetObjsForFloatie[e], effectData, hitInfo, attackIndex));
                            }
                            break;
                        case EffectType.ActorBurningEffect:
                    newEffects.Add(new ActorBurningEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
                case EffectType.VFXEffect:
                    newEffects.Add(new VFXEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
                case EffectType.InstantModEffect:
                    newEffects.Add(new InstantModEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
                case EffectType.PoorlyMaintainedEffect:
                    newEffects.Add(new PoorlyMaintainedEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
            }
            int i = 0;
            // Process any specific "Unique ID" stacking limitations
            for (i = 0; i < newEffects.Count; i++)
            {
                
                var newEffectToAdd = newEffects[i];
                if (newEffectToAdd != null)
                {
                    // The unique-ID limit is checked first and wins over the base-ID limit. A
                    // limit of 0 or less means unlimited. Example: uniqueEffectIdStackLimit 3 with
                    // 3 existing effects under this ID refreshes the oldest rather than adding a
                    // fourth.
                    if (statusEffectsOfThisUID.Count > 0 && newEffectToAdd.EffectData.durationData.uniqueEffectIdStackLimit > 0 && statusEffectsOfThisUID.Count >= newEffectToAdd.EffectData.durationData.uniqueEffectIdStackLimit)
                    {
                        //Refresh the oldest effect with this UID
                        Effect oldestUniqueEffect= GetOldestEffect(statusEffectsOfThisUID);
                        RefreshEffect(oldestUniqueEffect, newEffectToAdd);
                    }
                    else if (statusEffectsOfThisType.Count > 0 && newEffectToAdd.EffectData.durationData.stackLimit >0 && statusEffectsOfThisType.Count >= newEffectToAdd.EffectData.durationData.stackLimit)
                    {
                        //Refresh the oldest effect of this type
                        Effect oldestEffect = GetOldestEffect(statusEffectsOfThisType);
                        RefreshEffect(oldestEffect, newEffectToAdd);
                    }
                    else
                    {
                        // Only this branch puts the effect into the live list and starts it; the
                        // refresh branches leave the new object unregistered.
                        AddEffect(newEffectToAdd, skipLogging);
                    }
                    if (AbilityLogger.IsLogEnabled)
                    {
                        // skipLogging lowers the message to Debug here instead of suppressing it.
                        LogLevel logLevel = (skipLogging == true) ? LogLevel.Debug : LogLevel.Log;
                        AbilityLogger.LogAtLevel(logLevel, string.Format("{0} gains effect {1} from team {2}", target.DisplayName, newEffectToAdd.EffectData.Description.Name, creator.DisplayName));
                    }
                    
                }
            }
            return newEffects;
        }

        /// <summary>
        /// Resolves which combatants an EffectData should land on, relative to the creator. The
        /// returned list may be empty or contain the creator itself. Range checks use straight-line
        /// Vector3.Distance, inclusive: with range 100, an ally exactly 100 units away is included.
        /// </summary>
        public List<ICombatant> GetTargetCombatantForEffect(EffectData effect, ICombatant creator, ICombatant initialTarget)
        {
            List<ICombatant> targets = new List<ICombatant>();

            List<AbstractActor> actors = new List<AbstractActor>();

            switch (effect.targetingData.effectTargetType)
            {
                case EffectTargetType.Creator:
                    targets.Add(creator);
                    break;
                case EffectTargetType.SingleTarget:
                    targets.Add(initialTarget);
                    break;
                case EffectTargetType.AllLanceMates:
                    // The creator is also an actor of its own team, so it is included here and in
                    // the range case below (distance 0) whenever it appears in AllActors.
                    actors = Combat.AllActors.FindAll((x) => x.team == creator.team);
                    targets.AddRange(actors);
                    break;
                case EffectTargetType.LanceMatesWithinRange:
                    actors = Combat.AllActors.FindAll((x) => x.team == creator.team);
                    for (int i = 0; i < actors.Count; i++)
                    {
                        if (Vector3.Distance(creator.CurrentPosition, actors[i].CurrentPosition) <= effect.targetingData.range)
                        {
                            targets.Add(actors[i]);
                        }
                    }
                    break;
                case EffectTargetType.AllAllies:
                    actors = Combat.AllActors.FindAll((x) => x.team.IsFriendly(creator.team));
                    targets.AddRange(actors);
                    break;
                case EffectTargetType.AlliesWithinRange:
                    actors = Combat.AllActors.FindAll((x) => x.team.IsFriendly(creator.team));
                    for (int i = 0; i < actors.Count; i++)
                    {
                        if (Vector3.Distance(creator.CurrentPosition, actors[i].CurrentPosition) <= effect.targetingData.range)
                        {
                            targets.Add(actors[i]);
                        }
                    }
                    break;
                case EffectTargetType.AllEnemies:
                    actors = Combat.AllActors.FindAll((x) => x.team.IsEnemy(creator.team));
                    targets.AddRange(actors);
                    break;
                case EffectTargetType.EnemiesWithinRange:
                    actors = Combat.AllActors.FindAll((x) => x.team.IsEnemy(creator.team));
                    for (int i = 0; i < actors.Count; i++)
                    {
                        if (Vector3.Distance(creator.CurrentPosition, actors[i].CurrentPosition) <= effect.targetingData.range)
                        {
                            targets.Add(actors[i]);
                        }
                    }
                    break;
                // Any other target type falls back on the trigger type: hit and weapon-fire
                // triggers aim at the initial target, everything else at the creator.
                default:
                    {
                        switch (effect.targetingData.effectTriggerType)
                        {
                            case EffectTriggerType.OnHit:
                            case EffectTriggerType.OnWeaponFire:
                                targets.Add(initialTarget);
                                break;
                            default:
                                targets.Add(creator);
                                break;
                        }
                    }
                    break;
            }

            return targets;
        }

        /// <summary>
        /// Picks the components a component-level targetCollection refers to. It returns an empty
        /// list for non-actor targets and for collections it does not handle, such as Unit or
        /// Pilot.
        /// </summary>
        private List<MechComponent> GetTargetComponents(ICombatant target, StatisticEffectData.TargetCollection targetCollection, WeaponSubType weaponSubType, WeaponType weaponType, WeaponCategoryValue weaponCategoryValue, AmmoCategoryValue ammoCategoryValue)
        {
            List<MechComponent> targetComponents = new List<MechComponent>();

            if (targetCollection == StatisticEffectData.TargetCollection.SingleRandomWeapon)
            {
                AbstractActor actorTarget = target as AbstractActor;
                if (actorTarget != null)
                {
                    // Disabled weapons are excluded for the random and strongest selections only;
                    // the Weapon collection below does not filter on IsDisabled.
                    List<Weapon> possibleTargets = actorTarget.Weapons.FindAll(x => x.IsDisabled == false);
                    if (possibleTargets.Count > 0)
                    {
                        // Deterministic pick from turn-director counters instead of a random
                        // generator, so the same game state picks the same weapon. Example: phase
                        // 2, round 1, 3 unused units, 5 elapsed phases gives 226+779+1191+1185 =
                        // 3381, and 3381 % 4 weapons = index 1.
                        int randomNumber = (Combat.TurnDirector.CurrentPhase * 113) + (Combat.TurnDirector.CurrentRound * 779) + (Combat.TurnDirector.ActiveTurnActor.GetNumUnusedUnitsForCurrentPhase() * 397) + (Combat.TurnDirector.TotalElapsedPhases * 237); ;
                        randomNumber = randomNumber % possibleTargets.Count;
                        targetComponents.Add(possibleTargets[randomNumber]);
                    }
                }
            }
            else if (targetCollection == StatisticEffectData.TargetCollection.StrongestWeapon)
            {
                AbstractActor actorTarget = target as AbstractActor;
                if (actorTarget != null)
                {
                    List<Weapon> possibleTargets = actorTarget.Weapons.FindAll(x => x.IsDisabled == false);
                    if (possibleTargets.Count > 0)
                    {
                        // Sorts descending by total damage per firing (DamagePerShot ×
                        // ShotsWhenFired), so index 0 is the highest. Ties have no defined order
                        // because List.Sort is not stable.
                        possibleTargets.Sort((a, b) => { return (b.DamagePerShot * b.ShotsWhenFired).CompareTo(a.DamagePerShot * a.ShotsWhenFired); });
                        targetComponents.Add(possibleTargets[0]);
                    }
                }
            }
            else if (targetCollection == StatisticEffectData.TargetCollection.Weapon)
            {
                AbstractActor actorTarget = target as AbstractActor;
                if (actorTarget != null)
                {
                    List<Weapon> possibleTargets = new List<Weapon>();
                    // Filters are tried in a fixed precedence: subtype, then weapon type, then
                    // category. Only the first one that is set applies; with none set, every
                    // weapon is taken.
                    if (weaponSubType != WeaponSubType.NotSet)
                    {
                        // Special Cases
                        if (weaponSubType == WeaponSubType.Melee)
                        {
                            Mech mechAsParent = actorTarget as Mech;
                            if (mechAsParent != null)
                            {
                                possibleTargets.Add(mechAsParent.MeleeWeapon);
                            }
                        }
                        else if (weaponSubType == WeaponSubType.DFA)
                        {
                            Mech mechAsParent = actorTarget as Mech;
                            if (mechAsParent != null)
                            {
                                possibleTargets.Add(mechAsParent.DFAWeapon);
                            }
                        }
                        else
                        {
                            possibleTargets = actorTarget.Weapons.FindAll(x => x.WeaponSubType == weaponSubType);
                        }
                    }
                    else if (weaponType != WeaponType.NotSet)
                    {
                        possibleTargets = actorTarget.Weapons.FindAll(x => x.Type == weaponType);
                    }
                    else if (weaponCategoryValue.Is_NotSet == false)
                    {
                        possibleTargets = actorTarget.Weapons.FindAll(x => x.WeaponCategoryValue.ID == weaponCategoryValue.ID);
                    }
                    else
                    {
                        possibleTargets = new List<Weapon>(actorTarget.Weapons);
                    }
                    for (int i = 0; i < possibleTargets.Count; i++)
                    {
                        targetComponents.Add(possibleTargets[i]);
                    }
                }
            }
            else if (targetCollection == StatisticEffectData.TargetCollection.AmmoBox)
            {
                AbstractActor actorTarget = target as AbstractActor;
                if (actorTarget != null)
                {
                    List<AmmunitionBox> possibleTargets = new List<AmmunitionBox>();

                    // Boxes are matched by category equality; with no category set, every ammo box
                    // on the actor is taken.
                    if (ammoCategoryValue.Is_NotSet == false)
                    {
                        possibleTargets = actorTarget.ammoBoxes.FindAll(x => x.ammoCategoryValue.Equals(ammoCategoryValue));
                    }
                    else
                    {
                        possibleTargets = new List<AmmunitionBox>(actorTarget.ammoBoxes);
                    }
                    for (int i = 0; i < possibleTargets.Count; i++)
                    {
                        targetComponents.Add(possibleTargets[i]);
                    }
                }
            }

            return targetComponents;
        }

        /// <summary>
        /// Resolves floatie targets from floatieData, mirroring GetTargetStatCollections but
        /// returning the objects themselves.
        /// </summary>
        private List<object> GetTargetObjects(EffectData effectData, ICombatant target)
        {
            List<object> list = new List<object>();
            StatisticEffectData.TargetCollection targetCollection = effectData.floatieData.targetCollection;
            WeaponSubType subType = effectData.floatieData.targetWeaponSubType;
            WeaponType weaponType = effectData.floatieData.targetWeaponType;
            WeaponCategoryValue weaponCategory = effectData.floatieData.TargetWeaponCategoryValue;
            AmmoCategoryValue ammoCategory = effectData.floatieData.TargetAmmoCategoryValue;
            if (targetCollection == StatisticEffectData.TargetCollection.Unit)
            {
                list.Add(target);
            }
            else if (targetCollection == StatisticEffectData.TargetCollection.Pilot && target.IsPilotable && target.GetPilot() != null)
            {
                list.Add(target.GetPilot());
            }
            else
            {
                list.AddRange(GetTargetComponents(target, targetCollection, subType, weaponType, weaponCategory, ammoCategory).ConvertAll((x) => (object)x));
            }
            return list;
        }

        /// <summary>
        /// Same resolution as GetTargetObjects but driven by statisticData and returning each
        /// target's StatCollection. Because of the same fallthrough, a pilotless Pilot request
        /// yields no collections.
        /// </summary>
        private List<StatCollection> GetTargetStatCollections(EffectData effectData, ICombatant target)
        {
            List<StatCollection> statCollections = new List<StatCollection>();
            StatisticEffectData.TargetCollection targetCollection = effectData.statisticData.targetCollection;
            WeaponSubType subType = effectData.statisticData.targetWeaponSubType;
            WeaponType weaponType = effectData.statisticData.targetWeaponType;
            WeaponCategoryValue weaponCategory = effectData.statisticData.TargetWeaponCategoryValue;
            AmmoCategoryValue ammoCategory = effectData.statisticData.TargetAmmoCategoryValue;
            if (targetCollection == StatisticEffectData.TargetCollection.Unit)
            {
                statCollections.Add(target.StatCollection);
            }
            else if (targetCollection == StatisticEffectData.TargetCollection.Pilot && target.IsPilotable && target.GetPilot() != null)
            {
                statCollections.Add(target.GetPilot().StatCollection);
            }
            else
            {
                List<MechComponent> list = GetTargetComponents(target, targetCollection, subType, weaponType, weaponCategory, ammoCategory);
                for (int i = 0; i < list.Count; i++)
                {
                    statCollections.Add(list[i].StatCollection);
                }
            }
            return statCollections;
        }

        /// <summary>
        /// Combatant-creator overload. It creates and stacks effects the same way, but removes
        /// refreshed effects from the returned list so callers get only effects actually added.
        /// Logging names the creator, or says "self" when creator and target are the same object.
        /// </summary>
        public List<Effect> CreateEffect(EffectData effectData, string effectID, int stackItemUID, ICombatant creator, ICombatant target, WeaponHitInfo hitInfo, int attackIndex, bool skipLogging = false)
        {
            List<Effect> statusEffectsOfThisType = GetAllEffectsTargetingWithBaseID(target, effectData.Description.Id);
            List<Effect> statusEffectsOfThisUID = GetAllEffectsTargetingWithUniqueID(target, effectID);
            List<Effect> newEffects = new List<Effect>();
            switch (effectData.effectType)
            {
                case EffectType.StatisticEffect:
                    List<StatCollection> targetStatCollections = GetTargetStatCollections(effectData, target);
                    for (int e = 0; e < targetStatCollections.Count; e++)
                    {
                        if (targetStatCollections[e].ContainsStatistic(effectData.statisticData.statName))
                        {
                            newEffects.Add(new StatisticEffect(Combat, effectID, stackItemUID, creator, target, targetStatCollections[e], effectData, hitInfo, attackIndex));
                        }
                    }
                    break;
                case EffectType.TagEffect:
                    newEffects.Add(new TagEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
                case EffectType.FloatieEffect:
                    List<object> targetObjs= GetTargetObjects(effectData, target);
                    for (int e = 0; e < targetObjs.Count; e++)
                    {
                        newEffects.Add(new FloatieEffect(Combat, effectID, stackItemUID, creator, target, targetObjs[e], effectData, hitInfo, attackIndex));
                    }
                    break;
                case EffectType.ActorBurningEffect:
                    newEffects.Add(new ActorBurningEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
                case EffectType.VFXEffect:
                    newEffects.Add(new VFXEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
                case EffectType.InstantModEffect:
                    newEffects.Add(new InstantModEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
                case EffectType.PoorlyMaintainedEffect:
                    newEffects.Add(new PoorlyMaintainedEffect(Combat, effectID, stackItemUID, creator, target, effectData, hitInfo, attackIndex));
                    break;
            }
            int i = 0;
            // Process any specific "Unique ID" stacking limitations
            for (i = 0; i < newEffects.Count; i++)
            {

                Effect newEffectToAdd = newEffects[i];
                if (newEffectToAdd != null)
                {
                    if (statusEffectsOfThisUID.Count > 0 && newEffectToAdd.EffectData.durationData.uniqueEffectIdStackLimit > 0 && statusEffectsOfThisUID.Count >= newEffectToAdd.EffectData.durationData.uniqueEffectIdStackLimit)
                    {
                        //Refresh the oldest effect with this UID
                        Effect oldestEffect = GetOldestEffect(statusEffectsOfThisUID);
                        RefreshEffect(oldestEffect, newEffectToAdd);
                        // Removing the current item shifts later items down one slot; the
                        // decrement makes the loop revisit this index so none is skipped.
                        newEffects.Remove(newEffectToAdd);
                        i--;
                    }
                    else if (statusEffectsOfThisType.Count > 0 && newEffectToAdd.EffectData.durationData.stackLimit > 0 && statusEffectsOfThisType.Count >= newEffectToAdd.EffectData.durationData.stackLimit)
                    {
                        //Refresh the oldest effect of this type
                        Effect oldestEffect = GetOldestEffect(statusEffectsOfThisType);
                        RefreshEffect(oldestEffect, newEffectToAdd);
                        newEffects.Remove(newEffectToAdd);
                        i--;
                    }
                    else
                    {
                        AddEffect(newEffectToAdd, skipLogging);
                    }
                    // Unlike the Team overload, skipLogging suppresses the message entirely here,
                    // so the level chosen below always comes out as Log.
                    if (AbilityLogger.IsLogEnabled && skipLogging == false)
                    {
                        LogLevel logLevel = (skipLogging == true) ? LogLevel.Debug : LogLevel.Log;
                        if (creator != target)
                        {
                            AbilityLogger.LogAtLevel(logLevel, string.Format("{0} gains effect {1} from {2}", target.DisplayName, newEffectToAdd.EffectData.Description.Name, creator.DisplayName));
                        }
                        else
                        {
                            AbilityLogger.LogAtLevel(logLevel, string.Format("{0} gains effect {1} from self", target.DisplayName, newEffectToAdd.EffectData.Description.Name));
                        }
                    }
                }
            }
            return newEffects;
        }

        /// <summary>
        /// Adds the effect to the live list before starting it, so OnEffectBegin runs with the
        /// effect already visible to the lookups.
        /// </summary>
        public void AddEffect(Effect effect, bool skipLogging = false)
        {
            this.effects.Add(effect);
            effect.OnEffectBegin(skipLogging);
        }

        /// <summary>
        /// Merges a newly built effect into an existing one: the old object stays in the list and
        /// keeps its EffectData and target. Its ID, duration, creator, stack item, hit info and
        /// attack index are taken from the new effect, which is then discarded by the caller.
        /// </summary>
        public void RefreshEffect(Effect oldEffect, Effect newEffect)
        {
            oldEffect.id = newEffect.id; // Need to update this to newer editions to avoid drops in stack effects
            oldEffect.RefreshDuration(newEffect.Duration);
            oldEffect.creatorID = newEffect.creatorID;
            oldEffect.stackItemUID = newEffect.stackItemUID;
            oldEffect.hitInfo = newEffect.hitInfo;
            oldEffect.attackIndex = newEffect.attackIndex;
        }

        /// <summary>
        /// Message-center callback; messages without an acting object are ignored.
        /// </summary>
        public void OnActorMovePhaseComplete(MessageCenterMessage message)
        {
            ActorMovePhaseComplete actorMovePhaseComplete = message as ActorMovePhaseComplete;
            if (actorMovePhaseComplete.HasActingObject)
            {
                NotifyEndOfMovement(actorMovePhaseComplete.actingObjectGuid);
            }
        }

        /// <summary>
        /// Counts down movement-based durations for effects bound to the actor that just moved.
        /// Only running effects get the movement-end callback, but the decrement applies to every
        /// matching effect. A false result from DecrementMovements marks the effect for expiration.
        /// </summary>
        public void NotifyEndOfMovement(string targetGUID)
        {
            expiringEffects.Clear();
            for (int i = 0; i < effects.Count; i++)
            {
                Effect effect = effects[i];
                if (effect.Duration.activationActorGUID == targetGUID)
                {
                    if (effect.Duration.isRunning)
                    {
                        effect.OnEffectMovementEnd();
                    }
                    if (effect.Duration.DecrementMovements() == false)
                    {
                        expiringEffects.Add(effect);
                    }
                }
            }
            // Expirations fire only after the scan, so the scan of effects is not disturbed if a
            // callback changes the lists (EffectComplete removes from both). Walking backward
            // keeps remaining indexes valid if the current entry is removed from expiringEffects.
            for (int i = expiringEffects.Count - 1; i >= 0; i--)
            {
                expiringEffects[i].OnEffectExpiration();
            }
        }

        /// <summary>
        /// Deferred activations are skipped, so durations only count down when the actor actually
        /// finishes its activation.
        /// </summary>
        public void OnTurnActorActivateComplete(MessageCenterMessage message)
        {
            TurnActorActivateCompleteMessage turnDirectorMessage = message as TurnActorActivateCompleteMessage;
            if (turnDirectorMessage.IsDeferring == false)
            {
                NotifyEndOfObjectActivation(turnDirectorMessage.ActorGUID);
            }
        }

        /// <summary>
        /// Activation counterpart of NotifyEndOfMovement: same filter by activationActorGUID, same
        /// callback-then-decrement order and same deferred expiration.
        /// </summary>
        public void NotifyEndOfObjectActivation(string targetGUID)
        {
            expiringEffects.Clear();
            for (int i = 0; i < effects.Count; i++)
            {
                Effect effect = effects[i];
                if (effect.Duration.activationActorGUID == targetGUID)
                {
                    if (effect.Duration.isRunning)
                    {
                        effect.OnEffectActivationEnd();
                    }
                    if (effect.Duration.DecrementActivations() == false)
                    {
                        expiringEffects.Add(effect);
                    }
                }
            }
            for (int i = expiringEffects.Count - 1; i >= 0; i--)
            {
                expiringEffects[i].OnEffectExpiration();
            }
        }

        /// <summary>
        /// Runs the base behaviour first, then ticks every effect regardless of actor. Running
        /// effects get OnEffectPhaseBegin, and every effect has its phase count decremented,
        /// expiring those that report false.
        /// </summary>
        public override List<IStackSequence> OnPhaseBegin(int phase)
        {
            List<IStackSequence> stackSequence = base.OnPhaseBegin(phase);
            expiringEffects.Clear();
            for (int i = 0; i < effects.Count; i++)
            {
                Effect effect = effects[i];
                if (effect.Duration.isRunning)
                {
                    effect.OnEffectPhaseBegin();
                }
                if (effect.Duration.DecrementPhases() == false)
                {
                    expiringEffects.Add(effect);
                }
            }
            for (int i = expiringEffects.Count - 1; i >= 0; i--)
            {
                expiringEffects[i].OnEffectExpiration();
            }
            return stackSequence;
        }
        
        /// <summary>
        /// Round countdown has no per-effect callback; it only decrements and expires. The base
        /// result is passed through unchanged.
        /// </summary>
        public override List<IStackSequence> OnRoundEnd(int round)
        {
            List<IStackSequence> stackSequence = base.OnRoundEnd(round);
            expiringEffects.Clear();
            for (int i = 0; i < effects.Count; i++)
            {
                Effect effect = effects[i];

                if (effect.Duration.DecrementRounds() == false)
                {
                    expiringEffects.Add(effect);
                }
            }
            for (int i = expiringEffects.Count - 1; i >= 0; i--)
            {
                expiringEffects[i].OnEffectExpiration();
            }
            return stackSequence;
        }

        /// <summary>
        /// Removal callbacks fire only if the effect was actually in the live list, so cancelling
        /// twice or cancelling an unknown effect does nothing.
        /// </summary>
        public void CancelEffect(Effect effect, bool skipLogging= false)
        {
            if (this.effects.Remove(effect))
            {
                effect.OnEffectRemoval(skipLogging);
            }
        }

        /// <summary>
        /// Drops the effect from both lists without any callback. List.Remove returns false for
        /// absent items, so calling this for an effect in neither list is harmless.
        /// </summary>
        public void EffectComplete(Effect effect)
        {
            this.effects.Remove(effect);
            this.expiringEffects.Remove(effect);
        }

        // Removes any effect with the "cleared when attacked" flag
        public void OnAttackComplete(ICombatant target)
        {
            // Ends matching effects through OnEffectRemoval rather than OnEffectExpiration, and
            // uses the same collect-then-fire pattern as the countdown sweeps.
            expiringEffects.Clear();
            List<Effect> effectsForThisTarget = GetAllEffectsTargeting(target); 
            for (int i = 0; i < effectsForThisTarget.Count; i++)
            {
                if (effectsForThisTarget[i].EffectData.durationData.clearedWhenAttacked == true)
                {
                    expiringEffects.Add(effectsForThisTarget[i]);
                }
            }
            for (int i = expiringEffects.Count - 1; i >= 0; i--)
            {
                expiringEffects[i].OnEffectRemoval(false);
            }
        }


        /// <summary>
        /// Matches on the creator GUID stored in the effect's Duration, not on the effect target.
        /// </summary>
        public List<Effect> GetAllEffectsCreatedBy(string actorGUID)
        {
            List<Effect> list = new List<Effect>();
            for (int i = 0; i < effects.Count; i++)
            {
                if (effects[i].Duration.effectCreatorGUID == actorGUID)
                {
                    list.Add(effects[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Target matching is delegated to each effect's CheckEffectTarget, so a target may be a
        /// unit, pilot or component object.
        /// </summary>
        public List<Effect> GetAllEffectsTargeting(object target)
        {
            List<Effect> list = new List<Effect>();
            for (int i = 0; i < effects.Count; i++)
            {
                if (effects[i].CheckEffectTarget(target))
                {
                    list.Add(effects[i]);
                }
            }
            return list;
        }
        /// <summary>
        /// Base ID is the EffectData description ID, shared by every effect built from the same
        /// data; CreateEffect uses it for stackLimit.
        /// </summary>
        public List<Effect> GetAllEffectsTargetingWithBaseID(object target, string id)
        {
            List<Effect> list = new List<Effect>();
            for (int i = 0; i < effects.Count; i++)
            {
                if (effects[i].CheckEffectTarget(target) && effects[i].EffectData.Description.Id == id)
                {
                    list.Add(effects[i]);
                }
            }
            return list;
        }
        /// <summary>
        /// Unique ID is the per-effect id passed to CreateEffect (and overwritten by
        /// RefreshEffect); CreateEffect uses it for uniqueEffectIdStackLimit.
        /// </summary>
        public List<Effect> GetAllEffectsTargetingWithUniqueID(object target, string id)
        {
            List<Effect> list = new List<Effect>();
            for (int i = 0; i < effects.Count; i++)
            {
                if (effects[i].CheckEffectTarget(target) && effects[i].id == id)
                {
                    list.Add(effects[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// The scan runs backward and the fire loop also runs backward, so removals fire in the
        /// effects list's original order. With matches [A, B, C] the buffer holds C, B, A and the
        /// callbacks run A, B, C.
        /// </summary>
        public void StopAllEffectsCreatedBy(string actorGUID)
        {
            expiringEffects.Clear();
            for (int i = effects.Count - 1; i >= 0; i--)
            {
                Effect effect = effects[i];
                if (effect.Duration.effectCreatorGUID == actorGUID)
                {
                    expiringEffects.Add(effect);
                }
            }
            for (int i = expiringEffects.Count - 1; i >= 0; i--)
            {
                expiringEffects[i].OnEffectRemoval(false);
            }
        }

        /// <summary>
        /// Unlike the Targeting lookups, this matches effects on any target.
        /// </summary>
        public List<Effect> GetAllEffectsWithID(string effectID)
        {
            List<Effect> list = new List<Effect>();
            for (int i = 0; i < effects.Count; i++)
            {
                if (effects[i].id == effectID)
                {
                    list.Add(effects[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Same collect-backward, fire-backward order as StopAllEffectsCreatedBy, giving original
        /// list order.
        /// </summary>
        public void StopAllEffectsWithID(string effectID)
        {
            expiringEffects.Clear();
            for (int i = effects.Count - 1; i >= 0; i--)
            {
                if (effects[i].id == effectID)
                {
                    expiringEffects.Add(effects[i]);
                }
            }
            for (int i = expiringEffects.Count - 1; i >= 0; i--)
            {
                expiringEffects[i].OnEffectRemoval(false);
            }
        }

        /// <summary>
        /// Picks the effect with the fewest remaining ticks, counting activations, movements or
        /// phases depending on how each effect ticks. Counts of different kinds are compared
        /// directly against one running minimum. Counts of zero or less are ignored, and ties keep
        /// the earlier entry. Example: remaining 3, 1, 1 picks the first 1. If every count is
        /// non-positive, the first entry is returned; an empty list returns null.
        /// </summary>
        public Effect GetOldestEffect(List<Effect> possibleEffects)
        {
            Effect bestEffect = null;
            int fewestDuration = Int32.MaxValue;
            for(int i = 0; i < possibleEffects.Count; i++)
            {
                Effect thisEffect = possibleEffects[i];
                if (thisEffect.EffectData.durationData.ticksOnActivations == true)
                {
                    int phasesRemaining = thisEffect.Duration.numActivationsRemaining;
                    if (phasesRemaining > 0 && phasesRemaining < fewestDuration)
                    {
                        fewestDuration = phasesRemaining;
                        bestEffect = thisEffect;
                    }
                }
                else if (thisEffect.EffectData.durationData.ticksOnMovements == true)
                {
                   int phasesRemaining = thisEffect.Duration.numMovementsRemaining;
                    if (phasesRemaining > 0 && phasesRemaining < fewestDuration)
                    {
                        fewestDuration = phasesRemaining;
                        bestEffect = thisEffect;
                    }
                }
                else
                {
                    int phasesRemaining = thisEffect.Duration.numPhasesRemaining;
                    if (phasesRemaining > 0 && phasesRemaining < fewestDuration)
                    {
                        fewestDuration = phasesRemaining;
                        bestEffect = thisEffect;
                    }
                }
                
            }
            if(bestEffect == null && possibleEffects.Count > 0)
            {
                bestEffect = possibleEffects[0];
            }
            return bestEffect;
        }

        /// <summary>
        /// Restores a saved manager. Every Effect in the container is hydrated before the lists are
        /// fetched, so the lists hold ready objects. The turn-actor registration and both
        /// subscriptions are then repeated as in the primary constructor.
        /// </summary>
        public void Hydrate(CombatGameState combat, SerializableReferenceContainer references)
        {
            this.Combat = combat;

            references.OperateOnAllSourceObjects<Effect>(x=>x.Hydrate(combat,references));

            // These keys must match the ones written in Dehydrate.
            effects = references.GetItemList<Effect>("EMEffects");
            expiringEffects = references.GetItemList<Effect>("EMExpiringEffects");
            Combat.TurnDirector.AddTurnActor(this);
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete, OnTurnActorActivateComplete);
            combat.MessageCenter.AddSubscriber(MessageCenterMessageType.MovementPhaseComplete, OnActorMovePhaseComplete);
        }

        /// <summary>
        /// Stores both lists under fixed keys and then dehydrates every Effect source object in the
        /// container, the inverse of Hydrate.
        /// </summary>
        public void Dehydrate(SerializableReferenceContainer references)
        {
            references.AddItemList<Effect>("EMEffects", effects);
            references.AddItemList<Effect>("EMExpiringEffects", expiringEffects);

            references.OperateOnAllSourceObjects<Effect>(x => x.Dehydrate(references));
        }
    }
}
