/*
 * Holds the state and lookups shared by per-actor and shared visibility caches: a per-target level
 * map keyed by GUID, the enemy actors and positions seen so far, and the highest enemy contact
 * level. Caches form a tree through ParentCache; a cache with ReportVisibilityToParent set hands
 * its cached visibility and position queries to its parent, so answers come from the topmost cache
 * in its chain that does not report. Subclasses supply the uncached position checks, and Hydrate
 * rebinds the combat state after loading.
 */
using UnityEngine;


namespace BattleTech
{
    public abstract class VisibilityCacheBase
    {
        protected CombatGameState Combat { get; set; }
        public string TeamGuid { get; protected set; }
        public SharedVisibilityCache ParentCache { get; protected set; }
        public bool ReportVisibilityToParent { get; protected set; }
        public VisibilityLevel HighestEnemyContactLevel { get; protected set; }
        protected HostilityMatrix HostilityMatrix => Combat.HostilityMatrix;
        /// <summary>
        /// True when this cache has any contact, or when it reports upward and its parent does; a
        /// reporting cache needs a non-null ParentCache here, since the parent is read without a
        /// check.
        /// </summary>
        public bool HasAnyContact
        {
            get
            {
                if (HighestEnemyContactLevel > VisibilityLevel.None) { return true; }
                if (ReportVisibilityToParent && ParentCache.HasAnyContact) { return true; }
                return false;
            }
        }
        public bool HasAnyVisibility
        {
            get
            {
                // Only LOSFull counts, so a blip or blob level is contact but not visibility.
                if (HighestEnemyContactLevel == VisibilityLevel.LOSFull) { return true; }
                if (ReportVisibilityToParent && ParentCache.HasAnyVisibility) { return true; }
                return false;
            }
        }
        /// <summary>
        /// Keyed by combatant GUID; reading through VisibilityToTarget adds an Unseen entry for
        /// unknown targets.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, VisibilityLevelAndAttribution> VisLevelCache = new System.Collections.Generic.Dictionary<string, VisibilityLevelAndAttribution>();
        public System.Collections.Generic.List<AbstractActor> previouslyDetectedEnemyUnits = new System.Collections.Generic.List<AbstractActor>();
        public System.Collections.Generic.Dictionary<AbstractActor, Vector3> previouslyDetectedEnemyLocations = new System.Collections.Generic.Dictionary<AbstractActor, Vector3>();

        public VisibilityCacheBase(
            CombatGameState Combat,
            string TeamGuid,
            SharedVisibilityCache ParentCache,
            bool ReportVisibilityToParent)
        {
            this.Combat = Combat;
            this.TeamGuid = TeamGuid;
            this.ParentCache = ParentCache;
            this.ReportVisibilityToParent = ReportVisibilityToParent;
        }

        public abstract bool CanDetectPositionNonCached(Vector3 worldPos, AbstractActor target);
        public abstract bool CanSeeTargetAtPositionNonCached(Vector3 worldPos, Quaternion rotation, AbstractActor target);

        public VisibilityLevelAndAttribution VisibilityToTarget(ICombatant target)
        {
            // Unknown targets get an Unseen entry, so a plain lookup grows the map and later
            // ContainsKey checks find the key.
            if (!VisLevelCache.ContainsKey(target.GUID)) { VisLevelCache.Add(target.GUID, VisibilityLevelAndAttribution.Unseen); }
            return VisLevelCache[target.GUID];
        }
        
        /// <summary>
        /// Follows ParentCache while ReportVisibilityToParent is set and returns the value stored
        /// by the first cache that does not report.
        /// </summary>
        public VisibilityLevelAndAttribution CachedVisibilityToTarget(ICombatant target)
        {
            if (ParentCache != null && ReportVisibilityToParent) { return ParentCache.CachedVisibilityToTarget(target); }
            return VisibilityToTarget(target);
        }

        public System.Collections.Generic.List<AbstractActor> GetDetectedEnemyUnits()
        {
            // Relies on VisibilityLevel ordering: detected means BlobLarge or higher, visible
            // means LOSFull.
            return GetEnemyUnitsByVisLevel(VisibilityLevel.BlobLarge);
        }

        public System.Collections.Generic.List<AbstractActor> GetVisibleEnemyUnits()
        {
            return GetEnemyUnitsByVisLevel(VisibilityLevel.LOSFull);
        }

        private System.Collections.Generic.List<AbstractActor> GetEnemyUnitsByVisLevel(VisibilityLevel minVisLevel)
        {
            System.Collections.Generic.List<AbstractActor> detectedUnits = new System.Collections.Generic.List<AbstractActor>();
            // Only actors of teams that are enemies of this cache's team are included.
            foreach (var unit in Combat.AllActors)
            {
                if (HostilityMatrix.IsEnemy(TeamGuid, unit.team.GUID) && CachedVisibilityToTarget(unit).VisibilityLevel >= minVisLevel) { detectedUnits.Add(unit); }
            }
            return detectedUnits;
        }
        
        /// <summary>
        /// Only a cache that does not report upward notifies the turn director, and only when the
        /// level changed; the assignment below still records the level for reporting caches.
        /// </summary>
        protected void CheckForContact(VisibilityLevel newContactLevel)
        {
            if (!ReportVisibilityToParent && HighestEnemyContactLevel != newContactLevel) { HighestEnemyContactLevel = newContactLevel; Combat.TurnDirector.NotifyContact(HighestEnemyContactLevel); }

            HighestEnemyContactLevel = newContactLevel;
        }

        /// <summary>
        /// Routed to the topmost cache of a reporting chain; for a shared cache the answer is true
        /// when any child can detect the position.
        /// </summary>
        public bool CanDetectPosition(Vector3 worldPos, AbstractActor target)
        {
            if (ReportVisibilityToParent && ParentCache != null) { return ParentCache.CanDetectPosition(worldPos, target); }
            return this.CanDetectPositionNonCached(worldPos, target);
        }
        
        public bool CanSeeTargetAtPosition(Vector3 worldPos, Quaternion rotation, AbstractActor target)
        {
            if (ReportVisibilityToParent && ParentCache != null) { return ParentCache.CanSeeTargetAtPosition(worldPos, rotation, target); }
            return CanSeeTargetAtPositionNonCached(worldPos, rotation, target);
        }

        /// <summary>
        /// Replaces the combat state after loading; Dehydrate has nothing to release.
        /// </summary>
        public virtual void Hydrate(CombatGameState loadedState)
        {
            Combat = loadedState;
        }

        public virtual void Dehydrate()
        {
        }
    }
}
