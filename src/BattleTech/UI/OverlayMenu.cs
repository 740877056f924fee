/*
 * Handles the in-game overlay menu's buttons: "Menu" and "Settings" open the settings popup,
 * "Quit" asks for confirmation before returning to the main menu, and "Support" opens the support
 * link once application constants have loaded.
 */
using BattleTech.UI;
using ZENVORIA;

namespace BattleTech.UI
{
    public class OverlayMenu : UIModule
    {
        private ApplicationConstants appConstants;

        /// <summary>
        /// Relies on Init having stored appConstants; unknown button names are ignored.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            switch (button)
            {
                case "Menu":
                case "Settings":
                    OpenSettingsMenu();
                    break;
                case "Quit":
                    ConfirmAndQuit();
                    break;
                case "Support":
                    TryShowURL(appConstants.SupportURL);
                    break;
            }
        }

        public override void Init()
        {
            base.Init();
            appConstants = UnityGameInstance.BattleTechGame.ApplicationConstants;
        }

        private void TryShowURL(string url)
        {
            // Until the constants have loaded, a wait popup is shown instead of opening the link.
            if (!appConstants.Loaded)
            {
                GenericPopupBuilder.Create("Please Wait", "Data Loading").Render();
                return;
            }
            UnityEngine.Application.OpenURL(appConstants.ProcessURL(url));
        }

        private void OpenSettingsMenu()
        {
            LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SettingsMenu>("", true);
        }

        public void ConfirmAndQuit()
        {
            // "No" carries no action; only "Yes" leads to Quit.
            GenericPopupBuilder.Create("Quit to main menu", "Are you sure?")
                .AddButton("No", null, true, null)
                .AddButton("Yes", Quit, true, null)
                .AddFader(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill, 0f, true)
                .CancelOnEscape()
                .Render();
        }

        private void Quit()
        {
            // The callback is registered before the curtain is shown, so the simulation is cleared
            // and the main menu loaded only once the screen is covered.
            LoadingCurtain.ExecuteWhenVisible(() =>
            {
                UnityGameInstance.BattleTechGame.ClearSimulation();
                LevelLoader.LoadScene("MainMenu", "Insterstitial_Cleanup");
            });
            LoadingCurtain.Show();
        }
    }
}
