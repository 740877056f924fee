// The program's start. It does the engine's part and no more: it lays out what the first scene ("Main") holds, as
// the game's code requires, and runs the engine stand-in's frame loop until the game quits by its own code.
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading;
using BattleTech.Data;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// mono Host.exe [-maxFrames N]. The frame limit (default 3600, a minute at the engine's pace) is only a safety
        /// net. Exit code 0 when the game quit by its own code, 2 when the limit stopped it.
        /// </summary>
        public static int Main(string[] args)
        {
            int maxFrames = 3600, at = Array.IndexOf(args, "-maxFrames");
            if (at >= 0 && at + 1 < args.Length) maxFrames = int.Parse(args[at + 1]);

            MainScene.Load();
            int frames = MainScene.Run(maxFrames, realTime: true);
            MainScene.Log(EngineLoop.QuitRequested
                ? string.Format("the game quit after {0} frames", frames)
                : string.Format("stopped at the frame limit ({0} frames): the game did not quit", maxFrames));
            if (EngineLoop.ExceptionCount > 0) MainScene.Log(EngineLoop.ExceptionCount + " script exception(s), the last: " + EngineLoop.LastException.Message);
            return EngineLoop.QuitRequested ? 0 : 2;
        }
    }

    /// <summary>
    /// The first scene. Its objects are laid out inactive and wired first, as the engine deserializes a scene, and then
    /// activated in order, which runs their Awake:
    /// the data caches (the GameInstance constructor finds them), DebugBridge, WwiseManager, the input library's manager, Main, and UnityGameInstance
    /// with SteamManager, OnGameShutdown and the ActivateAfterInit that Main enables once start-up is done. That gate
    /// brings up the UIManager object (UIManager reads the game that UnityGameInstance made in its Awake).
    /// Scenes that the game loads later go through the stand-in's SceneManager; the one whose objects the game needs is laid out
    /// as it loads.
    /// </summary>
    public static partial class MainScene
    {
        public static void Log(string message) => Console.WriteLine("[Host] " + message);

        public static void Load()
        {
            // Requests made through .NET's web client go to a proxy on this machine, where nothing listens, so they fail
            // at once: UnityGameInstance's connectivity check names a fixed host and reads no setting.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9", true);

            var caches = Root("DataCaches");
            Add(caches, "BattleTech.Assetbundles.AssetBundleManager");
            Add(caches, "BattleTech.Data.TextureManager");
            caches.AddComponent<SpriteCache>();
            caches.AddComponent<SVGCache>();
            Add(caches, "BattleTech.Data.ComputeShaderCache");
            caches.AddComponent<PrefabCache>();
            AddPortraitRig((BattleTech.Portraits.PortraitManager)Add(caches, "BattleTech.Portraits.PortraitManager"));

            var debugBridge = Root("DebugBridge");
            AddDebugConsole(debugBridge);
            Add(debugBridge, "BattleTech.DebugBridge");
            var wwise = Root("WwiseManager");
            Add(wwise, "WwiseManager");
            // The input library's manager, which hands the keyboard to the actions listening for a binding.
            var input = Root("InControl");
            input.AddComponent<InControl.InControlManager>();
            wwise.AddComponent(Type.GetType("AkInitializer, Wwise"));

            var ui = Root("UIManager");
            // The project's script execution order: the UI manager handles a frame's Escape and Enter after the other
            // scripts have read it (the combat's selection handler takes an Escape that closes its menu for no new one).
            EngineLoop.SetExecutionOrder(typeof(BattleTech.UI.UIManager), 100);
            var manager = Add(ui, "BattleTech.UI.UIManager");
            Add(ui, "BattleTech.UI.UIColorRefs");
            Add(ui, "BattleTech.UI.UILookAndColorConstants");
            ui.AddComponent<BattleTech.UI.CombatHUDWeaponSlotColors>(); // beside the look-and-colour constants, which read the weapon slots' colours from it
            Add(ui, "BattleTech.UI.UIManagerFader_Controller");
            // The manager's layers: a canvas each, with the CanvasGroup and GraphicRaycaster that UIManager reads.
            foreach (var layer in new[] { "uiRoot", "uiInWorldRoot", "debugRoot", "popupRoot" })
            {
                var canvas = new GameObject(layer, typeof(Canvas), typeof(CanvasGroup), typeof(UnityEngine.UI.GraphicRaycaster));
                canvas.transform.SetParent(ui.transform, false);
                Set(manager, layer, canvas.GetComponent<Canvas>());
                Set(manager, layer + "CanvasGroup", canvas.GetComponent<CanvasGroup>());
            }
            AddUICameras(ui, manager);
            var eventSystem = new GameObject("EventSystem");
            eventSystem.transform.SetParent(ui.transform, false);
            eventSystem.AddComponent<EventSystem>();

            var game = Root("UnityGameInstance");
            var steam = Add(game, "BattleTech.SteamManager");
            Add(game, "BattleTech.OnGameShutdown");
            Add(game, "BattleTech.LevelLoadRequestListener");
            Set(Add(game, "BattleTech.UnityGameInstance"), "steamManager", steam);
            var gate = game.AddComponent<ActivateAfterInit>();
            gate.enabled = false;
            Set(gate, "activateAfter", ActivateAfterInit.ActivateAfter.Start);
            Set(gate, "activationSet", new[] { ui, MainMenuLoader() });

            var main = Root("Main");
            Set(Add(main, "BattleTech.Main"), "activate", gate);

            // The start scene's managers stay for the whole run (later scenes' copies of a scene singleton give way to them).
            foreach (var root in new[] { caches, debugBridge, wwise, input, main }) root.AddComponent<ZENVORIA.Pooling.DontDestroyOnLoad>();
            foreach (var root in new[] { caches, debugBridge, wwise, input, main, game }) root.SetActive(true);
            AddPrefabs();
            AddThreadUtility();
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= LayOutLoadedScene;
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += LayOutLoadedScene;
        }

        /// <summary>
        /// The UI prefabs that the game instantiates by name, in their plainest form: each filled as UIManager fills a
        /// module that has no prefab, with the children that the code finds by name. They lie under an inactive root, as
        /// assets stay out of the running scene: only their copies wake.
        /// </summary>
        static void AddPrefabs()
        {
            var assets = Root("Prefabs");
            UnityEngine.Object.DontDestroyOnLoad(assets);
            // Elements that screens instantiate by prefab name, built as UIManager builds a module without its prefab.
            foreach (var element in new[] { ("uixPrfPanl_LC_MechSlot", typeof(BattleTech.UI.LanceLoadoutMechItem)), ("uixPrfPanl_SIM_mechWarriorSlot-Element", typeof(BattleTech.UI.SGBarracksRosterSlot)) })
                Resources.Add(element.Item1, BattleTech.UI.UIManager.BuildWithoutPrefab(element.Item1, element.Item2, assets.transform));
            GameObject Prefab(string name, Type type, params string[] named)
            {
                // Three levels: the code reaches parts of parts (a list view's template row, a spinner's fill, a bar's text).
                var go = BattleTech.UI.UIManager.BuildWithoutPrefab(name, type, assets.transform, 3);
                foreach (var path in named)
                {
                    int slash = path.LastIndexOf('/');
                    var child = new GameObject(path.Substring(slash + 1), typeof(RectTransform));
                    child.transform.SetParent(slash < 0 ? go.transform : go.transform.Find(path.Substring(0, slash)), false);
                }
                Resources.Add(name, go);
                return go;
            }
            // The parts of a prefab's lists that the code reads by index.
            void Parts(GameObject prefab, Type owner, string field, Type type, int count, params Type[] with)
            {
                foreach (var component in prefab.GetComponentsInChildren(owner, true))
                {
                    var parts = Array.CreateInstance(type, count);
                    for (int i = 0; i < count; i++)
                    {
                        var child = new GameObject(field + i, typeof(RectTransform));
                        child.transform.SetParent(BattleTech.UI.UIManager.PartsParent(component), false);
                        foreach (var beside in with) child.AddComponent(beside);
                        BattleTech.UI.UIManager.FillLookups(child.AddComponent(type), 1);
                        parts.SetValue(child.GetComponent(type), i);
                    }
                    Set(component, field, parts);
                }
            }
            // The curtain is a singleton, so that (once shown, and so persistent) it stays enabled through a hide-all: a return
            // to the main menu disabled it, and shown again disabled, it never closed.
            Prefab("uixPrfPanl_loadingScreen", typeof(BattleTech.UI.LoadingCurtain)).GetComponent<BattleTech.UI.LoadingCurtain>().Singleton = true;
            // The generic popup: its input field with its title and sample text inside their container, which is hidden, as the
            // nested popup's screen fade is, until the popup turns it on (ShowInput, SetNestedPopupBuiltInFader).
            var popup = BattleTech.UI.UIManager.BuildWithoutPrefab(BattleTech.UI.UIModule.GetPrefabName(typeof(BattleTech.UI.GenericPopup)), typeof(BattleTech.UI.GenericPopup), assets.transform);
            var input = Get<GameObject>(popup.GetComponent<BattleTech.UI.GenericPopup>(), "_contentInputContainer");
            foreach (var part in new[] { "_inputField", "_inputTitleText", "_inputFieldSampleText" })
                Get<Component>(popup.GetComponent<BattleTech.UI.GenericPopup>(), part).transform.SetParent(input.transform, false);
            input.SetActive(false);
            Get<GameObject>(popup.GetComponent<BattleTech.UI.GenericPopup>(), "_nestedPopupBuiltInScreenFade").SetActive(false);
            Resources.Add(popup.name, popup);
            var lab = Prefab("uixPrfPanl_ML_main-Widget", typeof(BattleTech.UI.MechLabPanel),
                "representation/BACKGROUND", "representation/OBJ_mech", "representation/OBJ_mechViewerControls", "representation/DisabledOverlay");
            Parts(lab, typeof(BattleTech.UI.MechLabStatBlockWidget), "mechStats", typeof(BattleTech.UI.LanceStatGraphic), 6);
            Parts(lab, typeof(BattleTech.UI.MechLabLocationWidget), "hardpoints", typeof(BattleTech.UI.MechLabHardpointElement), 4, typeof(CanvasGroup));
            Parts(lab, typeof(BattleTech.UI.MechLabMechInfoWidget), "hardpoints", typeof(BattleTech.UI.MechLabHardpointElement), 5, typeof(CanvasGroup));
            Prefab("uixPrfPanl_ML_component-Element", typeof(BattleTech.UI.MechLabItemSlotElement));
            Prefab(BattleTech.UI.ListElementController_BASE_NotListView.INVENTORY_ELEMENT_PREFAB_NotListView, typeof(BattleTech.UI.InventoryItemElement_NotListView));
            var shop = Prefab("uixPrfPanl_SIM_Store-Screen_v2", typeof(BattleTech.UI.SG_Shop_Screen)).GetComponent<BattleTech.UI.SG_Shop_Screen>();
            // Each detail panel lies in the description object that the screen shows for its kind of item.
            foreach (var kind in new[] { "FullMech", "MechPart", "Weapon", "Gear" }) Under(shop, kind + "DescriptionObject", kind + "DetailPanel");
            AddMechBayPrefabs(assets.transform);
            AddMainMenuPrefabs(assets.transform);
            AddCombatPrefabs(assets.transform);
            AddCombatOrderPrefabs(assets.transform);
            AddOnlinePrefabs(assets.transform);
            AddSimGamePrefabs(assets.transform);
            AddCharacterCreationPrefabs(assets.transform);
            AddSimWorkPrefabs(assets.transform);
            JoinButtons(assets.transform);
            // A faction's reputation icon shows the image of one of its seven levels. As a prefab holds them, its images
            // (the levels, allied, enemy) are hidden until a screen sets the icon's level.
            foreach (var icon in assets.GetComponentsInChildren<BattleTech.UI.SGReputationRatingIcon>(true))
            {
                PartList(icon, "ReputationImages", typeof(UnityEngine.UI.Image), 7, 1);
                foreach (var image in icon.GetComponentsInChildren<UnityEngine.UI.Image>(true))
                    if (image.transform.parent == icon.transform) image.gameObject.SetActive(false);
            }
        }

        /// <summary>What a scene that the game loads later holds: the "Loading" scene holds the LevelLoader that runs the load.</summary>
        static void LayOutLoadedScene(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
        {
            if (scene.name == "Loading") Add(new GameObject("LevelLoader"), "BattleTech.LevelLoader");
            if (scene.name == "MainMenu") LayOutMainMenu();
            LayOutCombatScene(scene);
            if (scene.name == SceneNameConstants.SIM_GAME_SCENE) LayOutSimGame();
            if (scene.name == SceneNameConstants.INTERSTITIAL_UNLOAD_DATA) Add(new GameObject("FlushAllLoadedData"), "BattleTech.Data.FlushAllLoadedData");
        }

        /// <summary>Runs frames until the game quits or maxFrames have run; realTime paces them at the engine's frame time.</summary>
        public static int Run(int maxFrames, bool realTime)
        {
            var clock = Stopwatch.StartNew();
            int frames = 0;
            while (!EngineLoop.QuitRequested && frames < maxFrames)
            {
                EngineLoop.RunFrame();
                frames++;
                int ahead = (int)(frames * EngineLoop.FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (realTime && ahead > 0) Thread.Sleep(ahead);
            }
            return frames;
        }

        static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        // The game's start-up classes are added by type name, so that the host builds with whatever src holds; a class
        // that the build lacks is left out of the scene with a note.
        static Component Add(GameObject go, string typeName)
        {
            var type = Type.GetType(typeName + ", Assembly-CSharp");
            if (type != null) return go.AddComponent(type);
            Log(typeName + " is not in the build yet: left out of the scene");
            return null;
        }

        // A serialized field, set as the scene would.
        static void Set(object target, string field, object value)
        {
            for (var t = target?.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, value); return; }
            }
        }
    }
}
