/*
 * Two behavior-tree leaf nodes rebuild the acting unit's enemy list from the combat item registry,
 * keeping only operational combatants. Each reports success only when that list ends up non-empty.
 * One picks units carrying a fixed tag, the other picks units on player-controlled teams.
 */
using System.Collections.Generic;
using ZENVORIA.Collections;

namespace BattleTech {
    class FindSprintTutorialTargetNode : LeafBehaviorNode {
        public FindSprintTutorialTargetNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
        }

        protected override BehaviorTreeResults Tick() {
            unit.BehaviorTree.enemyUnits = new List<ICombatant>();
            // The registry query uses this one-tag set to limit results to matching units.
            TagSet requiredTags = new TagSet(new string[] { "tutorial_sprint_target" });
            List<ITaggedItem> list = this.unit.Combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.Unit, requiredTags);
            for (int i = 0; i < list.Count; i++) {
                // Registry items that are not combatants cast to null and are skipped.
                ICombatant combatant = list[i] as ICombatant;
                if (combatant != null && combatant.IsOperational) {
                    this.unit.BehaviorTree.enemyUnits.Add(combatant);
                }
            }

            // Fails if the registry returned nothing or every match was non-operational.
            return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.BehaviorTree.enemyUnits.Count > 0);
        }
    }

    class FindPlayerTutorialTargetNode : LeafBehaviorNode {
        public FindPlayerTutorialTargetNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
        }

        protected override BehaviorTreeResults Tick() {
            unit.BehaviorTree.enemyUnits = new List<ICombatant>();
            // No tag filter here, so team control is checked for each item below.
            List<ITaggedItem> list = this.unit.Combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.Unit);
            for (int i = 0; i < list.Count; i++) {
                ICombatant combatant = list[i] as ICombatant;
                // The null test must come first, or a non-combatant item would throw when team is
                // read.
                if (combatant != null && combatant.team.PlayerControlsTeam && combatant.IsOperational) {
                    this.unit.BehaviorTree.enemyUnits.Add(combatant);
                }
            }

            return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.BehaviorTree.enemyUnits.Count > 0);
        }
    }
}
