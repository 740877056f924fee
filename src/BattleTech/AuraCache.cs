/*
 * Keeps each actor's aura effects in step with the distances between actors, and previews which
 * auras would apply if an actor stood somewhere else. UpdateAllAuras and UpdateAurasToActor clear
 * every cache's per-pass distance record, then feed squared distances into each affected actor's
 * cache. That cache decides whether the source's abilities and components should add or cancel
 * effects on its owner, through the trigger, side, operational, range and sensor-lock checks. ECM
 * aura effects are skipped in that pass and only flag a refresh. RefreshECMStates later applies
 * them from the single source that GetBestECMState picks using the preview methods.
 */
using BattleTech.Rendering.MechCustomization;
using BattleTech.Rendering.UrbanWarfare;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Math;
using Localize;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// One cache belongs to each actor and only ever adds or cancels effects on that actor, its
    /// Owner; other actors are only ever aura sources.
    /// </summary>
    public class AuraCache
    {
        /// <summary>
        /// The actor whose effects this cache manages; every add, cancel and side check is made
        /// against it.
        /// </summary>
        private AbstractActor Owner { get; set; }
        /// <summary>
        /// Squared distance to each source, keyed by source GUID, at the last time that source's
        /// auras were actually processed; it is never cleared here, so it lets later passes skip
        /// sources that have not moved.
        /// </summary>
        private Dictionary<string, float> currentDistances = new Dictionary<string, float>();
        /// <summary>
        /// Squared distances written during the current rebuild pass, keyed by source GUID; it also
        /// marks which sources this cache has already handled in the pass.
        /// </summary>
        private Dictionary<string, float> newDistances = new Dictionary<string, float>();

        /// <summary>
        /// Shared static logger, excluded from serialization, used to report aura effects with an
        /// unusable target type.
        /// </summary>
        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.AbilitiesAndEffects", ZENVORIA.Logging.LogLevel.Warning);

        public AuraCache(AbstractActor owner)
        {
            this.Owner = owner;
        }

        /// <summary>
        /// Only the per-pass record is cleared, so currentDistances still holds the old distances
        /// that UpdateAuras compares against to decide whether anything moved.
        /// </summary>
        private void ResetForFullRebuild()
        {
            this.newDistances.Clear();
        }

        /// <summary>
        /// True once this cache has processed the given source during the current pass.
        /// </summary>
        private bool HasAlreadyChecked(string guid)
        {
            return this.newDistances.ContainsKey(guid);
        }

        /// <summary>
        /// Joins source GUID, creator ID, effect definition ID and target GUID with hyphens, so the
        /// same four inputs always give the same ID and RemoveEffectIfPresent can find exactly what
        /// AddEffectIfNotPresent created.
        /// </summary>
        private static string GetEffectID(AbstractActor fromActor, string fromEffectOwnerId, EffectData fromEffect, AbstractActor target)
        {
            return string.Format("{0}-{1}-{2}-{3}", fromActor.GUID, fromEffectOwnerId, fromEffect.Description.Id, target.GUID);
        }

        /// <summary>
        /// Rebuilds auras between every pair of actors, each unordered pair once, with each actor
        /// also paired with itself at distance zero.
        /// </summary>
        public static void UpdateAllAuras(List<AbstractActor> actors, bool forceUpdate)
        {
            // Before the game has begun nothing is updated unless the caller forces it.
            if (!forceUpdate && !UnityGameInstance.BattleTechGame.Combat.TurnDirector.GameHasBegun)
                return;

            // First, reset all cached aura distances
            for (int i = 0; i < actors.Count; i++)
            {
                // Every cache must be reset before any pair is processed, because the pair loop
                // relies on newDistances to skip pairs already done from the other side.
                actors[i].AuraCache.ResetForFullRebuild();
            }

            // Then, update auras for everyone
            for (int i = 0; i < actors.Count; i++)
            {
                Vector3 fromPosition = actors[i].CurrentPosition;

                for (int j = 0; j < actors.Count; j++)
                {
                    // Find distance between the two
                    if (!actors[i].AuraCache.HasAlreadyChecked(actors[j].GUID))
                    {
                        Vector3 toPosition = actors[j].CurrentPosition;

                        // Squared distance is used throughout and compared against the squared
                        // aura range, which avoids a square root.
                        float dist = (fromPosition - toPosition).sqrMagnitude;

                        // Both directions are updated with one distance: i's cache evaluates j's
                        // auras and j's cache evaluates i's auras.
                        actors[i].AuraCache.UpdateAuras(actors[j], actors[i], fromPosition, dist, EffectTriggerType.TurnUpdate, forceUpdate);
                        actors[j].AuraCache.UpdateAuras(actors[i], actors[i], fromPosition, dist, EffectTriggerType.TurnUpdate, forceUpdate);
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates only the auras between one actor and everyone else, using the position
        /// given for that actor instead of its current one, for example while it moves.
        /// </summary>
        public static void UpdateAurasToActor(List<AbstractActor> actors, AbstractActor movingActor, Vector3 movingActorPosition, EffectTriggerType triggerSource, bool forceUpdate)
        {
            if (!forceUpdate && !UnityGameInstance.BattleTechGame.Combat.TurnDirector.GameHasBegun)
                return;

            // First, reset all cached aura distances
            for (int i = 0; i < actors.Count; i++)
            {
                actors[i].AuraCache.ResetForFullRebuild();
            }

            for (int i = 0; i < actors.Count; i++)
            {
                Vector3 fromPosition = actors[i].CurrentPosition;

                // When the loop reaches the moving actor itself, both positions are the same and
                // the distance comes out as zero, so its own auras are treated as on top of it.
                if (actors[i] == movingActor)
                {
                    fromPosition = movingActorPosition;
                }

                float dist = (movingActorPosition - fromPosition).sqrMagnitude;

                // The moving actor's cache takes auras from actors[i], and actors[i]'s cache takes
                // auras from the moving actor.
                movingActor.AuraCache.UpdateAuras(actors[i], movingActor, movingActorPosition, dist, triggerSource, forceUpdate);
                actors[i].AuraCache.UpdateAuras(movingActor, movingActor, movingActorPosition, dist, triggerSource, forceUpdate);
            }
        }

        /// <summary>
        /// Records the distance for this pass, and unless the pass can be skipped, runs every aura
        /// ability and aura component of fromActor against the owner.
        /// </summary>
        private void UpdateAuras(AbstractActor fromActor, AbstractActor movingActor, Vector3 movingActorPos, float distSquared, EffectTriggerType triggerSource, bool forceUpdate)
        {
            // Update aura we're checking
            newDistances[fromActor.GUID] = distSquared;

            // Short out if distance hasn't changed from last time, unless we're 'forcing' an update  (e.g. from an ability like Hide In Plain Sight turning on)
            if (!forceUpdate && triggerSource != EffectTriggerType.Preview && currentDistances.ContainsKey(fromActor.GUID) && (Owner == fromActor || NvMath.FloatsAreEqual(currentDistances[fromActor.GUID], newDistances[fromActor.GUID])) )
            {
                // Skipped only when not forced, not a preview, the source was processed before,
                // and the distance is unchanged or the source is the owner itself; so an owner's
                // own auras are processed once and then only again on a forced update or a
                // preview.
                return;
            }

            // Grab abilities
            for (int i = 0; i < fromActor.AuraAbilities.Count; i++)
            {
                // Abilities are evaluated before components; each call adds or cancels effects for
                // one aura source.
                UpdateAura(fromActor, movingActor, movingActorPos, fromActor.AuraAbilities[i], distSquared, triggerSource);
            }

            // Grab components
            for (int i = 0; i < fromActor.AuraComponents.Count; i++)
            {
                UpdateAura(fromActor, movingActor, movingActorPos, fromActor.AuraComponents[i], distSquared, triggerSource);
            }

            // Stored only after a full evaluation, so a skipped call leaves the previous distance
            // in place for the next comparison.
            currentDistances[fromActor.GUID] = distSquared;
        }

        /// <summary>
        /// Goes through each effect of one aura ability that targets the owner's side, then adds it
        /// when conditions pass or cancels a matching open-ended effect when they fail;
        /// skipECMCheck is true only from RefreshECMStates.
        /// </summary>
        private void UpdateAura(AbstractActor fromActor, AbstractActor movingActor, Vector3 movingActorPos, Ability auraAbility, float distSquared, EffectTriggerType triggerSource, bool skipECMCheck = false)
        {
            // Snapshot of effects that fromActor created on this owner, taken before the loop;
            // removals search this list rather than the live effect manager.
            List<Effect> effectsFromMe = Owner.Combat.EffectManager.GetAllEffectsCreatedBy(fromActor.GUID).FindAll(x => x.targetID == Owner.GUID);

            // Created IDs for ability auras go into this local list, which is discarded when the
            // method returns.
            List<string> addedEffectIDs = new List<string>();

            // Grab Ability's status effects
            for (int i = 0; i < auraAbility.Def.EffectData.Count; i++)
            {
                if (ShouldAffectThisActor(fromActor, auraAbility.Def.EffectData[i], triggerSource))
                {
                    if (!skipECMCheck)
                    {
                        // ECM auras are left out of the normal pass and only flag that ECM state
                        // needs refreshing, so that a single ECM source can be chosen for each
                        // actor in RefreshECMStates.
                        if (auraAbility.Def.EffectData[i].targetingData.auraEffectType == AuraEffectType.ECM_GHOST ||
                            auraAbility.Def.EffectData[i].targetingData.auraEffectType == AuraEffectType.ECM_GENERAL)
                        {
                            Owner.Combat.FlagECMStateNeedsRefreshing();
                            continue;
                        }
                    }

                    // Check conditions
                    if (AuraConditionsPassed(fromActor, auraAbility, auraAbility.Def.EffectData[i], distSquared, triggerSource))
                    {
                        // Don't double check - add the effect if it's not present already
                        AddEffectIfNotPresent(fromActor, movingActor, movingActorPos, auraAbility.Def.Id, auraAbility.Def.EffectData[i], ref addedEffectIDs, triggerSource);
                    }
                    else
                    {
                        // Failing the conditions, for example by moving out of range, cancels the
                        // effect this source's ability put on the owner earlier.
                        RemoveEffectIfPresent(fromActor, auraAbility.Def.Id, auraAbility.Def.EffectData[i], effectsFromMe, triggerSource);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the ability overload, but the creator ID is the component definition's ID
        /// and created effect IDs are appended to the component's own createdEffectIDs list.
        /// </summary>
        private void UpdateAura(AbstractActor fromActor, AbstractActor movingActor, Vector3 movingActorPos, MechComponent auraComponent, float distSquared, EffectTriggerType triggerSource, bool skipECMCheck = false)
        {
            List<Effect> effectsFromMe = Owner.Combat.EffectManager.GetAllEffectsCreatedBy(fromActor.GUID).FindAll(x => x.targetID == Owner.GUID);

            // Grab Component's status effects
            for (int i = 0; i < auraComponent.componentDef.statusEffects.Length; i++)
            {
                if (ShouldAffectThisActor(fromActor, auraComponent.componentDef.statusEffects[i], triggerSource))
                {
                    if (!skipECMCheck)
                    {
                        if (auraComponent.componentDef.statusEffects[i].targetingData.auraEffectType == AuraEffectType.ECM_GHOST ||
                            auraComponent.componentDef.statusEffects[i].targetingData.auraEffectType == AuraEffectType.ECM_GENERAL)
                        {
                            Owner.Combat.FlagECMStateNeedsRefreshing();
                            continue;
                        }
                    }

                    // Check conditions
                    if (AuraConditionsPassed(fromActor, auraComponent, auraComponent.componentDef.statusEffects[i], distSquared, triggerSource))
                    {
                        // Don't double check - add the effect if it's not present already
                        AddEffectIfNotPresent(fromActor, movingActor, movingActorPos, auraComponent.componentDef.Description.Id, auraComponent.componentDef.statusEffects[i], ref auraComponent.createdEffectIDs, triggerSource);
                    }
                    else
                    {
                        // Cancels only effects with the ID built from this source, this component
                        // definition and this owner, so other sources' copies of the same effect
                        // stay.
                        RemoveEffectIfPresent(fromActor, auraComponent.componentDef.Description.Id, auraComponent.componentDef.statusEffects[i], effectsFromMe, triggerSource);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether an effect is an aura that this update should handle for this owner: the
        /// effect must be an aura, its trigger must match the triggerSource, and the source must be
        /// an enemy or ally as the effect's target type demands.
        /// </summary>
        private bool ShouldAffectThisActor(AbstractActor fromActor, EffectData effect, EffectTriggerType triggerSource)
        {
            bool triggerTypeMatches = false;

            // If it's not an aura, we don't care
            if (effect.targetingData.specialRules != AbilityDef.SpecialRules.Aura)
            {
                return false;
            }

            switch (triggerSource)
            {
                // Previews match every trigger type so that any aura the source could apply is
                // shown.
                case EffectTriggerType.Preview:
                    {
                        triggerTypeMatches = true;
                        break;
                    }
                // Example: an OnUnitActivationBegin update matches effects marked
                // OnUnitActivationBegin or OnUnitActivationBeginOrEnd, but not
                // OnUnitActivationEnd.
                case EffectTriggerType.OnUnitActivationBegin:
                    {
                        triggerTypeMatches = effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationBegin || effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationBeginOrEnd;
                        break;
                    }
                case EffectTriggerType.OnUnitActivationEnd:
                    {
                        triggerTypeMatches = effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationEnd || effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationBeginOrEnd;
                        break;
                    }
                // The combined trigger matches effects marked for either end of an activation as
                // well as the combined value.
                case EffectTriggerType.OnUnitActivationBeginOrEnd:
                    {
                        triggerTypeMatches = effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationBegin || effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationEnd || effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationBeginOrEnd;
                        break;
                    }
                case EffectTriggerType.OnDamaged:
                    {
                        // We can always refresh after damaging something, because the aura will check its own if it's valid
                        triggerTypeMatches = true;
                        break;
                    }
                // The general update matches all activation-triggered effects and Passive ones,
                // which is what UpdateAllAuras and RefreshECMStates called with TurnUpdate rely
                // on.
                case EffectTriggerType.TurnUpdate:
                    {
                        triggerTypeMatches = effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationBegin || effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationEnd || effect.targetingData.effectTriggerType == EffectTriggerType.OnUnitActivationBeginOrEnd || effect.targetingData.effectTriggerType == EffectTriggerType.Passive;
                        break;
                    }
                // Any other trigger must match the effect's trigger type exactly.
                default:
                    {
                        triggerTypeMatches = effect.targetingData.effectTriggerType == triggerSource;
                        break;
                    }
            }

            if (effect.targetingData.effectTargetType == EffectTargetType.EnemiesWithinRange)
            {
                // The side test is made from the owner's point of view, since the owner is the
                // actor that would receive the effect.
                return triggerTypeMatches ? Owner.IsEnemy(fromActor) : false;
            }
            else if (effect.targetingData.effectTargetType == EffectTargetType.AlliesWithinRange)
            {
                return triggerTypeMatches ? Owner.IsFriendly(fromActor) : false;
            }
            else
            {
                // Any target type other than the two range-based ones is reported and the effect
                // is never applied.
                logger.LogError("Aura effect " + effect.Description.Name + " has invalid EffectTargetType; should be EnemiesWithinRange or AlliesWithinRange");
                return false;
            }
        }

        /// <summary>
        /// Both actors must be operational, the ability must be available, the owner must be inside
        /// the range, and ECM auras are refused while the owner is sensor locked.
        /// </summary>
        private bool AuraConditionsPassed(AbstractActor fromActor, Ability auraAbility, EffectData effectData, float distSquared, EffectTriggerType triggerSource)
        {
            if (!Owner.IsOperational || !fromActor.IsOperational)
            {
                return false;
            }

            bool abilityRequirement = auraAbility.IsAvailable;
            // The comparison is strict and done on squares: with range 100, a squared distance of
            // 9999 passes but 10000, exactly 100 units away, does not.
            bool rangeRequirement = distSquared < (effectData.targetingData.range * effectData.targetingData.range);
            bool ecmCheckRequirement = true;

            if (effectData.targetingData.auraEffectType == AuraEffectType.ECM_GENERAL ||
                effectData.targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
            {
                // Only ECM aura types look at sensor lock; other aura types are not affected by
                // it.
                ecmCheckRequirement = !Owner.IsSensorLocked;
            }

            return abilityRequirement && rangeRequirement && ecmCheckRequirement;
        }

        /// <summary>
        /// Component version of the same checks; instead of ability availability, the component
        /// must be functional and its parent must be operational.
        /// </summary>
        private bool AuraConditionsPassed(AbstractActor fromActor, MechComponent auraComponent, EffectData effectData, float distSquared, EffectTriggerType triggerSource)
        {
            if (!Owner.IsOperational || !fromActor.IsOperational)
            {
                return false;
            }

            bool componentRequirement = auraComponent.IsFunctional && auraComponent.parent.IsOperational;
            bool rangeRequirement = distSquared < (effectData.targetingData.range * effectData.targetingData.range);
            bool ecmCheckRequirement = true;

            if (effectData.targetingData.auraEffectType == AuraEffectType.ECM_GENERAL ||
                effectData.targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
            {
                ecmCheckRequirement = !Owner.IsSensorLocked;
            }

            return componentRequirement && rangeRequirement && ecmCheckRequirement;
        }

        /// <summary>
        /// Asks the owner to create the effect under the deterministic ID, with fromActor as
        /// creator and the preview flag set for preview triggers; on success the ID is recorded and
        /// an AuraAddedMessage is published.
        /// </summary>
        private bool AddEffectIfNotPresent(AbstractActor fromActor, AbstractActor movingActor, Vector3 movingActorPos, string effectCreatorId, EffectData effect, ref List<string> existingEffectIDs, EffectTriggerType triggerSource)
        {
            string effectId = GetEffectID(fromActor, effectCreatorId, effect, Owner);

            bool success = Owner.CreateEffect(effect, null, effectId, -1, fromActor, triggerSource == EffectTriggerType.Preview);
            if (success)
            {
                // Callers may pass a null list, in which case only the message is published.
                if (existingEffectIDs != null)
                {
                    existingEffectIDs.Add(effectId);
                }

                Owner.Combat.MessageCenter.PublishMessage(new AuraAddedMessage(fromActor.GUID, Owner.GUID, effectId, effect));
            }

            return success;
        }

        /// <summary>
        /// Cancels each effect in the snapshot whose ID matches this source, creator, effect and
        /// owner; returns true when at least one was cancelled.
        /// </summary>
        private bool RemoveEffectIfPresent(AbstractActor fromActor, string effectCreatorId, EffectData effect, List<Effect> existingEffects, EffectTriggerType triggerSource)
        {
            string effectId = GetEffectID(fromActor, effectCreatorId, effect, Owner);

            List<Effect> foundEffects = existingEffects.FindAll(x => x.id == effectId);
            bool success = false;

            for (int i = 0; i < foundEffects.Count; i++)
            {
                Effect foundEffect = foundEffects[i];

                // As long as it's open-ended duration, we need to remove it in this case
                if (effect.durationData.duration < 0)
                {
                    // Effects with a fixed, non-negative duration are not cancelled here, so they
                    // run out on their own even after the aura no longer applies.
                    Owner.CancelEffect(foundEffect, triggerSource == EffectTriggerType.Preview);
                    success = true;
                }
            }

            return success;
        }

        // This is the generic 'do I get to evade aura damage' check for an actor
        public bool IsAffectedByAuraFrom(AbstractActor fromActor)
        {
            // A null source never counts as affecting the owner.
            if (fromActor == null)
            {
                return false;
            }

            // True when any aura effect created by fromActor currently targets the owner, whatever
            // its type.
            return Owner.Combat.EffectManager.GetAllEffectsCreatedBy(fromActor.GUID).FindAll(x => x.targetID == Owner.GUID && x.EffectData.targetingData.specialRules == AbilityDef.SpecialRules.Aura).Count > 0;
        }

        public bool IsAffectedByAnyAura()
        {
            // True when any aura effect from any source currently targets the owner.
            return Owner.Combat.EffectManager.GetAllEffectsTargeting(Owner).FindAll(x => x.EffectData.targetingData.specialRules == AbilityDef.SpecialRules.Aura).Count > 0;
        }

        /// <summary>
        /// Builds a map from source GUID to the aura effects that source would put on the owner if
        /// movingActor stood at previewPosition; sources that would apply nothing are left out of
        /// the map.
        /// </summary>
        public Dictionary<string, List<EffectData>> PreviewAurasAffectingMe(AbstractActor movingActor, Vector3 previewPosition, List<AbstractActor> blacklistActors = null)
        {
            Dictionary<string, List<EffectData>> result = new Dictionary<string, List<EffectData>>();

            for (int i = 0; i < Owner.Combat.AllActors.Count; i++)
            {
                AbstractActor checkingActor = Owner.Combat.AllActors[i];

                // A null blacklist means every actor is considered; GetBestECMState uses the
                // blacklist to leave out one candidate at a time.
                if (blacklistActors == null || !blacklistActors.Contains(checkingActor))
                {
                    List<EffectData> auras = PreviewAurasFromActorAffectingMe(checkingActor, movingActor, previewPosition);

                    if (auras.Count > 0)
                    {
                        result[checkingActor.GUID] = auras;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Computes the squared distance with movingActor moved to previewPosition, then gathers
        /// the auras of auraActor that pass the preview checks against the owner.
        /// </summary>
        public List<EffectData> PreviewAurasFromActorAffectingMe(AbstractActor auraActor, AbstractActor movingActor, Vector3 previewPosition)
        {
            List<EffectData> returnAura = new List<EffectData>();

            Vector3 thisPosition = Owner.CurrentPosition;

            if (Owner == movingActor)
            {
                thisPosition = previewPosition;
            }

            Vector3 auraPosition = auraActor.CurrentPosition;

            if (auraActor == movingActor)
            {
                auraPosition = previewPosition;
            }

            float range = (thisPosition - auraPosition).sqrMagnitude;

            // An actor's own auras are always previewed at distance zero.
            if (auraActor == Owner)
            {
                range = 0f;
            }

            // Grab abilities
            for (int i = 0; i < auraActor.AuraAbilities.Count; i++)
            {
                returnAura.AddRange(PreviewAura(auraActor, auraActor.AuraAbilities[i], range));
            }

            // Grab components
            for (int i = 0; i < auraActor.AuraComponents.Count; i++)
            {
                returnAura.AddRange(PreviewAura(auraActor, auraActor.AuraComponents[i], range));
            }

            return returnAura;
        }

        /// <summary>
        /// Reverse of PreviewAurasAffectingMe: maps each other actor's GUID to the auras of this
        /// owner that would land on that actor.
        /// </summary>
        public Dictionary<string, List<EffectData>> PreviewMyAurasAffectingOthers(AbstractActor movingActor, Vector3 previewPosition, List<AbstractActor> blacklistActors = null)
        {
            Dictionary<string, List<EffectData>> result = new Dictionary<string, List<EffectData>>();

            // Short out if not an aura actor
            if (Owner.AuraComponents.Count < 1 && Owner.AuraAbilities.Count < 1)
            {
                return result;
            }

            for (int i = 0; i < Owner.Combat.AllActors.Count; i++)
            {
                AbstractActor otherActor = Owner.Combat.AllActors[i];

                if (blacklistActors == null || !blacklistActors.Contains(otherActor))
                {
                    List<EffectData> auras = PreviewMyAurasAffecting(otherActor, movingActor, previewPosition);

                    if (auras.Count > 0)
                    {
                        result[otherActor.GUID] = auras;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Lists the owner's auras that would land on otherActor with movingActor placed at
        /// previewPosition.
        /// </summary>
        public List<EffectData> PreviewMyAurasAffecting(AbstractActor otherActor, AbstractActor movingActor, Vector3 previewPosition)
        {
            List<EffectData> returnAura = new List<EffectData>();

            // Short out if not an aura actor
            if (Owner.AuraComponents.Count < 1 && Owner.AuraAbilities.Count < 1)
            {
                return returnAura;
            }

            Vector3 thisPosition = Owner.CurrentPosition;

            if (Owner == movingActor)
            {
                thisPosition = previewPosition;
            }

            Vector3 otherPosition = otherActor.CurrentPosition;

            if (otherActor == movingActor)
            {
                otherPosition = previewPosition;
            }

            float range = (thisPosition - otherPosition).sqrMagnitude;

            if (otherActor == Owner)
            {
                range = 0f;
            }

            // Grab abilities
            for (int i = 0; i < Owner.AuraAbilities.Count; i++)
            {
                // The check runs in otherActor's cache so that the side test and sensor lock are
                // judged from the receiving actor's point of view.
                returnAura.AddRange(otherActor.AuraCache.PreviewAura(Owner, Owner.AuraAbilities[i], range));
            }

            // Grab components
            for (int i = 0; i < Owner.AuraComponents.Count; i++)
            {
                returnAura.AddRange(otherActor.AuraCache.PreviewAura(Owner, Owner.AuraComponents[i], range));
            }

            return returnAura;
        }

        /// <summary>
        /// Counts the ECM_COUNTER aura effects this owner would put on other actors, weighted by
        /// how often each actor's GUID appears in the owner's ghostSpotCounts.
        /// </summary>
        public int PreviewMyGhostSpottedCount(AbstractActor movingActor, Vector3 previewPosition)
        {
            // Counts are taken from a copy of the owner's list.
            List<string> itemsCopy = new List<string>(Owner.ghostSpotCounts);

            int count = 0;

            Dictionary<string, List<EffectData>> affectingMeDict = this.PreviewMyAurasAffectingOthers(movingActor, previewPosition);

            foreach (var kvp in affectingMeDict)
            {
                List<EffectData> auras = kvp.Value;

                for (int i = 0; i < auras.Count; i++)
                {
                    if (auras[i].targetingData.auraEffectType == AuraEffectType.ECM_COUNTER)
                    {
                        // Count how many times this item exists for the effect
                        int itemCount = 0;
                        for (int j = 0; j < itemsCopy.Count; j++)
                        {
                            if (itemsCopy[j] == kvp.Key)
                            {
                                itemCount++;
                            }
                        }

                        // Each ECM_COUNTER aura on an actor adds that actor's GUID count, with a
                        // minimum of one: three entries add 3, while zero or one entry adds 1.
                        count += itemCount > 1 ? itemCount : 1;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Returns the ability's effects that would apply to this owner at the given squared
        /// distance; unlike the update pass, ECM effects are included.
        /// </summary>
        public List<EffectData> PreviewAura(AbstractActor auraActor, Ability auraAbility, float distSquared)
        {
            List<EffectData> returnAura = new List<EffectData>();

            // Grab Ability's status effects
            for (int i = 0; i < auraAbility.Def.EffectData.Count; i++)
            {
                // The Preview trigger matches every trigger type, so only the aura, side,
                // operational, range and sensor-lock checks filter the effects.
                if (ShouldAffectThisActor(auraActor, auraAbility.Def.EffectData[i], EffectTriggerType.Preview))
                {
                    // Check conditions
                    if (AuraConditionsPassed(auraActor, auraAbility, auraAbility.Def.EffectData[i], distSquared, EffectTriggerType.Preview))
                    {
                        returnAura.Add(auraAbility.Def.EffectData[i]);
                    }
                }
            }

            return returnAura;
        }

        public List<EffectData> PreviewAura(AbstractActor fromActor, MechComponent auraComponent, float distSquared)
        {
            List<EffectData> returnAura = new List<EffectData>();

            // Grab Component's status effects
            for (int i = 0; i < auraComponent.componentDef.statusEffects.Length; i++)
            {
                if (ShouldAffectThisActor(fromActor, auraComponent.componentDef.statusEffects[i], EffectTriggerType.Preview))
                {
                    // Check conditions
                    if (AuraConditionsPassed(fromActor, auraComponent, auraComponent.componentDef.statusEffects[i], distSquared, EffectTriggerType.Preview))
                    {
                        returnAura.Add(auraComponent.componentDef.statusEffects[i]);
                    }
                }
            }

            return returnAura;
        }

        /// <summary>
        /// For each actor, picks one ECM source with GetBestECMState and re-runs that source's
        /// auras on the actor with the ECM skip turned off, so ECM effects are actually added or
        /// cancelled here.
        /// </summary>
        public static void RefreshECMStates(List<AbstractActor> actors, EffectTriggerType triggerSource)
        {
            for (int i = 0; i < actors.Count; i++)
            {
                // A null result means no source was found, and the actor's ECM effects are left as
                // they are.
                AbstractActor fromActor = actors[i].AuraCache.GetBestECMState(actors);

                if (fromActor != null)
                {
                    // Find distance between the two
                    Vector3 fromPosition = fromActor.CurrentPosition;

                    float distSquared = (actors[i].CurrentPosition - fromPosition).sqrMagnitude;

                    // Grab abilities
                    for (int j = 0; j < fromActor.AuraAbilities.Count; j++)
                    {
                        // The source is passed as moving actor at its current position, so nothing
                        // is previewed as moved.
                        actors[i].AuraCache.UpdateAura(fromActor, fromActor, fromActor.CurrentPosition, fromActor.AuraAbilities[j], distSquared, triggerSource, true);
                    }

                    // Grab components
                    for (int j = 0; j < fromActor.AuraComponents.Count; j++)
                    {
                        actors[i].AuraCache.UpdateAura(fromActor, fromActor, fromActor.CurrentPosition, fromActor.AuraComponents[j], distSquared, triggerSource, true);
                    }

                    // A stealth change message is published for every actor that had a source,
                    // whether or not its stealth value changed.
                    actors[i].Combat.MessageCenter.PublishMessage(new StealthChangedMessage(actors[i].GUID, actors[i].StealthPipsCurrent));
                }
            }
        }

        /// <summary>
        /// Picks the actor whose ECM_GHOST aura would give the owner the highest stealth, each
        /// score clamped at zero; if no candidate qualifies it falls back to the creator of a ghost
        /// effect already on the owner.
        /// </summary>
        public AbstractActor GetBestECMState(List<AbstractActor> potentialActors)
        {
            // Iterate through our ECM auras; we want:
            // 1. ECM_GHOST check
            // 2. Greatest stealth value, accounting for target's ECMs
            // 3. Invisible stealth value (that's us)

            List<Effect> allEffectsTargeting = Owner.Combat.EffectManager.GetAllEffectsTargeting(Owner);
            AbstractActor ghostAura = null;
            List<Effect> ghostECMEffects = allEffectsTargeting.FindAll(x => x.EffectData.targetingData.auraEffectType == AuraEffectType.ECM_GHOST);

            if (ghostECMEffects.Count > 0)
            {
                // Only the first ghost effect found is used for the fallback, and its creator may
                // not be found, leaving the fallback null.
                ghostAura = Owner.Combat.FindActorByGUID(ghostECMEffects[0].creatorID);
            }

            // Figure out our base stealth from effects that aren't auras
            int myBaseStealth = 0;
            // Base stealth is the sum of the modValue of every non-aura statistic effect on the
            // owner that changes "GhostEffectStacks", each parsed with invariant culture.
            List<Effect> ownStealth = allEffectsTargeting.FindAll(x => x.EffectData.effectType == EffectType.StatisticEffect &&
                                                                       x.EffectData.targetingData.specialRules != AbilityDef.SpecialRules.Aura &&
                                                                       x.EffectData.statisticData.statName == "GhostEffectStacks");

            for (int i = 0; i < ownStealth.Count; i++)
            {
                myBaseStealth += int.Parse(ownStealth[i].EffectData.statisticData.modValue, CultureInfo.InvariantCulture);
            }

            // If we're ECM-ed or not operational, we get no base stealth
            if (Owner.IsSensorLocked || !Owner.IsOperational)
            {
                // While the owner is sensor locked or not operational, the base is set to
                // int.MinValue instead of the summed value.
                myBaseStealth = int.MinValue;
            }

            int bestCandidateStat = int.MinValue;
            AbstractActor bestCandidate = null;

            for (int i = 0; i < potentialActors.Count; i++)
            {
                AbstractActor otherActor = potentialActors[i];

                // Preview the auras affecting us without this actor
                List<AbstractActor> blacklistActors = new List<AbstractActor>() { otherActor };
                // With the candidate blacklisted, this shows which other sources would still reach
                // the owner; the candidate is passed as moving actor at its own position, so no
                // one is moved.
                Dictionary<string, List<EffectData>> otherAuras = Owner.AuraCache.PreviewAurasAffectingMe(otherActor, otherActor.CurrentPosition, blacklistActors);

                int bestFromOtherAuraStat = int.MinValue;
                AbstractActor bestFromOtherAuraActor = null;

                foreach (string otherActorGUID in otherAuras.Keys)
                {
                    AbstractActor auraSourceActor = Owner.Combat.FindActorByGUID(otherActorGUID);
                    List<EffectData> auras = otherAuras[otherActorGUID];

                    // Each source's score is reduced by how many ghost spots its own ECM_COUNTER
                    // auras would produce.
                    int previewMyGhostSpottedCount = auraSourceActor.AuraCache.PreviewMyGhostSpottedCount(auraSourceActor, auraSourceActor.CurrentPosition);

                    for (int j = 0; j < auras.Count; j++)
                    {
                        EffectData aura = auras[j];
                        if (aura.effectType == EffectType.StatisticEffect &&
                            aura.targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
                        {
                            // Example: base 1, aura modValue 2 and spotted count 1 give max(0, 1 +
                            // 2 - 1) = 2; base 0, modValue 1 and spotted count 3 give 0.
                            int thisStat = Mathf.Max(0, myBaseStealth + int.Parse(aura.statisticData.modValue, CultureInfo.InvariantCulture) - previewMyGhostSpottedCount);

                            if (thisStat > bestFromOtherAuraStat)
                            {
                                bestFromOtherAuraStat = thisStat;
                                bestFromOtherAuraActor = auraSourceActor;
                            }
                        }
                    }
                }

                // Preview this actor's own auras affecting us
                int bestFromSelfAuraStat = int.MinValue;
                int ghostSpottedCount = otherActor.AuraCache.PreviewMyGhostSpottedCount(otherActor, otherActor.CurrentPosition);
                // The candidate's own auras are scored the same way, reduced by the candidate's
                // own spotted count.
                List<EffectData> auraOptions = Owner.AuraCache.PreviewAurasFromActorAffectingMe(otherActor, otherActor, otherActor.CurrentPosition);
                for (int j = 0; j < auraOptions.Count; j++)
                {
                    EffectData aura = auraOptions[j];
                    if (aura.effectType == EffectType.StatisticEffect &&
                        aura.targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
                    {
                        int thisStat = Mathf.Max(0, myBaseStealth + int.Parse(aura.statisticData.modValue, CultureInfo.InvariantCulture) - ghostSpottedCount);

                        if (thisStat > bestFromSelfAuraStat)
                        {
                            bestFromSelfAuraStat = thisStat;
                        }
                    }
                }

                // The best other source replaces the current pick only when it beats the
                // candidate's own aura outright; on a tie the candidate itself is the one
                // considered, and across candidates an earlier one keeps the pick on equal scores.
                if (bestFromOtherAuraStat > bestFromSelfAuraStat)
                {
                    if (bestFromOtherAuraStat > bestCandidateStat)
                    {
                        bestCandidateStat = bestFromOtherAuraStat;
                        bestCandidate = bestFromOtherAuraActor;
                    }
                }
                else if (bestFromSelfAuraStat > bestCandidateStat)
                {
                    bestCandidateStat = bestFromSelfAuraStat;
                    bestCandidate = otherActor;
                }
            }

            // No candidate found; fall back to the source of the ghost aura currently on us
            if (bestCandidateStat == int.MinValue)
            {
                // Scores are never below zero, so int.MinValue here means no qualifying ECM_GHOST
                // aura was seen for any candidate.
                bestCandidate = ghostAura;
            }

            return bestCandidate;
        }
    }
}
