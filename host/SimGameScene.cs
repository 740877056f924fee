// The host's layout of the sim game: what the "SimGame" scene holds, as the game's code finds it.
using System;
using System.Linq;
using BattleTech;
using BattleTech.UI;
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>The sim game's UI prefabs that need more than UIManager's plainest build.</summary>
        static void AddSimGamePrefabs(Transform assets)
        {
            // The difficulty screen's fixed controls, each bound to the start-only setting of the id it names.
            var difficulty = UIManager.BuildWithoutPrefab("uixPrfPanl_STG_difficultyModule", typeof(SimGameDifficultySettingsModule), assets);
            foreach (var id in new[] { ("ironManModeId", "diff_ironman"), ("randomMechId", "diff_randomMechs"), ("autoEquipMechsId", "diff_autoEquip"), ("mechPartsReqId", "diff_mechParts"), ("skipPrologueId", "diff_skipPrologue") })
                Set(difficulty.GetComponent<SimGameDifficultySettingsModule>(), id.Item1, id.Item2);
            Resources.Add(difficulty.name, difficulty);
            // Screens whose code reaches parts of parts of parts.
            foreach (var module in new[] { typeof(SGLeftNavDrawer), typeof(SGLocationDrawer), typeof(SGContractsWidget) }) SimScreen(module, assets, 4);
            // The negotiation's pay and salvage sliders share a budget of a hundred points.
            var contracts = Resources.Load<GameObject>(UIModule.GetPrefabName(typeof(SGContractsWidget))).GetComponent<SGContractsWidget>();
            foreach (var slider in new[] { "NegPaymentSlider", "NegSalvageSlider" }) Set(Get<ZENVORIASliderInput>(contracts, slider), "valueMax", 100f);
            // The lance configurator's confirm button holds its label, by which the panel finds it; it deploys (or saves) the lance.
            var lance = SimScreen(typeof(LanceConfiguratorPanel), assets, 2).GetComponent<LanceConfiguratorPanel>();
            var confirm = RectChild(UIManager.PartsParent(lance).gameObject, "confirmButton", typeof(ZENVORIAButton)).GetComponent<ZENVORIAButton>();
            Get<Component>(lance, "confirmBtnText").transform.SetParent(confirm.transform, false);
            PrefabCalls.Join(confirm, lance, "OnConfirmClicked");
            // The left nav's room buttons: the room each leads to, and the menus that its flyouts open there.
            var rooms = Resources.Load<GameObject>(UIModule.GetPrefabName(typeof(SGLeftNavDrawer))).GetComponentInChildren<SGNavigationList>(true);
            foreach (var (field, room, menus) in new (string, DropshipLocation, (DropshipMenuType, string)[])[]
            {
                ("argoButton", DropshipLocation.SHIP, new (DropshipMenuType, string)[0]),
                ("navigationButton", DropshipLocation.NAVIGATION, new[] { (DropshipMenuType.Navigation, "Star Map") }),
                ("cmdCenterButton", DropshipLocation.CMD_CENTER, new[] { (DropshipMenuType.Contract, "Contracts") }),
                ("mechBayButton", DropshipLocation.MECH_BAY, new[] { (DropshipMenuType.MechBay, "Mech Bay") }),
                ("barracksButton", DropshipLocation.BARRACKS, new[] { (DropshipMenuType.Mechwarrior, "MechWarriors"), (DropshipMenuType.MemorialWall, "Memorial Wall") }),
                ("captainQuartersButton", DropshipLocation.CPT_QUARTER, new[] { (DropshipMenuType.Breakdown, "Finances"), (DropshipMenuType.Reputation, "Reputation"), (DropshipMenuType.CharCustomization, "Heraldry") }),
                ("engineeringButton", DropshipLocation.ENGINEERING, new[] { (DropshipMenuType.ShipUpgrade, "Ship Upgrades") }),
            })
            {
                var button = Get<SGNavigationButton>(rooms, field);
                Set(button, "id", room);
                Set(button, "flyoutMenuTypes", menus.Select(m => m.Item1).ToList());
                Set(button, "flyoutLabels", menus.Select(m => m.Item2).ToList());
                PartList(button, "FlyoutButtonList", typeof(SGNavFlyoutButton), 4, 1);
            }
            foreach (var module in new[] { typeof(HeraldryCreatorPanel), typeof(SG_HiringHall_Screen), typeof(SGBarracksWidget) }) SimScreen(module, assets, 3);
            // The memorial wall, deep enough that its list's row template holds the parts that a fallen pilot's row shows; its
            // detail panel's Details opens the popup of the pilot's full record, whose tag view has its grid.
            var wall = SimScreen(typeof(SGMemorialWallWidget), assets, 3).GetComponent<SGMemorialWallWidget>();
            PrefabCalls.Join(Get<HBSDOTweenButton>(Get<SGMemorialWallDetailPanel>(wall, "detailPanel"), "detailsButton"), wall, "GenerateButtonEvent", "Details");
            SimScreen(typeof(SGMemorialWallAdditionalDetailsPanel), assets, 2);

            // The captain's quarters show the morale and cost of each expenditure level.
            var status = SimScreen(typeof(SGCaptainsQuartersStatusScreen), assets, 2).GetComponent<SGCaptainsQuartersStatusScreen>();
            foreach (var field in new[] { "ExpenditureLvlBtnMoraleFields", "ExpenditureLvlBtnCostFields" }) PartList(status, field, typeof(BattleTech.UI.TMProWrapper.LocalizableText), 5, 1);
            var budget = Get<ZENVORIARadioSet>(status, "BudgetingSelectionButtonSet");
            for (int i = 0; i < 5; i++) RectChild(budget.gameObject, "level" + i, typeof(ZENVORIAToggle)).GetComponent<ZENVORIAToggle>().SetParent(budget);
            // The report's Next lies in its first page's summary, its Accept in the budget page's section.
            Under(status, "FinancialSummary", "NextButton");
            Under(status, "BudgetingSelectionSection", "AcceptButton");
            // The reputation screen's faction widgets, deep enough that their icons hold their levels' images.
            SimScreen(typeof(SGCaptainsQuartersReputationScreen), assets, 3);
            // Elements that the screens instantiate by prefab name.
            foreach (var element in new[] { ("uixPrfPanl_captainsQuarters_quarterlyReportLineItem-element", typeof(SGKeyValueView)), ("uixPrfPanl_SIM_contract-Element", typeof(SGContractsListItem)) })
                SimPrefab(element.Item1, element.Item2, assets, 2);
            // The simulated battle offers each outcome on a button of its own.
            var outcomes = new System.Collections.Generic.List<SimGameBattleSimulator.Results> { SimGameBattleSimulator.Results.Complete_Success,
                SimGameBattleSimulator.Results.Partial_Success, SimGameBattleSimulator.Results.Good_Faith_Retreat, SimGameBattleSimulator.Results.Failure, SimGameBattleSimulator.Results.Catastrophe };
            var battle = SimScreen(typeof(SGSimBattleWidget), assets, 2);
            Set(battle.GetComponent<SGSimBattleWidget>(), "resultList", outcomes);
            PartList(battle.GetComponent<SGSimBattleWidget>(), "buttonList", typeof(SGSimBattleButton), outcomes.Count, 1);
            foreach (var button in battle.GetComponentsInChildren<SGSimBattleButton>(true))
            {
                (Get<System.Collections.Generic.List<SimGameBattleSimulator.Results>>(button, "resultList")).AddRange(outcomes);
                Set(button, "resultSprites", new System.Collections.Generic.List<Sprite>(new Sprite[outcomes.Count]));
            }
            // Character creation waits, inactive, until a new commander is made.
            SimScreen(typeof(SGCharacterCreationWidget), assets, 2).SetActive(false);
            // What a screen is told when it opens its prefab holds none of: the new campaign's popup its main menu.
            var newGame = SimScreen(typeof(NewGamePopup), assets, 2).GetComponent<NewGamePopup>();
            Drop(newGame.MainMenuInstance, newGame);
            newGame.MainMenuInstance = null;
            // The time control's seven day pips, each fading in by its tween.
            var time = SimScreen(typeof(SGTimePlayPause), assets, 2).GetComponent<SGTimePlayPause>();
            PartList(time, "DayPips", typeof(DG.Tweening.DOTweenAnimation), 7, 1, typeof(CanvasGroup));
            foreach (var pip in Get<System.Collections.Generic.List<DG.Tweening.DOTweenAnimation>>(time, "DayPips"))
                (pip.id, pip.target, pip.animationType, pip.endValueFloat, pip.autoPlay) = ("fadeIn", pip.GetComponent<CanvasGroup>(), DG.Tweening.Core.DOTweenAnimationType.Fade, 1f, false);
            // Its Launch Contract holds the button that Enter clicks.
            RectChild(Get<GameObject>(time, "LaunchContractButton"), "button", typeof(ZENVORIAButton));
            // Its toasts (a work order done, say): three items that its floaty stack recycles.
            for (int i = 0; i < 3; i++) Part(Get<SGTimeFloatyStack>(time, "eventFloatyToasts").gameObject, "toast" + i, typeof(CombatHUDStatusStackItem), 1);
            // A notification shows and hides by its activation button's state (Enabled, Disabled), each with its tween: the
            // hide's end dismisses it, so that it is pooled and the next one shows.
            var note = SimScreen(typeof(PauseNotification), assets, 2).GetComponent<PauseNotification>();
            var activation = Get<ZENVORIAButton>(note, "activationButton").gameObject;
            UnityEngine.Object.DestroyImmediate(activation.GetComponent<ZENVORIAButton>());
            var states = activation.AddComponent<HBSDOTweenButton>();
            Set(note, "activationButton", states);
            Set(states, "tweenObjects", new System.Collections.Generic.List<GameObject> { activation });
            foreach (var state in new[] { ButtonState.Enabled, ButtonState.Disabled })
            {
                var tween = activation.AddComponent<DG.Tweening.DOTweenAnimation>();
                (tween.isZENVORIAButton, tween.buttonState, tween.duration, tween.onComplete) = (true, state, 0.3f, new UnityEngine.Events.UnityEvent());
                if (state == ButtonState.Disabled) PrefabCalls.Join(tween, note, "OnNotificationDismissed");
            }
            // The save toast's states, each a tween that it finds by id.
            var toast = SimScreen(typeof(SGSaveToast), assets, 2);
            var group = toast.AddComponent<CanvasGroup>();
            foreach (var state in new[] { ("Enabled", 1f), ("Disabled", 0.5f), ("Unavailable", 0f), ("Invisible", 0f) })
            {
                var tween = toast.AddComponent<DG.Tweening.DOTweenAnimation>();
                (tween.id, tween.target, tween.animationType, tween.endValueFloat, tween.autoPlay) = (state.Item1, group, DG.Tweening.Core.DOTweenAnimationType.Fade, state.Item2, false);
            }
            // A list's template row, which the list copies for each item, holds the parts that each copy fills.
            foreach (var prefab in Resources.LoadAll<GameObject>(""))
                foreach (var row in prefab.GetComponentsInChildren<InventoryItemElement>(true)) UIManager.FillLookups(row, 1);
            // The default paint swatches that a paint scheme without its own layers loads by name: plain white.
            for (int i = 0; i < 3; i++)
            {
                var swatch = ScriptableObject.CreateInstance<BattleTech.Rendering.MechCustomization.ColorSwatch>();
                swatch.paintLayer = new BattleTech.Rendering.MechCustomization.PaintLayer();
                Resources.Add("Swatches/Default" + i, swatch);
            }
            // The heraldry's colours: swatches tagged "Heraldry", each a colour of its own, under the names that the manifest gives them.
            foreach (var (name, color) in new[] { ("Heraldry_Red", Color.red), ("Heraldry_Blue", Color.blue), ("Heraldry_Gold", new Color(1f, 0.8f, 0f)), ("Heraldry_Black", Color.black) })
            {
                var swatch = ScriptableObject.CreateInstance<BattleTech.Rendering.MechCustomization.ColorSwatch>();
                (swatch.name, swatch.paintLayer) = (name, new BattleTech.Rendering.MechCustomization.PaintLayer(color, 0f, 0f));
                swatch.swatchTags.Add("Heraldry");
                Resources.Add("Swatches/" + name, swatch);
            }
            // The heraldry's crest picker lists each crest on an element of its own.
            SimPrefab("uixPrfPanl_crestItem-Element", typeof(HeraldryCrestElement), assets, 2);
        }

        /// <summary>
        /// A sim game screen's prefab, registered under its module's prefab name: built as UIManager builds a module without
        /// its prefab, to the depth its code reaches, with the five pips that each difficulty indicator fills.
        /// </summary>
        static GameObject SimScreen(Type module, Transform assets, int depth) => SimPrefab(UIModule.GetPrefabName(module), module, assets, depth);

        static GameObject SimPrefab(string name, Type type, Transform assets, int depth)
        {
            var screen = UIManager.BuildWithoutPrefab(name, type, assets, depth);
            DifficultyPips(screen);
            // A tag view lays its tags out on a grid, each a copy of its tag's text.
            foreach (var tags in screen.GetComponentsInChildren<ZENVORIATagView>(true))
            {
                UIManager.FillLookups(tags, 1);
                Set(tags, "layoutGroup", RectChild(tags.gameObject, "grid", typeof(UnityEngine.UI.GridLayoutGroup)).GetComponent<UnityEngine.UI.GridLayoutGroup>());
                Get<GameObject>(tags, "tagPrefab").AddComponent<BattleTech.UI.TMProWrapper.LocalizableText>();
            }
            // A pilot's four skills, ten pips each.
            foreach (var advancement in screen.GetComponentsInChildren<SGBarracksAdvancementPanel>(true))
                foreach (var skill in new[] { "pilotPips", "gunPips", "tacPips", "gutPips" }) PartList(advancement, skill, typeof(SGBarracksSkillPip), 10, 1);
            // A scroll selector finds its content by path under its root.
            foreach (var selector in screen.GetComponentsInChildren<HorizontalScrollSelector>(true))
            {
                if (selector.contentRoot == null) UIManager.FillLookups(selector, 1);
                var content = ScrollContent(selector.contentRoot.gameObject);
                // A colour selector recolours its five slots around the selected colour, each by its swatch's image.
                if (selector is HorizontalScrollSelectorColor)
                    for (int i = 0; i < 5; i++) RectChild(RectChild(content, "slot" + i), "swatch", typeof(UnityEngine.UI.Image), typeof(UIColorRefTracker));
            }
            Resources.Add(name, screen);
            return screen;
        }

        // The five pips that each difficulty indicator of a screen fills.
        static void DifficultyPips(GameObject screen)
        {
            foreach (var indicator in screen.GetComponentsInChildren<SGDifficultyIndicatorWidget>(true))
                PartList(indicator, "pips", typeof(UIColorRefTracker), 5, 1, typeof(SVGImporter.SVGImage));
        }

        // The content that a scroll selector finds by path under its root.
        static GameObject ScrollContent(GameObject root, params Type[] with) => RectChild(RectChild(RectChild(root, "Scroll View"), "Viewport"), "Content", with);

        // A serialized field, read as the scene holds it.
        static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(target);

        // A part built for a screen that the screen is handed at run time instead; one lent by a registered prefab stays.
        static void Drop(Component part, Component screen)
        {
            if (part != null && part.transform.IsChildOf(screen.transform)) UnityEngine.Object.DestroyImmediate(part.gameObject);
        }

        static GameObject RectChild(GameObject parent, string name, params Type[] components)
        {
            var child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(parent.transform, false);
            foreach (var component in components) child.AddComponent(component);
            return child;
        }

        static readonly (DropshipLocation, SimGameState.SimGameCharacterType)[] RoomScreens =
        {
            (DropshipLocation.NAVIGATION, SimGameState.SimGameCharacterType.NAVSCREEN), (DropshipLocation.CMD_CENTER, SimGameState.SimGameCharacterType.CONTRACTS),
            (DropshipLocation.MECH_BAY, SimGameState.SimGameCharacterType.MECHLAB), (DropshipLocation.BARRACKS, SimGameState.SimGameCharacterType.MECHWARRIORS),
            (DropshipLocation.BARRACKS, SimGameState.SimGameCharacterType.MEMORIAL), (DropshipLocation.CPT_QUARTER, SimGameState.SimGameCharacterType.BREAKDOWN),
            (DropshipLocation.CPT_QUARTER, SimGameState.SimGameCharacterType.HERALDRY), (DropshipLocation.ENGINEERING, SimGameState.SimGameCharacterType.ARGOUPGRADE),
        };

        /// <summary>
        /// The "SimGame" scene: the ship's camera controller and its space controller, which the UX creator finds,
        /// and the SimGameUXCreator, which builds the rooms, the star map and the popups when it wakes.
        /// </summary>
        static void LayOutSimGame()
        {
            // The ship's camera carries the post-processing that the camera controller sets; the two controllers
            // point at each other, and the rest of what they read is filled as UIManager fills a module.
            var camera = Root("SimGameCamera");
            camera.AddComponent<Camera>();
            camera.AddComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>();
            camera.AddComponent<BattleTech.Rendering.BTPostProcess>();
            camera.AddComponent<BattleTech.Rendering.BTCustomRenderer>();
            camera.AddComponent<BattleTech.Rendering.GlobalAdjustments>();
            var cameraController = camera.AddComponent<BattleTech.SimGameCameraController>();
            var space = Root("SimGameSpace");
            var spaceController = space.AddComponent<BattleTech.SimGameSpaceController>();
            cameraController.simCamera = camera.GetComponent<Camera>();
            cameraController.spaceController = spaceController;
            // A room for each place aboard, the camera's stand in each: the same rooms on either ship.
            var rooms = Root("Rooms");
            var places = new System.Collections.Generic.List<DropshipLocation>();
            var roomComponents = new System.Collections.Generic.List<BattleTech.SimGameRoom>();
            foreach (DropshipLocation place in Enum.GetValues(typeof(DropshipLocation)))
            {
                if (place == DropshipLocation.UNKNOWN || (place & (place - 1)) != 0) continue;
                var room = RectChild(rooms, place.ToString(), typeof(BattleTech.SimGameRoom)).GetComponent<BattleTech.SimGameRoom>();
                // The camera's two stands in the room: over the room, and at its work (the bay's mech, the star map).
                room.cameraPositions = room.cameraPositions1 = room.cameraPositions2 = new[] { RectChild(room.gameObject, "camera").transform, RectChild(room.gameObject, "work").transform };
                (room.dofFocus, room.useDOF) = (new Transform[2], new bool[2]);
                // The room's screens, which a click opens.
                foreach (var screen in RoomScreens.Where(r => r.Item1 == place))
                    RectChild(room.gameObject, screen.Item2.ToString(), typeof(SimGameCharacter)).GetComponent<SimGameCharacter>().character = screen.Item2;
                places.Add(place);
                roomComponents.Add(room);
            }
            cameraController.simGameRoomPrefabs = cameraController.leopardRoomPrefabs = roomComponents.ToArray();
            Set(cameraController, "simGameRooms", places);
            Set(cameraController, "simGameLeopardRooms", places);
            UIManager.FillLookups(cameraController, 3);
            // No mech stands in the bay's preview yet.
            Drop(cameraController.mechPreview, cameraController);
            cameraController.mechPreview = null;
            spaceController.spinUpMaterial = new Material((Shader)null);
            // Space is seen through a camera of its own, faded as the ship's camera is.
            spaceController.spaceCamera = RectChild(space, "SpaceCamera", typeof(Camera), typeof(BattleTech.Rendering.BTPostProcess)).GetComponent<Camera>();
            UIManager.FillLookups(spaceController, 3);
            // The rooms' light and mood.
            var mood = Root("MoodController");
            mood.AddComponent<BattleTech.Rendering.Mood.MoodController>();
            var creator = Root("SimGameUXCreator");
            creator.AddComponent<SimGameUXCreator>();
            foreach (var root in new[] { rooms, camera, space, mood, creator }) root.SetActive(true);
        }
    }
}
