/*
 * Provides a combat HUD button that asks to inspire the actor shown by its portrait. It publishes
 * an InspireActorInvocation when the local player team can inspire, and logs an error otherwise.
 * Every instance shares one static set of color overrides with red outlines, created by the first
 * InitInspireButton call, and RefreshColors uses that set in place of any overrides passed in.
 */
using UnityEngine;
using ZENVORIA;
namespace BattleTech.UI
{
    public class CombatHUDInspireButton : CombatHUDButtonBase
    {
        private CombatHUDPortrait portrait;

        public void InitInspireButton(CombatGameState Combat, CombatHUD HUD, string GUID, CombatHUDPortrait portrait)
        {
            base.Init(Combat, HUD, null, false);
            this.portrait = portrait;
            this.InitButton(GUID);

            // Created once and then shared, so later buttons reuse the first set.
            if (inspireOverrides == null)
            {
                inspireOverrides = new ColorOverrides(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants);
                inspireOverrides.outlineEnabledColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.redHalf;
                inspireOverrides.outlineSelectedColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.red;
            }
        }

        public override void RefreshColors(AbstractActor actor, ColorOverrides overrides = null)
        {
            base.RefreshColors(actor, CombatHUDInspireButton.inspireOverrides);
        }

        protected override void ExecuteClick()
        {
            if (this.Combat.LocalPlayerTeam.CanInspire)
            {
                InspireActorInvocation message = new InspireActorInvocation(this.portrait.DisplayedActor);
                this.Combat.MessageCenter.PublishMessage(message);
            }
            else
            {
                Debug.LogError("Attempted to inspire unit when team cannot inspire");
            }
        }

        public static ColorOverrides inspireOverrides;
    }
}
