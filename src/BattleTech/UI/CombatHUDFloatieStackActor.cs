/*
 * Forwards floatie messages to a child floatie stack while the actor is visible; Init must run
 * first, as it finds and initializes that stack.
 */
using BattleTech;
using UnityEngine;

namespace BattleTech.UI {

    [UIModule.PrefabNameAttr("uixPrfIndc_floatyToasterInWorld")]
    public class CombatHUDFloatieStackActor : CombatHUDInWorldScalingActorInfo {
        private CombatHUDFloatieStack FloatieStack { get; set; }

        public override void Init(CombatGameState Combat, CombatHUD HUD) {
            base.Init(Combat, HUD);
            // Passing true also finds the stack on an inactive child.
            FloatieStack = GetComponentInChildren<CombatHUDFloatieStack>(true);
            FloatieStack.Init(Combat, HUD);
        }

        public void AddFloatie(FloatieMessage message) {
            // Messages arriving while hidden are dropped, not queued.
            if (actorIsVisible) {
                FloatieStack.AddFloatie(message);
            }
        }

        /// <summary>
        /// Hover hooks are no-ops.
        /// </summary>
        protected override void OnHoverEnter() {

        }

        protected override void OnHoverRemain() {

        }

        protected override void OnHoverExit() {

        }

        protected override void ChildUpdateWhenVisible() {

        }

        protected override void ChildUpdateAnyVisLevel() {

        }

    }
}
