/*
 * Runs the first-launch privacy notice panel; its Enter and Escape handlers just return false.
 * "Close" records the GDPR first-run step as done, turns on analytics reporting and pools the
 * panel. "Privacy Policy" and "Support" only open a link and leave the panel up.
 */
namespace BattleTech.UI
{
    using BattleTech;
    using ZENVORIA;
    using Localize;
    using UnityEngine;

    [UIModule.PrefabNameAttr("uixPrfPanl_firstLaunchGDPRUpdate")]
    public class GDPRFirstLaunchMessage : UIModule
    {
        private const string supportURL = "https://support.publisher.example";

        public override bool HandleEnterKeypress() => 
            false;

        public override bool HandleEscapeKeypress() => 
            false;

        public override void Init()
        {
            base.Init();
            // Forces a refresh right after base initialisation, so the panel does not wait for a
            // later refresh.
            base.ForceRefreshImmediate();
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            if (button == "Close")
            {
                // Completion is recorded and reporting enabled before Pool, so both are in place
                // before the panel is pooled.
                FirstRun.GDPRFirstRunComplete(true);
                BattleTech.Network.Services.BattleTechAPI.Analytics.ReportingEnabled = true;
                base.Pool(false);
            }
            else if (button == "Privacy Policy")
            {
                Application.OpenURL(this.appConstants.PrivacyURL);
            }
            else if (button == "Support")
            {
                Application.OpenURL(supportURL);
            }
        }

        /// <summary>
        /// Looked up through the game instance on every access rather than cached.
        /// </summary>
        private ApplicationConstants appConstants =>
            ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.ApplicationConstants;
    }
}
