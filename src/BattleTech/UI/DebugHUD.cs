/*
 * Hidden debug overlay. Once debug commands are unlocked, it flips its visibility when the debug
 * HUD toggle input is pressed and keeps a combat debug HUD in step. CreateCombatDebugHUD fetches
 * that HUD from UIManager once and re-initialises it for each combat. OnCombatGameDestroyed passes
 * the teardown on and drops the reference.
 */
using ZENVORIA;
using ZENVORIA.DebugConsole;
using UnityEngine;
using BattleTech.Achievements;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("DebugHUD")]
    public class DebugHUD : UIModule
    {
        private CombatHUD combatHUD;
        private CombatDebugHUD combatDebugHUD;
        private bool audioMuted;

        public override void Init()
        {
            base.Init();
            Visible = false;
            this.audioMuted = false;
        }

        public void CreateCombatDebugHUD( CombatGameState combatState, CombatHUD combatHUD )
        {
            Debug.Log( "Attempting to create the combatdebugHUD" );
            // The HUD is created only once and reused, while Init runs on every call with the new
            // combat state.
            if ( combatDebugHUD == null ) {
                combatDebugHUD = LazySingletonBehavior<UIManager>.Instance.GetOrCreateDebugModule<CombatDebugHUD>( "CombatDebugHUD" );
            }
            combatDebugHUD.Init( combatState, combatHUD );
        }

        public void OnCombatGameDestroyed()
        {
            this.combatHUD = null;
            // Expects CreateCombatDebugHUD to have run first, since combatDebugHUD is used without
            // a null check.
            this.combatDebugHUD.OnCombatGameDestroyed();
            this.combatDebugHUD = null;
        }

        protected override void Update()
        {
            base.Update();

            // The toggle input is ignored until the debug console has unlocked debug commands.
            if ( DebugConsole.DebugCommandsUnlocked) {

                if ( InputManagerExtended.Toggle_DebugHUD( BTInput.Instance ).WasPressed ) {
                    Visible = !Visible;
                    if ( combatDebugHUD != null ) {
                        // Keeps the combat debug HUD visible exactly when this HUD is.
                        combatDebugHUD.Visible = this.Visible;
                    }
                }
            }
        }

        public void DEBUG_ClearAchievements()
        {
            BattleTechAchievmentsAPI.ClearAchievements();
        }
    }
}
