/*
 * A debug screen that lists every mech the data manager can supply and lets one be edited in the
 * mech lab and saved as JSON. SetData resets the id counter, sets up the storage widget and shows
 * the loading curtain; once the curtain is visible it asks for every ChassisDef and MechDef.
 * DataLoaded then builds allMechs from one generated mech per chassis plus all loaded MechDefs,
 * fills the widget and hides the curtain. Clicking an element selects its mech. The edit button
 * opens MechLabPanel with confirm and cancel callbacks: confirm writes the edited mech to disk and
 * reselects it by id, and cancel restores the earlier selection. While mechLab is non-null,
 * neither editing nor going back can start.
 */
using BattleTech;
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using Localize;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_DML_MechSelection")]
    public class DebugMechSelectorElement : UIModule, IMechLabDropTarget
    {
        // CONSTANTS
        private const string GUID_FORMAT = "DEBUG_MECH_{0}";

        public const string MECH_ELEMENT_PREFAB = "uixPrfPanl_LC_mechUnit-Element";

        // Sliding window
        [SerializeField]
        private MechBayMechStorageWidget mechSelectionWidget;

        [SerializeField]
        private MechBayMechInfoWidget mechInfoWidget;
        
        // Bottom buttons
        [SerializeField]
        private ZENVORIAButton mechEditBtn;

        /// <summary>
        /// Non-null only while the lab is open. OnSelectMechClicked and OnBackClicked return early
        /// while it is set, and OnMechLabCancel clears it.
        /// </summary>
        private MechLabPanel mechLab;
        /// <summary>
        /// Resolved from the game instance singleton on every access rather than cached.
        /// </summary>
        private BattleTech.Data.DataManager dataManager => LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;

        private bool initialized;

        private List<MechDef> allMechs;

        private MechDef selectedMech;
        /// <summary>
        /// SelectMech moves the current selection here on every call, null included, so
        /// OnMechLabCancel can restore it.
        /// </summary>
        private MechDef previousSelectedMech;

        private int curGUID;

        /// <summary>
        /// Set when the lab opens and cleared on cancel; OnBackClicked refuses to leave while it is
        /// true.
        /// </summary>
        private bool subMenuOpen;

        // Save the selected mech as a JSON file into this folder
        // No need to make an external folder, user can save and export json from here
        // if they like
        private const string OUTPUT_LOG_DIRECTORY = "DevMechLabDefs";

        public MechLabDropTargetType dropTargetType => MechLabDropTargetType.MechList;
        public IMechLabDraggableItem DragItem => null;
        public IMechLabDropTarget ParentDropTarget => this;
        public bool Initialized => initialized;
        public bool StackQuantities => false;
        public bool IsSimGame => false;
        public SimGameState Sim => null;

        /// <summary>
        /// Pre-increment, so after SetData resets curGUID to 0 the first id handed out is 1.
        /// </summary>
        private int NextGUID => ++curGUID;

        public void SetData()
        {
            // Pool: reset our values
            curGUID = 0;

            // Initialize the mech selection data
            mechSelectionWidget.SetData(this, dataManager, MECH_ELEMENT_PREFAB, false, true, MechLabDraggableItemType.Mech);

            // The resource request is queued to run only once the curtain is visible; the curtain
            // is shown right after the callback is registered.
            LoadingCurtain.ExecuteWhenVisible(() => RequestResources());
            LoadingCurtain.Show();
        }

        public void RequestResources()
        {
            // DataLoaded is the completion callback, so the list is built only after both resource
            // types finish loading.
            LoadRequest request = dataManager.CreateLoadRequest(DataLoaded);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.ChassisDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.MechDef, false);
            request.ProcessRequests();
        }

        public void DataLoaded(LoadRequest request)
        {
            // Rebuilt from scratch on each load, so running the load again does not duplicate
            // entries.
            allMechs = new List<MechDef>();

            // Generate MechDefs from Chassis
            foreach(string key in dataManager.ChassisDefs.Keys)
            {
                ChassisDef chassis = dataManager.ChassisDefs.Get(key);
                // Each chassis gets a new MechDef with the next sequential id, so ids keep rising
                // for the whole pass.
                MechDef mechDef = GenerateMechFromChassis(chassis);

                // Skip mechs w/ Dummy in the name, because they'll crash most things
                if (mechDef.Description.Name.Contains("Dummy") || mechDef.Description.Name.Contains("TargetDummy"))
                    continue;

                // Both sources get the data manager assigned and are refreshed before they are
                // listed.
                mechDef.DataManager = dataManager;
                mechDef.Refresh();
                allMechs.Add(mechDef);
            }

            // Add all the Main MechDefs
            foreach (string key in dataManager.MechDefs.Keys)
            {
                MechDef mechDef = dataManager.MechDefs.Get(key);

                // Skip mechs w/ Dummy in the name, because they'll crash most things
                if (mechDef.Description.Name.Contains("Dummy") || mechDef.Description.Name.Contains("TargetDummy"))
                    continue;

                mechDef.DataManager = dataManager;
                mechDef.Refresh();
                allMechs.Add(mechDef);
            }

            mechSelectionWidget.InitInventory(allMechs, false);
            // Fills the inventory again with filters reset, and restyles each element.
            RefreshMechList(true);
            // Set only after the list exists; editing and going back both check it.
            initialized = true;

            LoadingCurtain.Hide(true);
        }
        
        private MechDef GenerateMechFromChassis(ChassisDef chassis)
        {
            return new MechDef(chassis, GenMechGUID());
        }
        
        /// <summary>
        /// Generate a unique, sequential GUID for this mech
        /// </summary>
        /// <returns></returns>
        private string GenMechGUID()
        {
            return string.Format(GUID_FORMAT, NextGUID);
        }

        public void SelectMech(MechDef mech)
        {
            previousSelectedMech = selectedMech;
            selectedMech = mech;

            // Edit button is only active w/ non-null mechs
            mechEditBtn.SetState(mech == null ? ButtonState.Disabled : ButtonState.Enabled);

            // A null mech gives a null element, which clears the info widget.
            mechInfoWidget.SetData(null, null, dataManager, GetMechElementForMech(mech), true, false);
        }

        private MechBayMechUnitElement GetMechElementForMech(MechDef mech)
        {
            if (mech == null)
                return null;

            // Linear scan comparing references, so only the exact MechDef instance held by an
            // element matches.
            for(int i = 0; i < mechSelectionWidget.inventory.Count; i++)
            {
                // Assumes every inventory entry is a MechBayMechUnitElement.
                MechBayMechUnitElement inventoryEntry = mechSelectionWidget.inventory[i] as MechBayMechUnitElement;
                if (inventoryEntry.MechDef == mech)
                    return inventoryEntry;
            }

            return null;
        }

        private void RefreshMechList(bool resetFilters = true)
        {
            mechSelectionWidget.InitInventory(allMechs, resetFilters);
            foreach (MechBayMechUnitElement element in mechSelectionWidget.inventory)
            {
                // Every element gets a white frame, with the stock icon and notch hidden.
                element.SetFrameColor(UIColor.White, true);
                element.ShowStockIcon(false);
                element.ShowLCNotch(false);
            }
        }

        /// <summary>
        /// Bring up the given mech in the MechLab for editing
        /// </summary>
        public void OnSelectMechClicked()
        {
            if (mechLab != null || !initialized)
                return;

            subMenuOpen = true;
            mechLab = uiManager.GetOrCreateUIModule<MechLabPanel>();
            // The lab reports back through OnMechLabConfirm or OnMechLabCancel.
            mechLab.SetData(selectedMech, dataManager, OnMechLabConfirm, OnMechLabCancel, true);
        }

       /// <summary>
       /// Calls when the user clicks "Confirm"
       /// </summary>
       public void OnMechLabConfirm()
        {
            // Rebuilt from the lab's state using the selected mech's id.
            MechDef adjustedMech = mechLab.CreateMechDef("", selectedMech.Description.Id);
            // Mech lab destroys custom ids, restore
            adjustedMech.prefabOverride = selectedMech.prefabOverride;
            // SaveMech replaces the id on adjustedMech. For a mech named "Atlas" the id becomes
            // "mechdef_Atlas" and the file "mechdef_Atlas.json", and the search below uses that
            // id.
            SaveMech(adjustedMech);

            // Re-initialize the mech inventory screen
            RefreshMechList();

            // Clear the selected mech
            SelectMech(null);

            // There is no break, so the last entry whose id matches wins. If none matches, the
            // selection stays null.
            for(int i = 0; i < mechSelectionWidget.inventory.Count; i++)
            {
                MechBayMechUnitElement inventoryEntry = mechSelectionWidget.inventory[i] as MechBayMechUnitElement;
                if (inventoryEntry.MechDef.Description.Id == adjustedMech.Description.Id)
                {
                    SelectMech(inventoryEntry.MechDef);
                }
            }
        }

        public void OnMechLabCancel()
        {
            // Clean up the mechlab, reselect whatever mech was selected!
            mechLab.Pool();
            // Cleared so the lab can be opened again and the back button works.
            mechLab = null;

            subMenuOpen = false;
            SelectMech(previousSelectedMech);
        }

        public void SaveMech(MechDef mech)
        {
            // The json filename always a safe format
            string filename = string.Format("mechdef_{0}", mech.Name);
            // These changes alter the passed MechDef itself before it is serialised.
            mech.Description.SetID(filename);
            mech.Chassis = null;
            mech.PaintTextureID = null;
            string fileWithExt = string.Format("{0}.json", filename);
            string json = mech.ToJSON();

            // Write to output, load lazily if it doesn't exist yet
            string path = Path.Combine(Path.GetFullPath(Application.persistentDataPath), OUTPUT_LOG_DIRECTORY);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, fileWithExt), json);
            Debug.Log($"{fileWithExt} has been saved, file can be found in {path}");
        }

        public void OnBackClicked()
        {
            // Not able to go back w/ submenus open
            if (mechLab != null || !initialized || subMenuOpen)
                return;

            UIManager uiManager = LazySingletonBehavior<UIManager>.Instance;
            uiManager.GetOrCreateUIModule<MainMenu>();

            // The main menu is requested before this module returns itself to the pool.
            this.Pool();
        }

        /// <summary>
        /// As a drop target the list refuses adds, removes and grabs; the remaining drag callbacks
        /// do nothing.
        /// </summary>
        public bool OnAddItem(IMechLabDraggableItem item, bool validate) { return false; }
        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate) { return false; }
        public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData) { return false; }
        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData) { }
        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData) { }
        public void OnDrag(PointerEventData eventData) { }
        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType) { }
        public void OrderItemRepair(IMechLabDraggableItem item) { }


        public void OnButtonClicked(IMechLabDraggableItem item)
        {
            MechBayMechUnitElement element = item as MechBayMechUnitElement;
            // Items that are not mech unit elements are ignored.
            if (element != null)
            {
                SelectMech(element.MechDef);
            }
        }
        public void OnButtonDoubleClicked(IMechLabDraggableItem item) { }
        public void SetRaycastBlockerActive(bool isActive) { }
        public void ApplicationFocusChange(bool hasFocus) { }

    }
}
