/*
 * A Unity UI module tied to the SimGameDebugHUD prefab, whose DEBUG_InjectContract reveals each
 * child layout group named DebugContractInjector, while Update only defers to the base module.
 */
using BattleTech;
using BattleTech.UI;
using Harmony;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("SimGameDebugHUD")]
    public class SimGameDebugHUD : UIModule {
        protected override void Update() {
            base.Update();
        }
        public void OnCombatGameDestroyed() {
        }

        public void DEBUG_InjectContract() {
            // Passing true also searches inactive children, so a hidden injector panel can be
            // found and then switched on.
            foreach (VerticalLayoutGroup item in base.GetComponentsInChildren<VerticalLayoutGroup>(true)) {
                // Every group with this name is activated, not just the first.
                if (item.name == "DebugContractInjector") {
                    item.gameObject.SetActive(true);
                }
            }
        }

        internal Contract GetContract(GameContext gameContext, GameInstance gameInstance, BattleTech.Data.DataManager dataManager) {
            return null;
        }
    }
}
