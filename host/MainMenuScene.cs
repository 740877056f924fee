// The main menu's scenes, as the engine would load them: the first scene's loader that takes the game there once
// start-up is done, and what the "MainMenu" scene holds.
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>The first scene's MainMenuLoader, woken with the rest once start-up is done (it loads the menu scene as it wakes).</summary>
        static GameObject MainMenuLoader()
        {
            var loader = Root("MainMenuLoader");
            loader.AddComponent<BattleTech.MainMenuLoader>();
            return loader;
        }

        /// <summary>
        /// The "MainMenu" scene: the launchers of the intro (first, so that the menu sees it held) and of the main menu,
        /// each bringing its module up once UIManager is there, and the marketing popup's controller with its popup.
        /// </summary>
        static void LayOutMainMenu()
        {
            foreach (var module in new[] { "IntroCinematicLauncher", "MainMenu" })
            {
                var launcher = Root(module + "Launcher");
                var component = launcher.AddComponent<BattleTech.UI.ModuleAutoLauncher>();
                Set(component, "spawnType", module);
                Set(component, "spawnImmediately", true);
                launcher.SetActive(true);
            }
            var marketing = Root("MarketingPopupController");
            var popup = new GameObject("MarketingPopup", typeof(RectTransform));
            popup.transform.SetParent(marketing.transform, false);
            BattleTech.UI.UIManager.FillLookups(popup.AddComponent<BattleTech.MarketingPopup>(), 1);
            Set(marketing.AddComponent<BattleTech.MarketingPopupController>(), "marketingPopup", popup.GetComponent<BattleTech.MarketingPopup>());
            marketing.SetActive(true);
        }
    }
}
