/*
 * Runs the skirmish mech bay screen, where stock and custom 'Mechs and lances are browsed,
 * filtered, copied, edited and deleted. SetData clears all state, then RequestResources loads
 * pilots, mechs and lances behind the loading curtain. When that load completes,
 * LanceConfiguratorDataLoaded builds the mech inventory and lance list and marks the panel
 * initialized. Custom units and lances live in the cloud settings store: SaveMech, SaveLance,
 * DeleteMech and DeleteLance change the store, and the visible lists are then rebuilt from it.
 * Editing opens the mech lab or the lance configurator as a sub-panel, and while one is open (or
 * subMenuOpen is set) the guarded button handlers return at once.
 */
using BattleTech.Data;
using BattleTech.Save;
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using ZENVORIA;
using Localize;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SK_SkirmishMechBay")]
    public class SkirmishMechBayPanel : UIModule, IMechLabParent
    {
        /// <summary>
        /// False from SetData until LanceConfiguratorDataLoaded finishes. The guarded handlers do
        /// nothing while it is false, so no list or tween is touched before loading completes.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Prefab names for pooled UI pieces; lance elements and loadout slot items are
        /// instantiated and pooled under these same names below.
        /// </summary>
        public const string MECH_ELEMENT_PREFAB = "uixPrfPanl_LC_mechUnit-Element";
        public const string LANCE_ELEMENT_PREFAB = "uixPrfPanl_SK_lance-Element";
        public const string LANCE_SLOT_MECH_PREFAB = "uixPrfPanl_LC_MechSlot";
        public const string LANCE_SLOT_PILOT_PREFAB = "uixPrfPanl_SIM_mechWarriorSlot-Element";
        /// <summary>
        /// Root of the mech tab; its tween drives show and hide, and its activeInHierarchy decides
        /// which list the scroll reset targets.
        /// </summary>
        [SerializeField]
        private GameObject mechPageObj;
        /// <summary>
        /// Taken from mechPageObj only in LanceConfiguratorDataLoaded, so ToggleMechInfo must not
        /// run before loading finishes.
        /// </summary>
        private DOTweenAnimation mechPageAnimation;
        [SerializeField]
        private MechBayMechInfoWidget mechInfoWidget;
        [SerializeField]
        private MechBayMechStorageWidget mechStorageWidget;
        [SerializeField]
        private DOTweenAnimation mechInfoAnimation;
        [SerializeField]
        private HBSDOTweenButton mechEditBtn;
        [SerializeField]
        private HBSDOTweenButton mechCopyBtn;
        [SerializeField]
        private HBSDOTweenButton mechDeleteBtn;
        [SerializeField]
        private HBSDOTweenToggle mechTabBtn;
        [SerializeField]
        private GameObject lancePageObj;
        /// <summary>
        /// Read from lancePageObj after loading; ToggleLancePreview switches its raycast blocking
        /// so the hidden lance page stops taking clicks.
        /// </summary>
        private CanvasGroup lancePageCanvasGroup;
        private DOTweenAnimation lancePageAnimation;
        [SerializeField]
        private DOTweenAnimation lanceInfoAnimation;
        [SerializeField]
        private RectTransform allLancesList;
        /// <summary>
        /// Indexed by unit position in SelectLance, so it needs at least as many slots as the shown
        /// lance has units.
        /// </summary>
        [SerializeField]
        public LanceLoadoutSlot[] loadoutSlots;
        [SerializeField]
        private LocalizableText selectedLanceName;
        [SerializeField]
        private LocalizableText selectedLanceValueType;
        [SerializeField]
        private LocalizableText selectedLanceValueCost;
        [SerializeField]
        private HBSDOTweenButton lanceEditBtn;
        [SerializeField]
        private HBSDOTweenButton lanceCopyBtn;
        [SerializeField]
        private HBSDOTweenButton lanceDeleteBtn;
        [SerializeField]
        private ZENVORIARadioSet lanceListRadioSet;
        [SerializeField]
        private ZENVORIARadioSet lanceFiltersRadioSet;
        [SerializeField]
        private HBSDOTweenToggle LanceAllToggleObj;
        [SerializeField]
        private HBSDOTweenToggle LanceClashToggleObj;
        [SerializeField]
        private HBSDOTweenToggle LanceBattleToggleObj;
        [SerializeField]
        private HBSDOTweenToggle LanceWarToggleObj;
        [SerializeField]
        private HBSDOTweenToggle LanceStockToggleObj;
        [SerializeField]
        private HBSDOTweenToggle lanceTabBtn;
        [SerializeField]
        private ScrollRect lanceScrollbarArea;
        [SerializeField]
        private ScrollRect mechScrollbarArea;
        /// <summary>
        /// Stock mechs that pass skirmish validation and lack the unit_unlocked tag, filled by the
        /// load callback.
        /// </summary>
        private List<MechDef> stockMechs;
        private List<MechDef> customMechs;
        /// <summary>
        /// Stock mechs followed by custom mechs, rebuilt in RefreshMechList. Lance slot lookups,
        /// lance cost sums and both configurators read from it.
        /// </summary>
        public List<MechDef> allMechs;
        private List<LanceDef> stockLances;
        private List<LanceDef> customLances;
        /// <summary>
        /// Stock then custom lances, sorted by ascending cost; RefreshLanceList makes one
        /// SkirmishLanceElement per entry.
        /// </summary>
        public List<LanceDef> allLances;
        /// <summary>
        /// Only pilots valid for skirmish: allPilots goes to the lance configurator, and
        /// allPilotDefs is searched by id when slots are filled.
        /// </summary>
        public List<Pilot> allPilots;
        public List<PilotDef> allPilotDefs;
        /// <summary>
        /// Non-null while the lance configurator is open; together with mechLab and subMenuOpen it
        /// gates the button handlers.
        /// </summary>
        private LanceConfiguratorPanel lanceConfig;
        private MechLabPanel mechLab;
        /// <summary>
        /// Set when a new, copy or edit flow starts and cleared when the lance configurator or the
        /// mech lab (on cancel) closes; blocks back, tab, copy and delete while set.
        /// </summary>
        private bool subMenuOpen;
        [HideInInspector]
        public MechDef selectedMech;
        /// <summary>
        /// Lance shown in the preview and the target of edit, copy and delete.
        /// </summary>
        public LanceDef selectedLance;
        /// <summary>
        /// Id the configurator's result is saved under: the lance's own id for an edit, a freshly
        /// generated id for a new lance or a copy.
        /// </summary>
        private string editLanceId;
        /// <summary>
        /// Selection held before the last SelectMech or copy; restored when the mech lab is
        /// cancelled.
        /// </summary>
        private MechDef previousSelectedMech;
        /// <summary>
        /// Selection held before the last SelectLance or new/copy flow; restored when the lance
        /// configurator is cancelled.
        /// </summary>
        private LanceDef previousSelectedLance;
        /// <summary>
        /// Cost-tier filters. A tier button turns on only its own tier, and Filter_LanceAll turns
        /// on all three.
        /// </summary>
        private bool filterEnabledClash;
        private bool filterEnabledBattle;
        private bool filterEnabledWar;
        /// <summary>
        /// Independent of the tiers: toggled on and off, it hides or shows lances that lack the
        /// custom tag.
        /// </summary>
        private bool filterEnabledStock;
        private ScrollRect _scrollRect;
        /// <summary>
        /// Lance list entries currently taken from the pool. They are returned to the pool before
        /// each rebuild and in OnPooled.
        /// </summary>
        private List<SkirmishLanceElement> lanceElements = new List<SkirmishLanceElement>();

        /// <summary>
        /// These members up to Sim answer IMechLabParent queries with fixed values. The panel acts
        /// as a mech list outside the sim game, has no dragged item and does not stack quantities.
        /// </summary>
        public MechLabDropTargetType dropTargetType
        {
            get
            {
                return MechLabDropTargetType.MechList;
            }
        }

        public IMechLabDraggableItem DragItem
        {
            get
            {
                return null;
            }
        }

        public IMechLabDropTarget ParentDropTarget
        {
            get
            {
                return this;
            }
        }

        public bool Initialized
        {
            get
            {
                return this.initialized;
            }
        }

        public bool StackQuantities
        {
            get
            {
                return false;
            }
        }

        public bool IsSimGame
        {
            get
            {
                return false;
            }
        }

        public SimGameState Sim
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Fetched from the game instance singleton on every access instead of being cached.
        /// </summary>
        public BattleTech.Data.DataManager dataManager
        {
            get
            {
                return LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;
            }
        }

        /// <summary>
        /// Resets the lists and widgets, then defers RequestResources until the loading curtain is
        /// fully shown. The curtain is hidden again only at the end of LanceConfiguratorDataLoaded.
        /// </summary>
        public void SetData()
        {
            // Cleared first so that input arriving during a reload is ignored by the handler
            // guards.
            this.initialized = false;
            this.mechInfoWidget.SetData(null, null, ((IMechLabParent) this).dataManager, null, false, false);
            this.subMenuOpen = false;
            this.allLances = new List<LanceDef>();
            this.stockLances = new List<LanceDef>();
            this.customLances = new List<LanceDef>();
            this.allMechs = new List<MechDef>();
            this.stockMechs = new List<MechDef>();
            this.customMechs = new List<MechDef>();
            this.allPilotDefs = new List<PilotDef>();
            this.allPilots = new List<Pilot>();
            // The storage widget is bound with this panel as its IMechLabParent and uses the mech
            // unit element prefab.
            this.mechStorageWidget.SetData(this, ((IMechLabParent) this).dataManager, "uixPrfPanl_LC_mechUnit-Element", false, true, MechLabDraggableItemType.Mech);
            LoadingCurtain.ExecuteWhenVisible(() => this.RequestResources());
            LoadingCurtain.Show();
        }

        /// <summary>
        /// Builds one batched load request. The per-type callbacks filter each def through
        /// MechValidationRules as it arrives, and LanceConfiguratorDataLoaded runs once the whole
        /// request completes.
        /// </summary>
        private void RequestResources()
        {
            LoadRequest request = ((IMechLabParent) this).dataManager.CreateLoadRequest(new Action<LoadRequest>(this.LanceConfiguratorDataLoaded), false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.ChassisDef, new bool?(true));
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.BaseDescriptionDef, new bool?(true));
            // Recreated here so the callbacks append to fresh lists even if an earlier load filled
            // them.
            this.allPilots = new List<Pilot>();
            this.allPilotDefs = new List<PilotDef>();
            request.AddAllOfTypeLoadRequest<PilotDef>(BattleTechResourceType.PilotDef, (id, def) =>
            {
                if (!MechValidationRules.PilotIsValidForSkirmish(def))
                    return;
                this.allPilotDefs.Add(def);
                // Each accepted def gets its own Pilot instance named from its id, e.g. an id of
                // abc gives Pilot_abc.
                Pilot pilot = new Pilot(def, string.Format("Pilot_{0}", id), true);
                this.allPilots.Add(pilot);
            }, new bool?(true));
            this.stockMechs = new List<MechDef>();
            request.AddAllOfTypeLoadRequest<MechDef>(BattleTechResourceType.MechDef, (id, def) =>
            {
                // Refreshed before the validity check. Defs tagged unit_unlocked stay out of the
                // stock list even when they are valid.
                def.Refresh();
                if (!MechValidationRules.MechIsValidForSkirmish(def, false) || def.MechTags.Contains("unit_unlocked"))
                    return;
                this.stockMechs.Add(def);
            }, new bool?(true));
            this.stockLances = new List<LanceDef>();
            request.AddAllOfTypeLoadRequest<LanceDef>(BattleTechResourceType.LanceDef, (id, def) =>
            {
                if (!MechValidationRules.LanceIsValidForSkirmish(def, false, false))
                    return;
                this.stockLances.Add(def);
            }, new bool?(true));
            request.ProcessRequests(10U);
        }

        /// <summary>
        /// Completion callback for RequestResources. It builds both lists, clears both selections,
        /// caches the page tweens, opens the lance tab with the stock filter on and hides the
        /// curtain.
        /// </summary>
        private void LanceConfiguratorDataLoaded(LoadRequest loadRequest)
        {
            // The mech list must exist before Filter_LanceAll selects a lance below, because
            // filling that lance's slots looks its mechs up in allMechs.
            this.RefreshMechList(true);
            this.RefreshLanceList();
            this.SelectLance(null);
            this.SelectMech(null);
            this.initialized = true;
            // Tween and canvas references are taken only here, so the ToggleLancePreview and
            // ToggleMechInfo calls below must come after these lines.
            this.mechPageAnimation = this.mechPageObj.GetComponent<DOTweenAnimation>();
            this.lancePageAnimation = this.lancePageObj.GetComponent<DOTweenAnimation>();
            this.lancePageCanvasGroup = this.lancePageObj.GetComponent<CanvasGroup>();
            this.ToggleLancePreview(true);
            this.ToggleMechInfo(false);
            this.lanceFiltersRadioSet.Reset();
            // Stock lances start visible. The toggle is set to match because Filter_LanceStock
            // flips the flag instead of reading the toggle.
            this.filterEnabledStock = true;
            this.LanceStockToggleObj.SetState(this.filterEnabledStock ? ButtonState.Selected : ButtonState.Enabled, false);
            // Turns on every cost tier and, through ApplyLanceFiltering, selects the first visible
            // lance.
            this.Filter_LanceAll();
            this.lanceTabBtn.ForceRadioSetSelection();
            LoadingCurtain.Hide(true);
        }

        /// <summary>
        /// Rebuilds allMechs as stock plus validated custom mechs and reloads the storage widget.
        /// resetFilters is passed through, and callers pass false after a deletion so the widget
        /// keeps its filters.
        /// </summary>
        private void RefreshMechList(bool resetFilters = true)
        {
            Dictionary<string, Localize.Text> errorsToDisplay = new Dictionary<string, Localize.Text>();
            // Invalid custom mechs come back in errorsToDisplay, and a non-null dictionary opens
            // the Archive/Delete popup. Mechs in the returned list are loaded either way.
            List<MechDef> validatedMechs = ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.GetValidatedMechs(((IMechLabParent) this).dataManager, out errorsToDisplay);
            if (errorsToDisplay != null)
                this.DisplayErrorPopup(errorsToDisplay);
            this.customMechs.Clear();
            using (List<MechDef>.Enumerator enumerator = validatedMechs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MechDef current = enumerator.Current;
                    // Each custom def is given the current data manager before Refresh is called
                    // on it.
                    current.DataManager = ((IMechLabParent) this).dataManager;
                    current.Refresh();
                    this.customMechs.Add(current);
                }
            }
            this.allMechs = new List<MechDef>();
            this.allMechs.AddRange(this.stockMechs);
            this.allMechs.AddRange(this.customMechs);
            this.mechStorageWidget.InitInventory(this.allMechs, resetFilters);
            // Stock or custom is decided by the unit_custom tag. Mechs without it get the stock
            // frame colour and icon.
            foreach (MechBayMechUnitElement current in this.mechStorageWidget.inventory)
            {
                bool highlighted = !current.MechDef.MechTags.Contains("unit_custom");
                current.SetFrameColor(highlighted ? UIColor.StockMech : UIColor.White, true);
                current.ShowStockIcon(highlighted);
                current.ShowLCNotch(false);
            }
        }

        /// <summary>
        /// Lists at most ten invalid mechs, then offers Archive or Delete; both buttons end in a
        /// save of the custom store.
        /// </summary>
        private void DisplayErrorPopup(Dictionary<string, Localize.Text> errorsToDisplay)
        {
            Localize.Text text = new Localize.Text();
            text.AppendLine("The following 'Mechs were found to exceed legal values possibly due to game modifications:");
            text.AppendLine("");
            // Caps the lines at ten: with 3 errors shownCount is 3, and with 14 errors the loop
            // stops after 10.
            int shownCount = errorsToDisplay.Keys.Count < 10 ? errorsToDisplay.Keys.Count : 10;
            int listedCount = 0;
            using (Dictionary<string, Localize.Text>.KeyCollection.Enumerator enumerator = errorsToDisplay.Keys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    text.AppendLine(errorsToDisplay[current]);
                    ++listedCount;
                    if (listedCount >= shownCount)
                        break;
                }
            }
            text.AppendLine("");
            text.AppendLine("You can choose to permanently Delete these 'Mechs or Archive them so that they will appear when the game returns to the modded state they were created in");
            GenericPopupBuilder.Create("The Following 'Mechs are Invalid", text.ToString(true)).IsNestedPopupWithBuiltInFader().AddButton("Archive", new Action(this.OnArchive), true, null).AddButton("Delete", new Action(this.OnDelete), true, null).Render();
        }

        /// <summary>
        /// Delete clears the archived mechs in the store before saving; Archive saves without
        /// clearing them.
        /// </summary>
        public void OnDelete()
        {
            ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.ClearArchivedMechs();
            ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.TriggerSave(((IMechLabParent) this).dataManager);
        }

        public void OnArchive()
        {
            ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.TriggerSave(((IMechLabParent) this).dataManager);
        }

        /// <summary>
        /// Fetches the valid custom lances from the store and merges them after the stock lances.
        /// It sorts the whole list by ascending cost and recreates one pooled element per lance, so
        /// element order follows cost order.
        /// </summary>
        private void RefreshLanceList()
        {
            this.customLances = ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.GetValidLances();
            this.allLances = new List<LanceDef>();
            this.allLances.AddRange(this.stockLances);
            this.allLances.AddRange(this.customLances);
            this.allLances.Sort(new Comparison<LanceDef>(this.SortBy_Cost));
            // Old elements go back to the pool first; otherwise entries from earlier builds would
            // stay under the list next to the new ones.
            while (this.lanceElements.Count > 0)
            {
                SkirmishLanceElement lanceElement = this.lanceElements[0];
                ((IMechLabParent) this).dataManager.PoolGameObject("uixPrfPanl_SK_lance-Element", lanceElement.gameObject);
                this.lanceElements.RemoveAt(0);
            }
            using (List<LanceDef>.Enumerator enumerator = this.allLances.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LanceDef current = enumerator.Current;
                    this.CreateLanceElement(current);
                }
            }
        }

        /// <summary>
        /// Recomputes and stores the cost of each custom lance that contains modifiedMechId,
        /// without persisting. If the mech was deleted, the saved copy also drops that mech's units
        /// and any unit missing a mech or pilot id. The lance list is rebuilt at the end.
        /// </summary>
        private void RefreshCustomLanceValues(string modifiedMechId, bool mechWasDeleted)
        {
            List<LanceDef> lanceDefList = new List<LanceDef>();
            using (List<LanceDef>.Enumerator enumerator = this.customLances.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LanceDef current = enumerator.Current;
                    foreach (LanceDef.Unit unit in current.LanceUnits)
                    {
                        if (unit.unitId == modifiedMechId)
                            lanceDefList.Add(current);
                    }
                }
            }
            using (List<LanceDef>.Enumerator enumerator = lanceDefList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LanceDef lance = enumerator.Current;
                    int lanceCost = 0;
                    // save starts as the lance itself; only the deletion path replaces it with a
                    // new LanceDef built from the units that are kept.
                    LanceDef save = lance;
                    if (mechWasDeleted)
                    {
                        List<LanceDef.Unit> unitList = new List<LanceDef.Unit>();
                        foreach (LanceDef.Unit lanceUnit in lance.LanceUnits)
                        {
                            if (!string.IsNullOrEmpty(lanceUnit.unitId) && !string.IsNullOrEmpty(lanceUnit.pilotId) && !(lanceUnit.unitId == modifiedMechId))
                                unitList.Add(lanceUnit);
                        }
                        // The new def keeps the description, difficulty and tags; only the unit
                        // list changes.
                        save = new LanceDef(lance.Description, lance.Difficulty, lance.LanceTags, unitList.ToArray());
                    }
                    // The cost is the sum of Description.Cost for each mech unit found in
                    // allMechs, e.g. units costing 4,000,000 and 6,500,000 give 10,500,000. A unit
                    // whose mech is missing adds nothing.
                    foreach (LanceDef.Unit unit in save.LanceUnits)
                    {
                        if (!string.IsNullOrEmpty(unit.unitId) && unit.unitType == UnitType.Mech)
                        {
                            MechDef mechDef = this.allMechs.Find(x => x.Description.Id == unit.unitId);
                            if (mechDef != null)
                                lanceCost += mechDef.Description.Cost;
                        }
                    }
                    save.RefreshLanceCost(lanceCost);
                    // Saved with applySave false; both callers persist with SaveUserSettings
                    // afterwards.
                    this.SaveLance(save, false);
                }
            }
            this.RefreshLanceList();
        }

        /// <summary>
        /// Linear search by lance id over the live elements; returns null if the lance has no
        /// element.
        /// </summary>
        private SkirmishLanceElement FindLanceElement(string lanceId)
        {
            using (List<SkirmishLanceElement>.Enumerator enumerator = this.lanceElements.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkirmishLanceElement current = enumerator.Current;
                    if (current.lance.Description.Id == lanceId)
                        return current;
                }
            }
            return null;
        }

        /// <summary>
        /// Ascending order, so the cheapest lance comes first.
        /// </summary>
        private int SortBy_Cost(LanceDef a, LanceDef b)
        {
            return a.Description.Cost.CompareTo(b.Description.Cost);
        }

        /// <summary>
        /// Rewinding first lets the Show or Hide tween restart from its start state on every call.
        /// </summary>
        private void ToggleMechInfo(bool shouldShow)
        {
            this.mechPageAnimation.DORewind();
            if (shouldShow)
                this.mechPageAnimation.DOPlayForwardById("Show");
            else
                this.mechPageAnimation.DOPlayForwardById("Hide");
        }

        /// <summary>
        /// Records the previous selection. Edit and delete are enabled only for mechs tagged
        /// unit_custom, while copy is enabled for any mech. The info widget gets the matching
        /// inventory element, and a null mech clears it.
        /// </summary>
        public void SelectMech(MechDef mech)
        {
            this.previousSelectedMech = this.selectedMech;
            this.selectedMech = mech;
            bool isStock = mech != null && !mech.MechTags.Contains("unit_custom");
            this.mechEditBtn.SetState(mech == null || isStock ? ButtonState.Disabled : ButtonState.Enabled, false);
            this.mechCopyBtn.SetState(mech == null ? ButtonState.Disabled : ButtonState.Enabled, false);
            this.mechDeleteBtn.SetState(mech == null || isStock ? ButtonState.Disabled : ButtonState.Enabled, false);
            this.mechInfoWidget.SetData(null, null, ((IMechLabParent) this).dataManager, this.GetMechElementForMech(mech), true, false);
        }

        /// <summary>
        /// Matches by reference, not by id, so a def that is not one of the inventory's own
        /// objects, such as an unsaved copy, yields null.
        /// </summary>
        private MechBayMechUnitElement GetMechElementForMech(MechDef mech)
        {
            if (mech == null)
                return null;
            for (int index = 0; index < this.mechStorageWidget.inventory.Count; ++index)
            {
                MechBayMechUnitElement mechUnitElement = this.mechStorageWidget.inventory[index] as MechBayMechUnitElement;
                if (mechUnitElement.MechDef == mech)
                    return mechUnitElement;
            }
            return null;
        }

        /// <summary>
        /// Deselects every lance radio button and empties every loadout slot.
        /// </summary>
        public void ClearLance()
        {
            this.lanceListRadioSet.OnRadioButtonSelected(null, true);
            for (int i = 0; i < this.loadoutSlots.Length; ++i)
                this.loadoutSlots[i].SetData(null, null, ((IMechLabParent) this).dataManager, false, false, -1f, -1f);
        }

        /// <summary>
        /// Clears the preview and updates the button states. Each unit whose mech and pilot both
        /// resolve fills the loadout slot with the same index using a pooled mech item and pilot
        /// slot. Finally the summary text is updated and the lance's list element is highlighted if
        /// it has one.
        /// </summary>
        public void SelectLance(LanceDef lance)
        {
            this.ClearLance();
            this.previousSelectedLance = this.selectedLance;
            this.selectedLance = lance;
            bool isStock = lance != null && !lance.LanceTags.Contains("lance_type_custom");
            this.lanceEditBtn.SetState(lance == null || isStock ? ButtonState.Disabled : ButtonState.Enabled, false);
            this.lanceCopyBtn.SetState(lance == null ? ButtonState.Disabled : ButtonState.Enabled, false);
            this.lanceDeleteBtn.SetState(lance == null || isStock ? ButtonState.Disabled : ButtonState.Enabled, false);
            if (this.selectedLance == null)
            {
                this.RefreshLanceData();
            }
            else
            {
                for (int index = 0; index < this.selectedLance.LanceUnits.Length; ++index)
                {
                    LanceDef.Unit lanceUnit = this.selectedLance.LanceUnits[index];
                    if (lanceUnit != null)
                    {
                        // Matched on id and, when the unit carries a unitSimGameID, also on GUID.
                        MechDef mechDef = this.GetMechDef(lanceUnit.unitId, lanceUnit.unitSimGameID);
                        PilotDef pilotDef = null;
                        if (!string.IsNullOrEmpty(lanceUnit.pilotId))
                            pilotDef = this.GetPilotDef(lanceUnit.pilotId);
                        if (mechDef != null && pilotDef != null)
                        {
                            LanceLoadoutSlot loadoutSlot = this.loadoutSlots[index];
                            // Both pieces come from the pool; if either fails to instantiate, that
                            // slot is left empty.
                            GameObject mechSlotObject = ((IMechLabParent) this).dataManager.PooledInstantiate("uixPrfPanl_LC_MechSlot", BattleTechResourceType.UIModulePrefabs, new Vector3?(), new Quaternion?(), null);
                            GameObject pilotSlotObject = ((IMechLabParent) this).dataManager.PooledInstantiate("uixPrfPanl_SIM_mechWarriorSlot-Element", BattleTechResourceType.UIModulePrefabs, new Vector3?(), new Quaternion?(), null);
                            if (!(mechSlotObject == null) && !(pilotSlotObject == null))
                            {
                                LanceLoadoutMechItem mechItem = mechSlotObject.GetComponent<LanceLoadoutMechItem>();
                                SGBarracksRosterSlot pilotSlot = pilotSlotObject.GetComponent<SGBarracksRosterSlot>();
                                // Each shown pilot gets an instance id built from the lance id and
                                // slot, e.g. lance L at slot 2 gives L_pilot_2.
                                Pilot character = new Pilot(pilotDef, string.Format("{0}_pilot_{1}", this.selectedLance.Description.Id, index), true);
                                loadoutSlot.SetData(null, null, ((IMechLabParent) this).dataManager, false, false, -1f, -1f);
                                mechItem.SetData(null, ((IMechLabParent) this).dataManager, mechDef, false, false);
                                pilotSlot.InitNoDrag(character, null, null, false, false, false);
                                loadoutSlot.SetLockedData(mechItem, pilotSlot, false);
                            }
                        }
                    }
                }
                this.RefreshLanceData();
                SkirmishLanceElement lanceElement = this.FindLanceElement(this.selectedLance.Description.Id);
                // Without a matching element, the list highlight is skipped.
                if (!(lanceElement != null))
                    return;
                this.lanceListRadioSet.OnRadioButtonSelected(lanceElement.toggleObj, false);
            }
        }

        /// <summary>
        /// Fills the name, cost and size labels. The size is the first entry in
        /// LanceSizeDefDefaultDefinitions, in list order, whose MaxCBills covers the cost; if none
        /// does, it reads UNLIMITED.
        /// </summary>
        private void RefreshLanceData()
        {
            if (this.selectedLance != null)
            {
                this.selectedLanceName.SetText(this.selectedLance.Description.Name, new object[0]);
                // The format 0,,.00 divides by a million, so a cost of 12,500,000 shows as
                // ¢12.50M.
                this.selectedLanceValueCost.SetText("{0}{1}M", new object[2]
                {
          '¢',
          this.selectedLance.Description.Cost.ToString("0,,.00")
                });
                this.selectedLanceValueType.SetText("UNLIMITED", new object[0]);
                for (int index = 0; index < MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.Count; ++index)
                {
                    LanceSizeDef lanceSizeDef = MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions[index];
                    if (this.selectedLance.Description.Cost <= lanceSizeDef.MaxCBills)
                    {
                        this.selectedLanceValueType.SetText(lanceSizeDef.Name.ToUpperInvariant(), new object[0]);
                        break;
                    }
                }
            }
            else
            {
                this.selectedLanceName.SetText("No Lance Selected", new object[0]);
                this.selectedLanceValueCost.SetText("{0} --M", new object[1]
                {
          '¢'
                });
                this.selectedLanceValueType.SetText("NONE", new object[0]);
            }
        }

        /// <summary>
        /// Along with the tween, switches raycast blocking so the hidden lance page lets clicks
        /// through.
        /// </summary>
        private void ToggleLancePreview(bool shouldShow)
        {
            this.lancePageAnimation.DORewind();
            if (shouldShow)
            {
                this.lancePageAnimation.DOPlayForwardById("Show");
                this.lancePageCanvasGroup.blocksRaycasts = true;
            }
            else
            {
                this.lancePageAnimation.DOPlayForwardById("Hide");
                this.lancePageCanvasGroup.blocksRaycasts = false;
            }
        }

        /// <summary>
        /// Takes a lance element from the pool, binds it to def, parents it under allLancesList and
        /// joins it to the lance radio set. If the prefab lacks SkirmishLanceElement, null is
        /// returned and nothing is tracked.
        /// </summary>
        public SkirmishLanceElement CreateLanceElement(LanceDef def)
        {
            GameObject gameObject = ((IMechLabParent) this).dataManager.PooledInstantiate("uixPrfPanl_SK_lance-Element", BattleTechResourceType.UIModulePrefabs, new Vector3?(), new Quaternion?(), null);
            SkirmishLanceElement component = gameObject.GetComponent<SkirmishLanceElement>();
            if (component != null)
            {
                component.SetData(this, def);
                gameObject.transform.SetParent(this.allLancesList, false);
                this.lanceElements.Add(component);
                component.toggleObj.SetParent(this.lanceListRadioSet);
            }
            return component;
        }

        /// <summary>
        /// The filter button handlers: each tier button turns on only its own tier, and All turns
        /// on every tier. Each handler reapplies the filtering.
        /// </summary>
        public void Filter_LanceAll()
        {
            this.filterEnabledClash = true;
            this.filterEnabledBattle = true;
            this.filterEnabledWar = true;
            this.ApplyLanceFiltering();
        }

        public void Filter_LanceClash()
        {
            this.filterEnabledClash = true;
            this.filterEnabledBattle = false;
            this.filterEnabledWar = false;
            this.ApplyLanceFiltering();
        }

        public void Filter_LanceBattle()
        {
            this.filterEnabledClash = false;
            this.filterEnabledBattle = true;
            this.filterEnabledWar = false;
            this.ApplyLanceFiltering();
        }

        public void Filter_LanceWar()
        {
            this.filterEnabledClash = false;
            this.filterEnabledBattle = false;
            this.filterEnabledWar = true;
            this.ApplyLanceFiltering();
        }

        /// <summary>
        /// Flips the stock flag and pushes the new state to the toggle so the two stay in sync.
        /// </summary>
        public void Filter_LanceStock()
        {
            this.filterEnabledStock = !this.filterEnabledStock;
            this.LanceStockToggleObj.SetState(this.filterEnabledStock ? ButtonState.Selected : ButtonState.Enabled, false);
            this.ApplyLanceFiltering();
        }

        /// <summary>
        /// Shows or hides each element by cost tier and stock flag, then selects the first visible
        /// lance, or none. Clash covers up to 15,000,000, battle above that up to 20,000,000, and
        /// war above that up to 25,000,000. Costs above 25,000,000 show only when all three tiers
        /// are on, so a 22,000,000 lance shows under War or All.
        /// </summary>
        private void ApplyLanceFiltering()
        {
            // Cleared so the first visible element in list order, the cheapest one, becomes the
            // selection.
            this.selectedLance = null;
            for (int index = 0; index < this.lanceElements.Count; ++index)
            {
                SkirmishLanceElement lanceElement = this.lanceElements[index];
                bool isVisible = false;
                if (lanceElement.lance.Description.Cost <= 15000000 && this.filterEnabledClash)
                    isVisible = true;
                if (lanceElement.lance.Description.Cost > 15000000 && lanceElement.lance.Description.Cost <= 20000000 && this.filterEnabledBattle)
                    isVisible = true;
                if (lanceElement.lance.Description.Cost > 20000000 && lanceElement.lance.Description.Cost <= 25000000 && this.filterEnabledWar)
                    isVisible = true;
                else if (lanceElement.lance.Description.Cost > 25000000 && this.filterEnabledClash && (this.filterEnabledBattle && this.filterEnabledWar))
                    isVisible = true;
                // Lances without the custom tag count as stock and stay visible only while the
                // stock filter is on.
                if (isVisible && !lanceElement.lance.LanceTags.Contains("lance_type_custom"))
                    isVisible = this.filterEnabledStock;
                if (isVisible && this.selectedLance == null)
                    this.selectedLance = lanceElement.lance;
                lanceElement.gameObject.SetActive(isVisible);
            }
            // The scroll reset waits for the end of the frame so the layout reflects the elements
            // just shown or hidden.
            this.StartCoroutine(this.EndOfFrameScrollBarMovement());
            this.SelectLance(this.selectedLance);
        }

        /// <summary>
        /// Scrolls whichever page is active back to the top, where the normalized position is 1.
        /// </summary>
        private IEnumerator EndOfFrameScrollBarMovement()
        {
            yield return new WaitForEndOfFrame();
            if (this.lancePageObj.activeInHierarchy)
                this.lanceScrollbarArea.verticalNormalizedPosition = 1f;
            else if (this.mechPageObj.activeInHierarchy)
                this.mechScrollbarArea.verticalNormalizedPosition = 1f;
        }

        /// <summary>
        /// Returns the first mech in allMechs whose id matches. A non-empty uniqueID must also
        /// equal the GUID. Returns null when the list is missing or nothing matches.
        /// </summary>
        private MechDef GetMechDef(string mechID, string uniqueID = null)
        {
            if (this.allMechs == null)
                return null;
            for (int index = 0; index < this.allMechs.Count; ++index)
            {
                MechDef allMech = this.allMechs[index];
                if (allMech != null && string.Compare(mechID, allMech.Description.Id) == 0 && (string.IsNullOrEmpty(uniqueID) || string.Compare(uniqueID, allMech.GUID) == 0))
                    return allMech;
            }
            return null;
        }

        /// <summary>
        /// Returns the first pilot def with a matching id, or null when the list is missing or
        /// nothing matches.
        /// </summary>
        private PilotDef GetPilotDef(string id)
        {
            if (this.allPilotDefs == null)
                return null;
            for (int index = 0; index < this.allPilotDefs.Count; ++index)
            {
                if (this.allPilotDefs[index] != null && string.Compare(id, this.allPilotDefs[index].Description.Id) == 0)
                    return this.allPilotDefs[index];
            }
            return null;
        }

        /// <summary>
        /// Returns to the main menu and pools this panel. The guard ignores the click while
        /// loading, while a sub-panel is open or while a flow is in progress.
        /// </summary>
        public void OnBackClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || (!this.initialized || this.subMenuOpen))
                return;
            LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MainMenu>("", true);
            this.Pool(false);
        }

        /// <summary>
        /// Shows the lance page and hides the mech page, under the same guard as back.
        /// </summary>
        public void OnLanceTabClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || (!this.initialized || this.subMenuOpen))
                return;
            this.ToggleMechInfo(false);
            this.ToggleLancePreview(true);
        }

        public void OnMechsTabClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || (!this.initialized || this.subMenuOpen))
                return;
            this.ToggleLancePreview(false);
            this.ToggleMechInfo(true);
        }

        /// <summary>
        /// Starts a new lance named Custom Lance. subMenuOpen is set here, which is why
        /// OnEditLanceClicked does not check it.
        /// </summary>
        public void OnNewLanceClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || (!this.initialized || this.subMenuOpen))
                return;
            this.subMenuOpen = true;
            this.ConfirmNewLance("Custom Lance", null);
        }

        /// <summary>
        /// Builds the lance to edit: a copy of copyLance if one is given, otherwise an empty def.
        /// It gets a new generated id and the custom tags, and the old selection is kept for
        /// cancel. Nothing is stored until the configurator confirms.
        /// </summary>
        private void ConfirmNewLance(string lanceName, LanceDef copyLance)
        {
            LanceDef lanceDef = new LanceDef();
            if (copyLance != null)
                lanceDef = new LanceDef(copyLance);
            lanceDef.RenameLance(lanceName, this.GenerateLanceID());
            // Tags are applied after renaming; the bracket tag comes from the cost the def has at
            // this point.
            this.SetCustomLanceTags(lanceDef);
            this.previousSelectedLance = this.selectedLance;
            this.editLanceId = lanceDef.Description.Id;
            this.selectedLance = lanceDef;
            this.OnEditLanceClicked();
        }

        /// <summary>
        /// Asks for confirmation; only the Delete button runs ConfirmDeleteLance.
        /// </summary>
        public void OnDeleteLanceClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || (!this.initialized || this.subMenuOpen))
                return;
            GenericPopupBuilder.Create("Delete Lance", "Are you sure you want to delete this Lance?").AddButton("Cancel", null, true, null).AddButton("Delete", new System.Action(this.ConfirmDeleteLance), true, null).AddFader(new UIColorRef?(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill), 0.0f, true).CancelOnEscape().Render();
        }

        /// <summary>
        /// Deletes and persists, then rebuilds and refilters the list. The refilter selects the
        /// first visible lance, and SelectLance(null) then clears it.
        /// </summary>
        private void ConfirmDeleteLance()
        {
            this.DeleteLance(this.selectedLance.Description.Id, true);
            this.RefreshLanceList();
            this.ApplyLanceFiltering();
            this.SelectLance(null);
        }

        /// <summary>
        /// The copy name comes from the localized template {0} - Copy, so Alpha becomes Alpha -
        /// Copy.
        /// </summary>
        public void OnCopyLanceClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || (!this.initialized || this.subMenuOpen))
                return;
            this.subMenuOpen = true;
            this.ConfirmNewLance(Strings.T("{0} - Copy", this.selectedLance.Description.Name), this.selectedLance);
        }

        /// <summary>
        /// Opens the lance configurator on the selected lance with all mechs and pilots. The guard
        /// refuses a null selection but not subMenuOpen, because the new and copy flows set that
        /// flag before calling here.
        /// </summary>
        public void OnEditLanceClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || !this.initialized || this.selectedLance == null)
                return;
            this.subMenuOpen = true;
            this.editLanceId = this.selectedLance.Description.Id;
            this.lanceConfig = this.uiManager.GetOrCreateUIModule<LanceConfiguratorPanel>("", true);
            this.lanceConfig.Visible = true;
            this.lanceConfig.SetData(null, null, "bf40fd39-ccf9-47c4-94a6-061809681140", this.allMechs, this.allPilots, true, true, -1, 4, true, null, this.GenerateLanceConfigurationFromSelectedLance(), this.selectedLance.Description.Name, new UnityAction(this.OnLanceConfiguratorConfirm), new UnityAction(this.OnLanceConfiguratorCancel));
        }

        /// <summary>
        /// Turns the selected lance into a configuration. Units whose mech or pilot id is missing
        /// from allMechs or allPilotDefs are left out, and mechs are matched by id alone.
        /// </summary>
        private LanceConfiguration GenerateLanceConfigurationFromSelectedLance()
        {
            LanceConfiguration lanceConfiguration = new LanceConfiguration();
            for (int index = 0; index < this.selectedLance.LanceUnits.Length; ++index)
            {
                MechDef mechDef = null;
                PilotDef pilotDef = null;
                if (this.selectedLance.LanceUnits[index] != null)
                {
                    mechDef = this.allMechs.Find(x => x.Description.Id == this.selectedLance.LanceUnits[index].unitId);
                    pilotDef = this.allPilotDefs.Find(x => x.Description.Id == this.selectedLance.LanceUnits[index].pilotId);
                }
                if (mechDef != null && pilotDef != null)
                    lanceConfiguration.AddUnit("bf40fd39-ccf9-47c4-94a6-061809681140", mechDef, pilotDef);
            }
            return lanceConfiguration;
        }

        /// <summary>
        /// Builds the result under editLanceId, saves and persists it, rebuilds and refilters the
        /// list, selects the saved lance and closes the configurator.
        /// </summary>
        public void OnLanceConfiguratorConfirm()
        {
            LanceDef lance = this.lanceConfig.CreateLanceDef(this.editLanceId);
            this.SaveLance(lance, true);
            this.RefreshLanceList();
            this.ApplyLanceFiltering();
            this.SelectLance(null);
            this.SelectLance(lance);
            this.CloseLanceConfigurator();
        }

        /// <summary>
        /// Closes first, then restores the lance selected before the flow. A new or copied lance
        /// that was never confirmed is simply dropped.
        /// </summary>
        public void OnLanceConfiguratorCancel()
        {
            this.CloseLanceConfigurator();
            this.SelectLance(this.previousSelectedLance);
        }

        /// <summary>
        /// Nulling lanceConfig and clearing subMenuOpen reopens all the guarded handlers.
        /// </summary>
        private void CloseLanceConfigurator()
        {
            this.lanceConfig.Visible = false;
            this.lanceConfig.Pool(false);
            this.lanceConfig = null;
            this.subMenuOpen = false;
        }

        /// <summary>
        /// Ids are lancedef_CUSTOM_ followed by a new GUID, so a new lance or copy gets an id
        /// distinct from existing lances.
        /// </summary>
        private string GenerateLanceID()
        {
            return string.Format("lancedef_CUSTOM_{0}", Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Replaces all tags with the custom, release and skirmish tags plus a cost bracket tag
        /// from MechValidationRules.
        /// </summary>
        private void SetCustomLanceTags(LanceDef lance)
        {
            lance.LanceTags.Clear();
            List<string> stringList = new List<string>();
            stringList.Add("lance_type_custom");
            stringList.Add("lance_release");
            stringList.Add("lance_bracket_skirmish");
            stringList.Add(MechValidationRules.GetLanceBracketTag(lance.Description.Cost));
            lance.LanceTags.AddRange(stringList);
        }

        /// <summary>
        /// Removes any stored lance with the same id first, so an edit replaces the old def. It
        /// persists only when applySave is true.
        /// </summary>
        private void SaveLance(LanceDef lanceToSave, bool applySave = true)
        {
            this.DeleteLance(lanceToSave.Description.Id, false);
            ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.AddOrUpdateLanceDef(lanceToSave);
            if (!applySave)
                return;
            ActiveOrDefaultSettings.SaveUserSettings();
        }

        /// <summary>
        /// Returns whether the store removed anything, and saves only after a real removal with
        /// applySave set.
        /// </summary>
        private bool DeleteLance(string lanceId, bool applySave = true)
        {
            bool removed = ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.RemoveLanceDef(lanceId);
            if (removed && applySave)
                ActiveOrDefaultSettings.SaveUserSettings();
            return removed;
        }

        /// <summary>
        /// Only custom mechs can be deleted, and the guard also rejects a null selection.
        /// </summary>
        public void OnDeleteMechClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || (!this.initialized || this.subMenuOpen || (this.selectedMech == null || !this.selectedMech.MechTags.Contains("unit_custom"))))
                return;
            GenericPopupBuilder.Create("Delete 'Mech", "Are you sure you want to delete this 'Mech?").AddButton("Cancel", null, true, null).AddButton("Delete", new System.Action(this.ConfirmDeleteMech), true, null).CancelOnEscape().AddFader(new UIColorRef?(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill), 0.0f, true).CancelOnEscape().Render();
        }

        /// <summary>
        /// The order matters here. Lance costs are recomputed first, dropping this mech's units
        /// from custom lances. Then the mech is removed and the list is rebuilt with its filters
        /// kept, and one save persists all of it.
        /// </summary>
        private void ConfirmDeleteMech()
        {
            string id = this.selectedMech.Description.Id;
            this.RefreshCustomLanceValues(id, true);
            this.DeleteMech(id, false);
            this.RefreshMechList(false);
            ActiveOrDefaultSettings.SaveUserSettings();
            this.SelectMech(null);
            this.SelectLance(null);
        }

        /// <summary>
        /// The copy button is disabled while no mech is selected, so selectedMech is expected to be
        /// set here.
        /// </summary>
        public void OnCopyMechClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || (!this.initialized || this.subMenuOpen))
                return;
            this.subMenuOpen = true;
            this.ConfirmCopyMech(Strings.T("{0} - Copy", this.selectedMech.Description.Name));
        }

        /// <summary>
        /// Copies the selected mech under a new name and generated id and opens the mech lab on the
        /// copy. The copy is stored only if the lab confirms, and previousSelectedMech keeps the
        /// original for cancel.
        /// </summary>
        private void ConfirmCopyMech(string newName)
        {
            MechDef simGameMech = new MechDef(this.selectedMech, null, true);
            simGameMech.RenameMech(newName, this.GenerateMechID(), null);
            this.previousSelectedMech = this.selectedMech;
            this.selectedMech = simGameMech;
            this.OnEditMechClicked();
        }

        /// <summary>
        /// Like OnEditLanceClicked, the guard leaves out subMenuOpen so the copy flow can reach it.
        /// </summary>
        public void OnEditMechClicked()
        {
            if (this.mechLab != null || this.lanceConfig != null || !this.initialized)
                return;
            this.subMenuOpen = true;
            this.mechLab = this.uiManager.GetOrCreateUIModule<MechLabPanel>("", true);
            this.mechLab.SetData(this.selectedMech, ((IMechLabParent) this).dataManager, new UnityAction(this.OnMechLabConfirm), new UnityAction(this.OnMechLabCancel), false);
        }

        /// <summary>
        /// Builds the edited mech under the selected mech's id, which for a copy is the generated
        /// id, so confirming a copy adds a new mech. It keeps the prefab override and stores the
        /// mech with custom tags. Then it rebuilds the mech list, updates the costs of lances using
        /// the mech and persists once.
        /// </summary>
        public void OnMechLabConfirm()
        {
            MechDef mechDef = this.mechLab.CreateMechDef("", this.selectedMech.Description.Id);
            mechDef.prefabOverride = this.selectedMech.prefabOverride;
            this.SaveMech(mechDef, false);
            this.RefreshMechList(true);
            this.RefreshCustomLanceValues(mechDef.Description.Id, false);
            ActiveOrDefaultSettings.SaveUserSettings();
            // Reselects by id because RefreshMechList made new inventory elements; passing the
            // element's own def lets the info widget find its element.
            this.SelectMech(null);
            for (int index = 0; index < this.mechStorageWidget.inventory.Count; ++index)
            {
                MechBayMechUnitElement mechUnitElement = this.mechStorageWidget.inventory[index] as MechBayMechUnitElement;
                if (mechUnitElement.MechDef.Description.Id == mechDef.Description.Id)
                    this.SelectMech(mechUnitElement.MechDef);
            }
        }

        /// <summary>
        /// Discards the lab's changes and restores the earlier selection; for a copy, that is the
        /// original mech.
        /// </summary>
        public void OnMechLabCancel()
        {
            this.mechLab.Pool(false);
            this.mechLab = null;
            this.subMenuOpen = false;
            this.SelectMech(this.previousSelectedMech);
        }

        /// <summary>
        /// Ids are mechdef_CUSTOM_ followed by a new GUID.
        /// </summary>
        private string GenerateMechID()
        {
            return string.Format("mechdef_CUSTOM_{0}", Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Replaces all mech tags with unit_custom and unit_release, keeping unit_unlocked only if
        /// the mech already had it.
        /// </summary>
        private void SetCustomMechTags(MechDef mech)
        {
            bool wasUnlocked = mech.MechTags.Contains("unit_unlocked");
            mech.MechTags.Clear();
            List<string> stringList = new List<string>();
            stringList.Add("unit_custom");
            stringList.Add("unit_release");
            if (wasUnlocked)
                stringList.Add("unit_unlocked");
            mech.MechTags.AddRange(stringList);
        }

        /// <summary>
        /// Tags are applied before storing, so the saved def is marked custom.
        /// </summary>
        private void SaveMech(MechDef mechToSave, bool applySave = true)
        {
            this.SetCustomMechTags(mechToSave);
            ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.AddOrUpdateMechDef(mechToSave);
            if (!applySave)
                return;
            ActiveOrDefaultSettings.SaveUserSettings();
        }

        private bool DeleteMech(string mechId, bool applySave = true)
        {
            bool removed = ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.RemoveMechDef(mechId);
            if (removed && applySave)
                ActiveOrDefaultSettings.SaveUserSettings();
            return removed;
        }

        /// <summary>
        /// Drag-and-drop callbacks here are refused or ignored; the panel reacts to clicks on mech
        /// elements.
        /// </summary>
        public bool OnAddItem(IMechLabDraggableItem item, bool validate)
        {
            return false;
        }

        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
        {
            return false;
        }

        public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
        {
            return false;
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
        {
        }

        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
        {
        }

        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
        }

        public void OrderItemRepair(IMechLabDraggableItem item)
        {
        }

        /// <summary>
        /// Only mech unit elements select a mech; other items are ignored.
        /// </summary>
        public void OnButtonClicked(IMechLabDraggableItem item)
        {
            MechBayMechUnitElement mechUnitElement = item as MechBayMechUnitElement;
            if (!(mechUnitElement != null))
                return;
            this.SelectMech(mechUnitElement.MechDef);
        }

        public void OnButtonDoubleClicked(IMechLabDraggableItem item)
        {
        }

        public void SetRaycastBlockerActive(bool isActive)
        {
        }

        public void OnApplicationFocus(bool focus)
        {
            this.ApplicationFocusChange(focus);
        }

        /// <summary>
        /// Issues a drop with NOT_SET only when the dragged item's drop parent has the same target
        /// type as this panel.
        /// </summary>
        public void ApplicationFocusChange(bool isFocus)
        {
            if (((IMechLabDropTarget)this).DragItem == null || ((IMechLabDropTarget)this).DragItem.DropParent == null || ((IMechLabDropTarget)this).DragItem.DropParent.dropTargetType != ((IMechLabDropTarget)this).dropTargetType)
                return;
            ((IMechLabDropTarget)this).OnMechLabDrop(null, MechLabDropTargetType.NOT_SET);
        }

        /// <summary>
        /// Empties the slots and returns the lance elements to the pool before the base pooling
        /// runs.
        /// </summary>
        public override void OnPooled()
        {
            this.ClearLance();
            while (this.lanceElements.Count > 0)
            {
                SkirmishLanceElement lanceElement = this.lanceElements[0];
                ((IMechLabParent) this).dataManager.PoolGameObject("uixPrfPanl_SK_lance-Element", lanceElement.gameObject);
                this.lanceElements.RemoveAt(0);
            }
            base.OnPooled();
        }

        /// <summary>
        /// Looked up lazily from the lance radio set. The bool cast is Unity's object check, which
        /// also treats a destroyed component as missing.
        /// </summary>
        private ScrollRect scrollRect
        {
            get
            {
                if (!(bool) this._scrollRect)
                    this._scrollRect = this.lanceListRadioSet.GetComponentInChildren<ScrollRect>();
                return this._scrollRect;
            }
        }

        /// <summary>
        /// Clamps the lance list's scroll position into 0..1 each frame; for example, an overscroll
        /// of 1.2 is set back to 1.
        /// </summary>
        protected override void LateUpdate()
        {
            base.LateUpdate();
            if ((double) this.scrollRect.verticalNormalizedPosition < 0.0)
                this.scrollRect.verticalNormalizedPosition = 0.0f;
            if ((double) this.scrollRect.verticalNormalizedPosition <= 1.0)
                return;
            this.scrollRect.verticalNormalizedPosition = 1f;
        }

        /// <summary>
        /// Escape acts like the back button, with the same guards, and always reports the key as
        /// handled.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            this.OnBackClicked();
            return true;
        }
    }
}
