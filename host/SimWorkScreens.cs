// The host's plainest prefabs of the sim game's mech bay, its placement popup, the rows of work orders and the lab's receipt, the event
// popup, the conversation panel, the flashpoint screens, the engineering screen's upgrade elements and the career's end
// score and tracker, and what the mech lab's prefab needs in the sim game.
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>
        /// The sim game's mech bay, built as UIManager builds a module without its prefab, deep enough that its rows hold
        /// their mech cards and drop slots with the parts they show; so is the popup that places a new mech. Its mech's armor readout is the outline alone: the
        /// summary bars of armor and structure are the combat HUD's. The bay opens its mech lab when asked: none is open
        /// in the prefab. The paint selectors of the bay and of the lab find their options, texts, under their content root.
        /// </summary>
        static void AddSimWorkPrefabs(Transform assets)
        {
            var bay = BattleTech.UI.UIManager.BuildWithoutPrefab("uixPrfPanl_SIM_mechBay-Screen", typeof(BattleTech.UI.MechBayPanel), assets, 4);
            // The popup that places a new mech when no bay is free shows the same rows.
            var placement = BattleTech.UI.UIManager.BuildWithoutPrefab("uixPrfPanl_SIM_mechPlacementPopup", typeof(BattleTech.UI.MechPlacementPopup), assets, 4);
            foreach (var readout in bay.GetComponentsInChildren<BattleTech.UI.HUDArmorReadout>(true).Concat(placement.GetComponentsInChildren<BattleTech.UI.HUDArmorReadout>(true)))
            {
                Object.DestroyImmediate(readout.ArmorBar.gameObject);
                Object.DestroyImmediate(readout.StructureBar.gameObject);
                readout.ArmorBar = null;
                readout.StructureBar = null;
            }
            // The bay group fills three rows of bays, in the bay and in the popup.
            foreach (var group in bay.GetComponentsInChildren<BattleTech.UI.MechBayRowGroupWidget>(true).Concat(placement.GetComponentsInChildren<BattleTech.UI.MechBayRowGroupWidget>(true)))
            {
                foreach (var extra in group.Bays.Skip(3)) Object.DestroyImmediate(extra.gameObject);
                Set(group, "bays", group.Bays.Take(3).ToArray());
            }
            // Each bay row holds its own mech cards (a lookup would lend the registered card prefab), as does the popup.
            foreach (var prefab in new[] { bay, placement })
                foreach (var row in prefab.GetComponentsInChildren<BattleTech.UI.MechBayRowWidget>(true))
                    Set(row, "mechList", Enumerable.Range(0, 4).Select(i => BattleTech.UI.UIManager.BuildWithoutPrefab("mechList" + i, typeof(BattleTech.UI.MechBayMechUnitElement), BattleTech.UI.UIManager.PartsParent(row)).GetComponent<BattleTech.UI.MechBayMechUnitElement>()).ToArray());
            foreach (var card in new[] { "purchasedUnitElement", "scrapUnitElement" })
                Set(placement.GetComponent<BattleTech.UI.MechPlacementPopup>(), card, BattleTech.UI.UIManager.BuildWithoutPrefab(card, typeof(BattleTech.UI.MechBayMechUnitElement), BattleTech.UI.UIManager.PartsParent(placement.transform)).GetComponent<BattleTech.UI.MechBayMechUnitElement>());
            Resources.Add(placement.name, placement);
            var panel = bay.GetComponent<BattleTech.UI.MechBayPanel>();
            // (Its lookup found the lab's registered prefab.)
            panel.mechLab = null;
            Resources.Add(bay.name, bay);
            // The sim game's models (the manifest's placeholders): the bay's trainer and the heraldry's preview atlas, each a sim
            // game representation with one paint pattern.
            foreach (var mech in new[] { "trainer", "atlas" })
            {
                var model = Resources.Load<GameObject>("prefabs/chrPrfComp_" + mech + "_simgame");
                var representation = model.AddComponent<BattleTech.MechRepresentationSimGame>();
                representation.rootTransform = model.transform;
                representation.thisAnimator = model.AddComponent<Animator>();
                representation.mechCustomization = model.AddComponent<BattleTech.Rendering.MechCustomization.MechCustomization>();
                var pattern = new Texture2D(1, 1) { name = "paint_" + mech + "_0" };
                representation.mechCustomization.paintPatterns = new[] { pattern };
                representation.mechCustomization.paintScheme = new BattleTech.Rendering.MechCustomization.MechPaintScheme(pattern, null, null, null);
            }
            // The storage list's chassis card.
            DeepPrefab(BattleTech.UI.MechBayPanel.CHASSIS_ELEMENT_PREFAB, typeof(BattleTech.UI.MechBayChassisUnitElement), assets, 2);
            // The rows of work orders: on the timeline and in the task list, and in the lab's receipt and the task details.
            foreach (var row in new[] { ("uixPrfPanl_SIM_task-Element", typeof(BattleTech.UI.TaskManagementElement)), ("uixPrfPanl_SIM_WIP-Element", typeof(BattleTech.UI.TaskDetailsElement)), ("uixPrfPanl_SIM_workReceipt-Element", typeof(BattleTech.UI.TaskDetailsElement)) })
                DeepPrefab(row.Item1, row.Item2, assets, 2);
            // The lab's receipt: its "no tasks" text in the object that it shows only when there are none.
            Under(SimScreen(typeof(BattleTech.UI.MechLabWorkReceiptWidget), assets, 2).GetComponent<BattleTech.UI.MechLabWorkReceiptWidget>(), "noWorkObj", "noWorkText");
            // The event popup, with the lines of its result, and the button of each of its options.
            var eventPopup = BattleTech.UI.UIManager.BuildWithoutPrefab("uixPrfPanl_SIM_eventPopup-Widget", typeof(BattleTech.UI.SGEventPanel), assets);
            PartList(eventPopup.GetComponent<BattleTech.UI.SGEventPanel>(), "resultTagList", typeof(BattleTech.UI.TMProWrapper.LocalizableText), 4, 1);
            Under(eventPopup.GetComponent<BattleTech.UI.SGEventPanel>(), "eventResultsSection", "resultsCrumb", "resultsTitle", "resultsDescription", "resultTagList");
            Resources.Add(eventPopup.name, eventPopup);
            DeepPrefab("uixPrfBttn_SIM_responseButton", typeof(BattleTech.UI.SGEventOption), assets, 2);
            // A flashpoint's offer and its end screen, deep enough that their reputation bars and reward lists hold their parts.
            var info = SimScreen(typeof(BattleTech.UI.SG_FlashpointInfoPopup), assets, 4).GetComponent<BattleTech.UI.SG_FlashpointInfoPopup>();
            var end = SimScreen(typeof(BattleTech.UI.SGFlashpointEndScreen), assets, 4).GetComponent<BattleTech.UI.SGFlashpointEndScreen>();
            // The end screen's reveal: its rewards' show animation, at whose end its Accept is enabled.
            var reveal = Get<DG.Tweening.DOTweenAnimation>(Get<BattleTech.UI.RewardsPopup>(end, "rewardsPopup"), "popupAnimator").gameObject.AddComponent<DG.Tweening.DOTweenAnimation>();
            (reveal.id, reveal.autoPlay, reveal.onComplete) = ("showAll-Start", false, new UnityEngine.Events.UnityEvent());
            PrefabCalls.Join(reveal, end, "SetAcceptButtonEnabled", true);
            // The offer's state bars hold their texts, and its lower area's layouts their texts and buttons.
            foreach (var (holder, parts) in new[] { ("FlashpointAvailableBar", new[] { "ExpirationTimeText" }), ("FlashpointActiveBar", new[] { "FlashpointIsActiveText" }),
                ("FlashpointCampaignBar", new[] { "FlashpointCampaignText" }), ("AbortButtonObj", new[] { "AbortButton" }), ("NoActionAvailableObject", new[] { "cantTravelText" }),
                ("travelNeededObject", new[] { "travelTimeText", "travelCostText", "NoFundsTravelButtonOverlay" }), ("actionAvailableObject", new[] { "ConfirmButton" }) })
                Under(info, holder, parts);
            // The conversation panel: its line entries and the buttons of the responses that a line offers.
            var dialog = SimScreen(typeof(BattleTech.UI.SGDialogWidget), assets, 2).GetComponent<BattleTech.UI.SGDialogWidget>();
            PartList(dialog, "DialogEntries", typeof(BattleTech.UI.ConvDialogEntry), 2, 1);
            PartList(dialog, "ResponseOptions", typeof(BattleTech.UI.SGDialogOption), 4, 1);
            // The engineering screen's upgrade pips (purchased, available, unavailable) and the rows of an upgrade's benefits.
            foreach (var pip in new[] { "uixPrfIndc_SIM_argoUpgradePip-element", "uixPrfIndc_SIM_argoUpgradePipAvailable-element", "uixPrfIndc_SIM_argoUpgradePipUnavailable-element" })
                DeepPrefab(pip, typeof(BattleTech.UI.SGEngineeringShipUpgradePip), assets, 2);
            // An upgrade's window, the purchased and the buyable one, with its confirm and close buttons and a text for each
            // of the upgrade's texts that it shows.
            foreach (var modal in new[] { "uixPrfWidget_Engineering_purchased_Modal", "uixPrfWidget_Engineering_upgrade_Modal" })
            {
                var window = BattleTech.UI.UIManager.BuildWithoutPrefab(modal, typeof(BattleTech.UI.SGShipModuleUpgradeViewPopulator), assets);
                var populator = window.GetComponent<BattleTech.UI.SGShipModuleUpgradeViewPopulator>();
                foreach (var buttons in new[] { "ConfirmButtons", "CloseButtons" }) PartList(populator, buttons, typeof(BattleTech.UI.ZENVORIAButton), 1, 1);
                foreach (var texts in new[] { "NameFields", "LocationFields", "CategoryFields", "DetailsFields", "PurchaseCostFields", "TechCostFields",
                    "RequirementList", "EffectsList", "AdditionalCostFields", "AssignedCastDescription", "UpgradeState" })
                    PartList(populator, texts, typeof(BattleTech.UI.TMProWrapper.LocalizableText), 1, 1);
                Resources.Add(modal, window);
            }
            DeepPrefab("uixPrfPanl_SIM_upgradeBenefit-element", typeof(BattleTech.UI.SGKeyValueView), assets, 2);
            // In the sim game the lab resets its viewer's camera toggles when it opens.
            var lab = Resources.Load<GameObject>("uixPrfPanl_ML_main-Widget");
            RectChild(Get<GameObject>(lab.GetComponent<BattleTech.UI.MechLabPanel>(), "mechViewerControls"), "cameraToggles", typeof(BattleTech.UI.ZENVORIARadioSet));
            foreach (var prefab in new[] { bay, lab })
                foreach (var selector in prefab.GetComponentsInChildren<BattleTech.UI.HorizontalScrollSelector>(true).Where(s => s.contentRoot != null))
                {
                    // The content lays its options out on a grid, by whose cells the selector scrolls.
                    ScrollContent(selector.contentRoot.gameObject, typeof(UnityEngine.UI.GridLayoutGroup));
                    // A text selector copies its option row, a text, for each option.
                    if (selector is BattleTech.UI.HorizontalScrollSelectorText text && text.optionPrototype.GetComponent<BattleTech.UI.TMProWrapper.LocalizableText>() == null)
                        text.optionPrototype.AddComponent<BattleTech.UI.TMProWrapper.LocalizableText>();
                }
            // The career's end score: its rank display holds an icon for each of the career's four ranks.
            var score = SimScreen(typeof(BattleTech.UI.SG_CareerModeEndScoreDisplay), assets, 2).GetComponent<BattleTech.UI.SG_CareerModeEndScoreDisplay>();
            PartList(Get<BattleTech.UI.SGCareerRankDisplay>(score, "rankDisplayWidget"), "rankIcons", typeof(UnityEngine.UI.Image), 4, 1);
            // The career tracker: the same rank display, and its list's row (the template that it copies for each score) with
            // its texts and bar, in a viewport with room for the sixteen scores' rows.
            var tracker = SimScreen(typeof(BattleTech.UI.SG_CareerModeInGameTracker), assets, 2).GetComponent<BattleTech.UI.SG_CareerModeInGameTracker>();
            PartList(Get<BattleTech.UI.SGCareerRankDisplay>(tracker, "rankDisplayWidget"), "rankIcons", typeof(UnityEngine.UI.Image), 4, 1);
            var stats = Get<BattleTech.UI.ZENVORIACareerModeStatListView>(tracker, "statList");
            BattleTech.UI.UIManager.FillLookups(Get<BattleTech.UI.SGCareerStatListItem>(stats, "_defaultItem"), 1);
            ((RectTransform)stats.transform.Find("_viewPort")).sizeDelta = new Vector2(100, 1600);
        }

        // Parts that the code shows and hides with the object that holds them (a list's each), moved under that holder.
        static void Under(Component owner, string holder, params string[] parts)
        {
            var parent = Get<GameObject>(owner, holder).transform;
            foreach (var value in parts.Select(field => Get<object>(owner, field)))
                foreach (var part in value as System.Collections.IEnumerable ?? new[] { value })
                    (part as GameObject ?? ((Component)part).gameObject).transform.SetParent(parent, false);
        }
    }
}
