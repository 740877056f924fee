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
        /// The main menu's prefab, the prefabs of its screens whose lists reach four levels down (a screen's panel's list view's
        /// template row, and the parts that each copy of it fills), the video settings' option row, which the tab pools by its AdvQualityOptionEntry, and the tab's advanced rows in a scroll view,
        /// and the key binding tab's row: its action's label and its two buttons (Keybind 1 and 2), each with the text that shows its binding.
        /// </summary>
        static void AddMainMenuPrefabs(Transform assets)
        {
            foreach (var screenName in new[] { "SGLoadSavedGameScreen", "SGLoadSavedSkirmishScreen", "SGLoadSavedCareerScreen" })
            {
                var screen = typeof(BattleTech.UI.UIModule).Assembly.GetType("BattleTech.UI." + screenName);
                DeepPrefab(BattleTech.UI.UIModule.GetPrefabName(screen), screen, assets, 4);
            }
            // The main menu, its Campaign, Career and Skirmish submenus hidden until their buttons show them.
            var menu = DeepPrefab(BattleTech.UI.UIModule.GetPrefabName(typeof(BattleTech.UI.MainMenu)), typeof(BattleTech.UI.MainMenu), assets, 2);
            foreach (var submenu in new[] { "_campaignMenu", "_careerMenu", "_skirmishMenu" }) Get<GameObject>(menu.GetComponent<BattleTech.UI.MainMenu>(), submenu).SetActive(false);
            var video = BattleTech.UI.UIManager.BuildWithoutPrefab("uixPrfPanl_STG_videoModule", typeof(BattleTech.UI.VideoSettingsModule), assets);
            BattleTech.UI.UIManager.FillLookups(Get<GameObject>(video.GetComponent<BattleTech.UI.VideoSettingsModule>(), "advancedListEntryPrefab").AddComponent<BattleTech.UI.AdvQualityOptionEntry>(), 2);
            // The resolutions' list holds the prefab's placeholder entry until the tab fills it.
            Get<BattleTech.UI.TMProWrapper.ZENVORIA_Dropdown>(video.GetComponent<BattleTech.UI.VideoSettingsModule>(), "resolutionsDropdown").AddOptions(new System.Collections.Generic.List<string> { "" });
            // The advanced options' rows lie in a scroll view in their container, which is hidden until Advanced shows it.
            var advanced = Get<GameObject>(video.GetComponent<BattleTech.UI.VideoSettingsModule>(), "advancedSettingsContainer");
            var scroll = RectChild(advanced, "Scroll View", typeof(UnityEngine.UI.ScrollRect));
            Get<Transform>(video.GetComponent<BattleTech.UI.VideoSettingsModule>(), "advancedSettingsContentRoot").SetParent(RectChild(scroll, "Viewport").transform, false);
            advanced.SetActive(false);
            Resources.Add(video.name, video);
            var keyBind = DeepPrefab(BattleTech.UI.UIModule.GetPrefabName(typeof(BattleTech.UI.KeyBindElement)), typeof(BattleTech.UI.KeyBindElement), assets, 2).GetComponent<BattleTech.UI.KeyBindElement>();
            for (int i = 2; i < keyBind.actionKeyBindButtons.Length; i++) Object.DestroyImmediate(keyBind.actionKeyBindButtons[i].gameObject);
            System.Array.Resize(ref keyBind.actionKeyBindButtons, 2);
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
                var autoLauncher = launcher.AddComponent<BattleTech.UI.ModuleAutoLauncher>();
                Set(autoLauncher, "spawnType", module);
                Set(autoLauncher, "spawnImmediately", true);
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
