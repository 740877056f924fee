// The combat's scenes, laid out as the engine would load them: the briefing interstitial, a map (its encounter layers
// with what they hold, the combat camera and the combat HUD) and the mission results launcher; and the UI prefabs that
// these screens instantiate by name, in their plainest form.
using System;
using System.Linq;
using BattleTech;
using BattleTech.Designed;
using BattleTech.Framework;
using BattleTech.Rendering;
using BattleTech.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>
        /// Interstitial_Briefing and MissionResultLauncher each hold a launcher of their screen (the Briefing, the
        /// MissionResults). A map's scene holds its encounter layers, the combat camera, and the combat HUD, which it
        /// initialises for the combat once the contract has laid out its teams and units.
        /// </summary>
        static void LayOutCombatScene(Scene scene)
        {
            CombatGameState combat = UnityGameInstance.BattleTechGame?.Combat;
            if (scene.name == "Interstitial_Briefing") LaunchModule(scene, typeof(Briefing));
            else if (scene.name == "MissionResultLauncher") LaunchModule(scene, typeof(MissionResults));
            else if (combat != null && combat.ActiveContract != null && scene.name == combat.ActiveContract.mapName) LayOutMap(combat);
        }

        // A scene's module launcher: it creates its screen once the UI manager is up.
        static void LaunchModule(Scene scene, Type module)
        {
            var go = new GameObject(module.Name + "Launcher");
            go.SetActive(false);
            var launcher = go.AddComponent<ModuleAutoLauncher>();
            Set(launcher, "spawnType", module.FullName);
            Set(launcher, "spawnImmediately", true);
            SceneManager.MoveGameObjectToScene(go, scene);
            go.SetActive(true);
        }

        /// <summary>
        /// The map's encounter layers, one for each that its terrain data names (the layer's own data loads into it
        /// when the contract picks it). Each holds a chunk with a lance spawner for each side that a contract fields: a
        /// player lance spawner for each side of the contract's own lances (the player's, a skirmish opponent's) and a
        /// lance spawner for the target team, whose lance a contract's override names; each spawner with a unit spawn
        /// point for each unit place of a lance. The layer's primary objective is to destroy the opposing lances.
        /// </summary>
        static void LayOutMap(CombatGameState combat)
        {
            var parent = new GameObject("EncounterLayerParent");
            parent.SetActive(false);
            parent.AddComponent<EncounterLayerParent>();
            parent.AddComponent<MapMetaDataExporter>();
            var sides = new[] { (TeamDefinition.Player1TeamDefinitionGuid, typeof(PlayerLanceSpawnerGameLogic)), (TeamDefinition.Player2TeamDefinitionGuid, typeof(PlayerLanceSpawnerGameLogic)), (TeamDefinition.TargetsTeamDefinitionGuid, typeof(LanceSpawnerGameLogic)) };
            foreach (EncounterLayerIdentifier identifier in combat.MapMetaData.encounterLayerIdentifierList)
            {
                var layerObject = SceneChild(parent, identifier.name);
                var layer = (EncounterLayerData)layerObject.AddComponent(typeof(EncounterLayerData).Assembly.GetType(identifier.typeName));
                layer.encounterObjectGuid = identifier.encounterLayerGuid;
                var chunk = SceneChild(layerObject, "Chunk_Lances").AddComponent<EmptyCustomChunkGameLogic>();
                chunk.encounterObjectGuid = ObjectGuid(identifier, "chunk");
                var contractObjective = layerObject.AddComponent<ContractObjectiveGameLogic>();
                contractObjective.encounterObjectGuid = ObjectGuid(identifier, "contractObjective");
                contractObjective.title = "Destroy Enemy Lance";
                for (int s = 0; s < sides.Length; s++)
                {
                    var lance = (LanceSpawnerGameLogic)SceneChild(chunk.gameObject, "Spawner_Lance" + (s + 1)).AddComponent(sides[s].Item2);
                    // A unit spawns on the centre of the hex (24 m wide, its rows 20.8 m apart, every other row half a
                    // hex aside) nearest its point: the opposing lances stand half a hex aside, so that each point lies
                    // within a hex of its own rather than on the edge between two, which it would share with the next.
                    lance.transform.position = s == 0 ? Vector3.zero : new Vector3(12f, 0f, 60f);
                    lance.encounterObjectGuid = ObjectGuid(identifier, "lance" + s);
                    lance.teamDefinitionGuid = sides[s].Item1;
                    lance.spawnMethod = SpawnUnitMethodType.InstantlyAtSpawnPoint;
                    for (int u = 0; u < 4; u++)
                    {
                        var point = SceneChild(lance.gameObject, "UnitSpawnPoint" + (u + 1)).AddComponent<UnitSpawnPointGameLogic>();
                        point.transform.localPosition = new Vector3(u * 24f, 0f, 0f);
                        point.encounterObjectGuid = ObjectGuid(identifier, "lance" + s + "unit" + u);
                    }
                    if (s == 0) continue;
                    // Each opposing side's lance is to be destroyed; one that a contract leaves empty counts as destroyed.
                    var objective = SceneChild(chunk.gameObject, "Objective_DestroyLance" + (s + 1)).AddComponent<DestroyLanceObjective>();
                    objective.encounterObjectGuid = ObjectGuid(identifier, "objective" + s);
                    objective.title = contractObjective.title;
                    objective.lanceToDestroy = new LanceSpawnerRef(lance);
                    contractObjective.objectiveRefList.Add(new ObjectiveRef(objective));
                }
                if (identifier.name == "Tutorial") LayOutTutorial(layer, identifier);
            }
            new GameObject("BlipManager").AddComponent<BlipManager>();
            var camera = new GameObject("CameraControl", typeof(Camera));
            camera.AddComponent<VisualFogOfWar>();
            camera.AddComponent<CameraControl>();
            parent.SetActive(true);
            combat.MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.OnInitializeContractComplete, message =>
            {
                UIManager.Instance.GetOrCreateUIModule<CombatHUD>().Init(combat);
                return true;
            });
        }

        /// <summary>
        /// What the map's Tutorial layer holds beside: a chunk with the dialogue of the tutorial's first slides, and the
        /// layer's trigger that, as round one begins, shows the movement prompt and those slides and holds the player's
        /// units to melee moves (the special tutorial), and the one that, as round one ends, lets them go.
        /// </summary>
        static void LayOutTutorial(EncounterLayerData layer, EncounterLayerIdentifier identifier)
        {
            var chunk = SceneChild(layer.gameObject, "Chunk_Tutorial").AddComponent<DialogueChunkGameLogic>();
            chunk.encounterObjectGuid = ObjectGuid(identifier, "tutorial");
            var slides = SceneChild(chunk.gameObject, "Dialogue_Slides1").AddComponent<DialogueGameLogic>();
            slides.encounterObjectGuid = ObjectGuid(identifier, "slides1");
            var prompt = ScriptableObject.CreateInstance<TutorialPromptResult>();
            prompt.prompt = TutorialPromptIdentifier.Movement;
            var dialog = ScriptableObject.CreateInstance<DialogResult>();
            dialog.dialogueRef = new DialogueRef(slides);
            Trigger(layer, MessageCenterMessageType.OnRoundBegin, prompt, dialog, MeleeOnly(SpecialTutorialAction.Activate));
            Trigger(layer, MessageCenterMessageType.OnRoundEnd, MeleeOnly(SpecialTutorialAction.Deactivate));
        }

        // The special tutorial that holds the player's units to melee moves, switched on or off.
        static TutorialSpecialResult MeleeOnly(SpecialTutorialAction action)
        {
            var special = ScriptableObject.CreateInstance<TutorialSpecialResult>();
            (special.id, special.action) = (SpecialTutorialIdentifier.ForceMeleeAttacks, action);
            return special;
        }

        // A layer's trigger: at the message, with no condition, its results in turn.
        static void Trigger(EncounterLayerData layer, MessageCenterMessageType message, params DesignResult[] results)
        {
            var trigger = new SmartTriggerResponse { inputMessage = message };
            trigger.conditionalbox = new DesignConditionalBox { CargoVTwo = ScriptableObject.CreateInstance<GenericCompoundConditional>() };
            foreach (DesignResult result in results) trigger.resultList.contentsBox.Add(new DesignResultBox { CargoVTwo = result });
            layer.responseGroup.triggerList.Add(trigger);
        }

        /// <summary>
        /// The debug console that the first scene holds beside DebugBridge, hidden as a player starts the game: the
        /// combat's selection handler takes no input while it shows.
        /// </summary>
        static void AddDebugConsole(GameObject debugBridge)
        {
            var console = Add(debugBridge, "ZENVORIA.DebugConsole.DebugConsole");
            var mode = console.GetType().GetField("mode");
            mode.SetValue(console, Enum.Parse(mode.FieldType, "Hidden"));
        }

        /// <summary>
        /// The UI manager's cameras, on its object in the first scene: the main UI camera, orthographic and half a
        /// screen high (the combat HUD places its in-world elements by its size), and the UI camera.
        /// </summary>
        static void AddUICameras(GameObject ui, Component manager)
        {
            foreach (var field in new[] { "mainUiCamera", "uiCamera" })
            {
                var camera = new GameObject(field, typeof(Camera)).GetComponent<Camera>();
                camera.transform.SetParent(ui.transform, false);
                camera.orthographic = true;
                camera.orthographicSize = Screen.height / 2;
                Set(manager, field, camera);
            }
        }

        /// <summary>
        /// The combat's screens, each built as UIManager builds a module without its prefab, three levels deep, with
        /// the parts that their code finds among its children.
        /// </summary>
        static void AddCombatPrefabs(Transform assets)
        {
            GameObject Prefab(string name, Type type, params Type[] with) => DeepPrefab(name, type, assets, 3, with);
            // The briefing's start button holds the button and its label.
            var briefing = Prefab("uixPrfPanl_missionLoadScreen", typeof(Briefing));
            var startButton = Hold(briefing.GetComponent<Briefing>(), "startButtonHolder", typeof(HBSDOTweenButton), 2)[0];
            Part(startButton.transform.parent.gameObject, "label", typeof(BattleTech.UI.TMProWrapper.LocalizableText), 1);
            Part(briefing, "objectivesList", typeof(CombatHUDObjectivesList), 3);
            // A contract's difficulty shows on five pips.
            DifficultyPips(briefing);

            // The combat HUD: its trays and weapon panel, each holder with the part that it holds.
            var hud = Prefab("uixPrfPanl_HUD", typeof(CombatHUD));
            var mechTray = Part(hud, "MechTray", typeof(CombatHUDMechTray), 3, typeof(CanvasGroup));
            Part(mechTray.gameObject, "StatusPanel", typeof(CombatHUDStatusPanel), 3);
            Hold(mechTray, "HeatMeterHolder", typeof(CombatHUDHeatMeter), 3);
            var mechWarriorTray = Part(hud, "MechWarriorTray", typeof(CombatHUDMechwarriorTray), 3);
            foreach (var portrait in Hold(mechWarriorTray, "PortraitHolders", typeof(CombatHUDPortrait), 3))
            {
                // The pilot's status lists its four skills and its passive abilities, each on an item of its own.
                foreach (CombatHUDMWStatus status in Hold(portrait, "MWStatusHolder", typeof(CombatHUDMWStatus), 3))
                    foreach (var list in new[] { status.MWStatsList, status.PassivesList })
                        for (int i = 0; i < 4; i++) Part(list.gameObject, "item" + i, typeof(CombatHUDStatusStackItem), 2);
                Hold(portrait, "inspireButtonHolder", typeof(CombatHUDInspireButton), 3);
                Part(portrait.gameObject, "health", typeof(CombatHUDLifeBarPips), 2);
                Part(((CombatHUDPortrait)portrait).initiativeOverlay.gameObject, "text", typeof(BattleTech.UI.TMProWrapper.LocalizableText), 1);
            }
            Hold(mechWarriorTray, "ActionButtonHolders", typeof(CombatHUDActionButton), 3, 11);
            foreach (var holder in new[] { "MeleeButtonHolder", "DFAButtonHolder", "CommandButtonHolder", "EquipmentButtonHolder", "RestartButtonHolder" })
                Hold(mechWarriorTray, holder, typeof(CombatHUDActionButton), 3);
            var moraleBar = Part(mechWarriorTray.gameObject, "MoraleBar", typeof(CombatHUDMoraleBar), 3);
            FloatieStack(moraleBar.gameObject);
            // The weapon panel's slots, each under a holder of its own: four for weapons, one for melee, one for DFA.
            var weaponPanel = Part(hud, "WeaponPanel", typeof(CombatHUDWeaponPanel), 3, typeof(CanvasGroup));
            foreach (var slotType in new[] { CombatHUDWeaponSlot.WeaponSlotType.Normal, CombatHUDWeaponSlot.WeaponSlotType.Normal, CombatHUDWeaponSlot.WeaponSlotType.Normal, CombatHUDWeaponSlot.WeaponSlotType.Normal, CombatHUDWeaponSlot.WeaponSlotType.Melee, CombatHUDWeaponSlot.WeaponSlotType.DFA })
                ((CombatHUDWeaponSlot)Part(Part(weaponPanel.gameObject, "WeaponSlotHolder", typeof(RectTransform), 0).gameObject, "WeaponSlot", typeof(CombatHUDWeaponSlot), 3)).weaponSlotType = slotType;
            // The phase track: a bar for each of the five phases with its icons, a column for each team that a combat
            // may hold, and the turn events' icons.
            var phaseTrack = Prefab("uixPrfPanl_phaseTrack", typeof(CombatHUDPhaseTrack)).GetComponent<CombatHUDPhaseTrack>();
            foreach (var bar in Hold(phaseTrack, "phaseBarHolders", typeof(CombatHUDPhaseBar), 2, 5))
            {
                var icons = (CombatHUDPhaseIcons)Part(bar.gameObject, "icons", typeof(CombatHUDPhaseIcons), 0);
                icons.teamColumns = Enumerable.Range(0, TeamDefinition.FullTeamDefinitionGuidNames.Count).Select(i => Part(icons.gameObject, "teamColumn" + i, typeof(RectTransform), 0).gameObject).ToArray();
            }
            Hold(phaseTrack, "turnEventBarHolders", typeof(CombatHUDPhaseIcons), 2, 5);
            phaseTrack.yourTurnGraphic = (Graphic)Part(phaseTrack.gameObject, "yourTurnGraphic", typeof(Image), 0);
            var attackModes = Prefab("uixPrfPanl_attackModeSelector", typeof(CombatHUDAttackModeSelector), typeof(HBSDOTweenButton)).GetComponent<CombatHUDAttackModeSelector>();
            Hold(attackModes, "overheatWarning", typeof(CanvasGroup), 0);
            Hold(attackModes, "shutdownWarning", typeof(CanvasGroup), 0);
            Part(Prefab("uixPrfPanl_TurnTransition", typeof(TurnEventNotification)), "logo", typeof(CombatHUDTeamLogoDisplay), 2);
            Part(Prefab("CombatDebugHUD", typeof(CombatDebugHUD)), "DamageLocation", typeof(CombatDebugHUDDamageLocation), 2);
            // The elements that the HUD instantiates by name: phase icons, in-world flags, floaties and indicators.
            foreach (var element in new[] { typeof(CombatHUDIconTracker), typeof(CombatHUDWeaponTickMarks), typeof(CombatHUDFloatieAnchor) })
                Prefab(UIModule.GetPrefabName(element), element, typeof(Canvas));
            var numFlag = Prefab(UIModule.GetPrefabName(typeof(CombatHUDNumFlagHex)), typeof(CombatHUDNumFlagHex), typeof(Canvas));
            Part(numFlag, "ActorInfo", typeof(CombatHUDActorInfo), 2);
            Part(numFlag, "ObjectiveDisplay", typeof(CombatHUDObjectiveDisplay), 2);
            FloatieStack(Prefab(UIModule.GetPrefabName(typeof(CombatHUDFloatieStackActor)), typeof(CombatHUDFloatieStackActor), typeof(Canvas)));
            var aura = Prefab(CombatAuraReticle.PrefabName, typeof(CombatAuraReticle)).GetComponent<CombatAuraReticle>();
            Hold(aura, "auraRangeHolder", typeof(BTUIDecal), 1);
            Hold(aura, "activeProbeRangeHolder", typeof(BTUIDecal), 1);
            // The attack direction indicator's arcs, each with the renderer whose material it colours.
            var indicator = Prefab("AttackDirectionIndicator", typeof(AttackDirectionIndicator)).GetComponent<AttackDirectionIndicator>();
            foreach (var arcs in new[] { "FrontArcHolders", "LeftArcHolders", "RightArcHolders", "RearArcHolders" })
                foreach (MeshRenderer arc in Hold(indicator, arcs, typeof(MeshRenderer), 0))
                    arc.sharedMaterial = new Material(Shader.Find("UI/Default"));
            Prefab("FloatiePrefab", typeof(CombatHUDFloatie));
            // The tutorial's prompt panel, with its own button's animation beside it, and the tutorial's slides, two on each popup.
            Prefab(UIModule.GetPrefabName(typeof(CombatHUDTutorialPanel)), typeof(CombatHUDTutorialPanel), typeof(HBSDOTweenButton));
            foreach (var slides in new[] { typeof(Story2TutorialPopup1), typeof(Story2TutorialPopup2), typeof(Story2TutorialPopup3), typeof(Story2TutorialPopup4) })
            {
                var popup = Prefab(UIModule.GetPrefabName(slides), slides);
                Set(popup.GetComponent<SimpleMultiSlideTutorialPopup>(), "TutorialSlides", Enumerable.Range(0, 2).Select(i => Part(popup, "slide" + i, typeof(RectTransform), 0).gameObject).ToList());
            }
            // The skirmish's after-action screen: a status widget for each unit of a lance, each listing its unit's loadout.
            Prefab("uixPrfPanl_LC_MechLoadoutItem", typeof(LanceMechEquipmentListItem));
            var skirmishResults = Prefab("uixPrfScrn_AA_SkirmishAAR-Screen", typeof(AAR_SkirmishResult_Screen));
            PartList(skirmishResults.GetComponent<AAR_SkirmishResult_Screen>(), "UnitWidgets", typeof(AAR_UnitStatusWidget), 4, 3);
            // A career contract's after-action screens: a faction's reputation bar on the contract's results, the lance's
            // status widgets.
            Prefab("uixPrfWidget_AAR_FactionRepBarAndIcon", typeof(SGReputationWidget_Simple));
            Prefab("uixPrfPanl_SIM_objective-element", typeof(AAR_ObjectiveListItem));
            var unitsResults = Prefab("uixPrfScrn_AA_unitStatusReport-Screen", typeof(AAR_UnitsResult_Screen));
            PartList(unitsResults.GetComponent<AAR_UnitsResult_Screen>(), "UnitWidgets", typeof(AAR_UnitStatusWidget), 4, 3);
            // A unit's widget stamps an image in its kill grid for each mech and each vehicle that the unit destroyed.
            foreach (var stamp in new[] { "uixPrfIcon_AA_mechKillStamp", "uixPrfIcon_AA_vehicleKillStamp" }) Prefab(stamp, typeof(Image));
            // The targeting computer and the called shot popup show a mech's armor too.
            var targeting = Prefab(UIModule.GetPrefabName(typeof(CombatHUDTargetingComputer)), typeof(CombatHUDTargetingComputer));
            var calledShot = Prefab(UIModule.GetPrefabName(typeof(CombatHUDCalledShotPopUp)), typeof(CombatHUDCalledShotPopUp));
            foreach (var screen in new[] { hud, skirmishResults, unitsResults, targeting, calledShot }) ArmorReadouts(screen);
            CalledShotParts(calledShot.GetComponent<CombatHUDCalledShotPopUp>());
            // The salvage screen: its selection's inventory list reaches a level deeper, to its filters.
            SalvageSlots(DeepPrefab("uixPrfScrn_AA_Salvage-Screen", typeof(AAR_SalvageScreen), assets, 4));
            AddModelPrefabs(assets);
        }

        // A module built as UIManager builds one without its prefab, to the depth its code reaches, with the components
        // beside it, and registered under its name.
        static GameObject DeepPrefab(string name, Type type, Transform assets, int depth, params Type[] with)
        {
            var go = UIManager.BuildWithoutPrefab(name, type, assets, depth);
            foreach (var beside in with) go.AddComponent(beside);
            Resources.Add(name, go);
            return go;
        }

        // A stack of floaties, with the one item that it copies for each, which shows its tooltip.
        static void FloatieStack(GameObject owner) => Part(Part(Part(owner, "floaties", typeof(CombatHUDFloatieStack), 2).gameObject, "floatie",
            typeof(CombatHUDStatusStackItem), 2).gameObject, "toolTip", typeof(CombatHUDTooltipHoverElement), 1);

        // Each holder object that the owner's field names (count of them, for an array, when given) gets a child with
        // the part that the code finds in it.
        static Component[] Hold(Component owner, string field, Type type, int depth, int count = 0)
        {
            var f = owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            if (count > 0) f.SetValue(owner, Enumerable.Range(0, count).Select(i => Part(owner.gameObject, field + i, typeof(RectTransform), 0).gameObject).ToArray());
            var holders = f.GetValue(owner) as GameObject[] ?? new[] { (GameObject)f.GetValue(owner) };
            return holders.Select(holder => Part(holder, type.Name, type, depth)).ToArray();
        }

        // A mech's armor readouts (each readout of the screen): an image for each of a mech's eight locations, front and rear.
        static void ArmorReadouts(GameObject screen)
        {
            foreach (var readout in screen.GetComponentsInChildren<HUDMechArmorReadout>(true))
                foreach (var field in new[] { "Structure", "Armor", "ArmorOutline", "StructureRear", "ArmorRear", "ArmorOutlineRear" })
                    typeof(HUDMechArmorReadout).GetField(field).SetValue(readout, Enumerable.Range(0, 8).Select(i => (SVGImporter.SVGImage)Part(readout.gameObject, field + i, typeof(SVGImporter.SVGImage), 1)).ToArray());
        }

        // The called shot popup: a reticle for each of a mech's eight locations and a vehicle's five, each on a marker of
        // its own, with its percentage and its highlight; on its mech readout a hover for each location, front and rear,
        // which picks it. Its readouts have no summary bars (nothing initialises them), as the HUD's have none.
        static void CalledShotParts(CombatHUDCalledShotPopUp popup)
        {
            foreach (var (field, count) in new[] { ("ShownTargetReticles", 8), ("ShownVTargetReticles", 5) })
                typeof(CombatHUDCalledShotPopUp).GetField(field).SetValue(popup, Enumerable.Range(0, count).Select(i =>
                {
                    var reticle = Part(Part(popup.gameObject, field + i, typeof(RectTransform), 0).gameObject, "reticle", typeof(BattleTech.UI.TMProWrapper.LocalizableText), 0).gameObject;
                    Part(reticle, "highlight", typeof(SVGImporter.SVGImage), 0);
                    return reticle;
                }).ToArray());
            for (int i = 0; i < 16; i++)
            {
                var hover = (CombatHUDMechTrayArmorHover)Part(popup.MechArmorDisplay.gameObject, "ArmorHover" + i, typeof(CombatHUDMechTrayArmorHover), 0);
                hover.chassisIndex = i % 8;
                hover.isRearArmor = i >= 8;
            }
            foreach (var readout in popup.GetComponentsInChildren<HUDArmorReadout>(true))
            {
                UnityEngine.Object.DestroyImmediate(readout.ArmorBar.gameObject);
                UnityEngine.Object.DestroyImmediate(readout.StructureBar.gameObject);
                readout.ArmorBar = null;
                readout.StructureBar = null;
            }
        }

        // A serialized list of parts, count of them, each on a child of the owner.
        static void PartList(Component owner, string field, Type type, int count, int depth, params Type[] with)
        {
            var f = owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            var list = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
            for (int i = 0; i < count; i++) list.Add(Part(owner.gameObject, field + i, type, depth, with));
            f.SetValue(owner, list);
        }

        /// <summary>
        /// The models and effects that the manifest names as prefabs, as plain placeholders: a mech's model is a
        /// representation with every part that it names (each a child with a renderer), a weapon's model a weapon
        /// representation whose fire point, from which a melee or death-from-above blow is dealt, is the model itself,
        /// anything else an empty object.
        /// </summary>
        static void AddModelPrefabs(Transform assets)
        {
            foreach (var entry in UnityGameInstance.BattleTechGame.DataManager.ResourceLocator.AllEntriesOfResource(BattleTechResourceType.Prefab))
            {
                var prefab = new GameObject(entry.Id);
                prefab.transform.SetParent(assets, false);
                if (entry.Id.StartsWith("chrPrfMech_"))
                {
                    prefab.AddComponent<Animator>();
                    prefab.AddComponent<CapsuleCollider>();
                    prefab.AddComponent<PropertyBlockManager>();
                    prefab.AddComponent<MechEdgeSelection>();
                    var rep = prefab.AddComponent<MechRepresentation>();
                    for (Type t = typeof(MechRepresentation); t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (var f in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
                        {
                            bool part = f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform) || f.FieldType == typeof(CapsuleCollider);
                            if (!part || f.Name.StartsWith("this") || f.Name == "parentTransform") continue;
                            GameObject go = SceneChild(prefab, f.Name);
                            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("BattleTech Mech Standard"));
                            f.SetValue(rep, f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(Transform) ? go.transform : go.AddComponent<CapsuleCollider>());
                        }
                }
                else if (entry.Id.StartsWith("chrPrfWeap_")) prefab.AddComponent<WeaponRepresentation>().vfxTransforms = new[] { prefab.transform };
                // The manifest's path under Resources, without the extension, is the name it loads by.
                string path = entry.FilePath.Replace('\\', '/');
                int at = path.IndexOf("Resources/");
                Resources.Add(System.IO.Path.ChangeExtension(at < 0 ? path : path.Substring(at + 10), null), prefab);
            }
        }

        // A part that the code finds among an object's children (a module's, under its representation): a child of its own,
        // filled as UIManager fills a module.
        static Component Part(GameObject owner, string name, Type type, int depth, params Type[] with)
        {
            var child = new GameObject(name, with.Prepend(typeof(RectTransform)).ToArray());
            child.transform.SetParent(UIManager.PartsParent(owner.transform), false);
            var part = child.GetComponent(type) ?? child.AddComponent(type);
            if (depth > 0) UIManager.FillLookups(part, depth);
            return part;
        }

        // The layer's objects' ids: the layer's own id with the object's place in it.
        static string ObjectGuid(EncounterLayerIdentifier layer, string place) => layer.encounterLayerGuid + "-" + place;

        static GameObject SceneChild(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
