/*
 * Holds one actor's own view of every non-friendly combatant, computed from line-of-sight and
 * line-of-fire queries and stored with the actor's team, lance and unit GUIDs as attribution. Each
 * instance registers itself with its team's shared cache when built, and that cache merges it with
 * its siblings. UpdateCacheReciprocal refreshes both directions, this actor's view of others and
 * theirs of it, then rebuilds each affected shared cache up the chain and checks whether AI lances
 * on this machine should be alerted. When the actor dies the cache blanks its entries and detaches
 * from its parent.
 */
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech
{
    public class VisibilityCache : VisibilityCacheBase
    {
        private AbstractActor OwningActor { get; set; }


        /// <summary>
        /// The parent is the owning team's VisibilityCache, so that shared cache must exist before
        /// any unit cache is built; registration happens whatever ReportVisibilityToParent is.
        /// </summary>
        public VisibilityCache(AbstractActor OwningActor, bool ReportVisibilityToParent) : base(OwningActor.Combat, OwningActor.team.GUID, OwningActor.team.VisibilityCache, ReportVisibilityToParent)
        {
            this.OwningActor = OwningActor;
            this.Combat = OwningActor.Combat;

            ParentCache.AddChildCache(this);
        }

        /// <summary>
        /// Targets with no team or not friendly to this actor's team are recalculated; friendly
        /// ones keep their old entries. No shared cache is rebuilt here.
        /// </summary>
        public void RebuildCache(List<ICombatant> allLivingCombatants)
        {
            for (int i = 0; i < allLivingCombatants.Count; i++)
            {
                if (allLivingCombatants[i].team == null || !HostilityMatrix.IsFriendly(TeamGuid, allLivingCombatants[i].team.GUID))
                {
                    CalcVisValueToTarget(allLivingCombatants[i]);
                }
            }
        }

        public void UpdateCacheReciprocal(List<ICombatant> allLivingCombatants)
        {

            List<SharedVisibilityCache> updatedCaches = new List<SharedVisibilityCache>(); // tracks which caches we are updating here, so we don't have to try and RebuildCaches on them explicitly
            // The owner's own team cache goes in first, so it is rebuilt on every call.
            updatedCaches.Add(ParentCache);

            for (int i = 0; i < allLivingCombatants.Count; i++)
            {
                if (!HostilityMatrix.IsFriendly(TeamGuid, allLivingCombatants[i].team.GUID))
                {
                    CalcVisValueToTarget(allLivingCombatants[i]);

                    AbstractActor target = allLivingCombatants[i] as AbstractActor;
                    if (target != null)
                    {
                        // Each non-friendly actor recomputes its view with the owning actor passed
                        // in, which can change its team's merged view, so that team's shared cache
                        // is queued once if the actor reports to it.
                        target.RebuildVisibilityCache(OwningActor);

                        // Make sure to also rebuild the cache for anyone reporting to them
                        if (target.VisibilityCache.ReportVisibilityToParent && !updatedCaches.Contains(target.VisibilityCache.ParentCache)) { updatedCaches.Add(target.VisibilityCache.ParentCache); }
                    }
                }
            }

            for (int i = 0; i < updatedCaches.Count; i++) // Iterating this way in case we've added stuff into the list within the loop
            {
                updatedCaches[i].RebuildCache(allLivingCombatants);
                // A shared cache that reports upward appends its own parent, so the rebuild climbs
                // each chain; a team cache reporting to a higher shared cache adds that cache at
                // the end, where this same loop rebuilds it.
                if (updatedCaches[i].ReportVisibilityToParent) { updatedCaches.Add(updatedCaches[i].ParentCache); }
            }

            // Alerts are checked once, after every queued cache has been rebuilt.
            checkForAlert();
        }

        /// <summary>
        /// For each AI team that thinks on this machine, every living unit that is not phase
        /// tracked scans every other team in the turn order; the first living unit it sees above
        /// None in a team alerts its lance and, when it has a lance, publishes
        /// LanceDetectedMessage. The break ends only that team's scan, so one unit can trigger once
        /// per other team.
        /// </summary>
        private void checkForAlert()
        {
            for (int i = 0; i < Combat.TurnDirector.TurnActors.Count; i++)
            {
                Team team = Combat.TurnDirector.TurnActors[i] as Team;
                if (team == null) { continue; }

                AITeam aiTeam = team as AITeam;
                if (aiTeam == null || !aiTeam.ThinksOnThisMachine) { continue; }

                for (int j = 0; j < team.units.Count; j++)
                {
                    AbstractActor ourUnit = team.units[j];

                    if (ourUnit.IsDead || ourUnit.IsPhaseTracked) { continue; }

                    for (int k = 0; k < Combat.TurnDirector.TurnActors.Count; k++)
                    {
                        Team enemyTeam = Combat.TurnDirector.TurnActors[k] as Team;
                        if (enemyTeam == null || team.GUID == enemyTeam.GUID) { continue; }

                        for (int m = 0; m < enemyTeam.units.Count; m++)
                        {
                            AbstractActor enemyUnit = enemyTeam.units[m];
                            if (enemyUnit.IsDead) { continue; }

                            if (ourUnit.VisibilityToTargetUnit(enemyUnit) > VisibilityLevel.None)
                            {
                                ourUnit.AlertLance();

                                if (ourUnit.lance == null) { break; }

                                Combat.MessageCenter.PublishMessage(new LanceDetectedMessage(enemyUnit.GUID, ourUnit.lance.GUID));
                                break;
                            }
                        }
                    }
                }
            }
        }

        public override bool CanDetectPositionNonCached(Vector3 worldPos, AbstractActor target)
        {
            return OwningActor.CanDetectPositionNonCached(worldPos, target);
        }

        public override bool CanSeeTargetAtPositionNonCached(Vector3 worldPos, Quaternion rotation, AbstractActor target)
        {
            return OwningActor.CanSeeTargetAtPositionNonCached(worldPos, rotation, target);
        }

        /// <summary>
        /// Builds the value from two LOS queries, overwrites any earlier entry for the target, and
        /// returns the stored value.
        /// </summary>
        public VisibilityLevelAndAttribution CalcVisValueToTarget(ICombatant livingTarget)
        {
            VisibilityLevel visLevel = Combat.LOS.GetVisibilityToTarget(OwningActor, livingTarget);

            Vector3 threatLocation;
            LineOfFireLevel LOFLevel = Combat.LOS.GetLineOfFire(OwningActor, livingTarget, out threatLocation);

            VisibilityLevelAndAttribution visValue = new VisibilityLevelAndAttribution(visLevel, LOFLevel, threatLocation, OwningActor.TeamId, OwningActor.LanceId, OwningActor.GUID);
            VisLevelCache[livingTarget.GUID] = visValue;

            return VisLevelCache[livingTarget.GUID];
        }

        /// <summary>
        /// Marks every listed combatant Unseen for this cache, then detaches it from its parent
        /// before the parent rebuilds, so the team's merged view no longer draws on this actor.
        /// </summary>
        internal void UpdateVisibilityCacheForDeadUnit(List<ICombatant> allLivingCombatants)
        {
            for (int i = 0; i < allLivingCombatants.Count; i++)
            {
                ICombatant combatant = allLivingCombatants[i];
                VisLevelCache[combatant.GUID] = VisibilityLevelAndAttribution.Unseen;
            }

            if (ParentCache != null)
            {
                ParentCache.RemoveChildCache(this);
                ParentCache.RebuildCache(allLivingCombatants);
            }
        }

        /// <summary>
        /// Resets this cache and its ancestors only; the contact level is reset by the shared
        /// caches reached through ParentCache.
        /// </summary>
        public void RemoveVisibilityToDeadUnit(ICombatant deadUnit)
        {
            VisLevelCache[deadUnit.GUID] = VisibilityLevelAndAttribution.Unseen;
            if (ParentCache != null)
            {
                ParentCache.RemoveVisibilityToDeadUnit(deadUnit);
            }
        }
    }
}
