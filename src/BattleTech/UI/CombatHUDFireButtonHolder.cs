/*
 * Prefab module that stores the combat state and HUD and passes both to its fire button's Init,
 * which must run before the button's Update reads HUD.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfBttn_fire")]
    public class CombatHUDFireButtonHolder : UIModule
    {
        [SerializeField]
        public CombatHUDFireButton FireButton;

        private CombatGameState Combat { get; set; }

        private CombatHUD HUD { get; set; }

        public void Init(CombatGameState Combat, CombatHUD HUD)
        {
            this.Combat = Combat;
            this.HUD = HUD;
            // FireButton must be assigned in the prefab.
            this.FireButton.Init(Combat, HUD);
        }
    }
}
