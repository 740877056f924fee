/*
 * Merges the visibility of several child caches into one shared view for a team by taking, for
 * each target, the highest level any reporting child holds. RebuildCache walks the living
 * combatants, asks getSharedValue for the merged level, records enemy actors seen and their last
 * positions, and passes the strongest level that counts as enemy contact to CheckForContact.
 * getSharedValue also stores changed levels and, when this cache does not report to a parent,
 * publishes the visibility messages and player-visibility callbacks. Shared caches can themselves
 * report upward, and dead-unit resets travel up through ParentCache.
 */
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech
{
    public class SharedVisibilityCache : VisibilityCacheBase
    {
        /// <summary>
        /// Children are added and removed by reference; only those with ReportVisibilityToParent
        /// set feed the merged values, but every child is asked by the NonCached position checks.
        /// </summary>
        public List<VisibilityCacheBase> ChildCaches = new List<VisibilityCacheBase>();

        /// <summary>
        /// Child registration is skipped when loading from a save. Otherwise each current unit's
        /// cache becomes a child; children can also arrive later through AddChildCache.
        /// </summary>
        public SharedVisibilityCache(Team team, SharedVisibilityCache parentCache, bool ReportVisibilityToParent) : base(team.Combat, team.GUID, parentCache, ReportVisibilityToParent)
        {
            if (team.Combat.IsLoadingFromSave) { return; }

            if (team.units.Count > 0) { Debug.LogError("HEY, I THOUGHT THIS WASN'T CALLED"); }

            for (int i = 0; i < team.units.Count; i++)
            {
                ChildCaches.Add(team.units[i].VisibilityCache);
            }
        }
        
        /// <summary>
        /// Creates a shared cache with no parent that does not report upward, so it is the one that
        /// publishes messages and notifies the turn director.
        /// </summary>
        public SharedVisibilityCache(CombatGameState Combat, Team team) : base(Combat, team.GUID, null, false)
        {
        }

        public void AddChildCache(VisibilityCacheBase Cache)
        {
            ChildCaches.Add(Cache);
        }

        public void RemoveChildCache(VisibilityCacheBase Cache)
        {
            // List.Remove drops the first matching reference and does nothing if the cache is
            // absent.
            ChildCaches.Remove(Cache);
        }

        public void RebuildCache(List<ICombatant> allLivingCombatants)
        {
            // Tracks the strongest level among targets that count as enemy contact; it stays None
            // when nothing qualifies, and CheckForContact then records None.
            VisibilityLevel highestEnemyContactValue = VisibilityLevel.None;

            for (int i = 0; i < allLivingCombatants.Count; i++)
            {
                ICombatant combatant = allLivingCombatants[i];
                if (combatant.team == null || !HostilityMatrix.IsFriendly(TeamGuid, combatant.team.GUID))
                {
                    VisibilityLevelAndAttribution visLevelValueToTarget = getSharedValue(combatant);
                    VisibilityLevel visLevelToTarget = visLevelValueToTarget.VisibilityLevel;

                    AbstractActor combatantAsActor = combatant as AbstractActor;

                    // Non-actor targets such as buildings need at least BlobSmall, while actors
                    // count at any level above None; an actor at a level between None and
                    // BlobSmall passes, a building at that level does not.
                    if (visLevelToTarget >= VisibilityLevel.BlobSmall || (combatantAsActor != null && visLevelToTarget > VisibilityLevel.None))
                    {
                        bool isDeterminingContact = false;
                        if (combatantAsActor != null)
                        {
                            // For actors, contact depends on the spotting team named in the merged
                            // attribution being an enemy of the target's team, not on this cache's
                            // own team.
                            if (Combat.HostilityMatrix.IsEnemy(visLevelValueToTarget.SpottingTeamGUID, combatant.team.GUID))
                            {
                                isDeterminingContact = true;
                            }
                        }
                        else if (combatant.IsTabTarget)
                        {
                            // For tab-targetable non-actors the spotter is looked up by GUID; a
                            // spotter on the local player's side makes the target count as contact
                            // when the target is not friendly to it.
                            AbstractActor spottingUnit = Combat.FindActorByGUID(visLevelValueToTarget.SpottingUnitGUID);
                            if (spottingUnit.TeamId == Combat.LocalPlayerTeamGuid || Combat.HostilityMatrix.IsLocalPlayerFriendly(visLevelValueToTarget.SpottingTeamGUID))
                            {
                                if (combatant.team == null || !Combat.HostilityMatrix.IsFriendly(visLevelValueToTarget.SpottingTeamGUID, combatant.team.GUID))
                                {
                                    isDeterminingContact = true;
                                }
                            }
                            else // If it's not the player or a player-friendly, anything that is targeting the building thinks it's an enemy
                            {
                                // Besides being in the spotter's priority targets, the target must
                                // not be friendly to the spotting team.
                                if (spottingUnit.BehaviorTree.GetPriorityTargets().Contains(combatant) && (combatant.team == null || !Combat.HostilityMatrix.IsFriendly(visLevelValueToTarget.SpottingTeamGUID, combatant.team.GUID)))
                                {
                                    isDeterminingContact = true;
                                }
                            }
                        }

                        if (isDeterminingContact && visLevelToTarget > highestEnemyContactValue) { highestEnemyContactValue = visLevelToTarget; }

                        if (combatantAsActor != null)
                        {
                            // Actors above the threshold are recorded whether or not they decided
                            // contact; the Contains check keeps the list free of duplicates, while
                            // the location entry is overwritten with the newest position.
                            if (!previouslyDetectedEnemyUnits.Contains(combatantAsActor)) { previouslyDetectedEnemyUnits.Add(combatantAsActor); }
                            previouslyDetectedEnemyLocations[combatantAsActor] = combatantAsActor.CurrentPosition;
                        }
                    }
                }
            }

            CheckForContact(highestEnemyContactValue);
        }

        /// <summary>
        /// Returns the highest level among reporting children, using strict greater-than so the
        /// first child to reach that level supplies the attribution. With no reporting children the
        /// result is Unseen.
        /// </summary>
        private VisibilityLevelAndAttribution getSharedValue(ICombatant target)
        {
            VisibilityLevelAndAttribution highestChildVisibilityToTarget = VisibilityLevelAndAttribution.Unseen;
            
            for (int i = 0; i < ChildCaches.Count; i++)
            {
                if (ChildCaches[i].ReportVisibilityToParent)
                {
                    VisibilityLevelAndAttribution childVisibilityToTarget = ChildCaches[i].VisibilityToTarget(target);
                    if (childVisibilityToTarget.VisibilityLevel > highestChildVisibilityToTarget.VisibilityLevel) { highestChildVisibilityToTarget = childVisibilityToTarget; }
                }
            }

            // The stored entry is replaced only when the level differs, so a new spotter at the
            // same level leaves the old attribution in the cache while the fresh one is still
            // returned.
            VisibilityLevelAndAttribution previousLevelAndSource = VisLevelCache.ContainsKey(target.GUID) ? VisLevelCache[target.GUID] : VisibilityLevelAndAttribution.Unseen;
            bool isNewLevel = highestChildVisibilityToTarget.VisibilityLevel != previousLevelAndSource.VisibilityLevel;

            if (isNewLevel) { VisLevelCache[target.GUID] = highestChildVisibilityToTarget; }

            AbstractActor targetAsActor = target as AbstractActor;
            if (targetAsActor != null)
            {
                // Only a cache that does not report upward publishes, so a chain of caches
                // announces each change once. The increase message goes out on any change of
                // level.
                if (isNewLevel && !ReportVisibilityToParent)
                {
                    Combat.MessageCenter.PublishMessage(new VisibilityLevelIncreasedMessage(highestChildVisibilityToTarget, previousLevelAndSource, target.GUID));
                    // A blip is a move from None to a level above None but below BlobSmall; LOS
                    // acquired needs a move from below BlobSmall straight to LOSFull.
                    if (previousLevelAndSource.VisibilityLevel == VisibilityLevel.None && highestChildVisibilityToTarget.VisibilityLevel > VisibilityLevel.None && highestChildVisibilityToTarget.VisibilityLevel < VisibilityLevel.BlobSmall)
                    {
                        Combat.MessageCenter.PublishMessage(new VisibilityBlipAcquiredMessage(highestChildVisibilityToTarget, target.GUID));
                    } 

                    if (previousLevelAndSource.VisibilityLevel < VisibilityLevel.BlobSmall && highestChildVisibilityToTarget.VisibilityLevel == VisibilityLevel.LOSFull)
                    {
                        Combat.MessageCenter.PublishMessage(new VisibilityLOSAcquiredMessage(highestChildVisibilityToTarget, target.GUID));
                    }
                }

                // Only caches of teams friendly to the local player tell the actor that its player
                // visibility level changed.
                if (!ReportVisibilityToParent && HostilityMatrix.IsLocalPlayerFriendly(TeamGuid))
                {
                    if (previousLevelAndSource.VisibilityLevel != highestChildVisibilityToTarget.VisibilityLevel) { targetAsActor.OnPlayerVisibilityChanged(highestChildVisibilityToTarget.VisibilityLevel); }
                }
            }
            else
            {
                if (!ReportVisibilityToParent && HostilityMatrix.IsLocalPlayerFriendly(TeamGuid))
                {
                    Building buildingTarget = target as Building;
                    if (buildingTarget != null)
                    {
                        // A building announces a change only if it is a tab target.
                        if (buildingTarget.IsTabTarget && previousLevelAndSource.VisibilityLevel != highestChildVisibilityToTarget.VisibilityLevel)
                        {
                            Combat.MessageCenter.PublishMessage(new PlayerVisibilityChangedMessage(buildingTarget.GUID));
                        }
                    }
                }
            }

            return highestChildVisibilityToTarget;
        }

        /// <summary>
        /// One child that can detect the position is enough; with no children the answer is false.
        /// Reporting flags are not consulted here.
        /// </summary>
        public override bool CanDetectPositionNonCached(Vector3 worldPos, AbstractActor target)
        {
            for (int i = 0; i < this.ChildCaches.Count; i++)
            {
                if (ChildCaches[i].CanDetectPositionNonCached(worldPos, target)) { return true; }
            }
            return false;
        }

        public override bool CanSeeTargetAtPositionNonCached(Vector3 worldPos, Quaternion rotation, AbstractActor target)
        {
            for (int i = 0; i < this.ChildCaches.Count; i++)
            {
                if (ChildCaches[i].CanSeeTargetAtPositionNonCached(worldPos, rotation, target)) { return true; }
            }
            return false;
        }
        
        /// <summary>
        /// Resets the dead unit to Unseen here and in every ancestor, then calls CheckForContact
        /// with None, which sets HighestEnemyContactLevel to None until the next RebuildCache
        /// recomputes it; a non-reporting cache whose level changed also notifies the turn
        /// director.
        /// </summary>
        public void RemoveVisibilityToDeadUnit(ICombatant deadUnit)
        {
            VisLevelCache[deadUnit.GUID] = VisibilityLevelAndAttribution.Unseen;
            if (ParentCache != null)
            {
                ParentCache.RemoveVisibilityToDeadUnit(deadUnit);
            }

            CheckForContact(VisibilityLevel.None);
        }
    }
}
